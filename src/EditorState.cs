/*
 * Keeps the editing state for one model: the camera, the undo manager, the working axis and layer,
 * and the voxel under the cursor. It also works that voxel out from the mouse. UpdateHover has two
 * modes, chosen by the main form's pick check box. With the box off, the cursor ray is cut with a
 * plane through the middle of the current layer. With it on, the ray walks the grid cell by cell
 * until it meets a voxel with nonzero alpha. In both modes the active tool is told only when the
 * cell changes. The colour accessors read and write the form's swatches and level bars, swapping
 * primary and secondary while the swap input is held.
 */
using Paint3D.Utilities;
using System.Windows.Forms;

sealed class EditorState
{
    private bool cutAbove;
    private int selectedLayer;
    private UndoManager undoManager = new UndoManager();
    private OrbitCamera view = new OrbitCamera();
    private Axis selectedAxis = Axis.Y;
    /// <summary>
    /// -1 on every axis lies outside the grid's index range and stands for no voxel under the
    /// cursor yet.
    /// </summary>
    private VoxelCoord hoverVoxel = -VoxelCoord.One;
    /// <summary>
    /// The empty cell the pick walk passed just before the hit voxel, i.e. the cell in front of the
    /// face the ray struck.
    /// </summary>
    private VoxelCoord adjacentVoxel = -VoxelCoord.One;

    public EditorState()
    {

    }

    public UndoManager GetUndoManager() { return undoManager; }
    public OrbitCamera GetView() { return view; }
    public Axis GetAxis() { return selectedAxis; }
    /// <summary>
    /// Re-clamps the current layer to the new axis, e.g. layer 20 becomes 7 when switching to an
    /// axis 8 voxels long.
    /// </summary>
    public void SetAxis( Axis value ) { selectedAxis = value; SetLayer(GetLayer()); }
    public bool IsCutAbove() { return cutAbove; }
    public void SetCutAbove( bool value ) { cutAbove = value; }
    public int GetLayer() { return selectedLayer; }

    /// <summary>
    /// Clamps to 0..extent-1 on the current axis: with width 16 on X, 20 becomes 15 and -3 becomes
    /// 0. In plane mode the hover is recomputed, because the plane moves with the layer.
    /// </summary>
    public void SetLayer( int value )
    {
        if (value < 0)
            value = 0;
        else if (selectedAxis == Axis.X && value >= AppContext.GetDocument().GetWidth())
            value = AppContext.GetDocument().GetWidth() - 1;
        else if (selectedAxis == Axis.Y && value >= AppContext.GetDocument().GetHeight())
            value = AppContext.GetDocument().GetHeight() - 1;
        else if (selectedAxis == Axis.Z && value >= AppContext.GetDocument().GetDepth())
            value = AppContext.GetDocument().GetDepth() - 1;

        selectedLayer = value;
        if (!IsPickChecked()) UpdateHover();
    }

    public bool IsPickChecked() { return AppContext.GetMainForm().PickCheck.Checked; }
    public void SetPickChecked( bool value ) { AppContext.GetMainForm().PickCheck.Checked = value; }
    public VoxelCoord GetHoverVoxel() { return hoverVoxel; }
    public VoxelCoord GetAdjacentVoxel() { return adjacentVoxel; }

    public Color GetPrimaryColor()
    {
        // Primary and secondary swap while the right button drags when AlternateControls is set,
        // and otherwise while Ctrl is held; the other three colour accessors use the same test.
        bool swapped = AppContext.GetOptions().AlternateControls ? AppContext.GetMainForm().isRightDrag : ( Control.ModifierKeys & Keys.Control ) != 0;
        System.Drawing.Color swatch;
        int alpha;
        if (!swapped)
        {
            swatch = AppContext.GetMainForm().primarySwatch.BackColor;
            alpha = AppContext.GetMainForm().PrimaryLevelBar.Value;
        }
        else
        {
            swatch = AppContext.GetMainForm().secondarySwatch.BackColor;
            alpha = AppContext.GetMainForm().SecondaryLevelBar.Value;
        }
        return new Color(swatch.R, swatch.G, swatch.B, (byte)alpha);
    }

    /// <summary>
    /// Writes to whichever swatch and level bar GetPrimaryColor would read at this moment, so while
    /// swapped the value lands in the secondary slot.
    /// </summary>
    public void SetPrimaryColor( Color value )
    {
        bool swapped = AppContext.GetOptions().AlternateControls ? AppContext.GetMainForm().isRightDrag : ( Control.ModifierKeys & Keys.Control ) != 0;
        if (!swapped)
        {
            AppContext.GetMainForm().PrimaryLevelBar.Value = value.A;
            AppContext.GetMainForm().primarySwatch.BackColor = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
        }
        else
        {
            AppContext.GetMainForm().SecondaryLevelBar.Value = value.A;
            AppContext.GetMainForm().secondarySwatch.BackColor = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
        }
    }

