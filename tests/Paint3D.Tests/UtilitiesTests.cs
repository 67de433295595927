/*
 * Tests the math helpers used by picking and colouring: unprojecting points through row-vector
 * view and projection matrices, composing and inverting matrices, singular inverses, ray-box
 * intersection, ARGB colour packing, and the neighbour offset tables. The Unproject helper repeats
 * the viewport's unprojection, so the two projection tests check the pick ray ends at known world
 * points. The expected values are worked by hand from the camera and box set-ups each test builds.
 */
using System.Linq;
using Paint3D.Utilities;
using Xunit;

public class UtilitiesTests
{
    // Unprojects a normalized device point the way Viewport.Unproject does: row vector times the
    // inverse of view * projection, then the divide by w.
    static Vector3 Unproject(Vector3 ndc, Matrix4x4 view, Matrix4x4 projection)
    {
        // With row vectors the point is multiplied by the inverse of view then projection, in that
        // order.
        Matrix4x4 inverse = (view * projection).Invert();
        Vector3 result = Vector3.Transform(ndc, inverse);
        // w is the dot product of (x, y, z, 1) with the inverse's fourth column; dividing by it
        // undoes the perspective divide.
        return result / (ndc.X * inverse.M14 + ndc.Y * inverse.M24 + ndc.Z * inverse.M34 + inverse.M44);
    }

