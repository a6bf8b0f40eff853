// Stand-in for Unity's Physics.Raycast and RaycastHit (engine, plain stand-in): rays against enabled colliders of active objects, nearest hit first.
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Vector2 textureCoord;
        public Collider collider;

        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public static class Physics
    {
        /// <summary>
        /// There is no layer mask here, unlike Unity: any enabled collider of an active object can
        /// be hit, the Ignore Raycast layer included.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = new RaycastHit();
            direction = direction.normalized;
            if (direction.sqrMagnitude == 0f)
            {
                return false;
            }
            bool found = false;
            foreach (Collider collider in Object.FindObjectsOfType<Collider>())
            {
                if (!collider.enabled || !collider.gameObject.activeInHierarchy)
                {
                    continue;
                }
                float distance;
                Vector3 normal;
                Vector2 uv;
                if (collider.Intersect(origin, direction, out distance, out normal, out uv) && distance <= maxDistance && (!found || distance < hitInfo.distance))
                {
                    found = true;
                    hitInfo.point = origin + direction * distance;
                    hitInfo.normal = normal;
                    hitInfo.distance = distance;
                    hitInfo.textureCoord = uv;
                    hitInfo.collider = collider;
                }
            }
            return found;
        }
    }
}