    public Color GetSecondaryColor()
    {
        bool swapped = AppContext.GetOptions().AlternateControls ? AppContext.GetMainForm().isRightDrag : ( Control.ModifierKeys & Keys.Control ) != 0;
        System.Drawing.Color swatch;
        int alpha;
        if (!swapped)
        {
            swatch = AppContext.GetMainForm().secondarySwatch.BackColor;
            alpha = AppContext.GetMainForm().SecondaryLevelBar.Value;
        }
        else
        {
            swatch = AppContext.GetMainForm().primarySwatch.BackColor;
            alpha = AppContext.GetMainForm().PrimaryLevelBar.Value;
        }
        return new Color(swatch.R, swatch.G, swatch.B, (byte)alpha);
    }

    public void SetSecondaryColor( Color value )
    {
        bool swapped = AppContext.GetOptions().AlternateControls ? AppContext.GetMainForm().isRightDrag : ( Control.ModifierKeys & Keys.Control ) != 0;
        if (!swapped)
        {
            AppContext.GetMainForm().SecondaryLevelBar.Value = value.A;
            AppContext.GetMainForm().secondarySwatch.BackColor = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
        }
        else
        {
            AppContext.GetMainForm().PrimaryLevelBar.Value = value.A;
            AppContext.GetMainForm().primarySwatch.BackColor = System.Drawing.Color.FromArgb(value.R, value.G, value.B);
        }
    }

