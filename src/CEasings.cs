/*
 * Maps a progress fraction onto one of the quadratic easing curves; Linear and any other value
 * give the clamped fraction unchanged.
 */
using UnityEngine;

public static class CEasings {

	public enum Functions {
		Linear,
		QuadraticIn,
		QuadraticOut,
		QuadraticInOut
	}

	// Eases a fraction clamped to 0..1; 1 gives exactly 1.
	public static float Interpolate(float p, Functions function)
	{
		p = Mathf.Clamp01 (p);
		switch (function) {
		case Functions.QuadraticIn:
			return p * p;
		case Functions.QuadraticOut:
			return p * (2 - p);
		case Functions.QuadraticInOut:
			// Both halves meet at p = 0.5 with 0.5; p = 0.25 gives 0.125 and p = 0.75 gives 0.875.
			return p < 0.5f ? 2 * p * p : 1 - 2 * (1 - p) * (1 - p);
		default:
			return p;
		}
	}
}
