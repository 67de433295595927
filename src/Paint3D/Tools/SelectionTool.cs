namespace Paint3D.Tools {

	/// <summary>
	/// Holds a floating selection: its own VoxelGrid at a position in the document.
	/// </summary>
	internal sealed class SelectionTool : ColorGridBase {

		private VoxelGrid selection;
		private VoxelCoord position;

		public static bool CanPasteSelection() {
			return false;
		}

		public static bool CanPasteImage() {
			return false;
		}

		public override bool HasSelection() {
			return selection != null;
		}

		public VoxelGrid GetSelection() {
			return selection;
		}

		public void RefreshPreview() {
		}

		public void UpdateSizeText() {
		}

		public void PasteFromClipboard() {
		}

		public void PasteFromText(string path) {
		}

		public void CenterSelection() {
		}

		public void PasteImage() {
		}

		public void LoadImageFromPath(string path) {
		}

		public void SelectAll() {
		}

		public void ClearSelection(bool apply) {
			selection = null;
		}

		public void CropToSelection() {
		}

	}

}
