using System;

namespace Paint3D.Utilities {
	/// <summary>
	/// A 4x4 transform for row vectors: a point is transformed as v * M, so the translation sits in
	/// M41..M43 and the w column in M14..M44. Camera projections map depth to 0..1.
	/// </summary>
	public struct Matrix4x4 {
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		public static Matrix4x4 Identity {
			get { return CreateScale(Vector3.One); }
		}

		public static Matrix4x4 CreateScale(Vector3 scale) {
			Matrix4x4 m = new Matrix4x4();
			m.M11 = scale.X;
			m.M22 = scale.Y;
			m.M33 = scale.Z;
			m.M44 = 1f;
			return m;
		}

		public static Matrix4x4 CreateTranslation(Vector3 offset) {
			Matrix4x4 m = Identity;
			m.M41 = offset.X;
			m.M42 = offset.Y;
			m.M43 = offset.Z;
			return m;
		}

		/// <summary>
		/// The view from position towards target, right-handed: the camera looks down its -Z.
		/// </summary>
		public static Matrix4x4 LookAt(Vector3 position, Vector3 target, Vector3 up) {
			Vector3 z = (position - target).Normalize();
			Vector3 x = Vector3.Cross(up, z).Normalize();
			Vector3 y = Vector3.Cross(z, x);
			Matrix4x4 m = new Matrix4x4();
			m.M11 = x.X; m.M12 = y.X; m.M13 = z.X;
			m.M21 = x.Y; m.M22 = y.Y; m.M23 = z.Y;
			m.M31 = x.Z; m.M32 = y.Z; m.M33 = z.Z;
			m.M41 = -Vector3.Dot(x, position);
			m.M42 = -Vector3.Dot(y, position);
			m.M43 = -Vector3.Dot(z, position);
			m.M44 = 1f;
			return m;
		}

		public static Matrix4x4 CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float near, float far) {
			float yScale = 1f / (float)Math.Tan(fieldOfView / 2f);
			Matrix4x4 m = new Matrix4x4();
			m.M11 = yScale / aspectRatio;
			m.M22 = yScale;
			m.M33 = far / (near - far);
			m.M34 = -1f;
			m.M43 = near * far / (near - far);
			return m;
		}

		public static Matrix4x4 CreateOrthographic(float width, float height, float near, float far) {
			Matrix4x4 m = new Matrix4x4();
			m.M11 = 2f / width;
			m.M22 = 2f / height;
			m.M33 = 1f / (near - far);
			m.M43 = near / (near - far);
			m.M44 = 1f;
			return m;
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b) {
			float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						r[i * 4 + j] += x[i * 4 + k] * y[k * 4 + j];
			return FromArray(r);
		}

		/// <summary>
		/// The inverse by cofactors. A singular matrix divides by a zero determinant and gives
		/// infinite or NaN entries rather than an exception.
		/// </summary>
		public Matrix4x4 Invert() {
			float[] m = ToArray(), c = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					c[j * 4 + i] = ((i + j) % 2 == 0 ? 1f : -1f) * Minor(m, i, j);
			float det = m[0] * c[0] + m[1] * c[4] + m[2] * c[8] + m[3] * c[12];
			for (int i = 0; i < 16; i++)
				c[i] /= det;
			return FromArray(c);
		}

		private static float Minor(float[] m, int row, int column) {
			float[] s = new float[9];
			int n = 0;
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					if (i != row && j != column)
						s[n++] = m[i * 4 + j];
			return s[0] * (s[4] * s[8] - s[5] * s[7]) - s[1] * (s[3] * s[8] - s[5] * s[6]) + s[2] * (s[3] * s[7] - s[4] * s[6]);
		}

		private float[] ToArray() {
			return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
		}

		private static Matrix4x4 FromArray(float[] v) {
			Matrix4x4 m;
			m.M11 = v[0]; m.M12 = v[1]; m.M13 = v[2]; m.M14 = v[3];
			m.M21 = v[4]; m.M22 = v[5]; m.M23 = v[6]; m.M24 = v[7];
			m.M31 = v[8]; m.M32 = v[9]; m.M33 = v[10]; m.M34 = v[11];
			m.M41 = v[12]; m.M42 = v[13]; m.M43 = v[14]; m.M44 = v[15];
			return m;
		}
	}
}
