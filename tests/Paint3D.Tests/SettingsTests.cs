/*
 * Checks that options survive a save and load through the settings file, and that the
 * startup-tips, new-model, canvas-settings and options dialogs write the shared AppContext state
 * only on valid input. The dialogs are driven the way their buttons drive them, by calling their
 * non-public handlers through reflection and reading their controls by field name. Message boxes
 * are counted and closed by a timer while a handler runs, so a rejected input shows up as a count
 * instead of blocking the test. Every test reads or replaces the global options, document, editor
 * state or main form, which is why the class sits in the AppContext collection that xUnit does not
 * run in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Paint3D;
using Paint3D.Utilities;
using Xunit;
using GraphicOptions = Paint3D.Paint3DOptions.GraphicOptions;

[Collection("AppContext")]
public class SettingsTests
{
    /// <summary>
    /// Includes non-public members so the tests can reach controls and handlers that the forms keep
    /// private.
    /// </summary>
    const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Reflection's GetField returns null for an unknown name, so a misspelt field fails here with
    /// a NullReferenceException rather than an assertion.
    /// </summary>
    static T Get<T>(object o, string field) { return (T)o.GetType().GetField(field, All).GetValue(o); }

    // Calls a button's Click handler the way the button does.
    static void Click(object form, string handler)
    {
        // Picks the overload that takes (object, EventArgs) and passes a null sender, so a handler
        // that reads its sender would fail here.
        form.GetType().GetMethod(handler, All, null, new[] { typeof(object), typeof(EventArgs) }, null).Invoke(form, new object[] { null, EventArgs.Empty });
    }

    // Runs the action and closes every message box it shows; returns how many were shown.
    static int Messages(Action action)
    {
        int shown = 0;
        // A WinForms timer ticks only while a message loop runs on this thread; the modal loop of
        // a shown box pumps it, so the box gets closed while the action is still blocked inside
        // it.
        var timer = new Timer { Interval = 50 };
        timer.Tick += (s, e) => {
            // The array is a snapshot because Close removes the form from OpenForms during the
            // loop.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                if (f.GetType().Name.Contains("MessageBox")) { shown++; f.Close(); }
        };
        timer.Start();
        // Stopping the timer in finally keeps it from ticking on, and closing boxes, after the
        // action returns or throws.
        try { action(); } finally { timer.Stop(); timer.Dispose(); }
        return shown;
    }

    /// <summary>
    /// Keeps existing options and the existing main form but always installs a new w by h by d
    /// document and a new editor state, then returns the document as AppContext holds it.
    /// </summary>
    static VoxelGrid Fresh(int w, int h, int d)
    {
        if (AppContext.GetOptions() == null) AppContext.SetOptions(new Paint3DOptions());
        AppContext.SetDocument(new VoxelGrid(w, h, d));
        AppContext.SetEditorState(new EditorState());
        if (AppContext.GetMainForm() == null) AppContext.SetMainForm(new MainForm());
        return AppContext.GetDocument();
    }

    // Gives every setting a value that depends on i, so that consecutive i cover each enum member
    // and both states of each flag. The string twins are left to Save.
    static void Fill(object o, int i)
    {
        foreach (FieldInfo f in o.GetType().GetFields(All))
        {
            Type t = f.FieldType;
            // The nested per-mode options get i + 1, so they differ from the outer settings: at i
            // = 0 the outer bools are true and the nested ones false.
            if (t == typeof(GraphicOptions)) Fill(f.GetValue(o), i + 1);
            else if (t.IsEnum) { Array v = Enum.GetValues(t); f.SetValue(o, v.GetValue(i % v.Length)); }
            else if (t == typeof(bool)) f.SetValue(o, i % 2 == 0);
            else if (t == typeof(int)) f.SetValue(o, 3 + i);
            else if (t == typeof(float)) f.SetValue(o, 0.25f + i);
            else if (t == typeof(string) && !f.Name.EndsWith("Internal")) f.SetValue(o, "s" + i);
            else if (t == typeof(System.Drawing.Point)) f.SetValue(o, new System.Drawing.Point(i, 2 * i));
            else if (t == typeof(System.Drawing.Size)) f.SetValue(o, new System.Drawing.Size(100 + i, 200 + i));
            else if (t == typeof(Color)) f.SetValue(o, new Color(0x80112233u + (uint)i));
        }
    }

    /// <summary>
    /// Walks every field, including the string twins that Fill left alone, so these must also come
    /// back from Load exactly as Save left them.
    /// </summary>
    static void AssertSame(object expected, object actual)
    {
        foreach (FieldInfo f in expected.GetType().GetFields(All))
        {
            if (f.FieldType == typeof(GraphicOptions)) AssertSame(f.GetValue(expected), f.GetValue(actual));
            else Assert.True(Equals(f.GetValue(expected), f.GetValue(actual)), f.Name + ": " + f.GetValue(expected) + " != " + f.GetValue(actual));
        }
    }

    [Fact]
    public void OptionsSaveAndLoadKeepEverySettingIncludingPerModeAndEnums()
    {
        // Save and Load use the settings file in the startup folder; keep whatever is there.
        string file = Path.Combine(Application.StartupPath, StringResources.GetString(-1142249298));
        // Keeps the current file's bytes, or null when there is none, so the finally block can
        // restore the file or remove the one the test created.
        byte[] old = File.Exists(file) ? File.ReadAllBytes(file) : null;
        try
        {
            // Starts from new global options.
            AppContext.SetOptions(new Paint3DOptions());
            // Four rounds flip each bool both ways and write enum indices 0..3 outside and 1..4 in
            // the nested options.
            for (int i = 0; i < 4; i++)
            {
                var options = new Paint3DOptions();
                Fill(options, i);
                options.Save();
                AssertSame(options, Paint3DOptions.Load());
            }
            // Without a file the defaults come back.
            File.Delete(file);
            // Once the file is deleted, Load returns defaults, which the compression setting
            // stands in for.
            Assert.Equal(ModelCompression.Default, Paint3DOptions.Load().CompressionSetting);
        }
        finally
        {
            // Puts the old file back, or deletes the test's file when none existed before.
            if (old != null) File.WriteAllBytes(file, old); else File.Delete(file);
        }
    }

    [Fact]
    public void StartupTipsBoxSetsShowStartupTips()
    {
        AppContext.SetOptions(new Paint3DOptions());
        var form = new StartupTipsForm();
        CheckBox box = Get<CheckBox>(form, "checkShow");
        // The box is unchecked first so that the handler sees the cleared state.
        box.Checked = false;
        // The handler shows exactly one message box.
        Assert.Equal(1, Messages(() => Click(form, "checkShow_CheckedChanged")));
        Assert.False(AppContext.GetOptions().ShowStartupTips);
        // A new form reads the changed option back into its box.
        Assert.False(Get<CheckBox>(new StartupTipsForm(), "checkShow").Checked);
    }

    [Fact]
    public void NewMakesTheModelAndFreshStateAndBadInputKeepsTheDialog()
    {
        // The old document and editor state are kept to prove that rejected input replaces
        // neither.
        VoxelGrid old = Fresh(2, 2, 2);
        EditorState oldState = AppContext.GetEditorState();
        var dialog = new NewModelDialog();
        Get<TextBox>(dialog, "widthTextBox").Text = "4";
        Get<TextBox>(dialog, "depthTextBox").Text = "5";
        Get<TextBox>(dialog, "heightTextBox").Text = "6";
        Get<TextBox>(dialog, "originTextBoxY").Text = "0.5";
        Get<ComboBox>(dialog, "compressionComboBox").SelectedIndex = (int)ModelCompression.BestCompression;
        // Each entry is "field:text" and breaks one box at a time: empty width, non-numeric depth,
        // zero height, zero origin Z.
        foreach (var bad in new[] { "widthTextBox:", "depthTextBox:x", "heightTextBox:0", "originTextBoxZ:0" })
        {
            TextBox box = Get<TextBox>(dialog, bad.Split(':')[0]);
            string good = box.Text;
            box.Text = bad.Split(':')[1];
            Assert.Equal(1, Messages(() => Click(dialog, "createButton_Click")));
            Assert.False(dialog.IsDisposed, bad);
            Assert.Same(old, AppContext.GetDocument());
            // Restoring the box keeps later entries failing on their own fault only.
            box.Text = good;
        }
        // With every box valid there is no message and the dialog closes itself.
        Assert.Equal(0, Messages(() => Click(dialog, "createButton_Click")));
        Assert.True(dialog.IsDisposed);
        VoxelGrid doc = AppContext.GetDocument();
        // The depth box is the model's Y extent and the height box its Z extent.
        Assert.Equal(new[] { 4, 5, 6 }, new[] { doc.GetWidth(), doc.GetHeight(), doc.GetDepth() });
        // Only origin Y was set to 0.5; the X and Z boxes keep their initial text, which yields 1.
        Assert.Equal(new Vector3(1f, 0.5f, 1f), doc.GetScale());
        Assert.Equal(ModelCompression.BestCompression, doc.GetCompression());
        Assert.Equal(string.Empty, doc.GetName());
        // New also replaces the editor state.
        Assert.NotSame(oldState, AppContext.GetEditorState());
    }

    [Fact]
    public void PropertiesOkKeepsTheModelAndDefaultThenOkGivesNewsDefaultModel()
    {
        VoxelGrid doc = Fresh(3, 4, 5);
        doc.SetScale(new Vector3(0.5f, 2f, 1.5f));
        doc.SetCompression(ModelCompression.NoCompression);
        doc.SetVoxel(1, 2, 3, new Color(1, 2, 3));
        // The boxes hold File > New's width, depth and height: X, Y and Z.
        var properties = new CanvasSettingsDialog();
        // The three boxes show the model's X, Y and Z sizes, 3, 4 and 5 here.
        Assert.Equal(new[] { "3", "4", "5" }, new[] { "tbModelLength", "tbModelWidth", "tbModelHeight" }.Select(box => Get<TextBox>(properties, box).Text));
        // Applying unchanged sizes keeps the scale, compression and voxel contents.
        Click(properties, "applyClick");
        doc = AppContext.GetDocument();
        Assert.Equal(new[] { 3, 4, 5 }, new[] { doc.GetWidth(), doc.GetHeight(), doc.GetDepth() });
        Assert.Equal(new Vector3(0.5f, 2f, 1.5f), doc.GetScale());
        Assert.Equal(ModelCompression.NoCompression, doc.GetCompression());
        Assert.Equal(new Color(1, 2, 3), doc.GetVoxel(1, 2, 3));
        // The apply still records a step that can be undone.
        Assert.True(AppContext.GetEditorState().GetUndoManager().CanUndo());

        // Default fills what File > New would start with; OK accepts it.
        Paint3DOptions options = AppContext.GetOptions();
        options.DefaultWidth = 6; options.DefaultDepth = 7; options.DefaultHeight = 8;
        options.CompressionSetting = ModelCompression.BestCompression;
        var dialog = new CanvasSettingsDialog();
        // Fills the boxes from the options' defaults: 6, 7, 8 and best compression.
        Click(dialog, "setDefaultStructure");
        Assert.Equal(0, Messages(() => Click(dialog, "applyClick")));
        doc = AppContext.GetDocument();
        // The defaults map to width, height and depth in that order.
        Assert.Equal(new[] { 6, 7, 8 }, new[] { doc.GetWidth(), doc.GetHeight(), doc.GetDepth() });
        // The default structure also resets the scale to 1.
        Assert.Equal(new Vector3(1f, 1f, 1f), doc.GetScale());
        Assert.Equal(ModelCompression.BestCompression, doc.GetCompression());
    }

    [Fact]
    public void OptionsApplyWritesCommonAndPerModeSettingsCancelAndBadInputDoNot()
    {
        Fresh(2, 2, 2);
        AppContext.SetOptions(new Paint3DOptions());
        Paint3DOptions options = AppContext.GetOptions();

        // The default-tool list holds tools the start can build.
        var form = new OptionsWindow();
        ComboBox tools = Get<ComboBox>(form, "defaultToolComboBox");
        // Each listed name must match a class Paint3D.Tools.<name>Tool with a parameterless
        // constructor, found in the AppContext assembly.
        foreach (string tool in tools.Items)
            Assert.NotNull(typeof(AppContext).Assembly.GetType("Paint3D.Tools." + tool + "Tool").GetConstructor(Type.EmptyTypes));
        Assert.Equal(options.DefaultTool, tools.SelectedItem);

        TabControl tabs = Get<TabControl>(form, "tabControl");
        // Calls the tab handler as a switch to the view-mode page (index 1), so that the lighting,
        // projection and FOV boxes edit the view-mode options.
        form.GetType().GetMethod("OnTabSelecting", All).Invoke(form, new object[] { tabs,
            new TabControlCancelEventArgs(Get<TabPage>(form, "viewModePage"), 1, false, TabControlAction.Selecting) });
        Get<ComboBox>(form, "lightingComboBox").SelectedIndex = (int)LightingMode.Simple;
        Get<ComboBox>(form, "projectionComboBox").SelectedIndex = (int)ProjectionKind.Perspective;
        Get<TextBox>(form, "fovTextBox").Text = "60";
        // A negative undo limit is rejected.
        Get<TextBox>(form, "undoLimitTextBox").Text = "-2";
        // One message is shown and nothing is written, not even the valid lighting choice: the
        // undo limit stays at its default of 10 and lighting stays Optimal.
        Assert.Equal(1, Messages(() => Click(form, "OnApplyClick")));
        Assert.Equal(10, options.UndoLimit);
        Assert.Equal(LightingMode.Optimal, options.ViewModeOptions.LightingSetting);

        Get<TextBox>(form, "undoLimitTextBox").Text = "25";
        tools.SelectedItem = "Line";
        // With every box valid, Apply writes the common settings and the view-mode settings
        // together.
        Click(form, "OnApplyClick");
        Assert.Equal(25, options.UndoLimit);
        Assert.Equal("Line", options.DefaultTool);
        Assert.Equal(LightingMode.Simple, options.ViewModeOptions.LightingSetting);
        Assert.Equal(ProjectionKind.Perspective, options.ViewModeOptions.ProjectionSetting);
        Assert.Equal(60f, options.ViewModeOptions.FOV);
        // The edit-mode options keep their Advanced lighting because only the view-mode tab was
        // edited.
        Assert.Equal(LightingMode.Advanced, options.EditModeOptions.LightingSetting);
        // Edits after Apply, stored by a tab switch, are still dropped by Cancel.
        Get<TextBox>(form, "fovTextBox").Text = "90";
        // Switching back to the common page (index 0) stores the FOV of 90 in the form's pending
        // values.
        form.GetType().GetMethod("OnTabSelecting", All).Invoke(form, new object[] { tabs,
            new TabControlCancelEventArgs(Get<TabPage>(form, "commonPage"), 0, false, TabControlAction.Selecting) });
        Click(form, "OnCancelClick");
        // Cancel drops the pending values, so the FOV stays at the 60 that was last applied.
        Assert.Equal(60f, options.ViewModeOptions.FOV);

        form = new OptionsWindow();
        // A new window's cancel must not write its edited undo limit of 3.
        Get<TextBox>(form, "undoLimitTextBox").Text = "3";
        Click(form, "OnCancelClick");
        Assert.Equal(25, options.UndoLimit);
    }

    [Fact]
    public void OptionsAssociationIsWrittenToAndReadBackFromTheRegistry()
    {
        Fresh(2, 2, 2);
        AppContext.SetOptions(new Paint3DOptions());
        // The setting is written and read back in both states, ending with it off; each pass
        // changes the registry.
        foreach (bool on in new[] { true, false })
        {
            var form = new OptionsWindow();
            Get<CheckBox>(form, "associateExtensionsCheckBox").Checked = on;
            // OK shows no message and closes the form.
            Assert.Equal(0, Messages(() => Click(form, "OnOkClick")));
            Assert.True(form.IsDisposed);
            // A new window reads the setting back from the registry.
            Assert.Equal(on, Get<CheckBox>(new OptionsWindow(), "associateExtensionsCheckBox").Checked);
        }
    }
}
