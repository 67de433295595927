using Paint3D.Utilities;

/// <summary>
/// A ray from Origin along Direction
/// </summary>
internal struct Ray {
    public Vector3 Origin;
    public Vector3 Direction;
    public Ray( Vector3 origin, Vector3 direction ) {
        // Both vectors are stored as given, with no check.
        this.Origin = origin;
        this.Direction = direction;
    }
}
