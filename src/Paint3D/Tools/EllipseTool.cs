/*
 * Draws an ellipse or ellipsoid inscribed in the box spanned by two clicked voxels. The first
 * HandleClick stores StartPoint. Each move after that reclones the document into Preview and draws
 * the shape from StartPoint to the hover voxel. The second click redraws once more, notifies the
 * undo manager and commits Preview. If the corners share a coordinate the shape is flat in that
 * plane; otherwise it is a solid ellipsoid.
 */
using System;
using System.Windows.Forms;

namespace Paint3D.Tools {
    [ToolName("Ellipse/Ellipsoid [0]")]
    [Label("Draws an ellipse or ellipsoid between two points.")]
    sealed class EllipseTool : Tool {
        bool Started;
        VoxelCoord StartPoint;

        public EllipseTool() { }

        public override void Reset() {
            Started = false;
            base.Reset();
        }

        public override void OnMouseMove() {
            if (Started) {
                Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();

                VoxelCoord CornerA = StartPoint;
                VoxelCoord CornerB = AppContext.GetEditorState().GetHoverVoxel();
                // With Shift held, the corner is passed through RectangleTool.ConstrainToAxis
                // before both the shape and the status are computed.
                if ((Control.ModifierKeys & Keys.Shift) != 0) CornerB = RectangleTool.ConstrainToAxis(CornerA, CornerB);
                //checks which axes are common to CornerA and CornerB and performs the
                //calculations on the reduced vector space. This improves
                //drawing performance greatly since a 2D circle takes far less checks than a 3D sphere.
                if (CornerA.X == CornerB.X) DrawOneCommonAxis(CornerA, CornerB, Axis.X);
                else if (CornerA.Y == CornerB.Y) DrawOneCommonAxis(CornerA, CornerB, Axis.Y);
                else if (CornerA.Z == CornerB.Z) DrawOneCommonAxis(CornerA, CornerB, Axis.Z);
                else DrawNoCommonAxes(CornerA, CornerB);

                // The status shows inclusive extents per axis: corners at X = 2 and X = 5 report
                // 4.
                SetStatus(
                    (Math.Abs(CornerB.X - CornerA.X) + 1).ToString() + StringResources.GetString(-1142233093) +
                    (Math.Abs(CornerB.Y - CornerA.Y) + 1) + StringResources.GetString(-1142233093) +
                    (Math.Abs(CornerB.Z - CornerA.Z) + 1));
            }
        }

        public override void HandleClick() {
            if (!Started) {
                StartPoint = AppContext.GetEditorState().GetHoverVoxel();
                Started = true;
                OnMouseMove();
            } else {
                // The move handler runs again so the committed shape reflects the current hover
                // voxel and Shift state.
                OnMouseMove();
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                AppContext.GetDocument().PlotColors(Preview);
                Started = false;
                SetStatus(StringResources.GetString(-1142233772));
                Preview = null;
            }
        }

        /// <summary>
        /// Each in-plane coordinate is normalised to the range −0.5..0.5 across the box and kept
        /// when it lies within radius 0.5, which gives the ellipse touching all four box edges.
        /// Example: Y from 0 to 4 gives YSize 4, so Y = 0, 2 and 4 map to −0.5, 0 and 0.5.
        /// </summary>
        void DrawOneCommonAxis(VoxelCoord CornerA, VoxelCoord CornerB, Axis Direction) {
            Utilities.Color C = AppContext.GetEditorState().GetPrimaryColor();
            int MinX = Math.Min(CornerA.X, CornerB.X);
            int MinY = Math.Min(CornerA.Y, CornerB.Y);
            int MinZ = Math.Min(CornerA.Z, CornerB.Z);
            int MaxX = Math.Max(CornerA.X, CornerB.X);
            int MaxY = Math.Max(CornerA.Y, CornerB.Y);
            int MaxZ = Math.Max(CornerA.Z, CornerB.Z);
            float XSize = MaxX - MinX;
            float YSize = MaxY - MinY;
            float ZSize = MaxZ - MinZ;
            if (Direction == Axis.X) {
                // The normalisation divides by the in-plane sizes, so a box that collapses to a
                // line or a single voxel draws nothing and Preview stays the plain clone.
                if ((YSize == 0) | (ZSize == 0)) return;
                for (int Y = MinY; Y <= MaxY; ++Y)
                    for (int Z = MinZ; Z <= MaxZ; ++Z)
                        if (AppContext.GetDocument().IsInBounds(MinX, Y, Z)) {
                            float NY = ((Y - MinY) / YSize) - 0.5f;
                            float NZ = ((Z - MinZ) / ZSize) - 0.5f;
                            if (NY * NY + NZ * NZ <= 0.25f) Preview[MinX, Y, Z] = C;
                        }
            } else if (Direction == Axis.Y) {
                if ((XSize == 0) | (ZSize == 0)) return;
                for (int X = MinX; X <= MaxX; ++X)
                    for (int Z = MinZ; Z <= MaxZ; ++Z)
                        if (AppContext.GetDocument().IsInBounds(X, MinY, Z)) {
                            float NX = ((X - MinX) / XSize) - 0.5f;
                            float NZ = ((Z - MinZ) / ZSize) - 0.5f;
                            if (NX * NX + NZ * NZ <= 0.25f) Preview[X, MinY, Z] = C;
                        }
            } else if (Direction == Axis.Z) {
                if ((XSize == 0) | (YSize == 0)) return;
                for (int X = MinX; X <= MaxX; ++X)
                    for (int Y = MinY; Y <= MaxY; ++Y)
                        if (AppContext.GetDocument().IsInBounds(X, Y, MinZ)) {
                            float NX = ((X - MinX) / XSize) - 0.5f;
                            float NY = ((Y - MinY) / YSize) - 0.5f;
                            if (NX * NX + NY * NY <= 0.25f) Preview[X, Y, MinZ] = C;
                        }
            }
        }

        /// <summary>
        /// Example for a box spanning 0..2 on every axis: the centre maps to 0 and the six face
        /// centres to exactly 0.25, so all seven are kept. Edge and corner cells exceed 0.25, so 7
        /// voxels are drawn in total.
        /// </summary>
        void DrawNoCommonAxes(VoxelCoord CornerA, VoxelCoord CornerB) {
            Utilities.Color C = AppContext.GetEditorState().GetPrimaryColor();
            int MinX = Math.Min(CornerA.X, CornerB.X);
            int MinY = Math.Min(CornerA.Y, CornerB.Y);
            int MinZ = Math.Min(CornerA.Z, CornerB.Z);
            int MaxX = Math.Max(CornerA.X, CornerB.X);
            int MaxY = Math.Max(CornerA.Y, CornerB.Y);
            int MaxZ = Math.Max(CornerA.Z, CornerB.Z);
            float XSize = MaxX - MinX, YSize = MaxY - MinY, ZSize = MaxZ - MinZ;
            if ((XSize == 0) | (YSize == 0) | (ZSize == 0)) return;
            for (int X = MinX; X <= MaxX; ++X)
                for (int Y = MinY; Y <= MaxY; ++Y)
                    for (int Z = MinZ; Z <= MaxZ; ++Z)
                        if (AppContext.GetDocument().IsInBounds(X, Y, Z)) {
                            float NX = ((X - MinX) / XSize) - 0.5f;
                            float NY = ((Y - MinY) / YSize) - 0.5f;
                            float NZ = ((Z - MinZ) / ZSize) - 0.5f;
                            if (NX * NX + NY * NY + NZ * NZ <= 0.25f) Preview[X, Y, Z] = C;
                        }
        }
    }
}
