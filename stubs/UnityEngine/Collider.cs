// Stand-in for Unity 4's Collider and BoxCollider: an oriented box that Physics.Raycast tests.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // Distance along the ray to where it enters the box, taken into the box's local space
        // through every transform above it; false when it misses or starts inside.
        internal bool Intersect(Ray ray, out float distance)
        {
            distance = 0f;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 p = transform.InverseTransformPoint(ray.origin + ray.direction);
            Vector3 d = p - o;
            float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float half = System.Math.Abs(Axis(size, i)) / 2f, c = Axis(center, i);
                float oi = Axis(o, i), di = Axis(d, i);
                if (di == 0f)
                {
                    if (oi < c - half || oi > c + half) return false;
                    continue;
                }
                float t1 = (c - half - oi) / di, t2 = (c + half - oi) / di;
                enter = System.Math.Max(enter, System.Math.Min(t1, t2));
                exit = System.Math.Min(exit, System.Math.Max(t1, t2));
            }
            if (enter > exit || enter < 0f) return false;
            distance = enter;
            return true;
        }

        private static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
    }
}
