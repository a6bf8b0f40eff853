// Stand-in for Unity's GameObject.CreatePrimitive and PrimitiveType (engine, plain stand-in: the object with its collider and renderer).
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Sphere = 0,
        Capsule = 1,
        Cylinder = 2,
        Cube = 3,
        Plane = 4,
        Quad = 5
    }

    public partial class GameObject
    {
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject primitive = new GameObject(type.ToString());
            if (type == PrimitiveType.Sphere)
            {
                primitive.AddComponent<SphereCollider>();
            }
            else
            {
                // Unlike Unity, where the capsule and cylinder get a CapsuleCollider and the plane
                // and quad a MeshCollider, these get a BoxCollider here, and no MeshFilter is
                // added.
                BoxCollider box = primitive.AddComponent<BoxCollider>();
                if (type == PrimitiveType.Quad)
                {
                    box.size = new Vector3(1f, 1f, 0f);
                }
                else if (type == PrimitiveType.Plane)
                {
                    box.size = new Vector3(10f, 0f, 10f);
                }
                else if (type != PrimitiveType.Cube)
                {
                    box.size = new Vector3(1f, 2f, 1f);
                }
            }
            primitive.AddComponent<MeshRenderer>();
            return primitive;
        }
    }
}
