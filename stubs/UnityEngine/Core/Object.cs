// Stand-in for UnityEngine.Object and ScriptableObject: identity, destruction, cloning with Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        static int _nextId;
        int _id = ++_nextId;
        string _name = "";
        internal bool _destroyed;

        public virtual string name { get { return _name; } set { _name = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o._destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) {
            if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && !Alive(this); }
        public override int GetHashCode() { return _id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Clone(original); }

        public static void Destroy(Object obj, float t = 0f) { if (Alive(obj)) Host.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time._time + t)); }
        /// <summary>
        /// This does nothing in this stub. Unity keeps the target from being destroyed when a new
        /// scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) {
            // Only components are searched, so asking for typeof(GameObject) gives an empty array
            // here. Unity returns the active GameObjects for that type.
            return Host.sceneObjects.Where(g => g.activeInHierarchy).SelectMany(g => g._components).Where(type.IsInstanceOfType).ToArray();
        }

        // Unity's Instantiate: a GameObject or Component clones the whole GameObject hierarchy, serialized fields are
        // copied, and references into the original hierarchy point to the matching clone objects.
        static Object Clone(Object original) {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var go = original as GameObject ?? (original as Component)?.gameObject;
            if (go == null) {
                var copy = (Object)original.MemberwiseClone();
                copy._id = ++_nextId;
                copy.name = original.name + "(Clone)";
                map[original] = copy;
                CopyFields(original, copy, map);
                return copy;
            }
            var pairs = new List<KeyValuePair<Component, Component>>();
            var root = CloneTree(go, map, pairs);
            root.name = go.name + "(Clone)";
            Transform s = go.transform, d = root.transform;
            d._localPosition = s.position; d._localRotation = s.rotation; d._localScale = s.localScale;
            foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
            Host.Refresh(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject s, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
            var g = new GameObject(s.name);
            g._live = false;
            g._activeSelf = s._activeSelf; g.tag = s.tag; g.layer = s.layer;
            map[s] = g; map[s.transform] = g.transform;
            g.transform._localPosition = s.transform._localPosition;
            g.transform._localRotation = s.transform._localRotation;
            g.transform._localScale = s.transform._localScale;
            foreach (var c in s._components) {
                if (c is Transform) continue;
                var n = g.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var child in s.transform._children) {
                var cg = CloneTree(child.gameObject, map, pairs);
                cg.transform._parent = g.transform;
                g.transform._children.Add(cg.transform);
            }
            return g;
        }

        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(ScriptableObject) };

        internal static IEnumerable<FieldInfo> SerializedFields(Type t) {
            for (; t != null && Array.IndexOf(engineBases, t) < 0; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && Serializable(f.FieldType))
                        yield return f;
        }

        internal static Type ElementType(Type t) {
            if (t.IsArray) return t.GetElementType();
            return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
        }

        static bool Serializable(Type t) {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            var e = ElementType(t);
            if (e != null) return ElementType(e) == null && Serializable(e);
            if (t.IsValueType && t.Namespace == "UnityEngine") return true;
            return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsGenericType && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map) {
            if (src is Behaviour) ((Behaviour)dst)._enabled = ((Behaviour)src)._enabled;
            foreach (var f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map) {
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object) { Object m; return map.TryGetValue((Object)v, out m) ? m : v; }
            var t = v.GetType();
            if (t.IsArray) {
                var a = (Array)v;
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map), i);
                return r;
            }
            if (v is IList) {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var x in (IList)v) l.Add(CopyValue(x, map));
                return l;
            }
            if (t.IsValueType && t.Namespace == "UnityEngine") return v;
            var o = Activator.CreateInstance(t, true);
            CopyFields(v, o, map);
            return o;
        }
    }

    public class ScriptableObject : Object {
        public static ScriptableObject CreateInstance(Type type) {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            Host.Call(so, "Awake");
            Host.Call(so, "OnEnable");
            return so;
        }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }
}
