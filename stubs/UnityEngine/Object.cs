// A stand-in for the Unity engine: objects, game objects and components, written from what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_name = "";

        public virtual string name { get { return m_name; } set { m_name = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        /// <summary>
        /// This is plain reference equality, so a destroyed object does not equal null here,
        /// whereas Unity's Equals treats destroyed objects as null, as its == operator does.
        /// </summary>
        public override bool Equals(object other) { return ReferenceEquals(this, other); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj)
        {
            if (obj == null) return;
            // Destruction happens at once in this stub, whereas Unity waits until the end of the
            // current frame. A component destroyed on its own only gets its flag set and stays in
            // its object's component list, with no shutdown of its script.
            if (obj is GameObject go) go.DestroyNow();
            else obj.destroyed = true;
        }

        // The whole object of a component survives single scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object marks its whole root for keeping in this stub, whereas Unity logs a
            // warning and ignores DontDestroyOnLoad on an object that is not a root.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in GameObject.Live())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c)) return c;
                }
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original, null); }

        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static Object Instantiate(Object original, Transform parent)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Host.deferLifecycle++;
            GameObject copy;
            try
            {
                copy = CloneShell(source, map);
                foreach (var pair in map)
                {
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                }
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, false);
                else copy.transform.localPosition = source.transform.position;
            }
            finally
            {
                Host.deferLifecycle--;
            }
            copy.RefreshTree();
            return map[original];
        }

        static GameObject CloneShell(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            map[source] = copy;
            copy.layer = source.layer;
            copy.activeSelf = source.activeSelf;
            Transform st = source.transform;
            Transform ct = st is RectTransform ? copy.AddComponent<RectTransform>() : copy.transform;
            map[st] = ct;
            ct.localPosition = st.localPosition;
            ct.localScale = st.localScale;
            ct.localRotation = st.localRotation;
            ct.localEulerAngles = st.localEulerAngles;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = copy.AddComponent(c.GetType());
            }
            foreach (Transform child in st.children.ToArray())
            {
                GameObject childCopy = CloneShell(child.gameObject, map);
                childCopy.transform.SetParent(ct, false);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied here, private and non-serialized ones
                    // included, whereas Unity's Instantiate copies only serialized fields.
                    f.SetValue(to, MapValue(f.GetValue(from), map));
                }
            }
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Events.UnityEventBase) return Activator.CreateInstance(value.GetType());
            if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(MapValue(copy.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public sealed class GameObject : Object
    {
        static readonly List<GameObject> s_all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad;
        internal bool isAsset;
        Transform m_transform;

        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            s_all.Add(this);
        }

        public Transform transform { get { return m_transform; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!activeSelf || destroyed) return false;
                Transform parent = m_transform.parent;
                return ReferenceEquals(parent, null) ? !isAsset : parent.gameObject.activeInHierarchy;
            }
        }

        internal static List<GameObject> Live() { return new List<GameObject>(s_all); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            RefreshTree();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                var rect = new RectTransform();
                rect.m_gameObject = this;
                rect.TakeOver(m_transform);
                components[components.IndexOf(m_transform)] = rect;
                m_transform = rect;
                return rect;
            }
            var component = (Component)Activator.CreateInstance(type);
            component.m_gameObject = this;
            components.Add(component);
            RefreshComponent(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            list.AddRange(go.GetComponents<T>());
            foreach (Transform child in go.transform.children)
            {
                if (child.gameObject.activeSelf) Collect(child.gameObject, list);
            }
        }

        // A name with '/' is a path of names down the hierarchy, as in Unity.
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in s_all)
            {
                if (go.name != path[0] || !go.activeInHierarchy) continue;
                Transform t = go.transform;
                for (int i = 1; i < path.Length && t != null; i++) t = t.Find(path[i]);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }

        // Calls the method on each script of the object, the value converted to its parameter type.
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = MonoBehaviour.FindMethod(c.GetType(), methodName, false);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                m.Invoke(c, ps.Length == 0 ? null : new[] { Convert(value, ps[0].ParameterType) });
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
        }

        static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type.IsEnum) return Enum.Parse(type, value.ToString());
            return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal void RefreshTree()
        {
            if (Host.deferLifecycle > 0 || destroyed) return;
            foreach (Component c in components.ToArray()) RefreshComponent(c);
            foreach (Transform child in m_transform.children.ToArray()) child.gameObject.RefreshTree();
        }

        // Awake once the object is active, then OnEnable or OnDisable as its state changes.
        internal void RefreshComponent(Component c)
        {
            if (Host.deferLifecycle > 0 || c.destroyed || !(c is MonoBehaviour mb)) return;
            if (activeInHierarchy && !mb.awoken)
            {
                mb.awoken = true;
                mb.Call("Awake");
                if (mb.destroyed) return;
            }
            bool want = activeInHierarchy && mb.enabled;
            if (want && !mb.enabledState)
            {
                mb.enabledState = true;
                mb.Call("OnEnable");
            }
            else if (!want && mb.enabledState)
            {
                mb.enabledState = false;
                mb.Call("OnDisable");
            }
            if (!activeInHierarchy) Host.StopCoroutines(mb);
        }

        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in m_transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb) mb.Shutdown();
                c.destroyed = true;
            }
            destroyed = true;
            m_transform.SetParent(null, false);
            s_all.Remove(this);
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject { get { return m_gameObject; } }

        public Transform transform { get { return m_gameObject.transform; } }

        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }

        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value) return;
                m_enabled = value;
                gameObject.RefreshComponent(this);
            }
        }

        public bool isActiveAndEnabled { get { return gameObject.activeInHierarchy && m_enabled; } }
    }
}
