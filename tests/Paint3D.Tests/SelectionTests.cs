/*
 * Tests for the selection tool and the model-editing dialogs, acting through the shared main
 * window's menu items and through dialogs that are built but never shown. xUnit creates a new
 * instance per test, so the constructor runs before each test and replaces options, document,
 * editor state and tool in the static AppContext, while the MainForm is created only if no earlier
 * test has made one. Dialog buttons are clicked by invoking their protected OnClick, and results
 * are read from the document, the tool's selection and preview, the undo history and the size
 * label.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Paint3D;
using Paint3D.Tools;
using Xunit;
using Voxel = Paint3D.Utilities.Color;

// The Edit and Tools menus and the model-editing dialogs, driven as the user does: menu items and
// dialog buttons are clicked, dialog controls set. Each test starts with a 4x4x4 document holding
// one red voxel at (1, 1, 1), a fresh undo history and a tool without selection.
[Collection("AppContext")]
public class SelectionTests
{
    /// <summary>
    /// Two opaque colours; Blue's packed value is also written into the model file of the paste
    /// test.
    /// </summary>
    static readonly Voxel Red = new Voxel(255, 0, 0), Blue = new Voxel(0, 0, 255);
    static MainForm form { get { return AppContext.GetMainForm(); } }

    public SelectionTests()
    {
        // The document is set before the editor state, so the new state starts against the 4x4x4
        // grid.
        AppContext.SetOptions(new Paint3DOptions());
        AppContext.SetDocument(new VoxelGrid(4, 4, 4));
        Doc.SetVoxel(1, 1, 1, Red);
        AppContext.SetEditorState(new EditorState());
        if (form == null) AppContext.SetMainForm(new MainForm());
        // The static field is written directly, so the new tool is installed without calling
        // SetActiveTool.
        typeof(AppContext).GetField("tool", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, new SelectionTool());
    }

    static VoxelGrid Doc { get { return AppContext.GetDocument(); } }
    /// <summary>
    /// The cast throws if another tool is active, so this is read only while a SelectionTool is.
    /// </summary>
    static SelectionTool Tool { get { return (SelectionTool)AppContext.GetActiveTool(); } }
    static T Get<T>(object owner, string field)
    {
        // Unlike the Get in AppTests, only instance fields are searched.
        return (T)owner.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }
    static void Menu(string item) { Get<ToolStripMenuItem>(form, item).PerformClick(); }
    // What a click on the button does: its Click handlers run.
    static void Press(Form dialog, string button)
    {
        // The dialog is never shown, so its button is clicked by raising Click through the
        // protected OnClick.
        typeof(Button).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Get<Button>(dialog, button), new object[] { EventArgs.Empty });
    }
    static void SetText(Form dialog, string box, string text) { Get<TextBox>(dialog, box).Text = text; }
    static void Check(Form dialog, string box)
    {
        Control control = Get<Control>(dialog, box);
        // Any control that is neither a radio button nor a check box fails the cast.
        if (control is RadioButton) ((RadioButton)control).Checked = true;
        else ((CheckBox)control).Checked = true;
    }
    /// <summary>
    /// Width, height, depth order: "2,3,2" reads as 2 wide, 3 high, 2 deep.
    /// </summary>
    static string Size(VoxelGrid grid) { return grid.GetWidth() + "," + grid.GetHeight() + "," + grid.GetDepth(); }

    static string WriteImage()
    {
        // 2x2 blue with the bottom-left pixel transparent, so it lands on voxel (0, 0, 0).
        string path = Path.GetTempFileName() + ".png";
        using (Bitmap image = new Bitmap(2, 2)) {
            image.SetPixel(0, 0, System.Drawing.Color.Blue);
            image.SetPixel(1, 0, System.Drawing.Color.Blue);
            image.SetPixel(1, 1, System.Drawing.Color.Blue);
            image.SetPixel(0, 1, System.Drawing.Color.Transparent);
            image.Save(path);
        }
        return path;
    }

    [Fact]
    public void SelectAllLiftsTheModelIntoAPreviewAndDeactivationPutsItBack()
    {
        // Selecting all lifts the red voxel out of the document into the preview; the end corner
        // (3, 3, 3) is the last voxel of the 4x4x4 grid.
        Menu("SelectAllItem");
        Assert.True(Tool.HasSelection());
        Assert.Equal(0, Doc.GetVoxel(1, 1, 1).A);
        Assert.Equal(Red, Tool.GetPreview()[1, 1, 1]);
        Assert.Equal(new VoxelCoord(3, 3, 3), Tool.GetSelectionEnd());
        Assert.Equal("4x4x4", form.sizeLabel.Text);
        // Switching tools puts the floating selection back into the document.
        AppContext.SetActiveTool(new AddVoxelTool());
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
    }

    [Fact]
    public void TheFloatingSelectionStaysDrawnWhenThePointerLeavesTheViewport()
    {
        Menu("SelectAllItem");
        typeof(MainForm).GetMethod("Viewport_MouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        Assert.Equal(Red, Tool.GetPreview()[1, 1, 1]);
    }

    [Fact]
    public void TrimShrinksTheSelectionAroundItsVoxelsWhereTheyAre()
    {
        // With voxels at (1, 1, 1) and (2, 3, 2), the trimmed box runs from (1, 1, 1) to (2, 3,
        // 2): 2 wide, 3 high, 2 deep.
        Doc.SetVoxel(2, 3, 2, Blue);
        Menu("SelectAllItem");
        Menu("TrimItem");
        Assert.Equal("2,3,2", Size(Tool.GetSelection()));
        Assert.Equal(new VoxelCoord(1, 1, 1), Tool.GetSelectionStart());
        // Reset lays the trimmed selection back at its start, so both voxels stay where they were.
        Tool.Reset();
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
        Assert.Equal(Blue, Doc.GetVoxel(2, 3, 2));
    }

    [Fact]
    public void DeleteDropsTheSelectionAndUndoBringsItBack()
    {
        Menu("SelectAllItem");
        Menu("DeleteItem");
        Assert.False(Tool.HasSelection());
        Assert.Null(Tool.GetPreview());
        Assert.NotEqual("4x4x4", form.sizeLabel.Text);
        Assert.Equal(0, Doc.GetVoxel(1, 1, 1).A);
        Menu("UndoItem");
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
    }

    [Fact]
    public void CenterLiftsTrimsAndCentresTheModelOrMovesTheSelection()
    {
        // Leaves one red voxel, at the origin.
        Doc.SetVoxel(1, 1, 1, new Voxel());
        Doc.SetVoxel(0, 0, 0, Red);
        Menu("CenterItem");
        Assert.Equal(new VoxelCoord(1, 1, 1), Tool.GetSelectionStart());
        // The model is lifted, trimmed to its single voxel and placed at (1, 1, 1) of the 4x4x4
        // grid.
        Assert.Equal("1,1,1", Size(Tool.GetSelection()));
        // A new tool from the menu takes the selection over instead of putting it back.
        Menu("CenterItem");
        // The voxel still floats in the selection, so the document is empty there until Reset.
        Assert.Equal(0, Doc.GetVoxel(1, 1, 1).A);
        Tool.Reset();
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
        Assert.Equal(0, Doc.GetVoxel(0, 0, 0).A);
    }

    [Fact]
    public void ImageFromFileBecomesAPlateAndCropKeepsTheModelUnderItsEmptyVoxels()
    {
        AppContext.SetActiveTool(new SelectionTool());
        Tool.LoadImageFromPath(WriteImage());
        // The 2x2 image becomes a 2x2x1 plate; image pixel (0, 0) at the top left ends as voxel
        // (0, 1, 0).
        Assert.Equal("2,2,1", Size(Tool.GetSelection()));
        Assert.Equal(Blue, Tool.GetSelection().GetVoxel(0, 1, 0));
        Menu("CenterItem");
        // Cropping shrinks the document to the 2x2x1 plate; the model's red voxel under the
        // plate's transparent corner ends at (0, 0, 0).
        Menu("CropItem");
        Assert.False(Tool.HasSelection());
        Assert.Equal("2,2,1", Size(Doc));
        Assert.Equal(Red, Doc.GetVoxel(0, 0, 0));
        Assert.Equal(Blue, Doc.GetVoxel(1, 1, 0));
        Menu("UndoItem");
        Assert.Equal("4,4,4", Size(Doc));
    }

    [Fact]
    public void PasteFromFileHoldsTheModelAtTheOriginUntilReset()
    {
        string path = Path.GetTempFileName();
        using (BinaryWriter writer = new BinaryWriter(File.Create(path))) {
            // Same layout as the model file in AppTests: size 1x1x2, three floats of 1, then an
            // empty voxel and a blue one.
            writer.Write((byte)ModelCompression.NoCompression);
            foreach (int n in new[] { 1, 1, 2 }) writer.Write(n);
            foreach (float f in new[] { 1f, 1f, 1f }) writer.Write(f);
            writer.Write(0u);
            writer.Write(Blue.PackedValue);
        }
        AppContext.SetActiveTool(new SelectionTool());
        // A path is passed, and the model is read from the file it names.
        Tool.PasteFromText(path);
        Assert.Equal(Blue, Tool.GetPreview()[0, 0, 1]);
        // The pasted voxel stays in the preview, not in the document, until Reset.
        Assert.Equal(0, Doc.GetVoxel(0, 0, 1).A);
        Tool.Reset();
        Assert.Equal(Blue, Doc.GetVoxel(0, 0, 1));
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
    }

    [Fact]
    public void PasteReadsAModelAsTextFromTheClipboard()
    {
        Clipboard.SetText("not a model");
        // Plain text that is not a model is refused; the second text gives a 2x1x1 size and one
        // voxel line.
        Assert.False(SelectionTool.CanPasteSelection());
        Clipboard.SetText("2 1 1\n1 0 0 FF0000FF\n");
        Assert.True(SelectionTool.CanPasteSelection());
        Assert.False(SelectionTool.CanPasteImage());
        Menu("PasteItem");
        Assert.Equal(Blue, Tool.GetSelection().GetVoxel(1, 0, 0));
        Assert.Equal(0, Doc.GetVoxel(1, 0, 0).A);
        // Mono's X11 clipboard never hands an image back, so pasting an image is tested from a file.
    }

    [Fact]
    public void MoveShiftsTheSelectionOrTheModelWithUndo()
    {
        MoveDialog move = new MoveDialog();
        // Without a selection, Move shifts the whole model: red goes from x = 1 to x = 2, and undo
        // brings it back.
        SetText(move, "xTextBox", "1");
        Press(move, "okButton");
        Assert.Equal(Red, Doc.GetVoxel(2, 1, 1));
        Menu("UndoItem");
        Assert.Equal(Red, Doc.GetVoxel(1, 1, 1));
        Menu("SelectAllItem");
        move = new MoveDialog();
        // With a selection, only the preview moves, from z = 1 to z = 0, and the document stays
        // empty there.
        SetText(move, "zTextBox", "-1");
        Press(move, "okButton");
        Assert.Equal(Red, Tool.GetPreview()[1, 1, 0]);
        Assert.Equal(0, Doc.GetVoxel(1, 1, 0).A);
    }

    [Fact]
    public void ResizeScalesByPercentOrByVoxelsKeepingTheRatio()
    {
        ResizeDialog resize = new ResizeDialog();
        // 50 percent of each 4-voxel side gives 2x2x2, with an undo step recorded.
        foreach (string box in new[] { "DimensionX", "DimensionY", "DimensionZ" }) SetText(resize, box, "50");
        Press(resize, "btnOk");
        Assert.Equal("2,2,2", Size(Doc));
        Assert.True(AppContext.GetEditorState().GetUndoManager().CanUndo());
        Menu("SelectAllItem");
        resize = new ResizeDialog();
        Get<ComboBox>(resize, "cbMetrix").SelectedIndex = 1;
        SetText(resize, "DimensionZ", "1");
        SetText(resize, "DimensionY", "1");
        // Y and Z are typed as 1 before the ratio box is checked; then a width of 6 for the 2x2x2
        // selection sets all three sides to 6.
        Check(resize, "chbPreserve");
        SetText(resize, "DimensionX", "6");
        Press(resize, "btnOk");
        Assert.Equal("6,6,6", Size(Tool.GetSelection()));
        Assert.Equal("2,2,2", Size(Doc));
        Assert.Equal("6x6x6", form.sizeLabel.Text);
    }

    [Fact]
    public void RotateTurnsTheModelByQuarterTurnsOrTheSelectionByACustomAngle()
    {
        // A 4x2x1 grid that replaces the one holding the red voxel.
        AppContext.SetDocument(new VoxelGrid(4, 2, 1));
        RotateDialog rotate = new RotateDialog();
        Check(rotate, "zAxisRadioButton");
        // The default quarter turn about Z swaps width and height: 4,2,1 becomes 2,4,1.
        Press(rotate, "okButton");
        Assert.Equal("2,4,1", Size(Doc));
        Menu("SelectAllItem");
        rotate = new RotateDialog();
        Check(rotate, "zAxisRadioButton");
        Check(rotate, "customAngleRadioButton");
        SetText(rotate, "angleTextBox", "90");
        // A custom 90 degrees turns the 2,4,1 selection back to 4,2,1 while the document keeps
        // 2,4,1.
        Press(rotate, "okButton");
        Assert.Equal("4,2,1", Size(Tool.GetSelection()));
        Assert.Equal("2,4,1", Size(Doc));
    }

    [Fact]
    public void AntialiasBlendsSurfaceColours()
    {
        // Red and blue now touch along X.
        Doc.SetVoxel(2, 1, 1, Blue);
        AntiAliasDialog antialias = new AntiAliasDialog();
        Press(antialias, "btnOk");
        // Max: each voxel becomes the mean of itself and its filled face neighbour.
        Assert.Equal(new Voxel(128, 0, 128), Doc.GetVoxel(1, 1, 1));
        Assert.True(AppContext.GetEditorState().GetUndoManager().CanUndo());
    }

    [Fact]
    public void FillInteriorFillsTheSelectionWithTheColourOrTheBorderColour()
    {
        AppContext.SetDocument(new VoxelGrid(3, 3, 3));
        // Fills every voxel of the 3x3x3 grid but index 13, which decodes to (13 / 9, 13 / 3 % 3,
        // 13 % 3) = (1, 1, 1): a closed shell with an empty centre.
        for (int i = 0; i < 27; i++) if (i != 13) Doc.SetVoxel(i / 9, i / 3 % 3, i % 3, Red);
        AppContext.GetEditorState().SetPrimaryColor(Blue);
        Menu("SelectAllItem");
        FillInteriorDialog fill = new FillInteriorDialog();
        Press(fill, "btnOk");
        Assert.Equal(Blue, Tool.GetSelection().GetVoxel(1, 1, 1));
        // The centre is emptied again so the border-colour fill has something to fill.
        Tool.GetSelection().SetVoxel(1, 1, 1, new Voxel());
        fill = new FillInteriorDialog();
        Check(fill, "rbOpaqueBorder");
        Press(fill, "btnOk");
        Assert.Equal(Red, Tool.GetSelection().GetVoxel(1, 1, 1));
        // The fills act on the floating selection only; the document's centre stays empty.
        Assert.Equal(0, Doc.GetVoxel(1, 1, 1).A);
    }

    [Fact]
    public void BooleanAppliesOnOkOnly()
    {
        BooleanDialog boolean = new BooleanDialog();
        Check(boolean, "unionCheckBox");
        Press(boolean, "cancelButton");
        // Cancel changes nothing: the voxel mirrored across X is still empty.
        Assert.Equal(0, Doc.GetVoxel(2, 1, 1).A);
        boolean = new BooleanDialog();
        Check(boolean, "unionCheckBox");
        Press(boolean, "okButton");
        // Union with the mirror image across X.
        Assert.Equal(Red, Doc.GetVoxel(2, 1, 1));
        Assert.True(AppContext.GetEditorState().GetUndoManager().CanUndo());
    }
}