    static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).Length() < 1e-3f, expected + " != " + actual);
    }

    [Fact]
    public void PerspectivePickRayRunsFromNearToFarPlaneThroughTheCursor()
    {
        Matrix4x4 view = Matrix4x4.LookAt(new Vector3(0f, 0f, 10f), Vector3.Zero, Vector3.UnitY);
        Matrix4x4 projection = Matrix4x4.CreatePerspectiveFieldOfView(MathHelper.DegreesToRadians(90f), 2f, 1f, 100f);
        // The eye is at z = 10 looking at the origin, so NDC depth 0 lands on the near plane at z
        // = 10 - 1 = 9.
        Near(new Vector3(0f, 0f, 9f), Unproject(new Vector3(0f, 0f, 0f), view, projection));
        // Depth 1 lands on the far plane at z = 10 - 100 = -90.
        Near(new Vector3(0f, 0f, -90f), Unproject(new Vector3(0f, 0f, 1f), view, projection));
        // At the near plane a 90 degree field of view spans +-1 vertically and +-2 with aspect 2.
        Near(new Vector3(2f, 1f, 9f), Unproject(new Vector3(1f, 1f, 0f), view, projection));
    }

    [Fact]
    public void OrthographicPickRayKeepsItsScreenPositionAtEveryDepth()
    {
        Matrix4x4 view = Matrix4x4.LookAt(new Vector3(10f, 0f, 0f), Vector3.Zero, Vector3.UnitZ);
        Matrix4x4 projection = Matrix4x4.CreateOrthographic(8f, 4f, 1f, 100f);
        // With width 8 and height 4, the screen corner is at world Y = 4 and Z = 2, one unit from
        // the eye along -X.
        Near(new Vector3(9f, 4f, 2f), Unproject(new Vector3(1f, 1f, 0f), view, projection));
        // Only the depth changes at the far plane: x = 10 - 100 = -90.
        Near(new Vector3(-90f, 4f, 2f), Unproject(new Vector3(1f, 1f, 1f), view, projection));
    }

    [Fact]
    public void TranslationAndScaleComposeInRowVectorOrderAndInvert()
    {
        Matrix4x4 m = Matrix4x4.CreateTranslation(new Vector3(1f, 2f, 3f)) * Matrix4x4.CreateScale(new Vector3(2f, 4f, 8f));
        // The translation is applied first: (1,1,1) becomes (2,3,4), then scaling gives (4,12,32).
        Near(new Vector3(4f, 12f, 32f), Vector3.Transform(Vector3.One, m));
        Near(Vector3.One, Vector3.Transform(new Vector3(4f, 12f, 32f), m.Invert()));
    }

    [Fact]
    public void InvertingASingularMatrixGivesNaNOrInfinityInsteadOfThrowing()
    {
        Matrix4x4 inverse = Matrix4x4.CreateScale(new Vector3(1f, 0f, 1f)).Invert();
        // A zero Y scale has no inverse, yet Invert returns non-finite values instead of throwing.
        Assert.True(float.IsNaN(inverse.M11) || float.IsInfinity(inverse.M11));
        // Normalizing the zero vector divides by a zero length.
        Assert.True(float.IsNaN(Vector3.Zero.Normalize().X));
    }

    [Fact]
    public void BoundingBoxGivesTheRayEntryDistanceOrNull()
    {
        BoundingBox box = new BoundingBox(Vector3.Zero, new Vector3(10f));
        // The maximum face counts as inside; half a unit beyond it does not.
        Assert.True(box.Contains(new Vector3(10f, 0f, 5f)));
        Assert.False(box.Contains(new Vector3(10.5f, 0f, 5f)));
        // The ray starts 5 units left of the box along +X, so it enters at distance 5.
        Assert.Equal(5f, box.Intersect(new Ray(new Vector3(-5f, 5f, 5f), Vector3.UnitX)).Value, 3);
        // A ray pointing away from the box, or passing above it at y = 15, gives null.
        Assert.Null(box.Intersect(new Ray(new Vector3(-5f, 5f, 5f), -Vector3.UnitX)));
        Assert.Null(box.Intersect(new Ray(new Vector3(-5f, 15f, 5f), Vector3.UnitX)));
        Assert.Null(box.Intersect(new Ray(new Vector3(-5f, 15f, 5f), Vector3.UnitZ)));
    }

    [Fact]
    public void ColorPacksArgbAsTheViewportBitmapExpects()
    {
        Color c = new Color(0x10, 0x20, 0x30, 0x80);
        // The channels pack as alpha, red, green, blue from the high byte down, the same order as
        // System.Drawing's ToArgb.
        Assert.Equal(0x80102030u, c.PackedValue);
        Assert.Equal(System.Drawing.Color.FromArgb(0x80, 0x10, 0x20, 0x30).ToArgb(), (int)c.PackedValue);
        // The three-channel constructor makes an opaque colour; the default value is fully
        // transparent.
        Assert.Equal(255, new Color(1, 2, 3).A);
        Assert.Equal(0, default(Color).A);
        // The vector round trip keeps the channels and gives full alpha.
        Assert.Equal(new Color(0xff804020), new Color(0x80, 0x40, 0x20).ToVector().ToColor());
        // Components are clamped: 2 becomes 255 and -1 becomes 0.
        Assert.Equal(new Color(255, 0, 0), new Vector3(2f, -1f, 0f).ToColor());
    }

    [Fact]
    public void NeighbourTablesStayInThePlaneAndKeepTheirPrefixes()
    {
        foreach (Axis axis in new[] { Axis.X, Axis.Y, Axis.Z })
        {
            // For each axis the 8-neighbour ring is distinct, stays in the plane and begins with
            // the 4-neighbour table.
            VoxelCoord[] ring = new VoxelCoord(5, 5, 5).GetPlaneNeighbors8(axis);
            Assert.Equal(8, ring.Distinct().Count());
            Assert.All(ring, n => Assert.Equal(5, axis == Axis.X ? n.X : axis == Axis.Y ? n.Y : n.Z));
            Assert.Equal(ring.Take(4), new VoxelCoord(5, 5, 5).GetPlaneNeighbors4(axis));
        }
        // The 26 offsets around the origin exclude the origin itself.
        VoxelCoord[] all = VoxelCoord.Zero.GetAllNeighbors();
        Assert.Equal(26, all.Distinct().Count());
        Assert.DoesNotContain(VoxelCoord.Zero, all);
        // The first 6 are the face neighbours and the first 18 add the edge neighbours.
        Assert.Equal(VoxelCoord.Zero.GetFaceNeighbors(), all.Take(6));
        Assert.Equal(VoxelCoord.Zero.GetFaceAndEdgeNeighbors(), all.Take(18));
        // Face neighbours lie at Manhattan distance 1.
        Assert.All(all.Take(6), n => Assert.Equal(1, System.Math.Abs(n.X) + System.Math.Abs(n.Y) + System.Math.Abs(n.Z)));
    }
}
