/*
 * Draws a line of brush stamps between two clicked voxels, through a disposable Preview copy of
 * the voxels. When not drawing, each move stamps the brush at the hover so the user sees its
 * footprint. The first click stores the start and the brush size at that moment. Later moves
 * rebuild Preview, walk a 3D Bresenham line from start to the hovered end, and stamp a plane or
 * volume brush at each visited voxel. If the size box changed since the start, the brush size is
 * interpolated along the line. The second click records undo and plots the preview into the
 * document.
 */
using System;
namespace Paint3D.Tools {

	using Paint3D.Utilities;

	[Label("Draws a 2D or 3D line between a starting point and size and an ending point and size.")]
	[ToolName("Line [2]")]
	internal sealed class LineTool : Tool {

		#region Private Fields

		/// <summary>
		/// drawing is true between the two clicks. start and startSize are captured by the first
		/// click, and end is refreshed on every move.
		/// </summary>
		private bool drawing;
		private VoxelCoord start, end;
		private int startSize;

		#endregion

		#region Overrides

		public override string[] GetHints() {
			return new string[] { StringResources.GetString(-1142234826), StringResources.GetString(-1142233839), StringResources.GetString(-1142234671) };
		}

		#endregion

		#region Constructors

		public LineTool() {
		}

		#endregion

		#region Public Methods

		public override void Reset() {
			drawing = false;
			base.Reset();
		}

		#region Notifications

		public override void OnMouseMove() {
			if (drawing) {
				// Starts from an unmodified copy each move, so the previous end point's line does
				// not remain.
				Preview = (Color[,,])AppContext.GetDocument().GetVoxels().Clone();

				Action<VoxelCoord> brush;
				if (AppContext.GetMainForm().Work3DCheck.Checked) {
					brush = DrawVolumeBrush;
				} else {
					brush = DrawPlaneBrush;
				}

				end = AppContext.GetEditorState().GetHoverVoxel();

				// Holding Shift snaps the end onto the direction from start closest to the cursor.
				if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift) != 0) {
					end = SnapToNearestDirection(start, end);
				}

				TraverseLine(start, end, brush);
				// Shows signed inclusive extents per axis. Start X 2 with end X 5 gives 4, end X 0
				// gives -3, and an equal X gives 1.
				SetStatus((end.X - start.X + (end.X - start.X >= 0 ? 1 : -1)) + StringResources.GetString(-1142233093) + (end.Y - start.Y + (end.Y - start.Y >= 0 ? 1 : -1)) + StringResources.GetString(-1142233093) + (end.Z - start.Z + (end.Z - start.Z >= 0 ? 1 : -1)));
				return;
			}

