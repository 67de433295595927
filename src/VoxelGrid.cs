using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using Paint3D.Utilities;

/// <summary>
/// The model: a box of voxels Color[x, y, z] (X = width, Y = height, Z = depth; alpha 0 is empty),
/// a per-axis voxel scale, the compression it is saved with and its file name (empty = untitled).
/// </summary>
public class VoxelGrid
{
	private Color[,,] voxels;
	private Vector3 scale = Vector3.One;
	private ModelCompression compression;
	private string name = string.Empty;

	public VoxelGrid() : this(10, 10, 10) {}

	public VoxelGrid(int width, int height, int depth)
	{
		voxels = new Color[width, height, depth];
	}

	public static VoxelGrid CreateDefault() { return new VoxelGrid(); }

	/// <summary>
	/// A deep copy (the undo snapshots), with name, scale and compression.
	/// </summary>
	public VoxelGrid Clone()
	{
		VoxelGrid copy = (VoxelGrid)MemberwiseClone();
		copy.voxels = (Color[,,])voxels.Clone();
		return copy;
	}

	public int GetWidth() { return voxels.GetLength(0); }
	public int GetHeight() { return voxels.GetLength(1); }
	public int GetDepth() { return voxels.GetLength(2); }
	internal VoxelCoord GetModelSize() { return new VoxelCoord(GetWidth(), GetHeight(), GetDepth()); }
	public Color[,,] GetVoxels() { return voxels; }
	public Vector3 GetScale() { return scale; }
	public void SetScale(Vector3 value) { scale = value; }
	public ModelCompression GetCompression() { return compression; }
	public void SetCompression(ModelCompression value) { compression = value; }
	public string GetName() { return name; }
	public void SetName(string value) { name = value; }

	public bool IsInBounds(int x, int y, int z)
	{
		return x >= 0 && y >= 0 && z >= 0 && x < GetWidth() && y < GetHeight() && z < GetDepth();
	}

	internal bool IsInBounds(VoxelCoord c) { return IsInBounds(c.X, c.Y, c.Z); }
	public Color GetVoxel(int x, int y, int z) { return voxels[x, y, z]; }
	internal Color GetVoxel(VoxelCoord c) { return voxels[c.X, c.Y, c.Z]; }
	public void SetVoxel(int x, int y, int z, Color c) { voxels[x, y, z] = c; }
	internal void SetVoxel(VoxelCoord p, Color c) { voxels[p.X, p.Y, p.Z] = c; }

	/// <summary>
	/// Commits a tool's preview (a copy of GetVoxels with the stroke drawn in) into the live array.
	/// </summary>
	public void PlotColors(Color[,,] colors) { Array.Copy(colors, voxels, voxels.Length); }

	private void Each(Action<int, int, int> action)
	{
		for (int x = 0; x < GetWidth(); x++)
			for (int y = 0; y < GetHeight(); y++)
				for (int z = 0; z < GetDepth(); z++)
					action(x, y, z);
	}

	/// <summary>
	/// Replaces the voxels by a new box of the given size; each new voxel copies the old voxel that
	/// source names, or stays empty when that lies outside the old box.
	/// </summary>
	private void Rebuild(int width, int height, int depth, Func<int, int, int, VoxelCoord> source)
	{
		Color[,,] old = voxels;
		voxels = new Color[width, height, depth];
		Each((x, y, z) => {
			VoxelCoord s = source(x, y, z);
			if (s.X >= 0 && s.Y >= 0 && s.Z >= 0 && s.X < old.GetLength(0) && s.Y < old.GetLength(1) && s.Z < old.GetLength(2))
				voxels[x, y, z] = old[s.X, s.Y, s.Z];
		});
	}

	/// <summary>
	/// The Properties dialog's size, in its box order Length, Width, Height: File > New's width,
	/// depth and height (X, Y, Z); voxels keep their coordinates, those beyond the new size are
	/// dropped.
	/// </summary>
	public void SetSize(int width, int depth, int height)
	{
		Rebuild(width, depth, height, (x, y, z) => new VoxelCoord(x, y, z));
	}

	/// <summary>
	/// Scales by the factors along X, Y and Z (nearest voxel); each extent is at least 1.
	/// </summary>
	public void Resize(float fx, float fy, float fz)
	{
		int w = GetWidth(), h = GetHeight(), d = GetDepth();
		int nw = Math.Max(1, (int)Math.Round(w * fx)), nh = Math.Max(1, (int)Math.Round(h * fy)), nd = Math.Max(1, (int)Math.Round(d * fz));
		Rebuild(nw, nh, nd, (x, y, z) => new VoxelCoord(x * w / nw, y * h / nh, z * d / nd));
	}

	public void Rotate90(Axis axis, int turns) { Rotate(axis, 90f * turns); }

