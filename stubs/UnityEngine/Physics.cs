// Stand-in for Unity's Camera, Ray, RaycastHit, Physics, Collider, BoxCollider and LayerMask (engine, not served by any registry): rays against collider bounds.
using System;

namespace UnityEngine {
    public struct Ray {
        public Vector3 origin;
        Vector3 _direction;

        public Ray(Vector3 origin, Vector3 direction) {
            this.origin = origin;
            _direction = direction.normalized;
        }

        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }
    }

    public struct RaycastHit {
        public Collider collider;
        public float distance;
    }

    public struct LayerMask {
        // The project's layers: Unity's built-in ones and the project's user layers.
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "NGUI" };

        public static int NameToLayer(string layerName) {
            return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
        }
    }

    public class Collider : Component {
        public bool enabled = true;

        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        // Scale through the parent chain (rotation is not applied to bounds).
        internal Vector3 lossyScale {
            get {
                var s = Vector3.one;
                for (var t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
                return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
            }
        }
    }

    public class BoxCollider : Collider {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box is scaled through the parent chain and offset without rotation, so a rotated box
        /// gives the same bounds as an unrotated one, unlike Unity, whose bounds enclose the
        /// rotated box.
        /// </summary>
        public override Bounds bounds {
            get {
                var s = lossyScale;
                return new Bounds(transform.position + Vector3.Scale(center, s), Vector3.Scale(size, s));
            }
        }
    }

    public static class Physics {
        // Hits the nearest enabled collider of an active object in the mask, by its bounds.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = -5) {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (var go in Host.sceneObjects) {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (var collider in go.GetComponents<Collider>()) {
                    float distance;
                    if (collider.enabled && Intersect(collider.bounds, ray, out distance) && distance <= maxDistance && distance < hitInfo.distance)
                        hitInfo = new RaycastHit { collider = collider, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        static bool Intersect(Bounds b, Ray ray, out float distance) {
            float near = 0f, far = float.PositiveInfinity;
            Vector3 lo = b.min, hi = b.max, o = ray.origin, d = ray.direction;
            float[] los = { lo.x, lo.y, lo.z }, his = { hi.x, hi.y, hi.z }, os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z };
            for (int i = 0; i < 3; i++) {
                if (Math.Abs(ds[i]) < 1e-9f) {
                    if (os[i] < los[i] || os[i] > his[i]) { distance = 0; return false; }
                    continue;
                }
                float t1 = (los[i] - os[i]) / ds[i], t2 = (his[i] - os[i]) / ds[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            // When the origin lies inside the box, near stays 0 and the collider counts as hit at
            // distance 0, unlike Unity, whose Raycast does not detect colliders the ray starts
            // inside.
            distance = near;
            return near <= far;
        }
    }

    public class Camera : Behaviour {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // Half the view's extent at the given depth, in camera space.
        Vector2 HalfSize(float depth) {
            float h = orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Math.PI / 360);
            return new Vector2(h * aspect, h);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            var half = HalfSize(position.z);
            var local = new Vector3((position.x / Screen.width * 2 - 1) * half.x, (position.y / Screen.height * 2 - 1) * half.y, position.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            var half = HalfSize(local.z);
            return new Vector3((local.x / half.x + 1) / 2 * Screen.width, (local.y / half.y + 1) / 2 * Screen.height, local.z);
        }

        public Ray ScreenPointToRay(Vector3 position) {
            var origin = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
        }
    }
}
