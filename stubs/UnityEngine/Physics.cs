// Stand-in for Unity's Physics: raycasts against the enabled box colliders of active objects.
namespace UnityEngine
{
    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            // Only box colliders are tested here, while Unity's Physics.Raycast hits every
            // collider type.
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                float d;
                if (!box.enabled || !box.gameObject.activeInHierarchy || !box.Intersect(ray, out d)) continue;
                if (found && d >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit { collider = box, distance = d, point = ray.GetPoint(d) };
            }
            return found;
        }
    }
}
