/*
 * Grows or erodes a voxel surface continuously while the mouse is held, much like sculpting.
 * OnMouseDown records undo and starts growth, Update runs each frame to decide how many voxels to
 * change, and GrowSurface does the change. GrowSurface snapshots occupancy around the hover into a
 * local grid and collects surface candidates within the brush. It scores each candidate by how
 * many solid voxels surround it, then orders them. With a square brush it sorts by depth along an
 * estimated outward normal; with a round brush it sorts by score. The first candidates in that
 * order are then written straight into the live voxel array. An opaque color adds voxels and a
 * fully transparent one removes them.
 */
using System;
namespace Paint3D.Tools {

	using Paint3D.Utilities;
	using System.Collections.Generic;

	[Label("Continuously grows surfaces within the selected size in a manner similar to sculpting.")]
	[ToolName("Grow [G]")]
	internal partial class GrowTool : Tool {

		#region Private Fields

		/// <summary>
		/// growing is set between the press and the release; remainder carries fractional voxel
		/// counts from one per-frame Update call to the next.
		/// </summary>
		private bool growing;
		private float remainder;

		/// <summary>
		/// When set, growth paints with the secondary color instead of the primary.
		/// </summary>
		protected bool useSecondaryColor;

		#endregion

		#region Constructors

		public GrowTool() {
		}

		#endregion

		#region Public Methods

		public override string[] GetHints() {
			return new string[] { StringResources.GetString(-1142233839), StringResources.GetString(-1142234671), StringResources.GetString(-1142233585) };
		}

		public override void Reset() {
			growing = false;
			base.Reset();
		}

		public override void Update(float strength) {
			if (growing) {
				Color replacementColor = useSecondaryColor ? AppContext.GetEditorState().GetSecondaryColor() : AppContext.GetEditorState().GetPrimaryColor();
				int size = (int)AppContext.GetMainForm().BrushSizeBox.Value;
				// Voxels to change per frame scale with the frame's strength and the GrowSpeed
				// box, at 0.001 per unit.
				float multiplier = 0.001f * strength * (float)AppContext.GetMainForm().GrowSpeedBox.Value;
				// Each pass changes about threshold voxels: size² for a brush, or half a voxel for
				// size 0. With multiplier 2.5 and size 2, passes 0 and 1 ask for 4 each and pass 2
				// asks for 4×0.5 = 2. A whole multiplier such as 2.0 never reaches i == 2, so no
				// partial pass runs.
				float threshold = size == 0 ? 0.5f : size * size;
				for (int i = 0; i < multiplier; i++) {
					// Hover is recomputed each pass because the previous pass may have changed the
					// surface under the cursor.
					AppContext.GetEditorState().UpdateHover();
					float difference = threshold;
					if (i == (int)multiplier) {
						difference *= multiplier - (float)Math.Truncate(multiplier);
					}
					// The fractional part carries into the next pass and frame. For size 0 the 0.5
					// steps give 0.5 (no change), then 1.0 (one voxel, remainder 0).
					difference += remainder;
					remainder = difference - (float)Math.Truncate(difference);
					if (difference >= 1f) {
						GrowSurface(AppContext.GetEditorState().GetHoverVoxel(), replacementColor, (int)difference);
					}
				}
			}
		}

		public override void OnMouseDown() {
			// Growth starts only over an in-bounds voxel, and undo is saved once for the whole
			// press rather than per frame.
			if (!growing && AppContext.GetDocument().IsInBounds(AppContext.GetEditorState().GetHoverVoxel())) {
				AppContext.GetEditorState().GetUndoManager().RecordChange();
				growing = true;
				remainder = 0;
			}
		}

		public override void OnMouseUp() {
			if (growing) {
				growing = false;
			}
		}

		#endregion

		#region Private Methods

