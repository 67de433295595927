/*
 * Stamps a square or round brush footprint, either in the current slice plane or as a 3D block,
 * along the path the mouse drags. Edits accumulate in Preview, a clone of the document's voxels,
 * and are committed on release. LastPoint marks where the previous move ended, so
 * LineTool.TraverseLine stamps the footprint along the whole segment to the new hover voxel.
 */
using System;
using System.Windows.Forms;

namespace Paint3D.Tools {
    [ToolName("Brush [B]")]
    [Label("Draws a free form 2D or 3D line, according to the selected size.")]
    class BrushTool : Tool {
        bool Started = false;

        /// <summary>
        /// The hover voxel at the end of the last handled move; the next dragged move draws from
        /// here.
        /// </summary>
        VoxelCoord LastPoint;

        /// <summary>
        /// EraserTool sets this flag to true so that both plot methods use the secondary colour.
        /// </summary>
        protected bool UseSecondaryColor = false;

        public BrushTool() { }

        public override string[] GetHints() {
            return new string[] { StringResources.GetString(-1142234826), StringResources.GetString(-1142233839),
                StringResources.GetString(-1142234671) };
        }

        public override void Reset() {
            Started = false;
            base.Reset();
        }

        /// <summary>
        /// Without a stroke, Preview is recloned on every move, so the footprint preview follows
        /// the cursor and leaves no trail. When the hover voxel is out of bounds, the preview shows
        /// the unchanged document.
        /// </summary>
        public override void OnMouseMove() {
            if (!Started) {
                Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                if (AppContext.GetDocument().IsInBounds(AppContext.GetEditorState().GetHoverVoxel())) {
                    if (AppContext.GetMainForm().Work3DCheck.Checked)
                        PlotSolid(AppContext.GetEditorState().GetHoverVoxel());
                    else PlotFlat(AppContext.GetEditorState().GetHoverVoxel());
                }
            } else {
                Action<VoxelCoord> A;
                if (AppContext.GetMainForm().Work3DCheck.Checked)
                    A = new Action<VoxelCoord>(PlotSolid);
                else A = new Action<VoxelCoord>(PlotFlat);
                // Joining the previous and current hover voxels stamps every voxel in between, not
                // just the positions where move events happened to arrive.
                LineTool.TraverseLine(LastPoint, AppContext.GetEditorState().GetHoverVoxel(), A);
                LastPoint = AppContext.GetEditorState().GetHoverVoxel();
            }
        }

        public override void ClearPreview() {
            Preview = null;
        }

        /// <summary>
        /// LastPoint is set to the pressed voxel before OnMouseMove runs, so the first segment both
        /// starts and ends there.
        /// </summary>
        public override void OnMouseDown() {
            if (!Started)
                if (AppContext.GetDocument().IsInBounds(AppContext.GetEditorState().GetHoverVoxel())) {
                    Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                    LastPoint = AppContext.GetEditorState().GetHoverVoxel();
                    Started = true;
                    OnMouseMove();
                }
        }

        /// <summary>
        /// Commits the stroke; the undo manager is called before PlotColors writes Preview into the
        /// document.
        /// </summary>
        public override void OnMouseUp() {
            if (Started) {
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                AppContext.GetDocument().PlotColors(Preview);
                Started = false;
            }
        }

