/*
 * Places voxels in the primary colour, or clears them when that colour has zero alpha, staging
 * every change in Preview, a clone of the document's voxels. With picking checked and a
 * nonzero-alpha colour it targets the voxel adjacent to the picked one through OnAdjacentMove;
 * otherwise it targets the hovered voxel through OnMouseMove. OnMouseDown starts a stroke, moves
 * keep adding while Started is set, and OnMouseUp commits Preview.
 */
using System;
using System.Windows.Forms;

namespace Paint3D.Tools {
    [ToolName("Add Voxel [I]")]
    [Label("Adds a voxel adjacent to the one pointed by the mouse " +
        "(in nearest mode) or at the mouse (in slice mode).")]
    sealed class AddVoxelTool : Tool {
        /// <summary>
        /// True between a press that started a stroke and the matching release. While it is set,
        /// Preview accumulates edits instead of being cloned again.
        /// </summary>
        bool Started = false;
    
        public AddVoxelTool() { }

        public override void Reset() {
            Started = false;
            base.Reset();
        }

        /// <summary>
        /// Before a stroke starts, every move reclones Preview, so only the single hovered change
        /// is previewed; during a stroke the edits accumulate. A voxel changes only when the edit
        /// would alter it: a nonzero-alpha colour fills an empty cell and a zero-alpha colour
        /// clears a filled one.
        /// </summary>
        public override void OnMouseMove() {
            if (!AppContext.GetEditorState().IsPickChecked() ||
                (AppContext.GetEditorState().GetPrimaryColor().A == 0)) {
                if (!Started) Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                VoxelCoord Pos = AppContext.GetEditorState().GetHoverVoxel();
                if (AppContext.GetDocument().IsInBounds(Pos))
                    if (((AppContext.GetEditorState().GetPrimaryColor().A != 0) &&
                        (Preview[Pos.X, Pos.Y, Pos.Z].A == 0)) ||
                        ((AppContext.GetEditorState().GetPrimaryColor().A == 0) &&
                        (Preview[Pos.X, Pos.Y, Pos.Z].A != 0)))
                        Preview[Pos.X, Pos.Y, Pos.Z] = AppContext.GetEditorState().GetPrimaryColor();
            }
        }

        public override void OnAdjacentMove() {
            if (AppContext.GetEditorState().IsPickChecked())
                if (AppContext.GetEditorState().GetPrimaryColor().A != 0) {
                    if (!Started) Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                    VoxelCoord Pos = AppContext.GetEditorState().GetAdjacentVoxel();
                    if (AppContext.GetDocument().IsInBounds(Pos) &&
                        (Preview[Pos.X, Pos.Y, Pos.Z].A == 0))
                        Preview[Pos.X, Pos.Y, Pos.Z] = AppContext.GetEditorState().GetPrimaryColor();
                }
        }

        public override void ClearPreview() {
            Preview = null;
        }

        /// <summary>
        /// The target must be in bounds before Started is set. The move handler called next then
        /// applies the first edit to the freshly cloned Preview.
        /// </summary>
        public override void OnMouseDown() {
            if (!Started) {
                if (AppContext.GetEditorState().IsPickChecked() &&
                    (AppContext.GetEditorState().GetPrimaryColor().A != 0)) {
                    if (AppContext.GetDocument().IsInBounds(AppContext.GetEditorState().GetAdjacentVoxel())) {
                        Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                        Started = true;
                        OnAdjacentMove();
                    }
                } else {
                    VoxelCoord Pos = AppContext.GetEditorState().GetHoverVoxel();
                    if (AppContext.GetDocument().IsInBounds(Pos)) {
                        Preview = (Utilities.Color[,,])AppContext.GetDocument().GetVoxels().Clone();
                        Started = true;
                        OnMouseMove();
                    }
                }
            }
        }

        /// <summary>
        /// The undo manager is called before PlotColors copies Preview into the document. A release
        /// without a started stroke does nothing.
        /// </summary>
        public override void OnMouseUp() {
            if (Started) {
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                AppContext.GetDocument().PlotColors(Preview);
                Started = false;
            }
        }
    }
}
