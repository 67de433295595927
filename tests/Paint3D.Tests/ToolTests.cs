/*
 * Tests the editing tools by driving them through the main window's own handlers: a key press or a
 * button picks the tool, Hover stands in for the viewport's picking, and mouse, undo and redo go
 * to the private MainForm handlers. Start resets the shared window's side-bar controls, the global
 * options, the document and the editor state, and installs the tool before each case, because all
 * cases share one MainForm and the static AppContext. The assertions count or read voxels in the
 * document or the tool's preview grid, so the expected numbers follow from the stamp shapes, line
 * steps and fill rules being tested.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Paint3D;
using Paint3D.Tools;
using Paint3D.Utilities;
using Xunit;

// The tools read the main window's controls, so one shown MainForm serves every test; each test
// starts with a fresh 8x8x8 document and editor state, and drives the tool as MainForm does.
[Collection("AppContext")]
public class ToolTests
{
    /// <summary>
    /// Static is included because AppContext keeps the active tool in a static field.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
    static readonly Color Red = new Color(255, 0, 0), Green = new Color(0, 255, 0), Blue = new Color(0, 0, 255);
    /// <summary>
    /// Created and shown once, then reused by later tests.
    /// </summary>
    static MainForm form;

    /// <summary>
    /// Sets the tool into AppContext's private static field instead of going through a key or
    /// button, then resets every side-bar control: both checkboxes off, brush size 0, grow speed 1,
    /// primary colour red.
    /// </summary>
    static MainForm Start(Tool tool)
    {
        Paint3DOptions options = new Paint3DOptions();
        options.ShowStartupTips = false;
        AppContext.SetOptions(options);
        AppContext.SetDocument(new VoxelGrid(8, 8, 8));
        AppContext.SetEditorState(new EditorState());
        typeof(AppContext).GetField("tool", Any).SetValue(null, tool);
        if (form == null)
        {
            AppContext.SetMainForm(form = new MainForm());
            // Showing the form gives its controls real visibility and layout, which the side-bar
            // tests read.
            form.Show();
        }
        // The form is registered on every call, so AppContext points at this shared form even
        // after another test has set a different one.
        AppContext.SetMainForm(form);
        form.PickCheck.Checked = form.Work3DCheck.Checked = form.RoundCheck.Checked = false;
        form.GlobalCheck.Checked = form.MatchAlphaCheck.Checked = form.SolidCheck.Checked = false;
        form.BrushSizeBox.Value = 0;
        form.GrowSpeedBox.Value = 1;
        AppContext.GetEditorState().SetPrimaryColor(Red);
        // The tool is activated last, after its controls and colours are in place.
        tool.OnActivate();
        return form;
    }

    // The viewport's picking sets the hover and adjacent voxels and then notifies the tool.
    static void Hover(int x, int y, int z)
    {
        // Writes EditorState's private hover field directly and then calls OnMouseMove, the order
        // in which the viewport's picking runs.
        typeof(EditorState).GetField("hoverVoxel", Any).SetValue(AppContext.GetEditorState(), new VoxelCoord(x, y, z));
        AppContext.GetActiveTool().OnMouseMove();
    }

    static void Adjacent(int x, int y, int z)
    {
        // Sets the empty cell next to the picked face, which AddVoxel uses when PickCheck is on.
        typeof(EditorState).GetField("adjacentVoxel", Any).SetValue(AppContext.GetEditorState(), new VoxelCoord(x, y, z));
        AppContext.GetActiveTool().OnAdjacentMove();
    }

    /// <summary>
    /// Handlers are looked up by name and called with a null sender.
    /// </summary>
    static void Call(string handler, EventArgs e) { typeof(MainForm).GetMethod(handler, Any).Invoke(form, new object[] { null, e }); }
    /// <summary>
    /// The position is always (0,0); the voxel a mouse event acts on comes from the last Hover.
    /// </summary>
    static void Mouse(string what) { Call("Viewport_Mouse" + what, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0)); }
    static void Key(char c) { Call("Viewport_KeyPress", new KeyPressEventArgs(c)); }
    static void Click(int x, int y, int z) { Hover(x, y, z); Mouse("Click"); }
    static void Set(int x, int y, int z, Color c) { AppContext.GetDocument().SetVoxel(x, y, z, c); }
    static Color At(int x, int y, int z) { return AppContext.GetDocument().GetVoxel(x, y, z); }

    /// <summary>
    /// foreach over a three-dimensional array visits every element.
    /// </summary>
    static int Count(Color[,,] voxels, Func<Color, bool> match)
    {
        int n = 0;
        foreach (Color c in voxels) if (match(c)) n++;
        return n;
    }

    /// <summary>
    /// Counts voxels whose alpha is not zero, so transparent cells count as empty.
    /// </summary>
    static int Filled() { return Count(AppContext.GetDocument().GetVoxels(), c => c.A != 0); }

    /// <summary>
    /// Both corners are inclusive.
    /// </summary>
    static void Box(int x0, int y0, int z0, int x1, int y1, int z1, Color c)
    {
        for (int x = x0; x <= x1; x++) for (int y = y0; y <= y1; y++) for (int z = z0; z <= z1; z++) Set(x, y, z, c);
    }

    [Fact]
    public void KeysAndButtonsActivateToolsShowTheirOptionsAndDescribeThemOnHover()
    {
        MainForm f = Start(new EllipseTool());
        Control[] sideBar = { f.SolidCheck, f.Work3DCheck, f.BrushSizeBox, f.RoundCheck, f.GlobalCheck, f.MatchAlphaCheck, f.GrowSpeedBox };
        Control[] brush = { f.Work3DCheck, f.BrushSizeBox, f.RoundCheck }, none = { };
        // Each entry gives a key, the tool type it must activate and the only side-bar controls
        // that must then be visible.
        var keys = new (char, Type, Control[])[] { ('b', typeof(BrushTool), brush), ('2', typeof(LineTool), brush),
            ('4', typeof(FillTool), new Control[] { f.Work3DCheck, f.GlobalCheck, f.MatchAlphaCheck }), ('0', typeof(EllipseTool), none),
            ('i', typeof(AddVoxelTool), none), ('g', typeof(GrowTool), new Control[] { f.BrushSizeBox, f.RoundCheck, f.GrowSpeedBox }),
            ('8', typeof(ExtrusionTool), new Control[] { f.SolidCheck }) };
        foreach (var key in keys)
        {
            Key(key.Item1);
            Assert.IsType(key.Item2, AppContext.GetActiveTool());
            foreach (Control c in sideBar)
                Assert.Equal(Array.IndexOf(key.Item3, c) >= 0, c.Visible);
        }
        Key('g');   // the shown options stack from the top in hint order
        // The shown controls sit 24 pixels apart, starting at 3.
        Assert.True(f.BrushSizeBox.Top == 3 && f.RoundCheck.Top == 27 && f.GrowSpeedBox.Top == 51);

        ToolButton eraser = (ToolButton)typeof(MainForm).GetField("ToolButton04", Any).GetValue(f);
        eraser.Activate();
        Assert.IsType<EraserTool>(AppContext.GetActiveTool());
        Key('k');   // ToolButton02: no tool class behind it
        Assert.IsType<EraserTool>(AppContext.GetActiveTool());
        int pressed = 0;
        // Counts the pressed buttons among the eraser's siblings; exactly one, the eraser, may be
        // pressed.
        foreach (Control c in eraser.Parent.Controls) if (c is ToolButton && ((ToolButton)c).Checked) pressed++;
        Assert.True(eraser.Checked && pressed == 1);

        ToolButton extrusion = (ToolButton)typeof(MainForm).GetField("ToolButton15", Any).GetValue(f);
        // The button gets enter then hover, the order in which the mouse raises them.
        typeof(ToolButton).GetMethod("OnMouseEnter", Any).Invoke(extrusion, new object[] { EventArgs.Empty });
        typeof(ToolButton).GetMethod("OnMouseHover", Any).Invoke(extrusion, new object[] { EventArgs.Empty });
        // The label must show the text of ExtrusionTool's LabelAttribute.
        Assert.Equal(((LabelAttribute)Attribute.GetCustomAttribute(typeof(ExtrusionTool), typeof(LabelAttribute))).Label, f.sizeLabel.Text);
    }

    static void Undo() { Call("UndoItem_Click", EventArgs.Empty); }
    static void Redo() { Call("RedoItem_Click", EventArgs.Empty); }

    [Fact]
    public void BrushStrokePaintsAlongTheDragAndUndoesAsOneStep()
    {
        // Brush size 1 gives a 3 by 3 stamp.
        MainForm f = Start(new BrushTool());
        f.BrushSizeBox.Value = 1;
        Hover(1, 2, 1);
        // Hovering fills only the preview with 9 red cells; the document stays empty.
        Assert.Equal(9, Count(AppContext.GetActiveTool().GetPreview(), c => c == Red));
        Assert.Equal(0, Filled());
        Mouse("Down");
        Hover(3, 2, 1);
        Hover(5, 2, 1);
        Mouse("Up");
        // The click after the release must not paint a second stamp.
        Mouse("Click");
        // A 3x3 square in the Y plane swept from x=1 to x=5: x 0..6, z 0..2.
        Assert.Equal(21, Filled());
        // (6,2,2) is the far corner of the swept area: x = 5 + 1, z = 1 + 1.
        Assert.Equal(Red, At(6, 2, 2));
        Undo();
        Assert.Equal(0, Filled());
        Redo();
        Assert.Equal(21, Filled());
    }

    [Fact]
    public void BrushStampsAreSquaresOrDiscsInTheAxisPlaneAndCubesOrBallsIn3D()
    {
        MainForm f = Start(new BrushTool());
        // Sets the brush options, then hovers two cells so that the preview is rebuilt at (4,3,4),
        // and returns the red cells in the preview.
        Func<bool, bool, int, int> stamp = (solid, round, size) =>
        {
            f.Work3DCheck.Checked = solid;
            f.RoundCheck.Checked = round;
            f.BrushSizeBox.Value = size;
            Hover(4, 4, 4);
            Hover(4, 3, 4);
            return Count(AppContext.GetActiveTool().GetPreview(), c => c == Red);
        };
        // Flat square of size 1: 3 by 3 = 9.
        Assert.Equal(9, stamp(false, false, 1));
        // Flat disc of size 2: the 13 cells with dx² + dz² ≤ 4.
        Assert.Equal(13, stamp(false, true, 2));
        // Cube of size 1: 3³ = 27.
        Assert.Equal(27, stamp(true, false, 1));
        // Ball of size 1: the centre and its 6 face neighbours.
        Assert.Equal(7, stamp(true, true, 1));
        AppContext.GetEditorState().SetAxis(Axis.X);
        // On the X axis a size-2 square is 5 by 5 in the Y-Z plane at x = 4.
        Assert.Equal(25, stamp(false, false, 2));
        // (4,5,6) is the square's corner (y 3 + 2, z 4 + 2); (5,3,4) lies off the plane.
        Assert.Equal(Red, AppContext.GetActiveTool().GetPreview()[4, 5, 6]);
        Assert.NotEqual(Red, AppContext.GetActiveTool().GetPreview()[5, 3, 4]);
    }

    [Fact]
    public void EraserPaintsTheTransparentSecondaryColor()
    {
        Start(new EraserTool());
        // All 512 cells are filled.
        Box(0, 0, 0, 7, 7, 7, Red);
        Hover(2, 2, 2);
        Mouse("Down");
        Hover(2, 2, 4);
        Mouse("Up");
        // A size-0 drag from z = 2 to z = 4 clears 3 cells, including the middle one.
        Assert.Equal(512 - 3, Filled());
        Assert.Equal(0, At(2, 2, 3).A);
    }

    [Fact]
    public void AddVoxelFillsEmptyCellsAtTheSliceOrNextToThePickedFace()
    {
        MainForm f = Start(new AddVoxelTool());
        Set(5, 0, 3, Blue);
        Hover(3, 0, 3);
        Mouse("Down");
        Hover(4, 0, 3);
        Hover(5, 0, 3);
        Mouse("Up");
        // Without PickCheck the hovered cells are filled only where they are empty, so the blue
        // cell at x = 5 keeps its colour.
        Assert.Equal(Red, At(3, 0, 3));
        Assert.Equal(Red, At(4, 0, 3));
        Assert.Equal(Blue, At(5, 0, 3));

        f.PickCheck.Checked = true;
        Hover(3, 0, 3);
        // With PickCheck on, the fill goes to the adjacent cell, not the hovered one.
        Adjacent(3, 1, 3);
        Mouse("Down");
        Mouse("Up");
        Assert.Equal(Red, At(3, 1, 3));
        // One blue, two red from the drag and one new.
        Assert.Equal(4, Filled());
        Undo();
        // Undo removes only the last stroke.
        Assert.Equal(3, Filled());
    }

    [Fact]
    public void LineJoinsTwoClicksAndTapersFromTheStartSizeToTheEndSize()
    {
        MainForm f = Start(new LineTool());
        Click(0, 0, 0);
        Hover(4, 0, 2);
        // After the first click, hovering changes only the preview.
        Assert.Equal(0, Filled());
        Click(4, 0, 2);
        foreach (VoxelCoord v in new[] { new VoxelCoord(0, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(2, 0, 1), new VoxelCoord(3, 0, 1), new VoxelCoord(4, 0, 2) })
            Assert.Equal(Red, At(v.X, v.Y, v.Z));
        // The five cells are one per step along x, 0 to 4.
        Assert.Equal(5, Filled());
        Assert.Equal(StringResources.GetString(-1142233772), AppContext.GetActiveTool().GetStatusText());

        Start(new LineTool());
        Click(0, 0, 4);
        f.BrushSizeBox.Value = 2;
        // The start size was 0 at the first click; size 2 is in effect at the second.
        Click(6, 0, 4);
        Func<int, int> column = x => { int n = 0; for (int z = 0; z < 8; z++) if (At(x, 0, z).A != 0) n++; return n; };
        // The line tapers from 1 cell across at x = 0 to 2·2 + 1 = 5 at x = 6.
        Assert.Equal(1, column(0));
        Assert.Equal(5, column(6));
        Undo();
        // The whole line undoes as one step.
        Assert.Equal(0, Filled());
    }

    [Fact]
    public void BresenhamLineVisitsOneVoxelPerStepOfTheLongestAxis()
    {
        var points = new List<VoxelCoord>();
        LineTool.TraverseLine(new VoxelCoord(0, 0, 0), new VoxelCoord(4, 2, 0), points.Add);
        // x is the longest axis with 4 steps, giving 5 points.
        Assert.Equal(new[] { new VoxelCoord(0, 0, 0), new VoxelCoord(1, 0, 0), new VoxelCoord(2, 1, 0), new VoxelCoord(3, 1, 0), new VoxelCoord(4, 2, 0) }, points);
        points.Clear();
        LineTool.TraverseLine(new VoxelCoord(1, 5, 2), new VoxelCoord(0, 0, 3), points.Add);
        // y changes by 5, so there are 6 points and the last is exactly the end.
        Assert.Equal(6, points.Count);
        Assert.Equal(new VoxelCoord(0, 0, 3), points[5]);
        points.Clear();
        LineTool.TraverseLine(VoxelCoord.One, VoxelCoord.One, points.Add);
        // A line from a point to itself visits that point once.
        Assert.Single(points);
        // From the origin, (5,1,0) snaps to (5,0,0).
        Assert.Equal(new VoxelCoord(5, 0, 0), LineTool.SnapToNearestDirection(VoxelCoord.Zero, new VoxelCoord(5, 1, 0)));
    }

    [Fact]
    public void EllipseFillsTheShapeBetweenTwoClicksAndEscapeCancels()
    {
        Start(new EllipseTool());
        Click(0, 0, 0);
        Key((char)Keys.Escape);
        // Escape after the first click clears the pending shape and its preview.
        Assert.Null(AppContext.GetActiveTool().GetPreview());
        Click(0, 0, 0);
        Hover(4, 0, 4);
        string x = StringResources.GetString(-1142233093);
        // The status shows the size between the clicks, 5 by 1 by 5, joined by a resource
        // separator.
        Assert.Equal("5" + x + "1" + x + "5", AppContext.GetActiveTool().GetStatusText());
        Mouse("Click");
        // A flat 5 by 5 ellipse fills the 13 cells with dx² + dz² ≤ 4 around (2,2), so corners
        // such as (0,0,0) stay empty.
        Assert.Equal(13, Filled());
        Assert.Equal(0, At(0, 0, 0).A);

        Start(new EllipseTool());
        Click(0, 0, 0);
        Click(4, 4, 4);
        // A 5³ ellipsoid fills 33 cells: the centre, 6 at distance 1, 12 at √2, 8 at √3 and 6 at
        // 2.
        Assert.Equal(33, Filled());
        // On the startup axis the end's Y is replaced by the start's: (5,7,4) becomes (5,2,4).
        Assert.Equal(new VoxelCoord(5, 2, 4), RectangleTool.ConstrainToAxis(new VoxelCoord(1, 2, 3), new VoxelCoord(5, 7, 4)));
        AppContext.GetEditorState().SetAxis(Axis.X);
        // On the X axis it is the X that is replaced instead.
        Assert.Equal(new VoxelCoord(1, 7, 4), RectangleTool.ConstrainToAxis(new VoxelCoord(1, 2, 3), new VoxelCoord(5, 7, 4)));
    }

    [Fact]
    public void FillFloodsThePlaneOrVolumeOrReplacesEveryMatchOrMatchesAlphaOnly()
    {
        // Builds a red wall at x = 3 with a green voxel at (5,0,5), fills blue from (x,0,0) and
        // counts the blue cells.
        Func<bool, bool, bool, int, int> fill = (volume, global, alpha, x) =>
        {
            MainForm f = Start(new FillTool());
            f.Work3DCheck.Checked = volume;
            f.GlobalCheck.Checked = global;
            f.MatchAlphaCheck.Checked = alpha;
            Box(3, 0, 0, 3, 7, 7, Red);
            Set(5, 0, 5, Green);
            AppContext.GetEditorState().SetPrimaryColor(Blue);
            Click(x, 0, 0);
            return Count(AppContext.GetDocument().GetVoxels(), c => c == Blue);
        };
        // Flat flood at y = 0 is stopped by the wall: x 0..2 by z 0..7 = 24.
        Assert.Equal(24, fill(false, false, false, 0));
        // Volume flood: 3 by 8 by 8 = 192.
        Assert.Equal(192, fill(true, false, false, 0));
        // Global replaces every empty cell in the plane: 64 - 8 red - 1 green = 55.
        Assert.Equal(55, fill(false, true, false, 0));
        // Global in the volume: 512 - 64 - 1 = 447.
        Assert.Equal(447, fill(true, true, false, 0));
        // Starting on the wall replaces its 8 red cells in the plane.
        Assert.Equal(8, fill(false, true, false, 3));
        // Matching alpha only also takes the opaque green cell: 9.
        Assert.Equal(9, fill(false, true, true, 3));
        Undo();
        Assert.Equal(0, Count(AppContext.GetDocument().GetVoxels(), c => c == Blue));
    }

    [Fact]
    public void GrowAddsVoxelsWhileTheButtonIsHeldAndATransparentColorErodes()
    {
        MainForm f = Start(new GrowTool());
        // Speed 3 and size 1 on an 8 by 8 floor of 64 voxels at y = 0.
        f.GrowSpeedBox.Value = 3;
        f.BrushSizeBox.Value = 1;
        Box(0, 0, 0, 7, 0, 7, Red);
        Hover(4, 0, 4);
        Mouse("Down");
        AppContext.GetActiveTool().Update(1000f);
        Mouse("Up");
        // An update after release grows nothing more.
        AppContext.GetActiveTool().Update(1000f);
        // Holding the button added 3 voxels.
        Assert.Equal(67, Filled());
        Undo();
        Assert.Equal(64, Filled());

        AppContext.GetEditorState().SetPrimaryColor(new Color(0, 0, 0, 0));
        Mouse("Down");
        AppContext.GetActiveTool().Update(1000f);
        Mouse("Up");
        // A transparent primary colour removes 3 voxels from the 64 instead.
        Assert.Equal(61, Filled());
    }

    [Fact]
    public void SquareGrowthFillsTheDeepestCellAlongTheSurfaceNormalFirst()
    {
        MainForm f = Start(new GrowTool());
        f.BrushSizeBox.Value = 2;
        // An 8 by 8 by 4 block of 256 voxels with one pit at (6,3,6).
        Box(0, 0, 0, 7, 3, 7, Red);
        Set(6, 3, 6, new Color(0, 0, 0, 0));
        // The pit scores lower than the surface cells above, but lies deeper.
        Hover(4, 3, 4);
        Mouse("Down");
        AppContext.GetActiveTool().Update(250f);
        Mouse("Up");
        // A quarter of the time adds exactly one voxel, and it goes into the pit.
        Assert.Equal(8 * 8 * 4, Filled());
        Assert.Equal(Red, At(6, 3, 6));
    }

    [Fact]
    public void ExtrusionCopiesTheBaseUpToTheThirdClickAndSkipsTheBackColorUnlessSolid()
    {
        MainForm f = Start(new ExtrusionTool());
        Box(1, 0, 1, 2, 0, 2, Red);
        Click(1, 0, 1);
        // The second click shares no coordinate with the first.
        Click(2, 1, 2);   // shares no coordinate: ignored
        Hover(2, 0, 2);
        // After it the tool still holds a pending selection.
        Assert.True(AppContext.GetActiveTool().HasSelection());
        Click(2, 0, 2);
        Hover(1, 3, 1);
        Assert.Equal(new VoxelCoord(1, 0, 1), AppContext.GetActiveTool().GetSelectionStart());
        // The third hover sets the extent: the base (1,0,1)–(2,0,2) rises to y = 3.
        Assert.Equal(new VoxelCoord(2, 3, 2), AppContext.GetActiveTool().GetSelectionEnd());
        Mouse("Click");
        // The 4 base cells copied through y 0..3 give 16.
        Assert.Equal(16, Filled());
        // The selection is cleared once the extrusion is done.
        Assert.False(AppContext.GetActiveTool().HasSelection());
        Undo();
        Assert.Equal(4, Filled());

        foreach (bool solid in new[] { false, true })
        {
            Start(new ExtrusionTool());
            f.SolidCheck.Checked = solid;
            AppContext.GetEditorState().SetSecondaryColor(Blue);
            // A green column at x 1..2, y 0..7, z = 1, with a red and a blue cell at y = 4; blue
            // is the secondary colour.
            Box(1, 0, 1, 2, 7, 1, Green);
            Set(1, 4, 1, Red);
            Set(2, 4, 1, Blue);
            Click(1, 4, 1);
            Click(2, 4, 1);
            Click(1, 2, 1);
            // Downward from the base at y=4 the range is 2..3; the base layer and y=1 are kept.
            Assert.Equal(Red, At(1, 2, 1));
            Assert.Equal(Red, At(1, 3, 1));
            Assert.Equal(Green, At(1, 1, 1));
            // The blue cell is copied only when Solid is on; otherwise the green under it stays.
            Assert.Equal(solid ? Blue : Green, At(2, 3, 1));
        }
    }
}
