using System;
using System.Windows.Forms;

namespace Paint3D.Tools {

	using Paint3D.Utilities;

	/// <summary>
	/// Holds a floating selection: its own VoxelGrid at a position in the document. The preview
	/// shows the document with it stamped in, and dragging moves it. It goes back into the
	/// document when the tool is reset or deactivated; ClearSelection(false) drops it.
	/// </summary>
	internal sealed class SelectionTool : Tool {

		private VoxelGrid selection;
		private VoxelCoord position;
		private VoxelCoord dragFrom;
		private bool dragging;

		/// <summary>
		/// The clipboard holds a model as text in the .txt format: "W H D", then "x y z AARRGGBB"
		/// lines. Under Mono, with an image on the clipboard, ContainsText is true and GetText
		/// throws: what can't be read is nothing to paste.
		/// </summary>
		public static bool CanPasteSelection() {
			try {
				string[] size = Clipboard.ContainsText() ? Clipboard.GetText().Split('\n')[0].Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries) : new string[0];
				int n;
				return size.Length == 3 && Array.TrueForAll(size, s => int.TryParse(s, out n));
			} catch (SystemException) {
				return false;
			}
		}

		/// <summary>
		/// Asks for the image itself: Mono's X11 clipboard lists images that it cannot hand over,
		/// and throws on an image it can't convert.
		/// </summary>
		public static bool CanPasteImage() {
			try {
				return Clipboard.GetImage() != null;
			} catch (SystemException) {
				return false;
			}
		}

		public override bool HasSelection() {
			return selection != null;
		}

		internal override VoxelCoord GetSelectionStart() {
			return position;
		}

		internal override VoxelCoord GetSelectionEnd() {
			return position + selection.GetModelSize() - VoxelCoord.One;
		}

		public VoxelGrid GetSelection() {
			return selection;
		}

		/// <summary>
		/// A selection tool replacing one that holds a selection takes it over, before the old
		/// tool is deactivated and would put it back.
		/// </summary>
		public override void Prepare() {
			SelectionTool old = AppContext.GetActiveTool() as SelectionTool;
			if (old != null && old.HasSelection()) {
				selection = old.selection;
				position = old.position;
				old.selection = null;
				RefreshPreview();
			}
		}

		public override void OnDeactivate() {
			ClearSelection(true);
			base.OnDeactivate();
		}

		public override void Reset() {
			ClearSelection(true);
		}

		/// <summary>
		/// While a selection floats, the view keeps showing it stamped in, wherever the pointer is.
		/// </summary>
		public override void ClearPreview() {
			if (!HasSelection()) base.ClearPreview();
		}

		public override void OnMouseDown() {
			dragging = HasSelection();
			dragFrom = AppContext.GetEditorState().GetHoverVoxel();
		}

		public override void OnMouseMove() {
			if (dragging) {
				position = position + AppContext.GetEditorState().GetHoverVoxel() - dragFrom;
				dragFrom = AppContext.GetEditorState().GetHoverVoxel();
				RefreshPreview();
			}
		}

		public override void OnMouseUp() {
			dragging = false;
		}

		public void RefreshPreview() {
			Preview = (Color[,,])AppContext.GetDocument().GetVoxels().Clone();
			Stamp(Preview);
		}

		public void UpdateSizeText() {
			AppContext.GetMainForm().sizeLabel.Text = selection.GetWidth() + StringResources.GetString(-1142233093) + selection.GetHeight() + StringResources.GetString(-1142233093) + selection.GetDepth();
		}

		public void PasteFromClipboard() {
			Hold(VoxelGrid.ReadText("Clipboard", Clipboard.GetText().Split('\n'), false));
		}

		public void PasteFromText(string path) {
			Hold(VoxelGrid.LoadVox(path));
		}

		public void PasteImage() {
			Hold(FromImage(new System.Drawing.Bitmap(Clipboard.GetImage())));
		}

		public void LoadImageFromPath(string path) {
			using (System.Drawing.Bitmap image = new System.Drawing.Bitmap(path)) {
				Hold(FromImage(image));
			}
		}

