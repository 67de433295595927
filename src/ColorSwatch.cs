using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A colour square: the two main swatches (SwatchIndex -1) and the user palette. A click on a
/// palette swatch makes its colour the primary one (right button: the secondary one); a click on a
/// main swatch picks its colour with the main window's colour dialog. Swatches drag themselves onto
/// the palette buttons and onto the main swatches.
/// </summary>
public class ColorSwatch : Control
{
    private Point dragStart;
    private BorderStyle borderStyle;

    public int SwatchIndex { get; set; } = -1;

    public BorderStyle BorderStyle
    {
        get { return borderStyle; }
        set { borderStyle = value; Invalidate(); }
    }

    protected override Size DefaultSize
    {
        get { return new Size(20, 20); }
    }

    public Color GetColor() { return BackColor; }

    public void SetColor(Color value) { BackColor = value; }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        if (borderStyle == BorderStyle.Fixed3D)
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, Border3DStyle.Sunken);
        else
            ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        base.OnMouseDown(e);
        dragStart = e.Location;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);
        Size drag = SystemInformation.DragSize;
        if (e.Button == MouseButtons.Left && (System.Math.Abs(e.X - dragStart.X) > drag.Width || System.Math.Abs(e.Y - dragStart.Y) > drag.Height))
            DoDragDrop(this, SwatchIndex >= 0 ? DragDropEffects.Copy | DragDropEffects.Move : DragDropEffects.Copy);
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        MainForm form = AppContext.GetMainForm();
        if (SwatchIndex >= 0)
        {
            (e.Button == MouseButtons.Right ? form.secondarySwatch : form.primarySwatch).SetColor(GetColor());
            return;
        }
        form.colorDialog.Color = GetColor();
        if (form.colorDialog.ShowDialog(form) == DialogResult.OK)
            SetColor(form.colorDialog.Color);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
        base.OnDragOver(e);
        e.Effect = e.Data.GetDataPresent(typeof(ColorSwatch)) && e.Data.GetData(typeof(ColorSwatch)) != this ? DragDropEffects.Copy : DragDropEffects.None;
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
        base.OnDragDrop(e);
        if (e.Effect == DragDropEffects.Copy)
            SetColor(((ColorSwatch)e.Data.GetData(typeof(ColorSwatch))).GetColor());
    }
}