	/// <summary>
	/// Turns the model about the centre line of the axis (right-handed: X turns Y towards Z, Y turns
	/// Z towards X, Z turns X towards Y); the box grows or shrinks to hold the turned box, and each
	/// new voxel takes the old voxel under its centre.
	/// </summary>
	public void Rotate(Axis axis, float degrees)
	{
		int a = ((int)axis + 1) % 3, b = ((int)axis + 2) % 3;
		double angle = degrees * Math.PI / 180, c = Math.Cos(angle), s = Math.Sin(angle);
		int[] size = { GetWidth(), GetHeight(), GetDepth() }, turned = (int[])size.Clone();
		turned[a] = Math.Max(1, (int)Math.Ceiling(Math.Abs(size[a] * c) + Math.Abs(size[b] * s) - 1e-3));
		turned[b] = Math.Max(1, (int)Math.Ceiling(Math.Abs(size[a] * s) + Math.Abs(size[b] * c) - 1e-3));
		Rebuild(turned[0], turned[1], turned[2], (x, y, z) => {
			int[] p = { x, y, z };
			double u = p[a] + 0.5 - turned[a] / 2.0, v = p[b] + 0.5 - turned[b] / 2.0;
			p[a] = (int)Math.Floor(u * c + v * s + size[a] / 2.0);
			p[b] = (int)Math.Floor(v * c - u * s + size[b] / 2.0);
			return new VoxelCoord(p[0], p[1], p[2]);
		});
	}

	/// <summary>
	/// Moves the voxels by the offset; what leaves the box is lost, what is uncovered is empty.
	/// </summary>
	public void Shift(int dx, int dy, int dz)
	{
		Rebuild(GetWidth(), GetHeight(), GetDepth(), (x, y, z) => new VoxelCoord(x - dx, y - dy, z - dz));
	}

	/// <summary>
	/// Trim: shrinks the box to the filled voxels and returns the margin removed before them; an
	/// empty model is left as it is.
	/// </summary>
	internal VoxelCoord Crop()
	{
		VoxelCoord min = GetModelSize(), max = -VoxelCoord.One;
		Each((x, y, z) => {
			if (voxels[x, y, z].A != 0) {
				min = VoxelCoord.Min(min, new VoxelCoord(x, y, z));
				max = VoxelCoord.Max(max, new VoxelCoord(x, y, z));
			}
		});
		if (max.X < 0)
			return VoxelCoord.Zero;
		Rebuild(max.X - min.X + 1, max.Y - min.Y + 1, max.Z - min.Z + 1, (x, y, z) => new VoxelCoord(x + min.X, y + min.Y, z + min.Z));
		return min;
	}

	/// <summary>
	/// Clear: empties every voxel.
	/// </summary>
	public void Clear() { Array.Clear(voxels, 0, voxels.Length); }

	/// <summary>
	/// Fill Interior with the primary colour. The interior is the empty voxels that cannot be
	/// reached from outside the box through empty voxels. The outside spreads across faces only
	/// when inner ("Inner spilled pixels") is set, so pockets open only at an edge or corner are
	/// filled too; otherwise it also spreads across edges and corners.
	/// </summary>
	public void FillInterior(bool inner)
	{
		Color color = AppContext.GetEditorState().GetPrimaryColor();
		bool[,,] outside = Outside(inner);
		Each((x, y, z) => { if (voxels[x, y, z].A == 0 && !outside[x, y, z]) voxels[x, y, z] = color; });
	}

	/// <summary>
	/// Fill Interior with the border colour: the interior (faces-only outside) grows in from its
	/// filled border, each voxel taking the colour of a filled face neighbour.
	/// </summary>
	public void FillWithBorderColor()
	{
		bool[,,] outside = Outside(true);
		for (bool changed = true; changed; ) {
			changed = false;
			Color[,,] old = (Color[,,])voxels.Clone();
			Each((x, y, z) => {
				if (old[x, y, z].A != 0 || outside[x, y, z]) return;
				foreach (VoxelCoord n in new VoxelCoord(x, y, z).GetFaceNeighbors())
					if (IsInBounds(n) && old[n.X, n.Y, n.Z].A != 0) {
						voxels[x, y, z] = old[n.X, n.Y, n.Z];
						changed = true;
						break;
					}
			});
		}
	}

	/// <summary>
	/// Marks the empty voxels reachable from outside the box through empty voxels, across faces only
	/// or also across edges and corners.
	/// </summary>
	private bool[,,] Outside(bool facesOnly)
	{
		bool[,,] outside = new bool[GetWidth(), GetHeight(), GetDepth()];
		Stack<VoxelCoord> open = new Stack<VoxelCoord>();
		Each((x, y, z) => {
			if (x == 0 || y == 0 || z == 0 || x == GetWidth() - 1 || y == GetHeight() - 1 || z == GetDepth() - 1)
				open.Push(new VoxelCoord(x, y, z));
		});
		while (open.Count > 0) {
			VoxelCoord p = open.Pop();
			if (!IsInBounds(p) || outside[p.X, p.Y, p.Z] || voxels[p.X, p.Y, p.Z].A != 0) continue;
			outside[p.X, p.Y, p.Z] = true;
			foreach (VoxelCoord n in facesOnly ? p.GetFaceNeighbors() : p.GetAllNeighbors())
				open.Push(n);
		}
		return outside;
	}