		/// <summary>
		/// Lifts the whole model out of the document into the selection.
		/// </summary>
		public void SelectAll() {
			ClearSelection(true);
			Hold(AppContext.GetDocument().Clone());
			AppContext.GetDocument().Clear();
			RefreshPreview();
		}

		/// <summary>
		/// Moves the selection to the middle of the document. Without one, the model's content is
		/// lifted, trimmed and centred.
		/// </summary>
		public void CenterSelection() {
			if (!HasSelection()) {
				SelectAll();
				selection.Crop();
			}
			VoxelCoord space = AppContext.GetDocument().GetModelSize() - selection.GetModelSize();
			position = new VoxelCoord(space.X / 2, space.Y / 2, space.Z / 2);
			RefreshPreview();
			UpdateSizeText();
		}

		/// <summary>
		/// Trims the selection's box to its filled voxels, which keep their place in the model.
		/// </summary>
		public void Trim() {
			position = position + selection.Crop();
		}

		/// <summary>
		/// With apply the selection's filled voxels are stamped into the document; either way it
		/// is dropped and the size label goes back to idle.
		/// </summary>
		public void ClearSelection(bool apply) {
			if (HasSelection()) {
				if (apply) {
					Stamp(AppContext.GetDocument().GetVoxels());
				}
				AppContext.GetMainForm().sizeLabel.Text = StringResources.GetString(-1142233121);
			}
			selection = null;
			dragging = false;
			base.Reset();
		}

		/// <summary>
		/// The document becomes the selection's box: the selection with the document's voxels
		/// under its empty ones.
		/// </summary>
		public void CropToSelection() {
			VoxelGrid document = AppContext.GetDocument();
			for (int x = 0; x < selection.GetWidth(); x++) {
				for (int y = 0; y < selection.GetHeight(); y++) {
					for (int z = 0; z < selection.GetDepth(); z++) {
						if (selection.GetVoxel(x, y, z).A == 0 && document.IsInBounds(position.X + x, position.Y + y, position.Z + z)) {
							selection.SetVoxel(x, y, z, document.GetVoxel(position.X + x, position.Y + y, position.Z + z));
						}
					}
				}
			}
			selection.SetScale(document.GetScale());
			selection.SetName(document.GetName());
			selection.SetCompression(document.GetCompression());
			AppContext.SetDocument(selection);
			ClearSelection(false);
		}

		/// <summary>
		/// Puts back any selection held, records the document for undo and holds the new one at
		/// the origin.
		/// </summary>
		private void Hold(VoxelGrid grid) {
			ClearSelection(true);
			AppContext.GetEditorState().GetUndoManager().RecordChange();
			selection = grid;
			position = VoxelCoord.Zero;
			RefreshPreview();
			UpdateSizeText();
		}

		private void Stamp(Color[,,] target) {
			for (int x = 0; x < selection.GetWidth(); x++) {
				for (int y = 0; y < selection.GetHeight(); y++) {
					for (int z = 0; z < selection.GetDepth(); z++) {
						if (selection.GetVoxel(x, y, z).A != 0 && AppContext.GetDocument().IsInBounds(position.X + x, position.Y + y, position.Z + z)) {
							target[position.X + x, position.Y + y, position.Z + z] = selection.GetVoxel(x, y, z);
						}
					}
				}
			}
		}

		/// <summary>
		/// An image becomes a one-voxel-deep plate in the X-Y plane, its top row at the highest Y;
		/// transparent pixels stay empty.
		/// </summary>
		private static VoxelGrid FromImage(System.Drawing.Bitmap image) {
			VoxelGrid grid = new VoxelGrid(image.Width, image.Height, 1);
			for (int x = 0; x < image.Width; x++) {
				for (int y = 0; y < image.Height; y++) {
					grid.SetVoxel(x, image.Height - 1 - y, 0, new Color((uint)image.GetPixel(x, y).ToArgb()));
				}
			}
			return grid;
		}

	}

}
