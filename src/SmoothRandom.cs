/*
 * Produces smoothly varying pseudo-random values by sampling one lazily created FractalNoise at t
 * = Time.time × 0.01 × speed, with a different second argument for each vector component.
 */
using UnityEngine;

public class SmoothRandom
{
    static FractalNoise s_Noise;

    static public Vector3 GetVector3 (float speed)
    {
        float t = Time.time * 0.01f * speed;

        return new Vector3(
                Get().HybridMultifractal(t, 15.73f, 0.58f),
                Get().HybridMultifractal(t, 63.94f, 0.58f),
                Get().HybridMultifractal(t, 0.2f, 0.58f) );
    }
	//CUSTOM RANDOM SAME VALUE!!!
	static public Vector2 GetVector2 (float speed)
	{
		float t = Time.time * 0.01f * speed;
		
		return new Vector2(
			Get().HybridMultifractal(t, 15.73f, 0.58f),
			Get().HybridMultifractal(t, 63.94f, 0.58f));
	}
		
    static public float Get (float speed)
    {
        float t = Time.time * 0.01f * speed;
        // t is scaled by a further 0.01, so at the same speed this value moves a hundred times
        // slower than the vector components.
        return Get().HybridMultifractal(t * 0.01f, 15.7f, 0.65f);
    }

    static FractalNoise Get ()
    {
        if (s_Noise == null) {
            s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
        }

        return s_Noise;
    }
}
