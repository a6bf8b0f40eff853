using UnityEngine;

/// <summary>
/// Fractal noise built from octaves of Perlin noise, used by SmoothRandom. H sets how fast the
/// octaves fade, lacunarity how much finer each one is; a fractional octave count adds part of
/// one more.
/// </summary>
public class FractalNoise
{
    float[] m_Exponent;
    float m_Lacunarity;
    float m_Octaves;

    public FractalNoise(float H, float lacunarity, float octaves)
    {
        m_Lacunarity = lacunarity;
        m_Octaves = octaves;
        m_Exponent = new float[(int)octaves + 1];
        for (int i = 0; i < m_Exponent.Length; i++)
            m_Exponent[i] = Mathf.Pow(lacunarity, -i * H);
    }

    /// <summary>
    /// Hybrid multifractal: each octave is weighted by the octaves before it, so rough detail
    /// shows where the coarse value is high. offset raises the signed noise.
    /// </summary>
    public float HybridMultifractal(float x, float y, float offset)
    {
        float result = (noise(x, y) + offset) * m_Exponent[0];
        float weight = result;
        int i;
        for (i = 1; i < (int)m_Octaves; i++)
        {
            x *= m_Lacunarity;
            y *= m_Lacunarity;
            weight = Mathf.Min(weight, 1.0f);
            float signal = (noise(x, y) + offset) * m_Exponent[i];
            result += weight * signal;
            weight *= signal;
        }
        float remainder = m_Octaves - (int)m_Octaves;
        if (remainder > 0)
            result += remainder * (noise(x * m_Lacunarity, y * m_Lacunarity) + offset) * m_Exponent[i];
        return result;
    }

    // Perlin noise moved to -1..1.
    static float noise(float x, float y)
    {
        return Mathf.PerlinNoise(x, y) * 2.0f - 1.0f;
    }
}