	/// <summary>
	/// A filled voxel of grid (a copy of this model's voxels) with an empty face neighbour or on the
	/// box's side, so it can be seen.
	/// </summary>
	private bool IsSurface(Color[,,] grid, VoxelCoord p)
	{
		foreach (VoxelCoord n in p.GetFaceNeighbors())
			if (!IsInBounds(n) || grid[n.X, n.Y, n.Z].A == 0)
				return true;
		return false;
	}

	/// <summary>
	/// Shade: halves the colour of the hidden voxels (filled, every face neighbour filled).
	/// </summary>
	public void ShadeInterior()
	{
		Color[,,] old = (Color[,,])voxels.Clone();
		Each((x, y, z) => {
			Color v = old[x, y, z];
			if (v.A != 0 && !IsSurface(old, new VoxelCoord(x, y, z)))
				voxels[x, y, z] = new Color((byte)(v.R / 2), (byte)(v.G / 2), (byte)(v.B / 2), v.A);
		});
	}

	/// <summary>
	/// Anti-alias: each filled voxel moves towards the average colour of itself and its filled
	/// neighbours (faces; with medium quality also edges) by the amount, X = Max (all the way),
	/// Y = Normal (half), Z = Soft (a quarter). Only surface voxels change unless allPixels is set.
	/// Alpha is kept.
	/// </summary>
	public void AntiAlias(Axis amount, bool medium, bool allPixels)
	{
		float weight = amount == Axis.X ? 1f : (amount == Axis.Y ? 0.5f : 0.25f);
		Color[,,] old = (Color[,,])voxels.Clone();
		Each((x, y, z) => {
			VoxelCoord p = new VoxelCoord(x, y, z);
			Color v = old[x, y, z];
			if (v.A == 0 || !allPixels && !IsSurface(old, p)) return;
			int r = v.R, g = v.G, b = v.B, count = 1;
			foreach (VoxelCoord n in medium ? p.GetFaceAndEdgeNeighbors() : p.GetFaceNeighbors()) {
				if (!IsInBounds(n) || old[n.X, n.Y, n.Z].A == 0) continue;
				Color o = old[n.X, n.Y, n.Z];
				r += o.R;
				g += o.G;
				b += o.B;
				count++;
			}
			Func<int, int, byte> mix = (own, sum) => (byte)Math.Round(own + (sum / (float)count - own) * weight);
			voxels[x, y, z] = new Color(mix(v.R, r), mix(v.G, g), mix(v.B, b), v.A);
		});
	}

	/// <summary>
	/// Boolean: combines the model with its mirror image across the middle of X (x and
	/// width - 1 - x), in the order exclusive, intersect, union. Exclusive keeps the voxels whose
	/// mirror is empty and adds the mirror's where the model is empty; intersect keeps only voxels
	/// whose mirror is filled; union adds the mirror's voxels where the model is empty.
	/// </summary>
	public void CombineWithMirror(bool exclusive, bool intersect, bool union)
	{
		if (exclusive) Mirror((v, m) => v.A != 0 ? (m.A != 0 ? new Color() : v) : m);
		if (intersect) Mirror((v, m) => m.A != 0 ? v : new Color());
		if (union) Mirror((v, m) => v.A != 0 ? v : m);
	}

	private void Mirror(Func<Color, Color, Color> combine)
	{
		Color[,,] old = (Color[,,])voxels.Clone();
		Each((x, y, z) => voxels[x, y, z] = combine(old[x, y, z], old[GetWidth() - 1 - x, y, z]));
	}

