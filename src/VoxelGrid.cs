using System;
using Paint3D.Utilities;

/// <summary>
/// The model: a box of voxels Color[x, y, z] (X = width, Y = height, Z = depth), a per-axis voxel
/// scale, the encoding it is saved with and its file name (empty = untitled).
/// </summary>
public class VoxelGrid
{
	private Color[,,] voxels;
	private Vector3 origin = Vector3.One;
	private CompressionMode2 encoding;
	private string name = string.Empty;

	public VoxelGrid() : this(10, 10, 10) {}

	public VoxelGrid(int width, int height, int depth)
	{
		voxels = new Color[width, height, depth];
	}

	public static VoxelGrid CreateDefault() { return new VoxelGrid(); }

	public VoxelGrid Clone() { throw new NotImplementedException(); }

	public int GetWidth() { return voxels.GetLength(0); }
	public int GetHeight() { return voxels.GetLength(1); }
	public int GetDepth() { return voxels.GetLength(2); }
	internal VoxelCoord GetModelSize() { return new VoxelCoord(GetWidth(), GetHeight(), GetDepth()); }
	public Color[,,] GetVoxels() { return voxels; }
	public Vector3 GetOrigin() { return origin; }
	public void SetOrigin(Vector3 value) { origin = value; }
	public CompressionMode2 GetEncoding() { return encoding; }
	public void SetEncoding(CompressionMode2 value) { encoding = value; }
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
	public void PlotColors(Color[,,] colors) { throw new NotImplementedException(); }

	public void SetSize(int width, int depth, int height) { throw new NotImplementedException(); }
	public void Resize(float fx, float fy, float fz) { throw new NotImplementedException(); }
	public void Rotate90(Axis axis, int turns) { throw new NotImplementedException(); }
	public void Rotate(Axis axis, float degrees) { throw new NotImplementedException(); }
	public void Shift(int dx, int dy, int dz) { throw new NotImplementedException(); }
	public void Crop() { throw new NotImplementedException(); }
	public void Fill() { throw new NotImplementedException(); }
	public void Fill(bool inner) { throw new NotImplementedException(); }
	public void FillWithBorderColor() { throw new NotImplementedException(); }
	public void ShadeInterior() { throw new NotImplementedException(); }
	public void Transform(Axis amount, bool medium, bool allPixels) { throw new NotImplementedException(); }
	public void fr(bool exclusive, bool intersect, bool union) { throw new NotImplementedException(); }

	public static VoxelGrid LoadVox(string path) { throw new NotImplementedException(); }
	public static VoxelGrid LoadCompressed(string path, bool ini) { throw new NotImplementedException(); }
	public static VoxelGrid LoadPaletted(string path) { throw new NotImplementedException(); }
	public static VoxelGrid LoadRuns(string path) { throw new NotImplementedException(); }
}
