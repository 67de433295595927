using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class PresentTests
{
    // At render scale 2, Present stretches the half-size front buffer over the whole viewport with
    // GDI32's StretchBlt (under Mono: stubs/gdi32, reached through the dllmap in Paint3D.exe.config).
    // The target is a bitmap, so the test needs no window on screen.
    [Fact]
    public void PresentAtScale2DrawsEachFramePixelAsATwoByTwoBlock()
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
        using (var form = new Form())
        using (var viewport = new Viewport())
        using (var target = new Bitmap(64, 48, PixelFormat.Format32bppArgb))
        {
            form.Controls.Add(viewport);
            viewport.Size = new Size(64, 48);
            typeof(Viewport).GetField("pixelScale", Private).SetValue(viewport, 2);
            typeof(Viewport).GetMethod("UpdateSurface", Private).Invoke(viewport, null);
            var frame = (Bitmap) typeof(Viewport).GetField("frontBuffer", Private).GetValue(viewport);
            Assert.Equal(new Size(32, 24), frame.Size);
            for (int x = 0; x < 32; x++)
                for (int y = 0; y < 24; y++)
                    frame.SetPixel(x, y, System.Drawing.Color.FromArgb(255, x * 8, y * 10, (x + y) % 2 * 255));
            typeof(Viewport).GetField("graphics", Private).SetValue(viewport, Graphics.FromImage(target));
            typeof(Viewport).GetMethod("Present", Private).Invoke(viewport, null);
            for (int x = 0; x < 64; x++)
                for (int y = 0; y < 48; y++)
                    Assert.Equal(frame.GetPixel(x / 2, y / 2), target.GetPixel(x, y));
        }
    }
}
