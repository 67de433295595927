/*
 * A splitter that paints no background of its own, so whatever lies behind it shows through.
 */
#region

using System.Drawing;
using System.Windows.Forms;

#endregion

internal sealed class TransparentSplitter : Splitter
{
    public TransparentSplitter()
    {
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.Opaque, true);
        BackColor = Color.Transparent;
    }

    protected override CreateParams CreateParams
    {
        get
        {
            CreateParams cp = base.CreateParams;
            // ORs an extra extended window style bit into the creation parameters, keeping the
            // base styles.
            cp.ExStyle |= 32;
            return cp;
        }
    }
}
