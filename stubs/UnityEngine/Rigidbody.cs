// Stand-in for Unity's Rigidbody (engine, plain stand-in: no physics simulation, only its settings).
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public bool freezeRotation;
    }
}
