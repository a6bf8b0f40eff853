/*
 * Pair of float bounds, both zero when built without arguments.
 */
using UnityEngine;

public class Range {

	public float min;
	public float max;

	public Range() {
		min = 0f;
		max = 0f;
	}

	public Range(float _min, float _max) {
		min = _min;
		max = _max;
	}
}