    public void UpdateHover()
    {
        // Unprojects the cursor at depth 0 and 1 to get the near and far ends of the ray; if any
        // coordinate of either is NaN, nothing changes.
        Vector3 nearPoint = AppContext.GetMainForm().viewport.ScreenToWorld(Cursor.Position.X, Cursor.Position.Y, 0f, GetView().ProjectionMatrix, GetView().ViewMatrix);
        Vector3 farPoint = AppContext.GetMainForm().viewport.ScreenToWorld(Cursor.Position.X, Cursor.Position.Y, 1f, GetView().ProjectionMatrix, GetView().ViewMatrix);
        if (float.IsNaN(nearPoint.X) || float.IsNaN(nearPoint.Y) || float.IsNaN(nearPoint.Z) || float.IsNaN(farPoint.X) || float.IsNaN(farPoint.Y) || float.IsNaN(farPoint.Z))
            return;

        Vector3 direction = ( farPoint - nearPoint ).Normalize();
        Ray ray = new Ray(nearPoint, direction);

        if (!IsPickChecked())
        {
            Plane plane;
            // The plane Dot(n, p) + d = 0 with d = -0.5 - layer lies at coordinate layer + 0.5,
            // the middle of the layer: layer 3 on Y gives y = 3.5.
            if ( GetAxis() == Axis.X )
                plane = new Plane( 1f, 0f, 0f, -0.5f - GetLayer() );
            else if ( GetAxis() == Axis.Y )
                plane = new Plane( 0f, 1f, 0f, -0.5f - GetLayer() );
            else
                plane = new Plane( 0f, 0f, 1f, -0.5f - GetLayer() );

            float? result = plane.IntersectRay(ray);

            if ( result.HasValue )
            {
                Vector3 collisionPoint = nearPoint + direction * result.Value;
                collisionPoint += new Vector3( collisionPoint.X < 0 ? -1f : 0f, collisionPoint.Y < 0 ? -1f : 0f, collisionPoint.Z < 0 ? -1f : 0f );
                VoxelCoord voxel = collisionPoint.Floor();
                // The tool hears OnMouseMove only when the cursor enters a different cell, not on
                // every frame.
                if (voxel != hoverVoxel)
                {
                    hoverVoxel = voxel;
                    AppContext.GetActiveTool().OnMouseMove();
                }
            }
        }
        else
        {
            VoxelCoord min = VoxelCoord.Zero;
            // The search box is the whole model unless a slice option narrows one axis to the
            // shown layers.
            VoxelCoord max = AppContext.GetDocument().GetModelSize();

            // Shallowest1 keeps only the current layer, e.g. layer 4 on Y gives [4,5).
            if (AppContext.GetOptions().GetSliceVisibility() == SliceVisibility.Shallowest1)
            {
                if ( GetAxis() == Axis.X )
                {
                    min.X = GetLayer();
                    max.X = GetLayer() + 1;
                }
                else if ( GetAxis() == Axis.Y )
                {
                    min.Y = GetLayer();
                    max.Y = GetLayer() + 1;
                }
                else
                {
                    min.Z = GetLayer();
                    max.Z = GetLayer() + 1;
                }
            }
            else if (AppContext.GetOptions().GetSliceVisibility() == SliceVisibility.Shallowest2)
            {
                // Cutaway keeps layers 0..layer when the part above is cut, and layer..end otherwise.
                // With height 10 and layer 4 on Y, that is [0,5) or [4,10).
                if ( GetAxis() == Axis.X )
                {
                    if (IsCutAbove()) max.X = GetLayer() + 1;
                    else min.X = GetLayer();
                }
                else if ( GetAxis() == Axis.Y )
                {
                    if (IsCutAbove()) max.Y = GetLayer() + 1;
                    else min.Y = GetLayer();
                }
                else
                {
                    if (IsCutAbove()) max.Z = GetLayer() + 1;
                    else min.Z = GetLayer();
                }
            }

            // The far faces are pulled in by 0.001, so a point exactly on the model's outer face
            // still floors to the last cell rather than one past it.
            BoundingBox bounds = new BoundingBox(min.ToVector3(), max.ToVector3() - new Vector3(0.001f));
            // A ray that starts outside the box is advanced to its entry point; a ray that misses
            // the box leaves hover and adjacent unchanged.
            if (!bounds.Contains(nearPoint))
            {
                float? entry = bounds.Intersect(ray);
                if (!entry.HasValue) return;
                nearPoint += direction * entry.Value;
            }

            Vector3 dir = ( farPoint - nearPoint ).Normalize();
            VoxelCoord step = dir.Sign();
            // tMax is the ray distance to the first cell boundary on each axis. At x = 2.25 with
            // dir.X = 0.5 that is (3 - 2.25) / 0.5 = 1.5, and with dir.X = -0.5 it is (2 - 2.25) /
            // -0.5 = 0.5. An axis with zero direction gets infinity here and in tDelta, so it is
            // never stepped.
            Vector3 tMax = new Vector3(dir.X < 0 ? ( (int)nearPoint.X - nearPoint.X ) / dir.X : ( (int)nearPoint.X + 1 - nearPoint.X ) / dir.X, dir.Y < 0 ? ( (int)nearPoint.Y - nearPoint.Y ) / dir.Y : ( (int)nearPoint.Y + 1 - nearPoint.Y ) / dir.Y, dir.Z < 0 ? ( (int)nearPoint.Z - nearPoint.Z ) / dir.Z : ( (int)nearPoint.Z + 1 - nearPoint.Z ) / dir.Z);
            Vector3 tDelta = Vector3.One / dir.Abs();
            // The last cell the walk may visit on each axis, on the side the ray travels toward.
            VoxelCoord stop = new VoxelCoord(dir.X < 0 ? min.X : max.X - 1, dir.Y < 0 ? min.Y : max.Y - 1, dir.Z < 0 ? min.Z : max.Z - 1);

            VoxelCoord newMouseOn = nearPoint.Floor(), oldMouseOn = newMouseOn;
            // Each pass crosses whichever boundary is nearest, with ties going to Y or Z, until a
            // voxel with nonzero alpha is found. Reaching the stop cell on the stepped axis first
            // means the ray leaves the box without a hit, and hover is left as it was.
            while (AppContext.GetDocument().GetVoxel(newMouseOn).A == 0)
            {
                oldMouseOn = newMouseOn;
                if (tMax.X < tMax.Y)
                {
                    if (tMax.X < tMax.Z)
                    {
                        if (newMouseOn.X == stop.X) return;
                        newMouseOn.X = newMouseOn.X + step.X;
                        tMax.X += tDelta.X;
                    }
                    else
                    {
                        if (newMouseOn.Z == stop.Z) return;
                        newMouseOn.Z = newMouseOn.Z + step.Z;
                        tMax.Z += tDelta.Z;
                    }
                }
                else
                {
                    if (tMax.Y < tMax.Z)
                    {
                        if (newMouseOn.Y == stop.Y) return;
                        newMouseOn.Y = newMouseOn.Y + step.Y;
                        tMax.Y += tDelta.Y;
                    }
                    else
                    {
                        if (newMouseOn.Z == stop.Z) return;
                        newMouseOn.Z = newMouseOn.Z + step.Z;
                        tMax.Z += tDelta.Z;
                    }
                }
            }

            if (newMouseOn != hoverVoxel)
            {
                hoverVoxel = newMouseOn;
                AppContext.GetActiveTool().OnMouseMove();
            }

            // If the first cell is already solid, adjacent equals hover; the tool gets a separate
            // OnAdjacentMove for this cell.
            if (oldMouseOn != adjacentVoxel)
            {
                adjacentVoxel = oldMouseOn;
                AppContext.GetActiveTool().OnAdjacentMove();
            }
        }
    }
}

struct Plane
{
    public Vector3 normal;
    public float distance;
    public Plane(float x, float y, float z, float distance)
    {
        normal = new Vector3( x, y, z );
        this.distance = distance;
    }
    /// <summary>
    /// A result t means the hit is at ray.Origin + ray.Direction * t.
    /// </summary>
    public float? IntersectRay(Ray ray)
    {
        float den = Vector3.Dot(normal, ray.Direction);
        // A ray almost parallel to the plane has no hit.
        if ( System.Math.Abs( den ) < 0.00001f ) return null;
        // Example: the plane y = 3.5 (distance -3.5) and a ray from y = 10 pointing straight down
        // give (3.5 - 10) / -1 = 6.5.
        float result = ( -distance - Vector3.Dot( normal, ray.Origin ) ) / den;
        // Hits just behind the origin, within 1e-5, count as at the origin; anything further
        // behind is a miss.
        if ( result < -1e-5f ) return null;
        if ( result < 0.0f ) return 0.0f;
        return result;
    }
}