		protected void GrowSurface(VoxelCoord point, Color a, int iterations) {

			VoxelGrid data = AppContext.GetDocument();
			Color[,,] voxels = AppContext.GetDocument().GetVoxels();

			// Only alpha decides the mode: any nonzero alpha adds voxels, and alpha 0 erodes.
			bool adding = a.A != 0;
			bool eroding = !adding;
			bool squareSize = !AppContext.GetMainForm().RoundCheck.Checked;

			int size = (int)AppContext.GetMainForm().BrushSizeBox.Value;
			// Smooths over a smaller window for large brushes: size 6 keeps 6, size 8 uses 4, and
			// size 12 uses 4.
			int internalSize = size <= 6 ? size : size <= 10 ? size / 2 : size / 3;
			int internalSizeSquared = internalSize * internalSize;
			int sizeSquared = size * size;
			// The snapshot must reach a candidate up to size away plus its internalSize scoring
			// window, and at least 1 for the ±1 neighbor checks at size 0. For size 1..6 this
			// gives 2·size, which covers both.
			int regionRadius = Math.Max(1, internalSize + size);

			// At size 0 with pick mode, adding targets the empty voxel next to the hovered face
			// rather than the hovered solid voxel.
			if (adding && size == 0 && AppContext.GetEditorState().IsPickChecked()) {
				point = AppContext.GetEditorState().GetAdjacentVoxel();
			}

			int regionSideLength = 1 + 2 * regionRadius;
			int centerLocationXOffset = regionRadius - point.X;
			int centerLocationYOffset = regionRadius - point.Y;
			int centerLocationZOffset = regionRadius - point.Z;
			int xm1 = centerLocationXOffset - 1;
			int xp1 = centerLocationXOffset + 1;
			int ym1 = centerLocationYOffset - 1;
			int yp1 = centerLocationYOffset + 1;
			int zm1 = centerLocationZOffset - 1;
			int zp1 = centerLocationZOffset + 1;

			// griddata is 1 for in-bounds non-transparent voxels and 0 otherwise, so out-of-bounds
			// cells count as empty. Because it is a snapshot, writes later in this call do not
			// affect the candidate choice.
			int[,,] griddata = new int[regionSideLength, regionSideLength, regionSideLength];

			for (int i = point.X - regionRadius; i <= point.X + regionRadius; i++) {
				for (int j = point.Y - regionRadius; j <= point.Y + regionRadius; j++) {
					for (int k = point.Z - regionRadius; k <= point.Z + regionRadius; k++) {
						if (data.IsInBounds(i, j, k) && voxels[i, j, k].A != 0) {
							griddata[i + centerLocationXOffset, j + centerLocationYOffset, k + centerLocationZOffset] = 1;
						}
					}
				}
			}

			List<GrowCandidate> lookups = new List<GrowCandidate>();
			for (int i = point.X - size; i <= point.X + size; i++) {
				for (int j = point.Y - size; j <= point.Y + size; j++) {
					for (int k = point.Z - size; k <= point.Z + size; k++) {
						if (data.IsInBounds(i, j, k)) {
							VoxelCoord loc = new VoxelCoord(i, j, k), offset = loc - point;
							// Candidates lie within the brush cube, or the sphere of radius size
							// when Round is checked.
							if (squareSize || offset.X * offset.X + offset.Y * offset.Y + offset.Z * offset.Z <= sizeSquared) {               //if we are not using a circle we don't care about distance
								// A candidate is an empty voxel touching a solid face neighbor
								// when adding, or a solid voxel touching an empty or out-of-bounds
								// face neighbor when eroding.
								if ((adding && voxels[i, j, k].A == 0 && (griddata[i + xm1, j + centerLocationYOffset, k + centerLocationZOffset] == 1 || //x-1
									griddata[i + xp1, j + centerLocationYOffset, k + centerLocationZOffset] == 1 || //x+1
									griddata[i + centerLocationXOffset, j + ym1, k + centerLocationZOffset] == 1 || //y-1
									griddata[i + centerLocationXOffset, j + yp1, k + centerLocationZOffset] == 1 || //y+1
									griddata[i + centerLocationXOffset, j + centerLocationYOffset, k + zm1] == 1 || //z-1
									griddata[i + centerLocationXOffset, j + centerLocationYOffset, k + zp1] == 1)) || //z+1
										(eroding && voxels[i, j, k].A != 0 && (griddata[i + xm1, j + centerLocationYOffset, k + centerLocationZOffset] == 0 || //x-1
											griddata[i + xp1, j + centerLocationYOffset, k + centerLocationZOffset] == 0 || //x+1
											griddata[i + centerLocationXOffset, j + ym1, k + centerLocationZOffset] == 0 || //y-1
											griddata[i + centerLocationXOffset, j + yp1, k + centerLocationZOffset] == 0 || //y+1
											griddata[i + centerLocationXOffset, j + centerLocationYOffset, k + zm1] == 0 || //z-1
											griddata[i + centerLocationXOffset, j + centerLocationYOffset, k + zp1] == 0))) {  //z+1
									// Score counts solid snapshot cells within internalSize of the
									// candidate, as a cube or a sphere to match the brush. A
									// higher score means a more enclosed spot.
									int localCount = 0;
									int startX = centerLocationXOffset + loc.X, startY = centerLocationYOffset + loc.Y, startZ = centerLocationZOffset + loc.Z;

									for (int x = -internalSize; x <= internalSize; ++x) { //sculpt circle
										for (int y = -internalSize; y <= internalSize; ++y) {
											for (int z = -internalSize; z <= internalSize; ++z) {
												if (squareSize || (x * x + y * y + z * z <= internalSizeSquared)) {
													localCount += griddata[x + startX, y + startY, z + startZ];
												}
											}
										}
									}

									lookups.Add(new GrowCandidate {
										position = loc,
										score = localCount
									});
								}
							}
						}
					}
				}
			}

			if (squareSize) {
				GrowContext context = new GrowContext {
					parameters = new GrowParameters {
						Radius = size,
						origin = point
					}
				};
				VoxelCoord origin = VoxelCoord.Zero;
				// Sums the offsets of every empty or out-of-bounds voxel in the 7×7×7 block around
				// the point. The sum points toward open space and serves as the outward normal. A
				// block with no empty cells, or empty cells that cancel out, gives a zero normal.
				for (int i = -3; i <= 3; i++) {
					for (int j = -3; j <= 3; j++) {
						for (int k = -3; k <= 3; k++) {
							VoxelCoord location = context.parameters.origin + new VoxelCoord(i, j, k);
							if (!data.IsInBounds(location) || data.GetVoxel(location).A == 0) {
								origin += new VoxelCoord(i, j, k);
							}
						}
					}
				}
				context.normal = origin == VoxelCoord.Zero ? Vector3.Zero : origin.ToVector3().Normalize();
				if (adding) {
					lookups.Sort(context.CompareForGrowth);
				} else {
					lookups.Sort(context.CompareForShrink);
				}
			} else if (adding) {
				// Round brush: adding fills the most enclosed empty spots first, which smooths
				// hollows. Erosion sorts ascending, removing the most exposed solid voxels first.
				lookups.Sort((first, second) => -first.score.CompareTo(second.score));
			} else {
				lookups.Sort((first, second) => -second.score.CompareTo(first.score));
			}

			// Writes straight into the live voxel array; the undo state was saved once at the
			// press.
			for (int i = 0; i < Math.Min(lookups.Count, iterations); i++) {
				// Only the first iterations candidates change; if fewer qualify, all of them do.
				VoxelCoord changingLoc = lookups[i].position;
				voxels[changingLoc.X, changingLoc.Y, changingLoc.Z] = a;
			}
		}

