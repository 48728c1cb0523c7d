// Host-facing core of the engine stand-in (not Unity API): the frame loop, messages by name, prefab registry and world reset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static partial class Host {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo[]> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo[]>();
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        // Called at the end of Reset(), after the world is gone (other stand-ins clear their statics here).
        public static event Action onReset;

        public static IEnumerable<GameObject> sceneObjects { get { return all.Where(g => g.inScene).ToArray(); } }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void RunSeconds(float seconds) { RunFrames((int)Math.Ceiling(seconds / Time.step - 1e-3)); }

        static void Frame() {
            Time._frame++;
            // Each frame advances time by the fixed Time.step times the time scale, unlike Unity,
            // where deltaTime follows the real time the frame took.
            Time._delta = Time.step * Time._scale;
            Time._time += Time._delta;
            Time._unscaled += Time.step;
            foreach (var b in behaviours.ToArray())
                if (b._on && !b._started) {
                    b._started = true;
                    var r = Invoke(b, "Start");
                    if (r is IEnumerator && b is MonoBehaviour) ((MonoBehaviour)b).StartCoroutine((IEnumerator)r);
                }
            Send("Update", b => b._started);
            foreach (var c in coroutines.ToArray())
                if (!c.done && coroutines.Contains(c) && c.ready) c.Step();
            Send("LateUpdate", b => b._started);
            // OnGUI runs exactly once per frame here, while Unity calls it once for each GUI
            // event, so often several times a frame.
            Send("OnGUI", b => true);
            clickedGUIButton = null; // a click that hit no button in this GUI pass is lost
            foreach (var p in pendingDestroys.ToArray())
                if (p.Value <= Time._time) {
                    pendingDestroys.Remove(p);
                    if (p.Key) DestroyNow(p.Key);
                }
        }

        static void Send(string message, Func<Behaviour, bool> filter, object value = null) {
            foreach (var b in behaviours.ToArray()) if (b._on && filter(b)) Call(b, message, value);
        }

        public static void Pause() { Send("OnApplicationPause", b => true, true); }

        // Coming back: the game resumes, then the full-screen views that covered it report their end.
        public static void Resume() {
            Send("OnApplicationPause", b => true, false);
            foreach (var end in covering.ToArray()) { covering.Remove(end); end(); }
        }

        // A full-screen view of an outside SDK (a video ad, the offer wall) covers the game as an activity does:
        // showing it pauses the game, and the player's coming back (Resume) ends it.
        static readonly List<Action> covering = new List<Action>();
        internal static void Cover(Action onReturn) {
            covering.Add(onReturn);
            Pause();
        }
        public static void Quit() { Send("OnApplicationQuit", b => true); }

        public static GameObject NewPrefab(string resourcesPath) {
            var g = new GameObject(resourcesPath.Substring(resourcesPath.LastIndexOf('/') + 1));
            g._asset = true;
            g._live = false;
            RegisterPrefab(resourcesPath, g);
            return g;
        }
        public static void RegisterPrefab(string path, Object asset) { Resources.registry[path] = asset; }

        public static void Reset() {
            foreach (var g in all.ToArray()) if (g.transform._parent == null && g.inScene) DestroyNow(g);
            foreach (var g in all.ToArray()) DestroyNow(g);
            foreach (var o in Resources.registry.Values.Concat(Resources.cache.Values)) o._destroyed = true;
            all.Clear(); behaviours.Clear(); coroutines.Clear(); pendingDestroys.Clear(); covering.Clear();
            Resources.registry.Clear(); Resources.cache.Clear();
            Time._time = Time._unscaled = 0; Time._frame = 0; Time._delta = 0; Time._scale = 1;
            // Reseeding with 0 makes every run after Reset draw the same random numbers, whereas
            // Unity seeds Random differently at each start.
            Random.InitState(0);
            ResetPeripheral();
            if (onReset != null) onReset();
        }

        // Activation: Awake/OnEnable when a GameObject becomes active in the scene, OnDisable when it stops being so.
        internal static void Refresh(GameObject g) {
            bool live = g.activeInHierarchy && g.inScene;
            if (live != g._live) {
                g._live = live;
                foreach (var b in g._components.OfType<Behaviour>().ToArray()) {
                    if (live) b.Activate(); else b.Deactivate();
                }
            }
            foreach (var c in g.transform._children.ToArray()) Refresh(c.gameObject);
        }

        internal static void DestroyNow(Object o) {
            if (o._destroyed) return;
            var g = o as GameObject;
            if (g != null) {
                g._activeSelf = false;
                Refresh(g);
                var tree = g.GetComponentsInChildren<Component>(true);
                foreach (var b in tree.OfType<Behaviour>()) if (b._awoken) Call(b, "OnDestroy");
                foreach (var c in tree) Kill(c);
                foreach (var t in tree.OfType<Transform>()) { all.Remove(t.gameObject); t.gameObject._destroyed = true; }
                if (g.transform._parent != null) g.transform._parent._children.Remove(g.transform);
            } else if (o is Transform) {
                // Destroying a Transform silently does nothing here; Unity also refuses it, but
                // logs an error.
                return;
            } else if (o is Component) {
                var b = o as Behaviour;
                if (b != null) {
                    b.Deactivate();
                    if (b._awoken) Call(b, "OnDestroy");
                }
                ((Component)o).gameObject._components.Remove((Component)o);
                Kill((Component)o);
            } else o._destroyed = true;
        }

        static void Kill(Component c) {
            c._destroyed = true;
            if (c is Behaviour) behaviours.Remove((Behaviour)c);
            coroutines.RemoveAll(x => x.owner == c);
        }

        // Calls a message by name (any visibility, base classes too) with no argument or one; answers whether one was found.
        internal static bool Call(object target, string name, object value = null) {
            object r;
            return Call(target, name, value, out r);
        }
        internal static object Invoke(object target, string name, object value = null) {
            object r;
            Call(target, name, value, out r);
            return r;
        }
        static bool Call(object target, string name, object value, out object result) {
            result = null;
            var type = target.GetType();
            MethodInfo[] ms;
            var key = new KeyValuePair<Type, string>(type, name);
            if (!methods.TryGetValue(key, out ms)) {
                var list = new List<MethodInfo>();
                for (var t = type; t != null; t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && list.All(x => x.GetBaseDefinition() != m.GetBaseDefinition())));
                methods[key] = ms = list.ToArray();
            }
            if (ms.Length == 0) return false;
            var method = ms.FirstOrDefault(m => m.GetParameters().Length == (value == null ? 0 : 1)
                && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value))) ?? ms[0];
            var ps = method.GetParameters();
            object[] args = null;
            if (ps.Length == 1) args = new[] { value ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
            try {
                result = method.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException);
            }
            return true;
        }

        internal static Type FindType(string name, Type baseType) {
            Type t;
            if (!types.TryGetValue(name, out t))
                types[name] = t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => {
                    try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); }
                }).FirstOrDefault(x => (x.Name == name || x.FullName == name) && baseType.IsAssignableFrom(x) && !x.IsAbstract);
            return t;
        }
    }
}
