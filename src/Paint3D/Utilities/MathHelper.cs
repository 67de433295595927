/*
 * Converts an angle from degrees to single-precision radians; 180 degrees gives pi, about 3.1416.
 */
namespace Paint3D.Utilities {
	public static class MathHelper {
		public static float DegreesToRadians(float degrees) {
			return degrees * (float)System.Math.PI / 180f;
		}
	}
}