		/// <summary>
		/// A surface voxel that could change, with its enclosure score from the snapshot.
		/// </summary>
		private struct GrowCandidate {
			public VoxelCoord position;
			public int score;
		}

		private sealed class GrowParameters {
			public int Radius;
			public VoxelCoord origin;
		}

		private sealed partial class GrowContext {
			public GrowParameters parameters;
			public Vector3 normal;
		}

		/// <summary>
		/// Square-brush order: growth fills the candidates deepest along the outward normal first,
		/// so the surface rises in flat layers; erosion takes the outermost first. Ties go by
		/// score as with the round brush.
		/// </summary>
		private sealed partial class GrowContext {
			public int CompareForGrowth(GrowCandidate first, GrowCandidate second) {
				int order = Depth(first).CompareTo(Depth(second));
				return order != 0 ? order : -first.score.CompareTo(second.score);
			}

			public int CompareForShrink(GrowCandidate first, GrowCandidate second) {
				int order = -Depth(first).CompareTo(Depth(second));
				return order != 0 ? order : first.score.CompareTo(second.score);
			}

			/// <summary>
			/// Signed distance of the candidate from the brush origin along the normal. With normal
			/// (0,0,1), a candidate two below the origin has depth -2 and grows before one at depth
			/// 0.
			/// </summary>
			private float Depth(GrowCandidate candidate) {
				return Vector3.Dot((candidate.position - parameters.origin).ToVector3(), normal);
			}
		}

		#endregion

	}

}
