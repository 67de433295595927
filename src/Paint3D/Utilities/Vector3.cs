using System;

namespace Paint3D.Utilities {
	/// <summary>
	/// Three-component float vector; a mutable value type.
	/// </summary>
	public struct Vector3 {
		public float X;
		public float Y;
		public float Z;

		public static readonly Vector3 Zero = new Vector3(0f);
		public static readonly Vector3 One = new Vector3(1f);
		public static readonly Vector3 UnitX = new Vector3(1f, 0f, 0f);
		public static readonly Vector3 UnitY = new Vector3(0f, 1f, 0f);
		public static readonly Vector3 UnitZ = new Vector3(0f, 0f, 1f);

		public Vector3(float value) : this(value, value, value) {}

		public Vector3(float x, float y, float z) {
			X = x;
			Y = y;
			Z = z;
		}

		public float Length() {
			return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
		}

		/// <summary>
		/// Returns the unit vector; a zero vector gives NaN components.
		/// </summary>
		public Vector3 Normalize() {
			return this / Length();
		}

		public Vector3 Abs() {
			return new Vector3(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));
		}

		/// <summary>
		/// The cell as whole numbers cut toward zero; callers step negative components down by one
		/// first where they need the cell below.
		/// </summary>
		internal VoxelCoord Floor() {
			return new VoxelCoord((int)X, (int)Y, (int)Z);
		}

		internal VoxelCoord Sign() {
			return new VoxelCoord(Math.Sign(X), Math.Sign(Y), Math.Sign(Z));
		}

		/// <summary>
		/// Components 0..1 become colour channels 0..255, clamped and rounded, fully opaque.
		/// </summary>
		public Color ToColor() {
			return new Color(ToByte(X), ToByte(Y), ToByte(Z));
		}

		private static byte ToByte(float value) {
			return (byte)(Math.Max(0f, Math.Min(255f, value * 255f)) + 0.5f);
		}

		public static float Dot(Vector3 a, Vector3 b) {
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b) {
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		/// <summary>
		/// The point as a row vector times the matrix, without the perspective divide.
		/// </summary>
		public static Vector3 Transform(Vector3 v, Matrix4x4 m) {
			return new Vector3(v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41, v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42, v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43);
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
		public static Vector3 operator *(Vector3 a, Vector3 b) { return new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
		public static Vector3 operator *(Vector3 a, float b) { return new Vector3(a.X * b, a.Y * b, a.Z * b); }
		public static Vector3 operator *(float a, Vector3 b) { return b * a; }
		public static Vector3 operator /(Vector3 a, Vector3 b) { return new Vector3(a.X / b.X, a.Y / b.Y, a.Z / b.Z); }
		public static Vector3 operator /(Vector3 a, float b) { return new Vector3(a.X / b, a.Y / b, a.Z / b); }

		public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override bool Equals(object obj) {
			return obj is Vector3 && (Vector3)obj == this;
		}

		public override int GetHashCode() {
			return X.GetHashCode() ^ Y.GetHashCode() * 31 ^ Z.GetHashCode() * 961;
		}

		public override string ToString() {
			return "(" + X + ", " + Y + ", " + Z + ")";
		}
	}
}
