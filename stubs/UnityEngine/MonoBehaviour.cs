// A stand-in for the Unity engine: scripts, their messages, coroutines and repeating invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

        internal bool awoken;
        internal bool enabledState;
        internal bool started;

        // Finds a method by name, of any access, inherited ones too.
        internal static MethodInfo FindMethod(Type type, string name, bool noParameters)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= (noParameters ? 0 : 1)) return m;
                }
            }
            return null;
        }

        internal void Call(string message)
        {
            MethodInfo m;
            var key = (GetType(), message);
            if (!s_messages.TryGetValue(key, out m))
            {
                m = FindMethod(GetType(), message, true);
                s_messages[key] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is logged and the frame goes on.
                Debug.LogError(e.InnerException);
            }
        }

        internal void Shutdown()
        {
            if (enabledState)
            {
                enabledState = false;
                Call("OnDisable");
            }
            if (awoken) Call("OnDestroy");
            Host.StopCoroutines(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Host.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        public void StopCoroutine(Coroutine coroutine)
        {
            if (coroutine != null) coroutine.done = true;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.invokes.Add(new Host.Invoke { owner = this, method = FindMethod(GetType(), methodName, true), next = Time.time + time, rate = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        int wakeFrame;
        float wakeTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready { get { return Host.frameCount >= wakeFrame && Time.time >= wakeTime; } }

        // Runs up to the next yield: null or a number waits a frame, WaitForSeconds that much scaled time.
        internal void Advance()
        {
            if (done) return;
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            wakeFrame = Host.frameCount + 1;
            // Any other yielded value, a nested Coroutine or IEnumerator included, waits a single
            // frame here, unlike Unity, which waits for a nested coroutine to finish.
            wakeTime = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
