/*
 * Integer voxel coordinate with componentwise arithmetic, equality and conversion to Vector3, plus
 * fixed offset tables for neighbour lookups. Each neighbour method adds one table to this
 * coordinate and returns a new array, without bounds checks, so results may lie outside the model.
 * The face, face-and-edge and all-offset tables share a prefix: the 6 face offsets come first,
 * then the 12 edge offsets, then the 8 corners.
 */
using System;
using Paint3D.Utilities;

struct VoxelCoord : IEquatable<VoxelCoord>
{
	public int X;
	public int Y;
	public int Z;

	public VoxelCoord(int x, int y, int z)
	{
		X = x;
		Y = y;
		Z = z;
	}

	public static readonly VoxelCoord Zero = new VoxelCoord(0, 0, 0);
	public static readonly VoxelCoord One = new VoxelCoord(1, 1, 1);

	/// <summary>
	/// Indexed by the axis cast to byte: row 0 keeps X at zero, row 1 keeps Y and row 2 keeps Z, so
	/// each row lists the four straight neighbours within the plane where that coordinate is
	/// constant.
	/// </summary>
	public static readonly VoxelCoord[][] PlaneNeighborOffsets4 =
	{
		new VoxelCoord[]{new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1)},
		new VoxelCoord[]{new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1)},
		new VoxelCoord[]{new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0)}
	};

	/// <summary>
	/// Same rows as the four-neighbour table, with the four in-plane diagonals appended after the
	/// straight neighbours.
	/// </summary>
	public static readonly VoxelCoord[][] PlaneNeighborOffsets8 =
	{
		new VoxelCoord[]{new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1), new VoxelCoord(0, -1, -1), new VoxelCoord(0, -1, 1), new VoxelCoord(0, 1, -1), new VoxelCoord(0, 1, 1)},
		new VoxelCoord[]{new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1), new VoxelCoord(-1, 0, -1), new VoxelCoord(-1, 0, 1), new VoxelCoord(1, 0, -1), new VoxelCoord(1, 0, 1)},
		new VoxelCoord[]{new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(-1, -1, 0), new VoxelCoord(-1, 1, 0), new VoxelCoord(1, -1, 0), new VoxelCoord(1, 1, 0)}
	};

	public static readonly VoxelCoord[] FaceOffsets =
	{
		new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1)
	};

	public static readonly VoxelCoord[] FaceAndEdgeOffsets =
	{
		new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1), new VoxelCoord(-1, -1, 0), new VoxelCoord(-1, 1, 0), new VoxelCoord(1, -1, 0), new VoxelCoord(1, 1, 0), new VoxelCoord(-1, 0, -1), new VoxelCoord(-1, 0, 1), new VoxelCoord(1, 0, -1), new VoxelCoord(1, 0, 1), new VoxelCoord(0, -1, -1), new VoxelCoord(0, -1, 1), new VoxelCoord(0, 1, -1), new VoxelCoord(0, 1, 1)
	};

	public static readonly VoxelCoord[] AllOffsets =
	{
		new VoxelCoord(-1, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(0, -1, 0), new VoxelCoord(0, 1, 0), new VoxelCoord(0, 0, -1), new VoxelCoord(0, 0, 1), new VoxelCoord(-1, -1, 0), new VoxelCoord(-1, 1, 0), new VoxelCoord(1, -1, 0), new VoxelCoord(1, 1, 0), new VoxelCoord(-1, 0, -1), new VoxelCoord(-1, 0, 1), new VoxelCoord(1, 0, -1), new VoxelCoord(1, 0, 1), new VoxelCoord(0, -1, -1), new VoxelCoord(0, -1, 1), new VoxelCoord(0, 1, -1), new VoxelCoord(0, 1, 1), new VoxelCoord(-1, -1, -1), new VoxelCoord(-1, -1, 1), new VoxelCoord(-1, 1, -1), new VoxelCoord(-1, 1, 1), new VoxelCoord(1, -1, -1), new VoxelCoord(1, -1, 1), new VoxelCoord(1, 1, -1), new VoxelCoord(1, 1, 1)
	};

	public static bool operator ==(VoxelCoord a, VoxelCoord b)
	{
		return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
	}

	public static bool operator !=(VoxelCoord a, VoxelCoord b)
	{
		return a.X != b.X || a.Y != b.Y || a.Z != b.Z;
	}

	public static VoxelCoord operator +(VoxelCoord a, VoxelCoord b)
	{
		return new VoxelCoord(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
	}

	public static VoxelCoord operator -(VoxelCoord a, VoxelCoord b)
	{
		return new VoxelCoord(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
	}

	public static VoxelCoord operator -(VoxelCoord a)
	{
		return new VoxelCoord(-a.X, -a.Y, -a.Z);
	}

	public static VoxelCoord operator *(VoxelCoord a, int b)
	{
		return new VoxelCoord(a.X * b, a.Y * b, a.Z * b);
	}

	public static VoxelCoord operator *(int a, VoxelCoord b)
	{
		return new VoxelCoord(a * b.X, a * b.Y, a * b.Z);
	}

	public bool Equals(VoxelCoord a)
	{
		return X == a.X && Y == a.Y && Z == a.Z;
	}

	public override bool Equals(object a)
	{
		return a is VoxelCoord && Equals((VoxelCoord)a);
	}

	/// <summary>
	/// Equal coordinates always hash alike; XOR ignores component order, so (1, 2, 3) and (3, 1, 2)
	/// share hash 0.
	/// </summary>
	public override int GetHashCode()
	{
		return X ^ Y ^ Z;
	}

	/// <summary>
	/// (1, −2, 3) prints as (1|-2|3).
	/// </summary>
	public override string ToString()
	{
		return "(" + X + "|" + Y + "|" + Z + ")";
	}

	public Vector3 ToVector3()
	{
		return new Vector3(X, Y, Z);
	}

	/// <summary>
	/// Squares are summed in int before the square root, so the result holds only while X² + Y² +
	/// Z² fits in an int; (3, 4, 0) gives 5.
	/// </summary>
	public float Length()
	{
		return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
	}

	/// <summary>
	/// Componentwise: Min((1, 5, 2), (3, 0, 2)) is (1, 0, 2), and Max gives (3, 5, 2).
	/// </summary>
	public static VoxelCoord Min(VoxelCoord a, VoxelCoord b)
	{
		return new VoxelCoord((a.X < b.X) ? a.X : b.X, (a.Y < b.Y) ? a.Y : b.Y, (a.Z < b.Z) ? a.Z : b.Z);
	}

	public static VoxelCoord Max(VoxelCoord a, VoxelCoord b)
	{
		return new VoxelCoord((a.X > b.X) ? a.X : b.X, (a.Y > b.Y) ? a.Y : b.Y, (a.Z > b.Z) ? a.Z : b.Z);
	}

	public VoxelCoord Abs()
	{
		return new VoxelCoord(Math.Abs(X), Math.Abs(Y), Math.Abs(Z));
	}

	/// <summary>
	/// Each component becomes −1, 0 or 1, so (−4, 0, 7) gives (−1, 0, 1).
	/// </summary>
	public VoxelCoord Sign()
	{
		return new VoxelCoord(Math.Sign(X), Math.Sign(Y), Math.Sign(Z));
	}

	/// <summary>
	/// From (5, 5, 5) with row 0 the result is (5, 4, 5), (5, 6, 5), (5, 5, 4) and (5, 5, 6), in
	/// table order.
	/// </summary>
	public VoxelCoord[] GetPlaneNeighbors4(Axis direction)
	{
		VoxelCoord[] result = new VoxelCoord[4];
		for (int i = 0; i < 4; i++)
		{
			result[i] = this + PlaneNeighborOffsets4[(byte)direction][i];
		}
		return result;
	}

	public VoxelCoord[] GetPlaneNeighbors8(Axis direction)
	{
		VoxelCoord[] result = new VoxelCoord[8];
		for (int i = 0; i < 8; i++)
		{
			result[i] = this + PlaneNeighborOffsets8[(byte)direction][i];
		}
		return result;
	}

	public VoxelCoord[] GetFaceNeighbors()
	{
		VoxelCoord[] result = new VoxelCoord[6];
		for (int i = 0; i < 6; i++)
		{
			result[i] = this + FaceOffsets[i];
		}
		return result;
	}

	public VoxelCoord[] GetFaceAndEdgeNeighbors()
	{
		VoxelCoord[] result = new VoxelCoord[18];
		for (int i = 0; i < 18; i++)
		{
			result[i] = this + FaceAndEdgeOffsets[i];
		}
		return result;  
	}

	public VoxelCoord[] GetAllNeighbors()
	{
		VoxelCoord[] result = new VoxelCoord[26];
		for (int i = 0; i < 26; i++)
		{
			result[i] = this + AllOffsets[i];
		}
		return result;
	}
}
