// Stand-in for Unity's Renderer, MeshRenderer, SpriteRenderer and ParticleSystemRenderer (engine, plain stand-in).
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material shared;
        bool ownMaterial;

        public bool enabled = true;
        public int sortingOrder;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                ownMaterial = false;
            }
        }

        // As in Unity, reading material gives this renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!ownMaterial)
                {
                    shared = shared != null ? new Material(shared) : new Material(Shader.Find("Standard"));
                    ownMaterial = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                ownMaterial = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class ParticleSystemRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }
}
