// Stand-in for UnityEngine's GameObject, Component, Behaviour and MonoBehaviour: components, activation and messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public sealed class GameObject : Object {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true, _live = true, _asset;
        readonly Transform _transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name) {
            this.name = name;
            _transform = (Transform)Attach(new Transform());
            Host.all.Add(this);
        }

        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (_transform._parent == null || _transform._parent.gameObject.activeInHierarchy); } }
        internal bool inScene { get { return !_destroyed && !_transform.root.gameObject._asset; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SetActive(bool value) {
            if (_activeSelf == value) return;
            _activeSelf = value;
            Host.Refresh(this);
        }

        internal Component Attach(Component c) {
            c._gameObject = this;
            _components.Add(c);
            return c;
        }

        public Component AddComponent(Type type) {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1 })
                    if (t != null && GetComponent(t) == null) AddComponent(t);
            var c = Attach((Component)Activator.CreateInstance(type, true));
            if (_live && c is Behaviour) ((Behaviour)c).Activate();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Host.FindType(className, typeof(Component))); }

        public Component GetComponent(Type type) { return _components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component[] GetComponents(Type type) { return _components.Where(type.IsInstanceOfType).ToArray(); }
        public T[] GetComponents<T>() { return _components.OfType<T>().ToArray(); }

        IEnumerable<GameObject> Tree(bool includeInactive) {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var c in _transform._children.ToArray())
                foreach (var g in c.gameObject.Tree(includeInactive)) yield return g;
        }
        public Component GetComponentInChildren(Type type) { return Tree(false).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null); }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
            return Tree(includeInactive).SelectMany(g => g.GetComponents(type)).ToArray();
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray(); }
        public Component GetComponentInParent(Type type) {
            for (var t = _transform; t != null; t = t._parent) {
                var c = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent(type) : null;
                if (c != null) return c;
            }
            return null;
        }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) {
            bool any = false;
            if (activeInHierarchy) foreach (var c in _components.ToArray()) any |= Host.Call(c, methodName, value);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver! (" + name + ")");
        }

        public static GameObject Find(string name) {
            if (name.Contains("/")) {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                var root = Host.sceneObjects.FirstOrDefault(g => g.transform._parent == null && g.name == parts[0] && g.activeInHierarchy);
                var t = root == null ? null : root.transform.Find(parts[1]);
                return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
            }
            return Host.sceneObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
        /// <summary>
        /// A tag that was never defined gives null here, and an empty array from
        /// FindGameObjectsWithTag. Unity throws a UnityException for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.sceneObjects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object {
        internal GameObject _gameObject;
        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject.transform; } }
        public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
        public Collider collider { get { return _gameObject.collider; } }

        public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public T GetComponentInParent<T>() { return _gameObject.GetComponentInParent<T>(); }

        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
    }

    // Behaviours get Unity's messages (Awake, OnEnable, Start, Update, ...) by name through Host.
    public class Behaviour : Component {
        internal bool _enabled = true, _awoken, _on, _started;

        public bool enabled {
            get { return _enabled; }
            set {
                if (_enabled == value) return;
                _enabled = value;
                if (_gameObject != null && _gameObject._live && _awoken) {
                    if (value) TurnOn(); else TurnOff();
                }
            }
        }

        internal void Activate() {
            if (_destroyed) return;
            if (!_awoken) { _awoken = true; Host.behaviours.Add(this); Host.Call(this, "Awake"); }
            if (_enabled && _gameObject._live) TurnOn();
        }
        internal void Deactivate() {
            TurnOff();
            Host.coroutines.RemoveAll(c => c.owner == this);
        }
        void TurnOn() { if (!_on) { _on = true; Host.Call(this, "OnEnable"); } }
        void TurnOff() { if (_on) { _on = false; Host.Call(this, "OnDisable"); } }
    }

    public class MonoBehaviour : Behaviour {
        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!_gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            Host.coroutines.Add(c);
            c.Step();
            return c;
        }
        public void StopAllCoroutines() { Host.coroutines.RemoveAll(c => c.owner == this); }
    }
}
