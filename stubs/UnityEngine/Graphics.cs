// Stand-in for Unity's Graphics.Blit (engine, plain stand-in): copies and scales pixels; a material with "_Parameter" blurs them (pass 0 down, pass 1 across).
using System;

namespace UnityEngine
{
    public static class Graphics
    {
        public static void Blit(Texture source, RenderTexture dest)
        {
            Blit(source, dest, null, -1);
        }

        public static void Blit(Texture source, RenderTexture dest, Material mat, int pass = -1)
        {
            // A null dest returns here without drawing anything, unlike Unity, which blits to the
            // screen when dest is null.
            if (source == null || dest == null)
            {
                return;
            }
            Color[] result = new Color[dest.width * dest.height];
            for (int y = 0; y < dest.height; y++)
            {
                for (int x = 0; x < dest.width; x++)
                {
                    result[y * dest.width + x] = source.Sample((x + 0.5f) / dest.width, (y + 0.5f) / dest.height);
                }
            }
            if (mat != null)
            {
                mat.SetTexture("_MainTex", source);
                int radius = (int)Math.Round(mat.GetFloat("_Parameter"));
                if (radius > 0 && pass != 1)
                {
                    result = BoxBlur(result, dest.width, dest.height, radius, 0, 1);
                }
                if (radius > 0 && pass != 0)
                {
                    result = BoxBlur(result, dest.width, dest.height, radius, 1, 0);
                }
            }
            dest.pixels = result;
        }

        static Color[] BoxBlur(Color[] src, int width, int height, int radius, int dx, int dy)
        {
            Color[] result = new Color[src.Length];
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    Color sum = Color.clear;
                    for (int k = -radius; k <= radius; k++)
                    {
                        int sx = Math.Clamp(x + k * dx, 0, width - 1);
                        int sy = Math.Clamp(y + k * dy, 0, height - 1);
                        sum += src[sy * width + sx];
                    }
                    result[y * width + x] = sum / (2 * radius + 1);
                }
            }
            return result;
        }
    }
}
