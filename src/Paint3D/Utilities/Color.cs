namespace Paint3D.Utilities {
	/// <summary>
	/// A voxel colour stored as one 32-bit ARGB value, the layout of a Format32bppArgb pixel. The
	/// default value is fully transparent, which marks an empty voxel.
	/// </summary>
	public struct Color {
		public uint PackedValue;

		public Color(uint packedValue) {
			PackedValue = packedValue;
		}

		public Color(byte r, byte g, byte b) : this(r, g, b, 255) {}

		public Color(byte r, byte g, byte b, byte a) {
			PackedValue = (uint)a << 24 | (uint)r << 16 | (uint)g << 8 | b;
		}

		public byte A { get { return (byte)(PackedValue >> 24); } }
		public byte R { get { return (byte)(PackedValue >> 16); } }
		public byte G { get { return (byte)(PackedValue >> 8); } }
		public byte B { get { return (byte)PackedValue; } }

		/// <summary>
		/// The colour channels as 0..1; alpha is left out.
		/// </summary>
		public Vector3 ToVector() {
			return new Vector3(R / 255f, G / 255f, B / 255f);
		}

		public static bool operator ==(Color a, Color b) { return a.PackedValue == b.PackedValue; }
		public static bool operator !=(Color a, Color b) { return a.PackedValue != b.PackedValue; }

		public override bool Equals(object obj) {
			return obj is Color && ((Color)obj).PackedValue == PackedValue;
		}

		public override int GetHashCode() {
			return (int)PackedValue;
		}
	}
}