			// Not drawing: a fresh preview with a single brush stamp at the hover.
			Preview = (Color[,,])AppContext.GetDocument().GetVoxels().Clone();
			if (AppContext.GetMainForm().Work3DCheck.Checked) {
				DrawVolumeBrush(AppContext.GetEditorState().GetHoverVoxel());
			} else {
				DrawPlaneBrush(AppContext.GetEditorState().GetHoverVoxel());
			}
		}

		public override void HandleClick() {
			// The first click also builds the preview at once, so the start stamp appears before
			// any move.
			if (!drawing) {
				start = AppContext.GetEditorState().GetHoverVoxel();
				startSize = (int)AppContext.GetMainForm().BrushSizeBox.Value;
				drawing = true;
				OnMouseMove();
				return;
			}
			// Redraws at the click position so the committed line ends exactly where clicked, then
			// saves undo state before the write.
			OnMouseMove();
			AppContext.GetEditorState().GetUndoManager().RecordChange();
			AppContext.GetDocument().PlotColors(Preview);
			drawing = false;
			SetStatus(StringResources.GetString(-1142233772));
			Preview = null;
		}

		#endregion

		#endregion

		#region Private Methods

		private void DrawPlaneBrush(VoxelCoord point3) {

			bool squareSize = !AppContext.GetMainForm().RoundCheck.Checked; //just a setting
			Color replacementColor = AppContext.GetEditorState().GetPrimaryColor();
			int size = (int)AppContext.GetMainForm().BrushSizeBox.Value;
			int sizeSquared = size * size;

			// When the size box changed since the first click, size scales with distance from
			// start. Start size 1 and current size 5 give 3 at the midpoint. Square brushes round
			// the result while round brushes take the ceiling, and the radius² comes from the
			// unrounded value: 2.5 gives extent 3 and limit 6. The end != start test avoids
			// dividing by a zero length.
			if (drawing && size != startSize && end != start) {
				float interpolatedSize = startSize + (size - startSize) * ((point3 - start).ToVector3().Length() / (end - start).ToVector3().Length());
				size = (int)(squareSize ? Math.Round(interpolatedSize) : Math.Ceiling(interpolatedSize));
				sizeSquared = (int)Math.Truncate(interpolatedSize * interpolatedSize);
			}

			// The brush is a square or disc in the slice through point3 perpendicular to the
			// current axis, so that coordinate stays fixed.
			if (AppContext.GetEditorState().GetAxis() == Axis.X) {
				int fixedX = point3.X;
				for (int j = point3.Y - size; j <= point3.Y + size; j++) {
					for (int k = point3.Z - size; k <= point3.Z + size; k++) {
						VoxelCoord loc = new VoxelCoord(fixedX, j, k);
						if (AppContext.GetDocument().IsInBounds(loc)) {
							if (squareSize) { //no circles!
								Preview[loc.X, loc.Y, loc.Z] = replacementColor;
							} else {
								VoxelCoord distance = loc - point3;
								// Round test uses only the two in-plane offsets.
								if (distance.Y * distance.Y + distance.Z * distance.Z <= sizeSquared) {
									Preview[loc.X, loc.Y, loc.Z] = replacementColor;
								}
							}
						}
					}
				}
			} else if (AppContext.GetEditorState().GetAxis() == Axis.Y) {
				int fixedY = point3.Y;
				for (int i = point3.X - size; i <= point3.X + size; i++) {
					for (int k = point3.Z - size; k <= point3.Z + size; k++) {
						VoxelCoord loc = new VoxelCoord(i, fixedY, k);
						if (AppContext.GetDocument().IsInBounds(loc)) {
							if (squareSize) { //no circles!
								Preview[loc.X, loc.Y, loc.Z] = replacementColor;
							} else {
								VoxelCoord distance = loc - point3;
								if (distance.X * distance.X + distance.Z * distance.Z <= sizeSquared) {
									Preview[loc.X, loc.Y, loc.Z] = replacementColor;
								}
							}
						}
					}
				}
			} else {
				int fixedZ = point3.Z;
				for (int i = point3.X - size; i <= point3.X + size; i++) {
					for (int j = point3.Y - size; j <= point3.Y + size; j++) {
						VoxelCoord loc = new VoxelCoord(i, j, fixedZ);
						if (AppContext.GetDocument().IsInBounds(loc)) {
							if (squareSize) { //no circles!
								Preview[loc.X, loc.Y, loc.Z] = replacementColor;
							} else {
								VoxelCoord distance = loc - point3;
								if (distance.X * distance.X + distance.Y * distance.Y <= sizeSquared) {
									Preview[loc.X, loc.Y, loc.Z] = replacementColor;
								}
							}
						}
					}
				}
			}
		}

		private void DrawVolumeBrush(VoxelCoord a) {

			bool squareSize = !AppContext.GetMainForm().RoundCheck.Checked; //just a setting
			Color replacementColor = AppContext.GetEditorState().GetPrimaryColor();
			int size = (int)AppContext.GetMainForm().BrushSizeBox.Value;
			int sizeSquared = size * size;

			if (drawing && size != startSize && end != start) {
				float interpolatedSize = startSize + (size - startSize) * ((a - start).ToVector3().Length() / (end - start).ToVector3().Length());
				size = (int)(squareSize ? Math.Round(interpolatedSize) : Math.Ceiling(interpolatedSize));
				sizeSquared = (int)Math.Truncate(interpolatedSize * interpolatedSize);
			}

			for (int i = a.X - size; i <= a.X + size; i++) {
				for (int j = a.Y - size; j <= a.Y + size; j++) {
					for (int k = a.Z - size; k <= a.Z + size; k++) {
						VoxelCoord loc = new VoxelCoord(i, j, k);
						if (AppContext.GetDocument().IsInBounds(loc)) {
							if (squareSize) { //no circles!
								Preview[loc.X, loc.Y, loc.Z] = replacementColor;
							} else {
								VoxelCoord dist = loc - a;
								if (dist.X * dist.X + dist.Y * dist.Y + dist.Z * dist.Z <= sizeSquared) {
									Preview[loc.X, loc.Y, loc.Z] = replacementColor;
								}
							}
						}
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// Visits every voxel of a 3D Bresenham line from a to b inclusive, calling g on each. The
		/// axis with the largest absolute difference drives the loop, with ties going to X, then Y.
		/// Each minor axis keeps an error term that starts at 2·minor − major. When that term is
		/// positive the minor coordinate steps and the term drops by 2·major. Each step then adds
		/// 2·minor. When a equals b, only a is visited.
		/// </summary>
		public static void TraverseLine(VoxelCoord a, VoxelCoord b, Action<VoxelCoord> g) {
			VoxelCoord l = a;
			VoxelCoord difference = b - a;
			VoxelCoord mod = difference.Sign();
			VoxelCoord dtemp = difference.Abs();
			VoxelCoord dabs = 2 * dtemp;
			VoxelCoord slopeErrorAccounting = dabs;
			// Trace of a=(0,0,0), b=(4,2,0): the Y error starts at 0. It visits (0,0,0), (1,0,0),
			// (2,1,0) and (3,1,0), stepping Y at the second and fourth steps, then the final call
			// visits (4,2,0).
			if (dtemp.X >= Math.Max(dtemp.Y, dtemp.Z)) {
				slopeErrorAccounting.Y = slopeErrorAccounting.Y - dtemp.X;
				slopeErrorAccounting.Z = slopeErrorAccounting.Z - dtemp.X;
				for (int i = 1; i <= dtemp.X; i++) {
					g(l);
					if (slopeErrorAccounting.Y > 0) {
						l.Y = l.Y + mod.Y;
						slopeErrorAccounting.Y = slopeErrorAccounting.Y - dabs.X;
					}
					if (slopeErrorAccounting.Z > 0) {
						l.Z = l.Z + mod.Z;
						slopeErrorAccounting.Z = slopeErrorAccounting.Z - dabs.X;
					}
					slopeErrorAccounting.Y = slopeErrorAccounting.Y + dabs.Y;
					slopeErrorAccounting.Z = slopeErrorAccounting.Z + dabs.Z;
					l.X = l.X + mod.X;
				}
			} else if (dtemp.Y >= Math.Max(dtemp.X, dtemp.Z)) {
				slopeErrorAccounting.X = slopeErrorAccounting.X - dtemp.Y;
				slopeErrorAccounting.Z = slopeErrorAccounting.Z - dtemp.Y;
				for (int i = 1; i <= dtemp.Y; ++i) {
					g(l);
					if (slopeErrorAccounting.X > 0) {
						l.X = l.X + mod.X;
						slopeErrorAccounting.X = slopeErrorAccounting.X - dabs.Y;
					}
					if (slopeErrorAccounting.Z > 0) {
						l.Z = l.Z + mod.Z;
						slopeErrorAccounting.Z = slopeErrorAccounting.Z - dabs.Y;
					}
					slopeErrorAccounting.X = slopeErrorAccounting.X + dabs.X;
					slopeErrorAccounting.Z = slopeErrorAccounting.Z + dabs.Z;
					l.Y = l.Y + mod.Y;
				}
			} else {
				slopeErrorAccounting.X = slopeErrorAccounting.X - dtemp.Z;
				slopeErrorAccounting.Y = slopeErrorAccounting.Y - dtemp.Z;
				for (int i = 1; i <= dtemp.Z; ++i) {
					g(l);
					if (slopeErrorAccounting.X > 0) {
						l.X = l.X + mod.X;
						slopeErrorAccounting.X = slopeErrorAccounting.X - dabs.Z;
					}
					if (slopeErrorAccounting.Y > 0) {
						l.Y = l.Y + mod.Y;
						slopeErrorAccounting.Y = slopeErrorAccounting.Y - dabs.Z;
					}
					slopeErrorAccounting.X = slopeErrorAccounting.X + dabs.X;
					slopeErrorAccounting.Y = slopeErrorAccounting.Y + dabs.Y;
					l.Z = l.Z + mod.Z;
				}
			}
			// The loop visits one voxel per major step, excluding b, so this call adds the end
			// point.
			g(l);
		}

		/// <summary>
		/// Picks, from VoxelCoord.AllOffsets, the direction with the greatest cosine to the
		/// start-to-end vector, then keeps the original length along that direction and rounds to
		/// voxels.
		/// </summary>
		public static VoxelCoord SnapToNearestDirection(VoxelCoord a, VoxelCoord b) {
			VoxelCoord forward = b - a;
			Vector3 direction = forward.ToVector3().Normalize();
			float bestDot = float.MinValue;
			VoxelCoord bestOffset = VoxelCoord.AllOffsets[0];
			foreach (VoxelCoord offset in VoxelCoord.AllOffsets) {
				Vector3 candidate = offset.ToVector3().Normalize();
				float dot = Vector3.Dot(direction, candidate);
				if (dot > bestDot) {
					bestDot = dot;
					bestOffset = offset;
				}
			}
			// For example, if (1,0,0) wins for a forward vector of (7,1,0), length √50 ≈ 7.07
			// rounds to an end of a + (7,0,0).
			Vector3 snapped = bestOffset.ToVector3().Normalize() * forward.Length();
			return a + new VoxelCoord((int)Math.Round(snapped.X), (int)Math.Round(snapped.Y), (int)Math.Round(snapped.Z));
		}

	}

}
