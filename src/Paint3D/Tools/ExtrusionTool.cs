/*
 * Drives a three-click extrusion: the first click picks a corner, the second picks an opposite
 * corner that must share an X, Y or Z coordinate with it, and the third commits. The two private
 * flags hold the current stage and decide what each mouse move and click does. While the base is
 * being chosen, moves only show a bounding-box overlay and size readout. Once extruding, each move
 * rebuilds Preview from a fresh copy of the voxels and calls Extrusion, which copies the base
 * rectangle layer by layer toward the hovered voxel. The last click records undo, then plots
 * Preview into the document.
 */
using System;
namespace Paint3D.Tools {

	using Paint3D.Utilities;

	[Label("Extrudes a 2D rectangle defined by two coplanar corner points up to the distance of a point to the plane. The back color is not ignored with Solid.")]
	[ToolName("Extrusion [8]")]
	internal sealed class ExtrusionTool : Tool {

		#region Private Fields

		/// <summary>
		/// Stage flags: both false means waiting for the first corner, selectingBase means waiting
		/// for a valid second corner, and extruding means the base is fixed and the hover sets the
		/// depth. Only one is true at a time.
		/// </summary>
		private bool selectingBase, extruding;
		/// <summary>
		/// Corners of the base rectangle. Both are read throughout extrusion, so secondCorner is
		/// set only once a click passes the coplanar test.
		/// </summary>
		private VoxelCoord firstCorner, secondCorner;

		#endregion

		#region Constructors

		public ExtrusionTool() {
		}

		#endregion

		#region Public Methods

		public override string[] GetHints() {
			return new string[] { StringResources.GetString(-1142233097) };
		}

		/// <summary>
		/// Returns to the first-click stage. The stored corners stay but are overwritten before
		/// they are next read.
		/// </summary>
		public override void Reset() {
			selectingBase = false;
			extruding = false;
			base.Reset();
		}

		#region Notifications

		public override void OnMouseMove() {
			if (selectingBase) {

				// The box is shown only when the hover shares at least one coordinate with the
				// first corner, so the two points span a flat rectangle. For example, first
				// (2,3,4) and hover (2,6,9) give sizes 1, 4 and 6, each inclusive through the +1,
				// separated by a resource string.
				if (firstCorner.X == AppContext.GetEditorState().GetHoverVoxel().X || firstCorner.Y == AppContext.GetEditorState().GetHoverVoxel().Y || firstCorner.Z == AppContext.GetEditorState().GetHoverVoxel().Z) {
					SetStatus((Math.Abs(AppContext.GetEditorState().GetHoverVoxel().X - firstCorner.X) + 1) + StringResources.GetString(-1142233093) + (Math.Abs(AppContext.GetEditorState().GetHoverVoxel().Y - firstCorner.Y) + 1) + StringResources.GetString(-1142233093) + (Math.Abs(AppContext.GetEditorState().GetHoverVoxel().Z - firstCorner.Z) + 1));
					SetOverlayVisible(true);
					SetBoundsMin(VoxelCoord.Min(firstCorner, AppContext.GetEditorState().GetHoverVoxel()));
					SetBoundsMax(VoxelCoord.Max(firstCorner, AppContext.GetEditorState().GetHoverVoxel()));
					return;
				}
				// A hover off every plane through the first corner shows a resource message and
				// hides the box instead of a misleading size.
				SetStatus(StringResources.GetString(-1142233772));
				SetOverlayVisible(false);

			} else if (extruding) {

				// Each move starts from an unmodified copy of the document, so the previous
				// depth's extrusion never lingers in the preview.
				Preview = (Color[,,])AppContext.GetDocument().GetVoxels().Clone();
				Extrusion();

			}
		}

		public override void HandleClick() {
			// The first click only stores the anchor corner. No voxels change until the third
			// click.
			if (!selectingBase && !extruding) {
				firstCorner = AppContext.GetEditorState().GetHoverVoxel();
				selectingBase = true;
			} else if (selectingBase) {
				secondCorner = AppContext.GetEditorState().GetHoverVoxel();
				// A second corner that shares no coordinate leaves the tool in base selection, so
				// the user simply clicks again.
				if (firstCorner.X == secondCorner.X || firstCorner.Y == secondCorner.Y || firstCorner.Z == secondCorner.Z) {
					selectingBase = false;
					extruding = true;
					// Builds the first preview at once rather than waiting for the next mouse
					// move.
					OnMouseMove();
				}
			} else {
				// Refreshes the preview at the current hover so the committed result matches the
				// click position, then saves undo state before overwriting the document.
				OnMouseMove();
				AppContext.GetEditorState().GetUndoManager().RecordChange();
				AppContext.GetDocument().PlotColors(Preview);
				extruding = false;
				Preview = null;
				SetStatus(StringResources.GetString(-1142233772));
				SetOverlayVisible(false);
			}
		}

		#endregion

		#endregion

		#region Private Methods

