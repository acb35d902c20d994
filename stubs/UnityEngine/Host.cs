// A stand-in for the Unity player's own part, which the game's scripts never call: the start program
// and the tests use it to register scenes, run frames, press keys, set the platform and read the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal sealed class Invoke
        {
            internal MonoBehaviour owner;
            internal System.Reflection.MethodInfo method;
            internal float next, rate;
        }

        static readonly List<string> s_sceneOrder = new List<string>();
        static readonly Dictionary<string, Action> s_builders = new Dictionary<string, Action>();
        internal static readonly List<(string name, LoadSceneMode mode)> pendingLoads = new List<(string, LoadSceneMode)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invoke> invokes = new List<Invoke>();
        internal static readonly Dictionary<string, object> javaAnswers = new Dictionary<string, object>();
        internal static Scene activeScene;
        internal static int deferLifecycle;
        internal static int frameCount;

        public static readonly List<string> JavaCalls = new List<string>();
        public static bool QuitRequested { get; internal set; }

        [ModuleInitializer]
        internal static void Init()
        {
            // Unity's runtime can encode GB2312.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Reset();
        }

        // Everything back to a fresh start: no objects, scenes, time, input, preferences or Java calls.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.Live())
            {
                if (ReferenceEquals(go.transform.parent, null)) go.DestroyNow();
            }
            s_sceneOrder.Clear();
            s_builders.Clear();
            pendingLoads.Clear();
            coroutines.Clear();
            invokes.Clear();
            javaAnswers.Clear();
            JavaCalls.Clear();
            Resources.registered.Clear();
            Resources.folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            PlayerPrefs.path = null;
            PlayerPrefs.Forget();
            Input.held.Clear();
            Input.down.Clear();
            Input.up.Clear();
            Input.axes.Clear();
            Time.timeScale = 1;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.unscaledDeltaTime = 0;
            Time.realtimeSinceStartup = 0;
            frameCount = 0;
            activeScene = new Scene { name = "", buildIndex = -1 };
            AudioListener.volume = 1;
            Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Data");
            Application.platform = RuntimePlatform.LinuxPlayer;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            QuitRequested = false;
        }

        // Scenes in build order: the first registered has buildIndex 0.
        public static void RegisterScene(string name, Action build)
        {
            if (!s_builders.ContainsKey(name)) s_sceneOrder.Add(name);
            s_builders[name] = build;
        }

        public static void SetPrefsFile(string path)
        {
            PlayerPrefs.path = path;
            PlayerPrefs.Forget();
        }

        public static void SetDataPath(string path) { Application.dataPath = path; }
        public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }
        public static void SetReachability(NetworkReachability reachability) { Application.internetReachability = reachability; }
        public static void SetAxis(string name, float value) { Input.axes[name] = value; }
        public static void SetJavaAnswer(string method, object value) { javaAnswers[method] = value; }

        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject go) Prefab(go);
            Resources.registered[path] = asset;
        }

        // Takes an object out of the scene, as a prefab asset is: it does not run, and copies of it do.
        public static GameObject Prefab(GameObject go)
        {
            go.isAsset = true;
            go.keepOnLoad = true;
            go.RefreshTree();
            return go;
        }

        public static void PressKey(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
        }

        public static void ReleaseKey(KeyCode key)
        {
            Input.held.Remove(key);
            Input.up.Add(key);
        }

        public static void Frames(int count)
        {
            for (int i = 0; i < count; i++) Step();
        }

        // One frame: Start, Update, coroutines, invokes, LateUpdate, then a pending scene load.
        public static void Step(float frameTime = 1f / 60)
        {
            frameCount++;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += frameTime;

            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started || !mb.enabledState) continue;
                mb.started = true;
                mb.Call("Start");
            }
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started && mb.enabledState && !mb.destroyed) mb.Call("Update");
            }
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && c.Ready) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            foreach (Invoke invoke in invokes.ToArray())
            {
                if (invoke.owner.destroyed)
                {
                    invokes.Remove(invoke);
                    continue;
                }
                while (invoke.owner.isActiveAndEnabled && Time.time >= invoke.next)
                {
                    invoke.next += invoke.rate;
                    invoke.method.Invoke(invoke.owner, null);
                }
            }
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started && mb.enabledState && !mb.destroyed) mb.Call("LateUpdate");
            }
            LoadPending();
            Input.down.Clear();
            Input.up.Clear();
        }

        static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in GameObject.Live())
            {
                foreach (Component c in go.components)
                {
                    if (c is MonoBehaviour mb) list.Add(mb);
                }
            }
            return list;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner || c.owner.destroyed) c.done = true;
            }
        }

        static void LoadPending()
        {
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads)
            {
                Action build;
                if (!s_builders.TryGetValue(load.name, out build))
                {
                    Debug.LogError("Scene '" + load.name + "' couldn't be loaded because it has not been added to the build settings");
                    continue;
                }
                if (load.mode == LoadSceneMode.Single)
                {
                    foreach (GameObject go in GameObject.Live())
                    {
                        if (ReferenceEquals(go.transform.parent, null) && !go.keepOnLoad) go.DestroyNow();
                    }
                    activeScene = new Scene { name = load.name, buildIndex = s_sceneOrder.IndexOf(load.name) };
                }
                var before = new HashSet<GameObject>(GameObject.Live());
                deferLifecycle++;
                try
                {
                    build();
                }
                finally
                {
                    deferLifecycle--;
                }
                foreach (GameObject go in GameObject.Live())
                {
                    if (!before.Contains(go) && ReferenceEquals(go.transform.parent, null)) go.RefreshTree();
                }
            }
        }

        // One line per active object, indented by depth: its name, a Text's text, a Scrollbar's value
        // and its position when that is not zero.
        public static string Dump()
        {
            var sb = new StringBuilder();
            foreach (GameObject go in GameObject.Live())
            {
                if (ReferenceEquals(go.transform.parent, null)) Dump(go, 0, sb);
            }
            return sb.ToString();
        }

        static void Dump(GameObject go, int depth, StringBuilder sb)
        {
            if (!go.activeInHierarchy) return;
            sb.Append(' ', depth * 2).Append(go.name);
            UI.Text text = go.GetComponent<UI.Text>();
            if (text != null) sb.Append(" text=\"").Append(text.text.Replace("\n", "\\n")).Append('"');
            UI.Scrollbar bar = go.GetComponent<UI.Scrollbar>();
            if (bar != null) sb.Append(" value=").Append(Number(bar.value));
            Vector3 p = go.transform.position;
            if (p != Vector3.zero) sb.Append(" pos=(").Append(Number(p.x)).Append(", ").Append(Number(p.y)).Append(", ").Append(Number(p.z)).Append(')');
            sb.Append('\n');
            foreach (Transform child in go.transform.children) Dump(child.gameObject, depth + 1, sb);
        }

        static string Number(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }
    }
}
