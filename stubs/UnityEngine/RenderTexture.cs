// Stand-in for Unity's RenderTexture and RenderTextureFormat (engine, plain stand-in holding real pixels).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RenderTextureFormat
    {
        ARGB32 = 0,
        Depth = 1,
        ARGBHalf = 2,
        Default = 7
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> pool = new List<RenderTexture>();

        public int depth;
        public RenderTextureFormat format;

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            Resize(width, height);
            this.depth = depth;
            this.format = format;
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0, RenderTextureFormat format = RenderTextureFormat.Default)
        {
            RenderTexture texture = pool.Find(t => t.width == width && t.height == height && t.depth == depthBuffer && t.format == format);
            if (texture == null)
            {
                return new RenderTexture(width, height, depthBuffer, format);
            }
            pool.Remove(texture);
            return texture;
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            if (temp != null && !pool.Contains(temp))
            {
                // A released texture stays in the pool for good here, while Unity frees
                // temporaries that go unused for a few frames.
                pool.Add(temp);
            }
        }
    }
}
