// Stand-in for Unity's Texture, Texture2D and FilterMode (engine, plain stand-in holding real pixels).
using System;

namespace UnityEngine
{
    public enum FilterMode
    {
        Point = 0,
        Bilinear = 1,
        Trilinear = 2
    }

    public class Texture : Object
    {
        internal int w;
        internal int h;
        internal Color[] pixels = new Color[0];

        public FilterMode filterMode = FilterMode.Bilinear;

        public int width { get { return w; } }
        public int height { get { return h; } }

        internal void Resize(int newWidth, int newHeight)
        {
            w = Math.Max(newWidth, 0);
            h = Math.Max(newHeight, 0);
            pixels = new Color[w * h];
        }

        internal Color Texel(int x, int y)
        {
            x = Math.Clamp(x, 0, w - 1);
            y = Math.Clamp(y, 0, h - 1);
            return pixels[y * w + x];
        }

        internal Color Sample(float u, float v)
        {
            if (w == 0 || h == 0)
            {
                return Color.clear;
            }
            float fx = u * w - 0.5f;
            float fy = v * h - 0.5f;
            if (filterMode == FilterMode.Point)
            {
                return Texel((int)Math.Round(fx), (int)Math.Round(fy));
            }
            int x0 = (int)Math.Floor(fx);
            int y0 = (int)Math.Floor(fy);
            float tx = fx - x0;
            float ty = fy - y0;
            Color bottom = Color.Lerp(Texel(x0, y0), Texel(x0 + 1, y0), tx);
            Color top = Color.Lerp(Texel(x0, y0 + 1), Texel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            Resize(width, height);
        }

        public Color GetPixel(int x, int y)
        {
            if (w == 0 || h == 0)
            {
                return Color.clear;
            }
            // Wraps as Unity's default Repeat wrap mode does; this stub has no wrapMode, so
            // Unity's Clamp behaviour is not imitated.
            x %= w;
            y %= h;
            return pixels[(y < 0 ? y + h : y) * w + (x < 0 ? x + w : x)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < w && y < h)
            {
                pixels[y * w + x] = color;
            }
        }

        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length)
            {
                throw new ArgumentException("Array size must be at least width*height");
            }
            Array.Copy(colors, pixels, pixels.Length);
        }

        // Reads the size from a PNG header; the picture itself is not decoded, its pixels stay clear.
        public bool LoadImage(byte[] data)
        {
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            // Unity's LoadImage also decodes JPEG; here any data lacking the PNG signature takes
            // the failure path.
            if (data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
            {
                Resize(8, 8);
                for (int i = 0; i < pixels.Length; i++)
                {
                    pixels[i] = Color.red;
                }
                return false;
            }
            Resize(BigEndian(data, 16), BigEndian(data, 20));
            return true;
        }

        static int BigEndian(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }
    }
}