	/// <summary>
	/// Runs a loader; a file that ends early or does not match the format becomes an
	/// InvalidDataException that names the file and the problem.
	/// </summary>
	private static VoxelGrid Load(string path, string kind, Func<VoxelGrid> read)
	{
		try {
			return read();
		} catch (EndOfStreamException e) {
			throw new InvalidDataException(path + ": the " + kind + " file is cut short.", e);
		} catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException || e is KeyNotFoundException || e is InvalidDataException) {
			throw new InvalidDataException(path + ": not a valid " + kind + " file (" + e.Message + ")", e);
		}
	}

	/// <summary>
	/// A new grid of a size read from a file, which must be positive.
	/// </summary>
	private static VoxelGrid Sized(int width, int height, int depth)
	{
		if (width <= 0 || height <= 0 || depth <= 0)
			throw new FormatException("size " + width + "x" + height + "x" + depth);
		return new VoxelGrid(width, height, depth);
	}

	/// <summary>
	/// Sets the voxel at index i of the file order: x outermost, z innermost.
	/// </summary>
	private void SetAt(int i, Color c)
	{
		voxels[i / (GetHeight() * GetDepth()), i / GetDepth() % GetHeight(), i % GetDepth()] = c;
	}

	/// <summary>
	/// .3pc: a byte with the compression, then (deflated when BestCompression) Int32 width, height,
	/// depth, three float scales and one UInt32 ARGB per voxel. The name is the path.
	/// </summary>
	public static VoxelGrid LoadVox(string path)
	{
		return Load(path, ".3pc", () => {
			using (FileStream file = File.OpenRead(path)) {
				int mode = file.ReadByte();
				if (mode < 0) throw new EndOfStreamException();
				if (mode > (int)ModelCompression.Default) throw new FormatException("unknown compression " + mode);
				using (BinaryReader reader = new BinaryReader(mode == (int)ModelCompression.BestCompression ? (Stream)new DeflateStream(file, CompressionMode.Decompress) : file)) {
					VoxelGrid grid = Sized(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
					grid.scale = new Vector3(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle());
					grid.compression = (ModelCompression)mode;
					grid.name = path;
					for (int i = 0; i < grid.voxels.Length; i++)
						grid.SetAt(i, new Color(reader.ReadUInt32()));
					return grid;
				}
			}
		});
	}

	/// <summary>
	/// .txt: a line "W H D", then "x y z AARRGGBB" per filled voxel. .ini (ini set): [Model] with
	/// Width=, Height=, Depth=, then [Voxels] with "x,y,z=AARRGGBB". Blank lines are skipped.
	/// </summary>
	public static VoxelGrid LoadText(string path, bool ini)
	{
		return ReadText(path, File.ReadAllLines(path), ini);
	}

	/// <summary>
	/// The lines of a .txt or .ini model (a file's, or the clipboard's text); name is used in the
	/// error message.
	/// </summary>
	internal static VoxelGrid ReadText(string name, string[] lines, bool ini)
	{
		return Load(name, ini ? ".ini" : ".txt", () => {
			VoxelGrid grid = null;
			Dictionary<string, int> size = new Dictionary<string, int>();
			foreach (string text in lines) {
				string line = text.Trim();
				string[] f = line.Split(ini ? new[] { ',', '=' } : new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (line.Length == 0 || ini && line == "[Model]") continue;
				if (ini && line == "[Voxels]" && grid == null) {
					grid = Sized(size["Width"], size["Height"], size["Depth"]);
				} else if (f.Length != (grid != null ? 4 : (ini ? 2 : 3))) {
					throw new FormatException("bad line \"" + line + "\"");
				} else if (grid != null) {
					grid.voxels[int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2])] = new Color(uint.Parse(f[3], NumberStyles.HexNumber));
				} else if (ini) {
					size[f[0].Trim()] = int.Parse(f[1]);
				} else {
					grid = Sized(int.Parse(f[0]), int.Parse(f[1]), int.Parse(f[2]));
				}
			}
			if (grid == null) throw new EndOfStreamException();
			return grid;
		});
	}

	/// <summary>
	/// .com: Int32 W, H, D, a byte count n, n UInt32 ARGB colours, then one byte per voxel (0 empty,
	/// k = colour k).
	/// </summary>
	public static VoxelGrid LoadPaletted(string path)
	{
		return Load(path, ".com", () => {
			using (BinaryReader reader = new BinaryReader(File.OpenRead(path))) {
				VoxelGrid grid = Sized(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
				Color[] palette = new Color[reader.ReadByte() + 1];
				for (int k = 1; k < palette.Length; k++)
					palette[k] = new Color(reader.ReadUInt32());
				for (int i = 0; i < grid.voxels.Length; i++)
					grid.SetAt(i, palette[reader.ReadByte()]);
				return grid;
			}
		});
	}

	/// <summary>
	/// .tdd: Int32 W, H, D, then pairs (Int32 run length, UInt32 ARGB) covering the voxels in order.
	/// </summary>
	public static VoxelGrid LoadRuns(string path)
	{
		return Load(path, ".tdd", () => {
			using (BinaryReader reader = new BinaryReader(File.OpenRead(path))) {
				VoxelGrid grid = Sized(reader.ReadInt32(), reader.ReadInt32(), reader.ReadInt32());
				for (int i = 0; i < grid.voxels.Length; ) {
					int run = reader.ReadInt32();
					Color c = new Color(reader.ReadUInt32());
					for (int end = i + run; i < end; i++)
						grid.SetAt(i, c);
				}
				return grid;
			}
		});
	}
}
