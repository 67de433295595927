/// <summary>
/// The model axes; the byte value indexes the per-axis tables.
/// </summary>
public enum Axis : byte { X, Y, Z }

public enum ProjectionKind : byte { Orthogonal, Perspective }

public enum LightingMode : byte { None, Simple, Advanced, Optimal }

public enum SliceVisibility : byte { Nothing, Shallowest1, Shallowest2 }

public enum MovementMode : byte { Noclip, FirstPerson, Spectator }

public enum EditorMode : byte { View, Edit }

public enum ModelCompression : byte { NoCompression, BestCompression, Default }
