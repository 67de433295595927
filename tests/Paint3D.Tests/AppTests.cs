/*
 * Tests that drive the main window and its helpers through reflection, calling private handlers
 * and reading private fields by name while pumping the message loop by hand. Each test first calls
 * Start, which puts fresh options, a document and an editor state into the static AppContext,
 * creates the default tool and shows a single MainForm that later tests reuse. Tests then act
 * through key presses, menu handlers or direct calls and check the document, editor state, camera,
 * palette, status bar or saved options. Answering runs code that opens modal dialogs while a timer
 * fills in file dialogs and closes message boxes. Sharing the xUnit collection with other
 * AppContext tests keeps them from running in parallel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Paint3D;
using Xunit;
using Voxel = Paint3D.Utilities.Color;

// The main window's own jobs, joined as AppContext.Main joins them: options, a document, an editor
// state, the default tool and the window.
[Collection("AppContext")]
public class AppTests
{
    /// <summary>
    /// Lets one lookup find private, public, instance and static members, so the same flags serve
    /// form fields and the static tool field of AppContext.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    /// <summary>
    /// Read afresh on every use: null before the first Start, then the same window for every later
    /// test.
    /// </summary>
    static MainForm form { get { return AppContext.GetMainForm(); } }

    static void Start(VoxelGrid document)
    {
        // The default tool's type name is built from these options, so they are set before the
        // lookup below.
        Paint3DOptions options = new Paint3DOptions();
        options.ShowStartupTips = false;
        AppContext.SetOptions(options);
        AppContext.SetDocument(document);
        AppContext.SetEditorState(new EditorState());
        // Main's lookup of the default tool, with the type prefix from the string table.
        Type tool = typeof(AppContext).Assembly.GetType(StringResources.GetString(-1142233764) + options.DefaultTool + "Tool");
        Assert.NotNull(tool);
        typeof(AppContext).GetField("tool", Any).SetValue(null, Activator.CreateInstance(tool));
        // The window is created only once, so everything after this resets the state a previous
        // test may have left in it.
        if (form == null) AppContext.SetMainForm(new MainForm());
        if (!form.Visible) form.Show();
        form.UpdateStatus(0f);
        // Puts the layer slider back to the bottom so a layer left by an earlier test does not
        // carry over.
        Get<TrackBar>(form, "LayerBar").Value = 0;
        // The palette test expects AddColorButton to add exactly this red.
        AppContext.GetEditorState().SetPrimaryColor(new Voxel(255, 0, 0));
    }

    static object Call(object target, string method, params object[] args)
    {
        // Returns the method's result boxed, or null for a void method; a missing name makes
        // GetMethod return null and the call throw.
        return target.GetType().GetMethod(method, Any).Invoke(target, args);
    }

    /// <summary>
    /// The cast throws if the field holds another type, so the test fails at the read rather than
    /// later.
    /// </summary>
    static T Get<T>(object owner, string field) { return (T)owner.GetType().GetField(field, Any).GetValue(owner); }

    /// <summary>
    /// The viewport is passed as sender, as when the key is typed into it.
    /// </summary>
    static void Key(char key) { Call(form, "Viewport_KeyPress", form.viewport, new KeyPressEventArgs(key)); }

    [Fact]
    public void StartOpensTheModelFileAndTheViewportKeepsRenderingIt()
    {
        // Writes a model file: a compression byte, three ints for the size 4x4x4, three floats of
        // 1, then 4 * 4 * 4 = 64 packed voxels, each 0xffff0000, which the test expects to show as
        // red.
        string path = Path.GetTempFileName();
        using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
        {
            writer.Write((byte)ModelCompression.NoCompression);
            writer.Write(4); writer.Write(4); writer.Write(4);
            writer.Write(1f); writer.Write(1f); writer.Write(1f);
            for (int i = 0; i < 64; i++) writer.Write(0xffff0000u);
        }
        Start(VoxelGrid.LoadVox(path));
        // Frames arrive through the message loop; wait for red model pixels in the view.
        int red = 0;
        // Pumps messages for at most 20 seconds and stops at the first red sample.
        for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end && red == 0;)
        {
            Application.DoEvents();
            Bitmap front = Get<Bitmap>(form.viewport, "frontBuffer");
            // Only frames whose buffer exists and whose stretchOnDraw flag is clear are sampled.
            if (front == null || Get<bool>(form.viewport, "stretchOnDraw")) continue;
            // Every fourth pixel of the middle row is checked; a pixel counts as red when R is
            // more than twice both G and B, so (200, 90, 90) counts and (200, 110, 50) does not.
            for (int x = 0; x < front.Width; x += 4)
            {
                Color pixel = front.GetPixel(x, front.Height / 2);
                if (pixel.R > 2 * pixel.G && pixel.R > 2 * pixel.B) red++;
            }
        }
        Assert.True(red > 0);
        Assert.Equal("4x4x4", Get<ToolStripStatusLabel>(form, "DimensionsStatus").Text);
    }

    [Fact]
    public void AViewportThatIsNotResizedAfterStartRendersItsFirstFrame()
    {
        // A separate viewport in its own host form, sized once before Start and never again.
        Start(new VoxelGrid(4, 4, 4));
        bool rendered = false;
        using (Form host = new Form())
        using (Viewport viewport = new Viewport())
        {
            host.Controls.Add(viewport);
            viewport.Size = new Size(40, 30);
            viewport.Start();
            // The finished frame is announced here instead of to the main window's render loop.
            typeof(Viewport).GetField("repaintCallback", Any).SetValue(viewport, new Action<bool>(render => rendered = render));
            // As in AppContext.RunFrame, the camera is updated before the frame begins.
            AppContext.GetEditorState().GetView().Update(0f);
            viewport.BeginFrame();
            // Pumps messages until the callback reports a rendered frame or 20 seconds pass.
            for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end && !rendered;) Application.DoEvents();
        }
        Assert.True(rendered);
    }

    [Fact]
    public void TheLayerIsClampedToTheExtentOfItsAxis()
    {
        // Extents are 4 on X, 6 on Y and 8 on Z, so valid layers run from 0 to extent minus 1 on
        // each axis.
        Start(new VoxelGrid(4, 6, 8));
        EditorState state = AppContext.GetEditorState();
        state.SetAxis(Axis.Z);
        // 100 on Z clamps to 8 - 1 = 7; changing the axis to Y clamps the kept 7 again, to 6 - 1 =
        // 5.
        state.SetLayer(100);
        Assert.Equal(7, state.GetLayer());
        state.SetAxis(Axis.Y);
        Assert.Equal(5, state.GetLayer());
        state.SetLayer(-3);
        Assert.Equal(0, state.GetLayer());
        state.SetAxis(Axis.X);
        state.SetLayer(4);
        Assert.Equal(3, state.GetLayer());
    }

    [Fact]
    public void TheCameraResetsToTheModelAndZoomsWithinItsBounds()
    {
        Start(new VoxelGrid(10, 10, 10));
        OrbitCamera camera = AppContext.GetEditorState().GetView();
        camera.Reset();
        // The reset radius is 1.5 times the model's diagonal: sqrt(10² + 10² + 10²) = sqrt(300) ≈
        // 17.32, times 1.5 ≈ 25.98.
        Assert.Equal(1.5f * (float)Math.Sqrt(300), camera.Radius, 2);
        float radius = camera.Radius;
        Key('x');
        Assert.Equal(radius / 1.2f, camera.Radius, 2);
        // After x divides by 1.2, two z presses multiply by 1.2 twice, leaving radius * 1.2.
        Key('z');
        Key('z');
        Assert.Equal(radius * 1.2f, camera.Radius, 2);
        // Zooms far past either end land on the bounds 2 and 5000.
        camera.Zoom(-100f);
        Assert.Equal(2f, camera.Radius);
        camera.Zoom(100f);
        Assert.Equal(5000f, camera.Radius);
        // Looking at a block nearer than the least radius keeps the camera on the line through it.
        camera.Reset();
        camera.Update(0f);
        Paint3D.Utilities.Vector3 from = camera.Position;
        // The block lies far below the centre; the direction is taken from the camera's old
        // position to the new target, and after the update the camera sits at radius 2 along it,
        // so each offset component divided by 2 matches the unit direction.
        camera.LookAtBlock(new VoxelCoord(5, -22, 5));
        Paint3D.Utilities.Vector3 direction = (from - camera.Target).Normalize();
        camera.Update(0f);
        Assert.Equal(2f, camera.Radius);
        Assert.Equal(direction.Z, (camera.Position - camera.Target).Z / 2f, 3);
        Assert.Equal(direction.Y, (camera.Position - camera.Target).Y / 2f, 3);
    }

    [Fact]
    public void KeysSwitchModeAxisLockAndLayer()
    {
        Start(new VoxelGrid(5, 5, 5));
        EditorState state = AppContext.GetEditorState();
        // m leaves the View mode in the options.
        Key('m');
        Assert.Equal(EditorMode.View, AppContext.GetOptions().CurrentEditorMode);
        Axis axis = state.GetAxis();
        Key(' ');
        // Space steps the axis through three values and wraps, so the axis after 2 is 0.
        Assert.Equal((Axis)(((byte)axis + 1) % 3), state.GetAxis());
        Key('h');
        Assert.True(state.IsCutAbove());
        Key('v');
        Key('v');
        // From layer 0, two v presses and one c end at layer 1.
        Key('c');
        Assert.Equal(1, state.GetLayer());
    }

    [Fact]
    public void UndoKeepsNoMoreSnapshotsThanTheLimit()
    {
        Start(new VoxelGrid(2, 2, 2));
        // With room for two snapshots, the three recorded states (empty, R = 1, R = 2) keep only
        // the last two, so two undos reach R = 1 and a third is not possible.
        AppContext.GetOptions().UndoLimit = 2;
        UndoManager undo = AppContext.GetEditorState().GetUndoManager();
        for (byte i = 1; i <= 3; i++)
        {
            undo.RecordChange();
            AppContext.GetDocument().SetVoxel(0, 0, 0, new Voxel(i, 0, 0));
        }
        undo.Undo();
        undo.Undo();
        Assert.False(undo.CanUndo());
        Assert.Equal(1, AppContext.GetDocument().GetVoxel(0, 0, 0).R);
        undo.Redo();
        Assert.Equal(2, AppContext.GetDocument().GetVoxel(0, 0, 0).R);
    }

    [Fact]
    public void ThePaletteResetsAddsRemovesAndTakesTheModelsColours()
    {
        Start(new VoxelGrid(2, 1, 1));
        AppContext.GetDocument().SetVoxel(0, 0, 0, new Voxel(1, 2, 3));
        AppContext.GetDocument().SetVoxel(1, 0, 0, new Voxel(4, 5, 6));
        // A reset gives 32 colours, laid out to the right of the swap button.
        Call(form, "ResetPaletteItem_Click", null, EventArgs.Empty);
        Assert.Equal(32, form.customColors.Count);
        Assert.True(Get<List<ColorSwatch>>(form, "CustomSwatches")[0].Left > Get<Control>(form, "SwapColorsButton").Right);
        Call(form, "AddColorButton_Click", null, EventArgs.Empty);
        Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), form.customColors[32].ToArgb());
        // Removing takes the added red back out, so the model's two colours land at indices 32 and
        // 33, in voxel order.
        Call(form, "RemoveColorButton_Click", null, EventArgs.Empty);
        Call(form, "AddModelColorsItem_Click", null, EventArgs.Empty);
        Assert.Equal(new[] { Color.FromArgb(1, 2, 3), Color.FromArgb(4, 5, 6) }, form.customColors.GetRange(32, 2));
        Assert.Equal(34, Get<List<ColorSwatch>>(form, "CustomSwatches").Count);
    }

    // Runs the action and answers each file dialog as the user does: the path typed into the name
    // box and the dialog's button pressed. Each message box is closed and counted.
    static int Answering(string path, Action action)
    {
        // Counts message boxes closed while the action runs.
        int messages = 0;
        // A Windows Forms timer ticks on the UI thread, and a modal dialog's own message loop
        // keeps it ticking while the action waits.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) => {
            // The open forms are copied first because closing one changes Application.OpenForms;
            // the main window is never touched.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f != form).ToArray())
            {
                // A file dialog is told apart by its editable name combo box; a null path leaves
                // that box without text.
                ComboBox name = f.Controls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                if (name != null) { name.Text = path; f.AcceptButton.PerformClick(); }
                else if (f.GetType().Name.Contains("MessageBox")) { messages++; f.Close(); }
            }
        };
        timer.Start();
        // The timer is stopped and disposed even when the action throws, so no later test gets
        // answered by it.
        try { action(); } finally { timer.Stop(); timer.Dispose(); }
        return messages;
    }

    [Fact]
    public void ThePaletteSavedToAFileLoadsBack()
    {
        Start(new VoxelGrid(1, 1, 1));
        Call(form, "ResetPaletteItem_Click", null, EventArgs.Empty);
        List<Color> saved = new List<Color>(form.customColors);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".pal");
        // No message box may appear while saving or loading.
        Assert.Equal(0, Answering(path, () => Call(form, "SavePaletteItem_Click", null, EventArgs.Empty)));
        Call(form, "ClearPaletteItem_Click", null, EventArgs.Empty);
        Assert.Equal(0, Answering(path, () => Call(form, "LoadPaletteItem_Click", null, EventArgs.Empty)));
        // Clearing between save and load makes this equality prove the colours came from the file.
        Assert.Equal(saved, form.customColors);
        Assert.Equal(saved.Count, Get<List<ColorSwatch>>(form, "CustomSwatches").Count);
    }

    [Fact]
    public void StatusBarItemsClickHidesAndShowsTheStatusBar()
    {
        Start(new VoxelGrid(1, 1, 1));
        ToolStripMenuItem item = Get<ToolStripMenuItem>(form, "StatusBarItem");
        item.PerformClick();
        Assert.False(Get<StatusStrip>(form, "StatusBar").Visible);
        item.PerformClick();
        Assert.True(Get<StatusStrip>(form, "StatusBar").Visible);
    }

    [Fact]
    public void AModelFileThatCannotBeReadIsShownAndTheStartEnds()
    {
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".3pc");
        // A path to a file that does not exist: Main is expected to show one message box and
        // return, and no file dialog is answered.
        Assert.Equal(1, Answering(null, () => typeof(AppContext).GetMethod("Main", Any).Invoke(null, new object[] { new[] { missing } })));
    }

    [Fact]
    public void SwatchesSetThePrimaryAndSecondaryColoursAndSwap()
    {
        Start(new VoxelGrid(1, 1, 1));
        // An alpha of 0 makes the secondary colour differ from any opaque swatch colour.
        AppContext.GetEditorState().SetSecondaryColor(new Voxel(255, 255, 255, 0));
        ColorSwatch swatch = new ColorSwatch { SwatchIndex = 0, BackColor = Color.FromArgb(10, 20, 30) };
        // A left click on a swatch makes its BackColor the primary colour.
        Call(swatch, "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
        Assert.Equal(new Voxel(10, 20, 30), AppContext.GetEditorState().GetPrimaryColor());
        Call(form, "SwapColorsButton_Click", null, EventArgs.Empty);
        Assert.Equal(new Voxel(10, 20, 30), AppContext.GetEditorState().GetSecondaryColor());
        Assert.Equal(new Voxel(255, 255, 255, 0), AppContext.GetEditorState().GetPrimaryColor());
    }

    [Fact]
    public void ViewTogglesAndTheModelSizeSurviveARestart()
    {
        Start(new VoxelGrid(3, 4, 5));
        ToolStripMenuItem fps = Get<ToolStripMenuItem>(form, "FPSItem");
        // Cleared first, so the click has to turn the item and the FPS label on.
        fps.Checked = false;
        fps.PerformClick();
        Assert.True(fps.Checked);
        Assert.True(Get<ToolStripStatusLabel>(form, "FPSStatus").Available);
        // The closing handler saves the options that Paint3DOptions.Load reads back.
        Call(form, "MainForm_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
        Paint3DOptions loaded = Paint3DOptions.Load();
        Assert.True(loaded.ShowFPSStatus);
        Assert.Equal(form.Size, loaded.WindowSize);
        // The grid built as 3, 4, 5 comes back as DefaultWidth 3, DefaultDepth 4 and DefaultHeight
        // 5.
        Assert.Equal(new[] { 3, 4, 5 }, new[] { loaded.DefaultWidth, loaded.DefaultDepth, loaded.DefaultHeight });
    }
}