		private void Extrusion() {

			VoxelCoord target = AppContext.GetEditorState().GetHoverVoxel();                          // Destination voxel location.
			bool solid = AppContext.GetMainForm().SolidCheck.Checked;
			Color backColor = AppContext.GetEditorState().GetSecondaryColor();

#pragma warning disable IDE0018

			int minX, maxX, minY, maxY, minZ, maxZ;                                                     // Determination of the rectangular prism.
			VoxelCoord source;                                                                          // Position of effected voxel.
			int i, j, k;                                                                                // Extra runners for 2D fill.

			// The first shared coordinate picks the base plane, checked X, then Y, then Z. The ±1
			// skips the base layer. First X 5 with target X 8 gives layers 6..8, and target 2
			// gives 2..4. A target on the base gives min 5 and max 5, so the base copies onto
			// itself.
			if (firstCorner.X == secondCorner.X) {
				minX = Math.Min(firstCorner.X + 1, target.X);
				maxX = Math.Max(firstCorner.X - 1, target.X);
				minY = Math.Min(firstCorner.Y, secondCorner.Y);
				maxY = Math.Max(firstCorner.Y, secondCorner.Y);
				minZ = Math.Min(firstCorner.Z, secondCorner.Z);
				maxZ = Math.Max(firstCorner.Z, secondCorner.Z);
				for (j = minY; j <= maxY; j++) {
					for (k = minZ; k <= maxZ; k++) {
						source = new VoxelCoord(firstCorner.X, j, k);
						if (AppContext.GetDocument().IsInBounds(source)) {
							for (i = minX; i <= maxX; i++) {
								VoxelCoord destination = new VoxelCoord(i, j, k);
								if (AppContext.GetDocument().IsInBounds(destination)) {
									// Unless Solid is checked, base voxels matching the secondary
									// color are not copied, so the preview keeps whatever was
									// already in those destination cells.
									if (solid || AppContext.GetDocument().GetVoxel(source) != backColor) {
										Preview[destination.X, destination.Y, destination.Z] = AppContext.GetDocument().GetVoxel(source);
									}
								}
							}
						}
					}
				}
				if (extruding) {
					SetOverlayVisible(true);
					// The overlay box includes the base layer, unlike the copied range, so it
					// spans from the base plane to the target.
					SetBoundsMin(new VoxelCoord(Math.Min(firstCorner.X, target.X), minY, minZ));
					SetBoundsMax(new VoxelCoord(Math.Max(firstCorner.X, target.X), maxY, maxZ));
					// Reports the inclusive extent of the selection as three counts separated by a
					// resource string.
					SetStatus((GetSelectionEnd().X - GetSelectionStart().X + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Y - GetSelectionStart().Y + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Z - GetSelectionStart().Z + 1));
				}
			} else if (firstCorner.Y == secondCorner.Y) {
				minX = Math.Min(firstCorner.X, secondCorner.X);
				maxX = Math.Max(firstCorner.X, secondCorner.X);
				minY = Math.Min(firstCorner.Y + 1, target.Y);
				maxY = Math.Max(firstCorner.Y - 1, target.Y);
				minZ = Math.Min(firstCorner.Z, secondCorner.Z);
				maxZ = Math.Max(firstCorner.Z, secondCorner.Z);
				for (i = minX; i <= maxX; i++) {
					for (k = minZ; k <= maxZ; k++) {
						source = new VoxelCoord(i, firstCorner.Y, k);
						if (AppContext.GetDocument().IsInBounds(source)) {
							for (j = minY; j <= maxY; j++) {
								VoxelCoord destination = new VoxelCoord(i, j, k);
								if (AppContext.GetDocument().IsInBounds(destination)) {
									if (solid || AppContext.GetDocument().GetVoxel(source) != backColor) {
										Preview[destination.X, destination.Y, destination.Z] = AppContext.GetDocument().GetVoxel(source);
									}
								}
							}
						}
					}
				}
				if (extruding) {
					SetOverlayVisible(true);
					SetBoundsMin(new VoxelCoord(minX, Math.Min(firstCorner.Y, target.Y), minZ));
					SetBoundsMax(new VoxelCoord(maxX, Math.Max(firstCorner.Y, target.Y), maxZ));
					SetStatus((GetSelectionEnd().X - GetSelectionStart().X + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Y - GetSelectionStart().Y + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Z - GetSelectionStart().Z + 1));
				}
			} else {
				minX = Math.Min(firstCorner.X, secondCorner.X);
				maxX = Math.Max(firstCorner.X, secondCorner.X);
				minY = Math.Min(firstCorner.Y, secondCorner.Y);
				maxY = Math.Max(firstCorner.Y, secondCorner.Y);
				minZ = Math.Min(firstCorner.Z + 1, target.Z);
				maxZ = Math.Max(firstCorner.Z - 1, target.Z);
				for (i = minX; i <= maxX; i++) {
					for (j = minY; j <= maxY; j++) {
						source = new VoxelCoord(i, j, firstCorner.Z);
						if (AppContext.GetDocument().IsInBounds(source)) {
							for (k = minZ; k <= maxZ; k++) {
								VoxelCoord destination = new VoxelCoord(i, j, k);
								if (AppContext.GetDocument().IsInBounds(destination)) {
									if (solid || AppContext.GetDocument().GetVoxel(source) != backColor) {
										Preview[destination.X, destination.Y, destination.Z] = AppContext.GetDocument().GetVoxel(source);
									}
								}
							}
						}
					}
				}
				if (extruding) {
					SetOverlayVisible(true);
					SetBoundsMin(new VoxelCoord(minX, minY, Math.Min(firstCorner.Z, target.Z)));
					SetBoundsMax(new VoxelCoord(maxX, maxY, Math.Max(firstCorner.Z, target.Z)));
					SetStatus((GetSelectionEnd().X - GetSelectionStart().X + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Y - GetSelectionStart().Y + 1) + StringResources.GetString(-1142233093) + (GetSelectionEnd().Z - GetSelectionStart().Z + 1));
				}
			}

#pragma warning restore IDE0018

		}

		#endregion

	}

}
