using System;

namespace Paint3D.Utilities {
	/// <summary>
	/// An axis-aligned box from Min to Max, both corners inside.
	/// </summary>
	public struct BoundingBox {
		public Vector3 Min;
		public Vector3 Max;

		public BoundingBox(Vector3 min, Vector3 max) {
			Min = min;
			Max = max;
		}

		public bool Contains(Vector3 p) {
			return p.X >= Min.X && p.X <= Max.X && p.Y >= Min.Y && p.Y <= Max.Y && p.Z >= Min.Z && p.Z <= Max.Z;
		}

		/// <summary>
		/// The distance along the ray at which it enters the box, 0 when it starts inside, or null when it misses or the box is behind it.
		/// </summary>
		internal float? Intersect(Ray ray) {
			float near = 0f, far = float.MaxValue;
			if (!Slab(ray.Origin.X, ray.Direction.X, Min.X, Max.X, ref near, ref far)
				|| !Slab(ray.Origin.Y, ray.Direction.Y, Min.Y, Max.Y, ref near, ref far)
				|| !Slab(ray.Origin.Z, ray.Direction.Z, Min.Z, Max.Z, ref near, ref far))
				return null;
			return near;
		}

		private static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far) {
			if (direction == 0f)
				return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
