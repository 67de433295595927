using System;
using System.Windows.Forms;
using Paint3D.Utilities;

/// <summary>
/// Base of every drawing tool. The program drives the active tool through these hooks: press,
/// release, click, hover moved, adjacent moved, mouse left, cancel and one call per frame. By
/// default the mouse hooks do nothing, except that leaving drops the preview. VoxelCoord is
/// internal, so the members that carry one are internal too.
/// </summary>
public abstract class Tool {
    /// <summary>
    /// The preview: a copy of the document the tool draws into until it commits. Null shows the
    /// document itself.
    /// </summary>
    protected Color[,,] Preview;
    string statusText = StringResources.GetString(-1142233772);
    bool overlayVisible;
    VoxelCoord boundsMin, boundsMax;

    public virtual void OnMouseDown() { }
    public virtual void OnMouseUp() { }
    public virtual void HandleClick() { }
    public virtual void OnMouseMove() { }
    public virtual void OnAdjacentMove() { }
    public virtual void ClearPreview() { Preview = null; }
    public virtual void Update(float ms) { }
    public virtual void Prepare() { }

    /// <summary>
    /// Cancels the action under way: drops the preview and the box, and the status goes idle.
    /// </summary>
    public virtual void Reset() {
        Preview = null;
        overlayVisible = false;
        SetStatus(StringResources.GetString(-1142233772));
    }

    /// <summary>
    /// Shows exactly the side-bar controls named by GetHints and hides the others.
    /// </summary>
    public virtual void OnActivate() {
        ShowSideBar(GetHints());
    }

    public virtual void OnDeactivate() {
        ShowSideBar(new string[0]);
    }

    /// <summary>
    /// The captions of the side-bar controls the tool reads, in layout order.
    /// </summary>
    public virtual string[] GetHints() { return new string[0]; }

    public virtual Color[,,] GetPreview() { return Preview; }
    public virtual string GetStatusText() { return statusText; }

    /// <summary>
    /// The box the viewport draws, from start to end, both included.
    /// </summary>
    public virtual bool HasSelection() { return overlayVisible; }
    internal virtual VoxelCoord GetSelectionStart() { return boundsMin; }
    internal virtual VoxelCoord GetSelectionEnd() { return boundsMax; }

    protected void SetStatus(string text) { statusText = text; }
    protected void SetOverlayVisible(bool visible) { overlayVisible = visible; }
    internal void SetBoundsMin(VoxelCoord value) { boundsMin = value; }
    internal void SetBoundsMax(VoxelCoord value) { boundsMax = value; }

    /// <summary>
    /// A check box's caption is its text; the two number boxes have none on the form, so their
    /// hint captions name them. The shown controls stack from the top in the hints' order, at the
    /// form's 24-pixel pitch, since the lower part of the side bar lies below the window's edge.
    /// </summary>
    static void ShowSideBar(string[] hints) {
        MainForm form = AppContext.GetMainForm();
        foreach (Control c in form.sideBarPanel.Controls) {
            string caption = c == form.BrushSizeBox ? StringResources.GetString(-1142233839) :
                c == form.GrowSpeedBox ? StringResources.GetString(-1142233585) : c.Text;
            int slot = Array.IndexOf(hints, caption);
            c.Visible = slot >= 0;
            if (slot >= 0) c.Top = 3 + 24 * slot;
        }
    }
}
