// A stand-in for the Android side of the Unity player: each call that reaches Java is written to the
// console as "java: Class.method(args)" and kept in Host.JavaCalls. A typed call answers what the host
// set for that method, else the type's default; an AndroidJavaObject answer is a new stand-in object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        readonly object[] m_args;

        public AndroidJavaObject(string className, params object[] args) : this(className, args, true) { }

        internal AndroidJavaObject(string className, object[] args, bool construct)
        {
            this.className = className;
            m_args = args ?? new object[0];
            if (construct) Record(className + ".<init>", m_args);
        }

        internal static void Record(string member, object[] args)
        {
            string line = member + "(" + string.Join(", ", (args ?? new object[] { null }).Select(Format)) + ")";
            Host.JavaCalls.Add(line);
            Console.WriteLine("java: " + line);
        }

        static string Format(object arg)
        {
            if (arg == null) return "null";
            if (arg is string s) return "\"" + s + "\"";
            if (arg is AndroidJavaObject o) return o.className == "java.lang.String" && o.m_args.Length == 1 ? Format(o.m_args[0]) : o.className;
            return Convert.ToString(arg, CultureInfo.InvariantCulture);
        }

        static T Answer<T>(string member, string method)
        {
            object value;
            if (Host.javaAnswers.TryGetValue(method, out value)) return (T)value;
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(member, null, false);
            return default(T);
        }

        public void Call(string methodName, params object[] args) { Record(className + "." + methodName, args); }

        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return Answer<T>(className + "." + methodName, methodName);
        }

        public void CallStatic(string methodName, params object[] args) { Call(methodName, args); }

        public T CallStatic<T>(string methodName, params object[] args) { return Call<T>(methodName, args); }

        public T GetStatic<T>(string fieldName)
        {
            Host.JavaCalls.Add(className + "." + fieldName);
            Console.WriteLine("java: " + className + "." + fieldName);
            return Answer<T>(className + "." + fieldName, fieldName);
        }

        public IntPtr GetRawObject() { return JavaHandles.Of(this); }

        public IntPtr GetRawClass() { return JavaHandles.Of(className); }

        /// <summary>
        /// Does nothing in this stub; Unity's Dispose releases the Java object's reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // Finding the class is itself a call to the Java side.
        public AndroidJavaClass(string className) : base(className, null, false) { Record("java.lang.Class.forName", new object[] { className }); }
    }

    public class AndroidJavaProxy
    {
        /// <summary>
        /// In this stub the interface name is dropped and no Java proxy is made. In Unity, the
        /// object stands for a Java implementation of that interface.
        /// </summary>
        public AndroidJavaProxy(string javaInterface) { }
    }

    public struct jvalue
    {
        public IntPtr l;
    }

    // Raw JNI handles name the stand-in objects, classes and methods they were made for.
    static class JavaHandles
    {
        static readonly List<object> s_objects = new List<object>();

        internal static IntPtr Of(object o)
        {
            s_objects.Add(o);
            return new IntPtr(s_objects.Count);
        }

        internal static object Get(IntPtr handle) { return s_objects[handle.ToInt32() - 1]; }
    }

    public static class AndroidJNIHelper
    {
        public static IntPtr GetMethodID(IntPtr javaClass, string methodName, string signature) { return JavaHandles.Of(methodName); }

        public static jvalue[] CreateJNIArgArray(object[] args)
        {
            return args.Select(a => new jvalue { l = JavaHandles.Of(a) }).ToArray();
        }
    }

    public static class AndroidJNI
    {
        public static IntPtr CallObjectMethod(IntPtr obj, IntPtr methodID, jvalue[] args)
        {
            var target = (AndroidJavaObject)JavaHandles.Get(obj);
            target.Call((string)JavaHandles.Get(methodID), args.Select(a => JavaHandles.Get(a.l)).ToArray());
            // Always returns IntPtr.Zero in this stub, unlike Unity, where it returns a reference
            // to the object the Java method returned.
            return IntPtr.Zero;
        }
    }
}
