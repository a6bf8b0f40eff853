using UnityEngine;

/// <summary>
/// Interpolation helpers.
/// </summary>
public class Mathfx
{
    /// <summary>
    /// From start to end along an ease-in/ease-out curve (3t² - 2t³); t is clamped to 0..1.
    /// </summary>
    public static float Hermite(float start, float end, float t)
    {
        t = Mathf.Clamp01(t);
        return Mathf.Lerp(start, end, t * t * (3.0f - 2.0f * t));
    }
}
