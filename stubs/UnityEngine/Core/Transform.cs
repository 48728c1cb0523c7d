// Stand-in for UnityEngine.Transform: local position/rotation/scale composed through the parent chain.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Transform : Component, IEnumerable {
        internal Vector3 _localPosition, _localScale = Vector3.one;
        internal Quaternion _localRotation = Quaternion.identity;
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Vector3 position {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }
        public Quaternion rotation {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }
        /// <summary>
        /// Multiplies the local scales down the chain axis by axis and ignores rotation, unlike
        /// Unity, whose lossyScale takes rotated parents into account.
        /// </summary>
        public Vector3 lossyScale { get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); } }

        public Vector3 TransformPoint(Vector3 p) {
            var v = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return _parent == null ? v : _parent.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p) {
            if (_parent != null) p = _parent.InverseTransformPoint(p);
            var v = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(v.x / _localScale.x, v.y / _localScale.y, v.z / _localScale.z);
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public Transform root { get { return _parent == null ? this : _parent.root; } }
        public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

        public void SetParent(Transform p, bool worldPositionStays) {
            if (p == _parent) return;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (_parent != null) _parent._children.Remove(this);
            _parent = p;
            if (p != null) p._children.Add(this);
            if (worldPositionStays) {
                position = pos;
                rotation = rot;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                _localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
            }
            Host.Refresh(gameObject);
        }

        public Transform Find(string path) {
            Transform t = this;
            foreach (var part in path.Split('/')) {
                t = t._children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
    }
}
