/*
 * Replaces voxels of the clicked color with the primary color in one of three ways, chosen by
 * checkboxes on the main form: every matching voxel in the volume or slice, a face-connected flood
 * through the volume, or a flood within the slice perpendicular to the current axis. With
 * MatchAlpha checked, a voxel matches when its alpha equals the clicked voxel's alpha, whatever
 * its RGB. Undo state is recorded once before any write. Both flood fills use an explicit stack of
 * coordinates rather than recursion.
 */
using System;
namespace Paint3D.Tools {

	using Paint3D.Utilities;

	[Label("Fills the selected same-color/same-alpha 2D or 3D area of the image with another color.")]
	[ToolName("Fill [4]")]
	internal sealed class FillTool : Tool {

		#region Constructors

		public FillTool() {
		}

		#endregion

		#region Public Methods

		public override string[] GetHints() {
			return new string[] { StringResources.GetString(-1142234826), StringResources.GetString(-1142231885), StringResources.GetString(-1142231936) };
		}

		#region Notifications

		public override void HandleClick() {
			if (AppContext.GetDocument().IsInBounds(AppContext.GetEditorState().GetHoverVoxel())) {
				Color colorToReplace = AppContext.GetDocument().GetVoxel(AppContext.GetEditorState().GetHoverVoxel());
				Color replacementColor = AppContext.GetEditorState().GetPrimaryColor();
				// An exact color match means there is nothing to change, so no undo entry is
				// recorded.
				if (colorToReplace == replacementColor) {
					return;
				}
				AppContext.GetEditorState().GetUndoManager().RecordChange();
				// Global takes precedence over the 3D and plane modes.
				if (AppContext.GetMainForm().GlobalCheck.Checked) {
					FillAll(colorToReplace, replacementColor, AppContext.GetEditorState().GetHoverVoxel());
				} else if (AppContext.GetMainForm().Work3DCheck.Checked) {
					FloodFillVolume(colorToReplace, replacementColor, AppContext.GetEditorState().GetHoverVoxel());
				} else {
					FloodFillPlane(colorToReplace, replacementColor, AppContext.GetEditorState().GetHoverVoxel());
				}
			}
		}

		#endregion

		#endregion

		#region Private Methods

		private void FillAll(Color colorToReplace, Color replacement, VoxelCoord test) {
			bool matchAlpha = AppContext.GetMainForm().MatchAlphaCheck.Checked;
			byte alphaToMatch = colorToReplace.A;
			int minX = 0, minY = 0, minZ = 0;
			int maxX = AppContext.GetDocument().GetWidth() - 1, maxY = AppContext.GetDocument().GetHeight() - 1, maxZ = AppContext.GetDocument().GetDepth() - 1;
			// In 2D mode the scan shrinks to one slice through the clicked voxel: the range of the
			// current axis's coordinate collapses to the clicked value. In 3D mode, test is not
			// used.
			if (!AppContext.GetMainForm().Work3DCheck.Checked) {
				if (AppContext.GetEditorState().GetAxis() == Axis.X) {
					minX = maxX = test.X;
				} else if (AppContext.GetEditorState().GetAxis() == Axis.Y) {
					minY = maxY = test.Y;
				} else {
					minZ = maxZ = test.Z;
				}
			}
			for (int i = minX; i <= maxX; i++) {
				for (int j = minY; j <= maxY; j++) {
					for (int k = minZ; k <= maxZ; k++) {
						// Scans and writes in the same pass. A voxel already changed to the
						// replacement can match again only if alpha matching is on and the alphas
						// agree, and rewriting it then has no effect.
						if (matchAlpha ? AppContext.GetDocument().GetVoxel(i, j, k).A == alphaToMatch : AppContext.GetDocument().GetVoxel(i, j, k) == colorToReplace) {
							AppContext.GetDocument().SetVoxel(i, j, k, replacement);
						}
					}
				}
			}
		}

		private void FloodFillPlane(Color colorToReplace, Color replacement, VoxelCoord test) {
			bool matchAlpha = AppContext.GetMainForm().MatchAlphaCheck.Checked;
			byte alphaToMatch = colorToReplace.A;
			System.Collections.Generic.Stack<VoxelCoord> stk = new System.Collections.Generic.Stack<VoxelCoord>();
			stk.Push(test);
			while (stk.Count != 0) {
				test = stk.Pop();                                                                                       // Pop stack.
				// The popped voxel is filled without rechecking it, so the start voxel is always
				// filled. A coordinate pushed twice is simply set twice.
				AppContext.GetDocument().SetVoxel(test, replacement);                                                      // Fill current position.
				foreach (VoxelCoord cur1 in test.GetPlaneNeighbors4(AppContext.GetEditorState().GetAxis())) {     // Check neighbors 1.
					if (AppContext.GetDocument().IsInBounds(cur1)) {
						// The != replacement test stops the fill from revisiting voxels it has
						// already painted, which would otherwise loop forever when alpha matching
						// and the replacement keeps the same alpha. It also means pre-existing
						// replacement-colored voxels act as walls.
						if ((matchAlpha ? AppContext.GetDocument().GetVoxel(cur1).A == alphaToMatch : AppContext.GetDocument().GetVoxel(cur1) == colorToReplace) && AppContext.GetDocument().GetVoxel(cur1) != replacement) {
							stk.Push(cur1);                                                                             // Push color into stack if it matches color in recieved bitmap at selected point.
						}
					}
				}
			}
		}

		private void FloodFillVolume(Color colorToReplace, Color replacement, VoxelCoord test) {
			bool matchAlpha = AppContext.GetMainForm().MatchAlphaCheck.Checked;
			byte alphaToMatch = colorToReplace.A;
			System.Collections.Generic.Stack<VoxelCoord> stk = new System.Collections.Generic.Stack<VoxelCoord>();
			stk.Push(test);
			while (stk.Count != 0) {
				test = stk.Pop();                                                           // Pop stack.
				AppContext.GetDocument().SetVoxel(test, replacement);                          // Fill current position.
				// Same flood as the plane version, but expanding to the face neighbors in all
				// three dimensions.
				foreach (VoxelCoord cur in test.GetFaceNeighbors()) {                       // Check neighbors 2.
					if (AppContext.GetDocument().IsInBounds(cur)) {
						if ((matchAlpha ? AppContext.GetDocument().GetVoxel(cur).A == alphaToMatch : AppContext.GetDocument().GetVoxel(cur) == colorToReplace) && AppContext.GetDocument().GetVoxel(cur) != replacement) {
							stk.Push(cur);                                                  // Push color into stack if it matches color in recieved bitmap at selected point.
						}
					}
				}
			}
		}

		#endregion

	}

}
