using UnityEngine;

public static class MyMath {

	/*
	Maps a value from one floating point range to another floating point range.

	@x X will be remapped to its equivelent value between our two choosen ranges.

	@in_min The bottom floating point value for our x value.
	@in_max The top floating point value for our x value.

	@out_min The bottom floating point value for our resulting value.
	@out_max The top floating point value for our resulting value.
	*/

	public static float Map (float x, float in_min, float in_max, float out_min, float out_max) {
		// Example: 0.25 mapped from 0..1 onto -3..3 gives -1.5. The result is not clamped, and
		// equal in_min and in_max divide by zero.
		return (x - in_min) * (out_max - out_min) / (in_max - in_min) + out_min;
	}
}