        /// <summary>
        /// The brush size r is a half-width: the footprint spans 2r+1 cells along each in-plane
        /// axis, clipped to the document. With r = 1, square mode writes 3×3 = 9 cells, while round
        /// mode keeps cells whose squared offsets sum to at most 1: the centre and its four edge
        /// neighbours, 5 cells. With r = 0 only Pos is written.
        /// </summary>
        void PlotFlat(VoxelCoord Pos) {
            int r = (int)AppContext.GetMainForm().BrushSizeBox.Value;
            bool Smooth = AppContext.GetMainForm().RoundCheck.Checked;
            Utilities.Color C = (UseSecondaryColor ? AppContext.GetEditorState().GetSecondaryColor() : AppContext.GetEditorState().GetPrimaryColor());

            // The axis decides which coordinate stays fixed; with Axis.X the footprint lies in the
            // Y–Z plane at Pos.X. The last branch covers Axis.Z and any other value.
            if (AppContext.GetEditorState().GetAxis() == Axis.X) {
                int X = Pos.X;
                for (int Y = Pos.Y - r; Y <= (Pos.Y + r); ++Y) {
                    for (int Z = Pos.Z - r; Z <= (Pos.Z + r); ++Z) {
                        VoxelCoord N = new VoxelCoord(X, Y, Z);
                        if (AppContext.GetDocument().IsInBounds(N)) {
                            if (Smooth) {
                                VoxelCoord Delta = N - Pos;
                                if ((Delta.Y * Delta.Y + Delta.Z * Delta.Z) <= r * r)
                                    Preview[N.X, N.Y, N.Z] = C;
                            } else Preview[N.X, N.Y, N.Z] = C;
                        }
                    }
                }
            } else if (AppContext.GetEditorState().GetAxis() == Axis.Y) {
                int Y = Pos.Y;
                for (int X = Pos.X - r; X <= (Pos.X + r); ++X) {
                    for (int Z = Pos.Z - r; Z <= (Pos.Z + r); ++Z) {
                        VoxelCoord N = new VoxelCoord(X, Y, Z);
                        if (AppContext.GetDocument().IsInBounds(N)) {
                            if (Smooth) {
                                VoxelCoord Delta = N - Pos;
                                if ((Delta.X * Delta.X + Delta.Z * Delta.Z) <= r * r)
                                    Preview[N.X, N.Y, N.Z] = C;
                            } else Preview[N.X, N.Y, N.Z] = C;
                        }
                    }
                }
            } else {
                int Z = Pos.Z;
                for (int X = Pos.X - r; X <= (Pos.X + r); ++X) {
                    for (int Y = Pos.Y - r; Y <= (Pos.Y + r); ++Y) {
                        VoxelCoord N = new VoxelCoord(X, Y, Z);
                        if (AppContext.GetDocument().IsInBounds(N)) {
                            if (Smooth) {
                                VoxelCoord Delta = N - Pos;
                                if ((Delta.X * Delta.X + Delta.Y * Delta.Y) <= r * r)
                                    Preview[N.X, N.Y, N.Z] = C;
                            } else Preview[N.X, N.Y, N.Z] = C;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same rule in three dimensions. With r = 1, square mode fills a 3×3×3 block of 27
        /// cells, and round mode keeps the centre and its six face neighbours, 7 cells.
        /// </summary>
        void PlotSolid(VoxelCoord Pos) {
            int r = (int)AppContext.GetMainForm().BrushSizeBox.Value;
            bool Smooth = AppContext.GetMainForm().RoundCheck.Checked;
            Utilities.Color C = (UseSecondaryColor ? AppContext.GetEditorState().GetSecondaryColor() : AppContext.GetEditorState().GetPrimaryColor());

            for (int X = Pos.X - r; X <= (Pos.X + r); ++X) {
                for (int Y = Pos.Y - r; Y <= (Pos.Y + r); ++Y) {
                    for (int Z = Pos.Z - r; Z <= (Pos.Z + r); ++Z) {
                        VoxelCoord N = new VoxelCoord(X, Y, Z);
                        if (AppContext.GetDocument().IsInBounds(N)) {
                            if (Smooth) {
                                VoxelCoord Delta = N - Pos;
                                if ((Delta.X * Delta.X + Delta.Y * Delta.Y + Delta.Z * Delta.Z) <= r * r)
                                    Preview[N.X, N.Y, N.Z] = C;
                            } else Preview[N.X, N.Y, N.Z] = C;
                        }
                    }
                }
            }
        }
    }
}
