/*
 * A brush that paints with the secondary colour instead of the primary one.
 */
using System.Windows.Forms;

namespace Paint3D.Tools {
    [Label("Erases a 2D or 3D area of the image, according to the selected size.")]
    [ToolName("Eraser")]
    sealed class EraserTool : BrushTool {
        public EraserTool() {
            UseSecondaryColor = true;
        }
    }
}
