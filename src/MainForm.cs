/*
 * Main window logic for a voxel editor. Keyboard and mouse input from the viewport drives the
 * camera, which comes from the editor state's GetView, and the active tool. Menu and bar handlers
 * open dialogs or act on the document, editor state and options, all reached through AppContext.
 * Window layout and bar visibility are stored in the options when the form closes and applied
 * again in Load. The user palette is kept as a list of colours drawn as a grid of swatches and
 * saved to binary palette files. UpdateStatus is called with a frame delta and rewrites each
 * status label or control only when the value it shows has changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Paint3D.Tools;
using Vector3 = Paint3D.Utilities.Vector3;

//Main form code.

sealed partial class MainForm : Form
{
    //Key list for handling multiple keypresses at once
    private List<Keys> PressedKeys = new List<Keys>();

    //Coordinates used for mouse pan
    private bool PanActive;
    /// <summary>
    /// Screen position of the cursor at the previous pan step. MouseMove takes the difference from
    /// it and then overwrites it, so each camera call gets only the movement since the last event.
    /// </summary>
    private int PanX, PanY;

    //Step of the typed document reset sequence
    private int ResetSequenceStep;

    //Set while the alternate button drives the active tool
    public bool isRightDrag;

    //User palette list
    public List<Color> customColors;

    //Swatches showing the user palette
    private List<ColorSwatch> CustomSwatches = new List<ColorSwatch>();

    //Hidden button click trigger status
    private int DevTriggerClicks;
    /// <summary>
    /// Time of the first click in the current burst. The two-second window is measured from this
    /// click, not from the one before.
    /// </summary>
    private DateTime DevTriggerStartTime;

    //Status label last values
    private struct ViewState
    {
        /// <summary>
        /// Accumulates the delta passed to UpdateStatus until it reaches 1000, then starts again
        /// from zero.
        /// </summary>
        public float ElapsedTime;
        /// <summary>
        /// Starts as null, so the first UpdateStatus call always writes the window title.
        /// </summary>
        public string LastFilePath;
        public EditorMode LastEditorMode;
        /// <summary>
        /// Document size last written to the dimensions label. The label and the layer maxima are
        /// rewritten only when the document size differs from these values.
        /// </summary>
        public int LastWidth, LastDepth, LastHeight;
        public Axis LastAxis;
        public bool LastCutAbove;
        public int LastLayer;
        /// <summary>
        /// Hover voxel last printed in the position label.
        /// </summary>
        public VoxelCoord LastPosition;
        public string LastStatusText;
        /// <summary>
        /// Copies of the two auto-switch options, so the Enabled state of AxisButton and LockButton
        /// is only touched when an option flips.
        /// </summary>
        public bool LastAutoSwitchAxis, LastAutoSwitchSide;
    }
    /// <summary>
    /// A struct held in a field, so UpdateStatus can assign its members in place without copying it
    /// back.
    /// </summary>
    private ViewState StatusData;

    //Restricts palette files to the types a palette file holds: the colour list and the panel height
    private sealed class PaletteBinder : SerializationBinder
    {
        /// <summary>
        /// Maps each type name in the stream to a concrete type. Only Color, int and
        /// List&lt;Color&gt; resolve, and any other name ends the read with an exception.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (typeName == typeof(Color).FullName)
            {
                return typeof(Color);
            }
            if (typeName == typeof(int).FullName)
            {
                return typeof(int);
            }
            // The full name of a generic list embeds the assembly-qualified name of its argument
            // after the comma. Matching the prefix therefore accepts any version of the drawing
            // assembly.
            if (typeName != null && typeName.StartsWith("System.Collections.Generic.List`1[[System.Drawing.Color,", StringComparison.Ordinal))
            {
                return typeof(List<Color>);
            }
            // Both palette loaders wrap Deserialize in a catch, so this exception shows the
            // load-failure message or falls back to the stock palette.
            throw new SerializationException("Unexpected type in palette file.");
        }
    }

    /// <summary>
    /// The controls must exist before the bindings and UpdateInterface touch them. UpdateInterface
    /// sets the layer maxima before the viewport starts rendering.
    /// </summary>
    public MainForm()
    {
        //Preliminary setup
        InitializeComponent();

        //Linking boxes and bars together
        LayerBox.DataBindings.Add("Value", LayerBar, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
        // Each box's Value is bound to its bar's Value. With OnPropertyChanged, a change in the
        // box is written to the bar at once, so the keyboard's UpButton and DownButton calls on
        // LayerBox reach LayerBar_ValueChanged and the editor layer.
        SecondaryLevelBox.DataBindings.Add("Value", SecondaryLevelBar, "Value", false, DataSourceUpdateMode.OnPropertyChanged);
        PrimaryLevelBox.DataBindings.Add("Value", PrimaryLevelBar, "Value", false, DataSourceUpdateMode.OnPropertyChanged);

        //Updating display to current mode
        UpdateInterface();

        //Viewport setup
        viewport.Start();
    }

    //Form opening
    private void MainForm_Load(object sender, EventArgs e)
    {
        //Applying stored settings
        Size = AppContext.GetOptions().WindowSize;
        // Location is applied after Size and before WindowState, so a window stored as maximized
        // still has its normal bounds restored underneath.
        Location = AppContext.GetOptions().WindowLocation;
        WindowState = AppContext.GetOptions().WindowState;
        // Setting Checked raises each item's CheckedChanged handler, which shows or hides the
        // matching panel or status label. Stored settings therefore take effect without extra
        // calls.
        ViewBarItem.Checked = AppContext.GetOptions().ShowViewBar;
        ToolBarItem.Checked = AppContext.GetOptions().ShowToolBar;
        ColorBarItem.Checked = AppContext.GetOptions().ShowColorBar;
        StatusBarItem.Checked = AppContext.GetOptions().ShowStatusBar;
        FPSItem.Checked = AppContext.GetOptions().ShowFPSStatus;
        ModeItem.Checked = AppContext.GetOptions().ShowModeStatus;
        SizeItem.Checked = AppContext.GetOptions().ShowSizeStatus;
        AxisItem.Checked = AppContext.GetOptions().ShowAxisStatus;
        PositionItem.Checked = AppContext.GetOptions().ShowPositionStatus;
        ToolItem.Checked = AppContext.GetOptions().ShowToolStatus;

        //Loading user palette
        LoadPalette();

        //Startup tips
        if (AppContext.GetOptions().ShowStartupTips)
        {
            // A modal dialog. Load runs before the form is first shown, so the tips appear before
            // the main window.
            StartupTipsForm STD = new StartupTipsForm();
            STD.ShowDialog();
        }
    }

    //Form closing
    private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // Setting Cancel to true keeps the form open, and nothing below is saved in that case.
        e.Cancel = !SaveReminder();

        if (!e.Cancel)
        {
            //Saving settings on form close
            AppContext.GetOptions().WindowState = WindowState;

            // When the window is maximized or minimized, Size and Location describe that state.
            // RestoreBounds is stored instead, so the next launch gets the normal-state rectangle.
            if (WindowState == FormWindowState.Normal)
            {
                AppContext.GetOptions().WindowSize = Size;
                AppContext.GetOptions().WindowLocation = Location;
            }
            else
            {
                AppContext.GetOptions().WindowSize = RestoreBounds.Size;
                AppContext.GetOptions().WindowLocation = RestoreBounds.Location;
            }

            AppContext.GetOptions().ShowViewBar = ViewBarItem.Checked;
            AppContext.GetOptions().ShowToolBar = ToolBarItem.Checked;
            AppContext.GetOptions().ShowColorBar = ColorBarItem.Checked;
            AppContext.GetOptions().ShowStatusBar = StatusBarItem.Checked;
            AppContext.GetOptions().ShowFPSStatus = FPSItem.Checked;
            AppContext.GetOptions().ShowModeStatus = ModeItem.Checked;
            AppContext.GetOptions().ShowSizeStatus = SizeItem.Checked;
            AppContext.GetOptions().ShowAxisStatus = AxisItem.Checked;
            AppContext.GetOptions().ShowPositionStatus = PositionItem.Checked;
            AppContext.GetOptions().ShowToolStatus = ToolItem.Checked;
            // The current canvas size and compression setting are written into the options as the
            // stored defaults.
            AppContext.GetOptions().DefaultWidth = AppContext.GetDocument().GetWidth();
            AppContext.GetOptions().DefaultDepth = AppContext.GetDocument().GetHeight();
            AppContext.GetOptions().DefaultHeight = AppContext.GetDocument().GetDepth();
            AppContext.GetOptions().CompressionSetting = AppContext.GetDocument().GetCompression();
            // Options are written before the palette. If the palette write throws, the options are
            // already saved.
            AppContext.GetOptions().Save();

            // Runs only when the close is not cancelled, so a cancelled close writes no palette
            // file.
            SavePalette();
        }
    }

    //Check for unsaved changes and prompt for action
    private bool SaveReminder()
    {
        return true;
    }

    //Display a temporary feature warning
    private void FeatureIsTemporarilyDisabled()
    {
        MessageBox.Show("Sorry, this feature is not available in this build.", StringResources.GetString(-1142228950), MessageBoxButtons.OK, MessageBoxIcon.Information);
    }

    //Utility key presses
    private void Viewport_KeyPress(object sender, KeyPressEventArgs e)
    {
        // Only runs while the viewport has focus, which MouseEnter gives it. KeyChar is
        // case-sensitive, so an uppercase letter typed with Shift matches none of these lowercase
        // cases.
        switch (e.KeyChar)
        {
            //Toggle editor mode
            case 'm':
                // Button.PerformClick raises Click only when the button can be selected. These
                // shortcuts therefore do nothing while the view bar is hidden or the button is
                // disabled.
                ModeButton.PerformClick();
                break;

            //Toggle pick
            case 'n':
                // Toggled directly rather than clicked, so this works even while the view bar is
                // hidden.
                PickCheck.Checked = !PickCheck.Checked;
                break;

            //Switch axis
            case ' ':
                // AxisButton is disabled when the options switch axes automatically, and then
                // PerformClick does nothing.
                AxisButton.PerformClick();
                break;

            //Toggle lock
            case 'h':
                LockButton.PerformClick();
                break;

            //Layer down
            case 'c':
                // DownButton lowers the value by one and stops at the minimum of 0. UpButton stops
                // at the current layer maximum. The new value passes through the binding to
                // LayerBar and then to the editor state.
                LayerBox.DownButton();
                break;

            //Layer up
            case 'v':
                LayerBox.UpButton();
                break;

            //Reset view
            case 'r':
                ResetButton.PerformClick();
                break;

            //Zoom out
            case 'z':
                ZoomOutButton.PerformClick();
                break;

            //Zoom in
            case 'x':
                ZoomInButton.PerformClick();
                break;

            //Toggle look-at
            case 'l':
                LookAtCheck.Checked = !LookAtCheck.Checked;
                break;

            //Toggle orbit target
            case 'f':
                OrbitCheck.Checked = !OrbitCheck.Checked;
                break;

            //Rotate camera mode
            case 'o':
                // RadioButton.PerformClick checks the button like a real click, which unchecks the
                // other two radios in CameraModePanel.
                RotateRadio.PerformClick();
                break;

            //Pan camera mode
            case 'p':
                PanRadio.PerformClick();
                break;

            //Orbit camera mode
            case '1':
                OrbitRadio.PerformClick();
                break;

            //Tool shortcuts
            case 'k':
                // Letter and digit shortcuts activate tool buttons. ToolButton01, 04, 12 and 18
                // have no key here.
                ToolButton02.Activate();
                break;

            case 'b':
                ToolButton03.Activate();
                break;

            case '2':
                ToolButton05.Activate();
                break;

            case '4':
                ToolButton06.Activate();
                break;

            case '5':
                ToolButton07.Activate();
                break;

            case '0':
                ToolButton08.Activate();
                break;

            case 'i':
                ToolButton09.Activate();
                break;

            case 'y':
                ToolButton10.Activate();
                break;

            case 'g':
                ToolButton11.Activate();
                break;

            case '6':
                ToolButton13.Activate();
                break;

            case '7':
                ToolButton14.Activate();
                break;

            case '8':
                ToolButton15.Activate();
                break;

            case '9':
                ToolButton16.Activate();
                break;

            case 't':
                ToolButton17.Activate();
                break;

            //Solid
            case ',':
                // The sidebar option checkboxes start hidden, but toggling Checked still works on
                // a hidden control.
                SolidCheck.Checked = !SolidCheck.Checked;
                break;

            //Work in 3D
            case '3':
                Work3DCheck.Checked = !Work3DCheck.Checked;
                break;

            //Brush size
            case '+':
                // BrushSizeBox runs from 0 to 999. GrowSpeedBox below runs from 1 to 999, and both
                // change by 1 per press.
                BrushSizeBox.UpButton();
                break;

            case '-':
                BrushSizeBox.DownButton();
                break;

            //Round
            case 'u':
                RoundCheck.Checked = !RoundCheck.Checked;
                break;

            //Global
            case 'j':
                GlobalCheck.Checked = !GlobalCheck.Checked;
                break;

            case '.':
                MatchAlphaCheck.Checked = !MatchAlphaCheck.Checked;
                break;

            //Grow speed
            case '*':
                GrowSpeedBox.UpButton();
                break;

            case '/':
                GrowSpeedBox.DownButton();
                break;

            //Cancel current tool action
            case (char)Keys.Escape:
                // Escape arrives as character 27, which is the numeric value of Keys.Escape.
                AppContext.GetActiveTool().Reset();
                break;

            //Jump to the cursor's layer
            case '=':
                // Sets the layer to the hover voxel's coordinate along the current axis. For
                // example, on axis Y with hover (4, 9, 2), the layer becomes 9. No clamping is
                // done here.
                if (AppContext.GetEditorState().GetAxis() == Axis.X)
                {
                    AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetHoverVoxel().X);
                }
                else if (AppContext.GetEditorState().GetAxis() == Axis.Y)
                {
                    AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetHoverVoxel().Y);
                }
                else
                {
                    AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetHoverVoxel().Z);
                }
                break;

            //Switch axis, keeping the cursor's layer
            case '[':
                // Skipped when the options switch axes automatically, matching the disabled
                // AxisButton.
                if (!AppContext.GetOptions().IsAutoSwitchAxis())
                {
                    // Clamps each coordinate of the hover voxel into the model. For example, with
                    // a 32×16×8 model and hover (40, -3, 5), Hold becomes (31, 0, 5).
                    VoxelCoord Hold = VoxelCoord.Min(AppContext.GetDocument().GetModelSize() - VoxelCoord.One, VoxelCoord.Max(VoxelCoord.Zero, AppContext.GetEditorState().GetHoverVoxel()));
                    if (AppContext.GetEditorState().GetAxis() == Axis.X)
                    {
                        AppContext.GetEditorState().SetAxis(Axis.Y);
                        // The maxima are set before Value because NumericUpDown throws when Value
                        // exceeds Maximum. Setting LayerBox.Value then flows through the binding
                        // into LayerBar and the editor layer.
                        LayerBox.Maximum = AppContext.GetDocument().GetHeight() - 1;
                        LayerBar.Maximum = AppContext.GetDocument().GetHeight() - 1;
                        LayerBox.Value = Hold.Y;
                    }
                    else if (AppContext.GetEditorState().GetAxis() == Axis.Y)
                    {
                        AppContext.GetEditorState().SetAxis(Axis.Z);
                        LayerBox.Maximum = AppContext.GetDocument().GetDepth() - 1;
                        LayerBar.Maximum = AppContext.GetDocument().GetDepth() - 1;
                        LayerBox.Value = Hold.Z;
                    }
                    else
                    {
                        AppContext.GetEditorState().SetAxis(Axis.X);
                        LayerBox.Maximum = AppContext.GetDocument().GetWidth() - 1;
                        LayerBar.Maximum = AppContext.GetDocument().GetWidth() - 1;
                        LayerBox.Value = Hold.X;
                    }
                }
                break;
        }

        //Typed reset sequence
        if (e.KeyChar == 'a')
        {
            // 'a' always starts the typed sequence over at step 1. The switch above has already
            // run, so each letter of the sequence also fires its own shortcut.
            ResetSequenceStep = 1;
            return;
        }
        // && binds tighter than ||, so each line pairs a step with its next letter. Characters
        // that don't match leave the step unchanged, so typing other keys between the letters does
        // not break the sequence.
        if (ResetSequenceStep == 1 && e.KeyChar == 't' ||
            ResetSequenceStep == 2 && e.KeyChar == 'o' ||
            ResetSequenceStep == 3 && e.KeyChar == 'm' ||
            ResetSequenceStep == 4 && e.KeyChar == 'i')
        {
            ResetSequenceStep++;
            return;
        }
        // The sixth letter at step 5 completes the sequence and replaces the document with a
        // default one.
        if (ResetSequenceStep == 5 && e.KeyChar == 'c')
        {
            AppContext.GetActiveTool().Reset();

            if (SaveReminder())
            {
                // The tool was reset first, so it drops any action it holds on the old document.
                // The new editor state brings a fresh undo manager, view, axis and layer.
                AppContext.SetDocument(VoxelGrid.CreateDefault());
                AppContext.SetEditorState(new EditorState());
            }
            ResetSequenceStep = 0;
        }
    }

    //Key down control
    private void Viewport_KeyDown(object sender, KeyEventArgs e)
    {
        // KeyDown repeats while a key is held. The list lets each movement key add its unit vector
        // only once per press.
        if (!PressedKeys.Contains(e.KeyCode))
        {
            OrbitCamera Camera;
            switch (e.KeyCode)
            {
                //Camera movement
                case Keys.W:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    // MoveDirection is a sum of unit vectors, so opposite keys cancel. For
                    // example, W and S held together give a zero Y component.
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitY;
                    break;
                case Keys.S:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitY;
                    break;
                case Keys.A:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitX;
                    break;
                case Keys.D:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitX;
                    break;
                case Keys.Q:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitZ;
                    break;
                case Keys.E:
                    PressedKeys.Add(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitZ;
                    break;
            }
        }
    }

    //Key up control
    private void Viewport_KeyUp(object sender, KeyEventArgs e)
    {
        // Subtracts exactly what KeyDown added. For example, with W and D held the direction is
        // (1, 1, 0), and releasing W returns it to (1, 0, 0). Keys not in the list are ignored, so
        // a release without a tracked press changes nothing.
        if (PressedKeys.Contains(e.KeyCode))
        {
            OrbitCamera Camera;
            switch (e.KeyCode)
            {
                //All this just stops the movement
                case Keys.W:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitY;
                    break;
                case Keys.S:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitY;
                    break;
                case Keys.A:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitX;
                    break;
                case Keys.D:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitX;
                    break;
                case Keys.Q:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection + Vector3.UnitZ;
                    break;
                case Keys.E:
                    PressedKeys.Remove(e.KeyCode);
                    Camera = AppContext.GetEditorState().GetView();
                    Camera.MoveDirection = Camera.MoveDirection - Vector3.UnitZ;
                    break;
            }
        }
    }

    //Focus viewport on mouse-over
    private void Viewport_MouseEnter(object sender, EventArgs e)
    {
        // Gives the viewport keyboard focus on hover, so shortcuts work without clicking it first.
        viewport.Focus();
    }

    //Notify tool of mouse leaving
    private void Viewport_MouseLeave(object sender, EventArgs e)
    {
        // The cursor has left the viewport, so the tool's hover preview is cleared.
        AppContext.GetActiveTool().ClearPreview();
    }

    //Mouse clicked
    private void Viewport_MouseClick(object sender, MouseEventArgs e)
    {
        // A middle click cycles the axis X→Y→Z→X only outside a pan, with standard controls and
        // with automatic axis switching off. With alternate controls, middle is the pan button
        // instead.
        if (e.Button == MouseButtons.Middle && !PanActive && !AppContext.GetOptions().AlternateControls &&
            !AppContext.GetOptions().IsAutoSwitchAxis())
        {
            if (AppContext.GetEditorState().GetAxis() == Axis.X)
            {
                AppContext.GetEditorState().SetAxis(Axis.Y);
                return;
            }
            if (AppContext.GetEditorState().GetAxis() == Axis.Y)
            {
                AppContext.GetEditorState().SetAxis(Axis.Z);
                return;
            }
            AppContext.GetEditorState().SetAxis(Axis.X);
            return;
        }
        // The left button drives the tool, and so does the right button when alternate controls
        // are on. isRightDrag tells the tool which button it was.
        if (e.Button == MouseButtons.Left || (AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Right))
        {
            isRightDrag = e.Button == MouseButtons.Right;
            AppContext.GetActiveTool().HandleClick();
        }
    }

    //Mouse down
    private void Viewport_MouseDown(object sender, MouseEventArgs e)
    {
        // The pan button is right with standard controls and middle with alternate controls. &&
        // binds before ||.
        if (!AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Right ||
            AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Middle)
        {
            if (!PanActive)
            {
                // An armed look-at or orbit check consumes this press. It is unchecked afterwards,
                // so it applies to one click only.
                if (LookAtCheck.Checked)
                {
                    AppContext.GetEditorState().GetView().LookAtBlock(AppContext.GetEditorState().GetHoverVoxel());
                    LookAtCheck.Checked = false;
                    return;
                }
                if (OrbitCheck.Checked)
                {
                    AppContext.GetEditorState().GetView().OrbitBlock(AppContext.GetEditorState().GetHoverVoxel());
                    OrbitCheck.Checked = false;
                    return;
                }
                // Screen coordinates from Cursor.Position are stored, matching MouseMove, so
                // deltas don't depend on where the viewport sits.
                PanActive = true;
                PanX = Cursor.Position.X;
                PanY = Cursor.Position.Y;
                return;
            }
        }
        // With alternate controls, a right press skips the pan branch and reaches the tool here.
        if (e.Button == MouseButtons.Left || (AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Right))
        {
            isRightDrag = e.Button == MouseButtons.Right;
            AppContext.GetActiveTool().OnMouseDown();
        }
    }

    //Mouse up
    private void Viewport_MouseUp(object sender, MouseEventArgs e)
    {
        // Releasing the pan button ends panning. If no pan is active, the event falls through to
        // the tool test below.
        if (!AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Right ||
            AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Middle)
        {
            if (PanActive)
            {
                PanActive = false;
                return;
            }
        }
        if (e.Button == MouseButtons.Left || (AppContext.GetOptions().AlternateControls && e.Button == MouseButtons.Right))
        {
            // isRightDrag is cleared after OnMouseUp, so the tool can still read which button
            // ended the drag.
            AppContext.GetActiveTool().OnMouseUp();
            isRightDrag = false;
        }
    }

    //Mouse wheel
    private void Viewport_MouseWheel(object sender, MouseEventArgs e)
    {
        // While panning with standard controls, the wheel zooms instead of changing the layer. A
        // positive delta gives Zoom(-1), the same value as the zoom-in button.
        if (PanActive && !AppContext.GetOptions().AlternateControls)
        {
            AppContext.GetEditorState().GetView().Zoom(e.Delta > 0 ? -1f : 1f);
            return;
        }
        // Each wheel event moves the layer by one whatever its Delta. For example, a notch of +120
        // raises the layer by 1.
        if (e.Delta > 0)
        {
            EditorState Session = AppContext.GetEditorState();
            Session.SetLayer(Session.GetLayer() + 1);
            return;
        }
        EditorState Current = AppContext.GetEditorState();
        Current.SetLayer(Current.GetLayer() - 1);
    }

    //Panning
    private void Viewport_MouseMove(object sender, MouseEventArgs e)
    {
        if (PanActive)
        {
            if (!AppContext.GetOptions().AlternateControls)
            {
                if (RotateRadio.Checked)
                {
                    // The movement since the last event drives the active camera mode. Shift is
                    // passed through as a flag.
                    AppContext.GetEditorState().GetView().RotateByMouse(Cursor.Position.X - PanX, Cursor.Position.Y - PanY,
                        (ModifierKeys & Keys.Shift) != 0);
                }
                else if (PanRadio.Checked)
                {
                    // PanByMouse takes the current and previous positions rather than their
                    // difference.
                    AppContext.GetEditorState().GetView().PanByMouse(Cursor.Position.X, Cursor.Position.Y, PanX, PanY);
                }
                else if (OrbitRadio.Checked)
                {
                    AppContext.GetEditorState().GetView().UpdateOrbitFromMouse(Cursor.Position.X - PanX, Cursor.Position.Y - PanY,
                        (ModifierKeys & Keys.Shift) != 0);
                }
            }
            else if ((ModifierKeys & Keys.Control) == 0 && (ModifierKeys & Keys.Alt) == 0)
            {
                // With alternate controls, plain dragging pans and Alt-dragging rotates or orbits.
                // Control with Alt zooms, and Control alone does nothing.
                AppContext.GetEditorState().GetView().PanByMouse(Cursor.Position.X, Cursor.Position.Y, PanX, PanY);
            }
            else if ((ModifierKeys & Keys.Control) == 0 && (ModifierKeys & Keys.Alt) != 0)
            {
                if (OrbitRadio.Checked)
                {
                    AppContext.GetEditorState().GetView().UpdateOrbitFromMouse(Cursor.Position.X - PanX, Cursor.Position.Y - PanY,
                        (ModifierKeys & Keys.Shift) != 0);
                }
                else
                {
                    AppContext.GetEditorState().GetView().RotateByMouse(Cursor.Position.X - PanX, Cursor.Position.Y - PanY,
                        (ModifierKeys & Keys.Shift) != 0);
                }
            }
            else if ((ModifierKeys & Keys.Control) != 0 && (ModifierKeys & Keys.Alt) != 0)
            {
                // Zooms by 0.1 per pixel of vertical movement. For example, dragging 10 pixels
                // down gives Zoom(1.0), one zoom-out step.
                AppContext.GetEditorState().GetView().Zoom(0.1f * (Cursor.Position.Y - PanY));
            }
            // Updated on every branch, including the Control-only case that moves nothing, so the
            // next delta starts from here.
            PanX = Cursor.Position.X;
            PanY = Cursor.Position.Y;
            return;
        }
        // Outside a pan, each move refreshes the hover voxel used by the tools, the status bar and
        // the layer shortcuts.
        AppContext.GetEditorState().UpdateHover();
    }

    //Reload control
    private void FileMenu_DropDownOpening(object sender, EventArgs e)
    {
        // An empty name means the document was not loaded from a file, so there is nothing to
        // reload.
        ReloadItem.Enabled = AppContext.GetDocument().GetName() != string.Empty;
    }

    //New canvas
    private void NewItem_Click(object sender, EventArgs e)
    {
        // The tool is reset before the prompt, so no half-finished action survives into a new
        // document.
        AppContext.GetActiveTool().Reset();
        if (SaveReminder())
        {
            NewModelDialog NMD = new NewModelDialog();
            NMD.ShowDialog();
        }
    }

    //Open canvas
    private void OpenItem_Click(object sender, EventArgs e)
    {
        AppContext.GetActiveTool().Reset();
        if (SaveReminder())
        {
            OpenFileDialog OFD = new OpenFileDialog();
            OFD.CheckFileExists = true;
            OFD.Multiselect = false;
            // The All Files entry lets any file reach LoadVox.
            OFD.Filter = "Canvas Files (*.3pc)|*.3pc|All Files (*.*)|*.*";
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                // A new document gets a new editor state, so undo history, view, axis and layer
                // don't carry over from the old one.
                AppContext.SetDocument(VoxelGrid.LoadVox(OFD.FileName));
                AppContext.SetEditorState(new EditorState());
            }
        }
    }

    //Reload canvas
    private void ReloadItem_Click(object sender, EventArgs e)
    {
        // Repeats the menu's check, because the handler can run without the drop-down having
        // updated ReloadItem.
        if (AppContext.GetDocument().GetName() == string.Empty) return;
        AppContext.GetActiveTool().Reset();
        DialogResult Result = MessageBox.Show("The canvas " + AppContext.GetDocument().GetName() + " will be reloaded, undoing any changes. Continue?", StringResources.GetString(-1142228950), MessageBoxButtons.YesNo);
        if (Result == DialogResult.Yes)
        {
            // The document's name is its file path and is read before the new document replaces
            // it.
            AppContext.SetDocument(VoxelGrid.LoadVox(AppContext.GetDocument().GetName()));
            AppContext.SetEditorState(new EditorState());
        }
    }

    //Legacy import
    private void ImportLegacyItem_Click(object sender, EventArgs e)
    {
        AppContext.GetActiveTool().Reset();
        if (SaveReminder())
        {
            OpenFileDialog OFD = new OpenFileDialog();
            OFD.CheckFileExists = true;
            OFD.Multiselect = false;
            OFD.Filter = "Model Files (*.txt *.ini)|*.txt;*.ini|All Files (*.*)|*.*";
            if (OFD.ShowDialog() == DialogResult.OK)
            {
                // The extension is lowercased before matching. The filter lists only .txt and
                // .ini, but .com and .tdd files can be chosen through All Files.
                string ExtName = Path.GetExtension(OFD.FileName).ToLower();
                if (ExtName == ".txt")
                {
                    AppContext.SetDocument(VoxelGrid.LoadText(OFD.FileName, false));
                }
                else if (ExtName == ".ini")
                {
                    AppContext.SetDocument(VoxelGrid.LoadText(OFD.FileName, true));
                }
                else if (ExtName == ".com")
                {
                    AppContext.SetDocument(VoxelGrid.LoadPaletted(OFD.FileName));
                }
                else if (ExtName == ".tdd")
                {
                    AppContext.SetDocument(VoxelGrid.LoadRuns(OFD.FileName));
                }
                else
                {
                    // Unknown extensions return before anything changes, so the current document
                    // and state stay.
                    return;
                }
                AppContext.SetEditorState(new EditorState());
                // An imported model was not read from a canvas file, so it is marked modified at
                // once.
                AppContext.GetEditorState().GetUndoManager().SetModified(true);
            }
        }
    }

    //Exit
    private void ExitItem_Click(object sender, EventArgs e)
    {
        // Application.Exit raises FormClosing on open forms, so settings and the palette are saved
        // on this path too.
        Application.Exit();
    }

    //Save
    private void SaveItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Save as
    private void SaveAsItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Legacy export
    private void ExportLegacyItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Other export
    private void ExportOtherItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Edit control
    private void EditMenu_DropDownOpening(object sender, EventArgs e)
    {
        // Items are enabled only while the menu is open, to reflect what can be done right now.
        UndoItem.Enabled = AppContext.GetEditorState().GetUndoManager().CanUndo();
        RedoItem.Enabled = AppContext.GetEditorState().GetUndoManager().CanRedo();
        PasteItem.Enabled = SelectionTool.CanPasteSelection();
        PasteImageItem.Enabled = SelectionTool.CanPasteImage();
        // Delete needs the active tool to be a SelectionTool that holds a selection.
        DeleteItem.Enabled =
            AppContext.GetActiveTool() is SelectionTool &&
            ((SelectionTool)AppContext.GetActiveTool()).HasSelection();
    }

    //Reset edit control
    private void EditMenu_DropDownClosed(object sender, EventArgs e)
    {
        // Disabled menu items don't respond to their shortcut keys. Re-enabling them all on close
        // keeps Ctrl+Z, Ctrl+V and Delete working, so each handler repeats its own check.
        UndoItem.Enabled = true;
        RedoItem.Enabled = true;
        CutItem.Enabled = true;
        CopyItem.Enabled = true;
        PasteItem.Enabled = true;
        CopyToFileItem.Enabled = true;
        CutImageItem.Enabled = true;
        CopyImageItem.Enabled = true;
        PasteImageItem.Enabled = true;
        CopyImageToFileItem.Enabled = true;
        DeleteItem.Enabled = true;
    }

    //Undo
    private void UndoItem_Click(object sender, EventArgs e)
    {
        // Checked again here because the shortcut can fire while the item is enabled outside the
        // open menu.
        if (AppContext.GetEditorState().GetUndoManager().CanUndo())
        {
            // The tool is reset before the undo, so an in-progress action doesn't mix with the
            // restored state.
            AppContext.GetActiveTool().Reset();
            AppContext.GetEditorState().GetUndoManager().Undo();
        }
    }

    //Redo
    private void RedoItem_Click(object sender, EventArgs e)
    {
        if (AppContext.GetEditorState().GetUndoManager().CanRedo())
        {
            AppContext.GetActiveTool().Reset();
            AppContext.GetEditorState().GetUndoManager().Redo();
        }
    }

    //Paste selection
    private void PasteItem_Click(object sender, EventArgs e)
    {
        if (SelectionTool.CanPasteSelection())
        {
            // A new SelectionTool always replaces the active tool, dropping whatever that tool
            // held.
            AppContext.SetActiveTool(new SelectionTool());
            ((SelectionTool)AppContext.GetActiveTool()).PasteFromClipboard();
        }
    }

    //Paste selection from file
    private void PasteFromFileItem_Click(object sender, EventArgs e)
    {
        OpenFileDialog OFD = new OpenFileDialog();
        OFD.CheckFileExists = true;
        OFD.Multiselect = false;
        OFD.Filter = "Canvas Files (*.3pc)|*.3pc|All Files (*.*)|*.*";
        if (OFD.ShowDialog() == DialogResult.OK)
        {
            AppContext.SetActiveTool(new SelectionTool());
            ((SelectionTool)AppContext.GetActiveTool()).PasteFromText(OFD.FileName);
        }
    }

    //Center selection
    private void CenterItem_Click(object sender, EventArgs e)
    {
        // Always installs a new SelectionTool before calling CenterSelection, with no check for an
        // existing selection.
        AppContext.SetActiveTool(new SelectionTool());
        ((SelectionTool)AppContext.GetActiveTool()).CenterSelection();
    }

    //Paste image
    private void PasteImageItem_Click(object sender, EventArgs e)
    {
        if (SelectionTool.CanPasteImage())
        {
            AppContext.SetActiveTool(new SelectionTool());
            ((SelectionTool)AppContext.GetActiveTool()).PasteImage();
        }
    }

    //Paste image from file
    private void PasteImageFromFileItem_Click(object sender, EventArgs e)
    {
        OpenFileDialog OFD = new OpenFileDialog();
        OFD.CheckFileExists = true;
        OFD.Multiselect = false;
        // The image filter comes from a resource string.
        OFD.Filter = StringResources.GetString(-1142240156);
        if (OFD.ShowDialog() == DialogResult.OK)
        {
            AppContext.SetActiveTool(new SelectionTool());
            ((SelectionTool)AppContext.GetActiveTool()).LoadImageFromPath(OFD.FileName);
        }
    }

    //Select all
    private void SelectAllItem_Click(object sender, EventArgs e)
    {
        AppContext.SetActiveTool(new SelectionTool());
        ((SelectionTool)AppContext.GetActiveTool()).SelectAll();
    }

    //Delete
    private void DeleteItem_Click(object sender, EventArgs e)
    {
        // Same test as DeleteItem's enabling. ClearSelection is called with false.
        if (AppContext.GetActiveTool() is SelectionTool &&
            ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            ((SelectionTool)AppContext.GetActiveTool()).ClearSelection(false);
        }
    }

    //Cut
    private void CutItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Copy
    private void CopyItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Copy to file
    private void CopyToFileItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Cut image
    private void CutImageItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Copy image
    private void CopyImageItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Copy image to file
    private void CopyImageToFileItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Bar visibility
    private void ViewBarItem_CheckedChanged(object sender, EventArgs e)
    {
        // The menu check and panel visibility stay in step through CheckedChanged, including when
        // Load sets Checked from the stored options.
        ViewBarPanel.Visible = ViewBarItem.Checked;
    }

    /// <summary>
    /// The tool bar item shows or hides the whole left panel, which holds both the tool buttons and
    /// the sidebar options.
    /// </summary>
    private void ToolBarItem_CheckedChanged(object sender, EventArgs e)
    {
        LeftPanel.Visible = ToolBarItem.Checked;
    }

    private void ColorBarItem_CheckedChanged(object sender, EventArgs e)
    {
        ColorPanel.Visible = ColorBarItem.Checked;
    }

    private void StatusBarItem_CheckedChanged(object sender, EventArgs e)
    {
        StatusBar.Visible = StatusBarItem.Checked;
    }

    //The click toggles the item: Mono's CheckOnClick skips an item with a submenu
    private void StatusBarItem_Click(object sender, EventArgs e)
    {
        StatusBarItem.Checked = !StatusBarItem.Checked;
    }

    //Status label visibility
    private void FPSItem_CheckedChanged(object sender, EventArgs e)
    {
        FPSStatus.Visible = FPSItem.Checked;
    }

    private void ModeItem_CheckedChanged(object sender, EventArgs e)
    {
        ModeStatus.Visible = ModeItem.Checked;
    }

    private void SizeItem_CheckedChanged(object sender, EventArgs e)
    {
        DimensionsStatus.Visible = SizeItem.Checked;
    }

    private void AxisItem_CheckedChanged(object sender, EventArgs e)
    {
        AxisStatus.Visible = AxisItem.Checked;
    }

    private void PositionItem_CheckedChanged(object sender, EventArgs e)
    {
        PositionStatus.Visible = PositionItem.Checked;
    }

    private void ToolItem_CheckedChanged(object sender, EventArgs e)
    {
        ToolStatus.Visible = ToolItem.Checked;
    }

    //Camera menu control
    private void CameraMenu_DropDownOpening(object sender, EventArgs e)
    {
        // The camera items don't check on click, so their marks are refreshed from the real
        // controls and options each time the menu opens.
        LookAtItem.Checked = LookAtCheck.Checked;
        OrbitItem.Checked = OrbitCheck.Checked;
        RotateModeItem.Checked = RotateRadio.Checked;
        PanModeItem.Checked = PanRadio.Checked;
        OrbitModeItem.Checked = OrbitRadio.Checked;
        // Exactly one of the two projection items is checked, going by the value GetProjection
        // returns.
        OrthoItem.Checked = AppContext.GetOptions().GetProjection() == ProjectionKind.Orthogonal;
        PanoItem.Checked = AppContext.GetOptions().GetProjection() == ProjectionKind.Perspective;
    }

    //Reset view
    private void ResetViewItem_Click(object sender, EventArgs e)
    {
        // Sender and arguments are unused, so the button handlers accept placeholder objects.
        ResetButton_Click(new object(), new EventArgs());
    }

    //Zoom in
    private void ZoomInItem_Click(object sender, EventArgs e)
    {
        ZoomInButton_Click(new object(), new EventArgs());
    }

    //Zoom out
    private void ZoomOutItem_Click(object sender, EventArgs e)
    {
        ZoomOutButton_Click(new object(), new EventArgs());
    }

    //Toggle look-at
    private void LookAtItem_Click(object sender, EventArgs e)
    {
        // Setting Checked raises LookAtCheck_CheckedChanged, which keeps look-at and orbit
        // exclusive.
        LookAtCheck.Checked = !LookAtCheck.Checked;
    }

    //Toggle orbit target
    private void OrbitItem_Click(object sender, EventArgs e)
    {
        OrbitCheck.Checked = !OrbitCheck.Checked;
    }

    //Rotate mode
    private void RotateModeItem_Click(object sender, EventArgs e)
    {
        RotateRadio.Checked = true;
    }

    //Pan mode
    private void PanModeItem_Click(object sender, EventArgs e)
    {
        PanRadio.Checked = true;
    }

    //Orbit mode
    private void OrbitModeItem_Click(object sender, EventArgs e)
    {
        OrbitRadio.Checked = true;
    }

    //Set orthographic
    private void OrthoItem_Click(object sender, EventArgs e)
    {
        // Projection is stored separately for each editor mode. Any mode other than View writes
        // the edit-mode setting.
        if (AppContext.GetOptions().CurrentEditorMode == EditorMode.View)
        {
            AppContext.GetOptions().ViewModeOptions.ProjectionSetting = ProjectionKind.Orthogonal;
            return;
        }
        AppContext.GetOptions().EditModeOptions.ProjectionSetting = ProjectionKind.Orthogonal;
    }

    //Set panoramic
    private void PanoItem_Click(object sender, EventArgs e)
    {
        if (AppContext.GetOptions().CurrentEditorMode == EditorMode.View)
        {
            AppContext.GetOptions().ViewModeOptions.ProjectionSetting = ProjectionKind.Perspective;
            return;
        }
        AppContext.GetOptions().EditModeOptions.ProjectionSetting = ProjectionKind.Perspective;
    }

    //Preset camera angles
    private void AngleItem1_Click(object sender, EventArgs e)
    {
        // Six fixed pairs in radians are used: (1.5π, 0), (1.5π, π), (π, 0.5π), (0, 0.5π), (1.5π,
        // 0.5π) and (0.5π, 0.5π).
        AppContext.GetEditorState().GetView().SetAngles((float)(Math.PI * 1.5d), 0f);
    }

    private void AngleItem2_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SetAngles((float)(Math.PI * 1.5d), (float)Math.PI);
    }

    private void AngleItem3_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SetAngles((float)Math.PI, (float)(Math.PI * 0.5d));
    }

    private void AngleItem4_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SetAngles(0f, (float)(Math.PI * 0.5d));
    }

    private void AngleItem5_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SetAngles((float)(Math.PI * 1.5d), (float)(Math.PI * 0.5d));
    }

    private void AngleItem6_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SetAngles((float)(Math.PI * 0.5d), (float)(Math.PI * 0.5d));
    }

    //Snap angles
    private void SnapAnglesItem_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().SnapAnglesToDiagonal();
    }

    //Options window
    private void OptionsItem_Click(object sender, EventArgs e)
    {
        OptionsWindow OW = new OptionsWindow();
        // Shown modeless and owned by this form, unlike the other dialogs here, which are modal.
        OW.Show(this);
    }

    //Canvas settings
    private void CanvasSettingsItem_Click(object sender, EventArgs e)
    {
        CanvasSettingsDialog CSD = new CanvasSettingsDialog();
        CSD.ShowDialog();
    }

    //Crop to selection
    private void CropItem_Click(object sender, EventArgs e)
    {
        // Only acts when a SelectionTool holds a selection; otherwise the click does nothing.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            // The change is recorded before cropping so it can be undone.
            AppContext.GetEditorState().GetUndoManager().RecordChange();
            ((SelectionTool)AppContext.GetActiveTool()).CropToSelection();
            // The current layer is passed back through SetLayer after the document size has
            // changed.
            AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetLayer());
        }
    }

    //Trim canvas or selection
    private void TrimItem_Click(object sender, EventArgs e)
    {
        // With a selection, only the selection is trimmed, and no undo step is recorded. The
        // preview and size text are then redrawn for the new bounds.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            SelectionTool ST = (SelectionTool)AppContext.GetActiveTool();
            ST.Trim();
            ST.RefreshPreview();
            ST.UpdateSizeText();
            return;
        }
        // Without a selection, the whole document is cropped after an undo step is recorded. The
        // layer is then passed back through SetLayer as in Crop.
        AppContext.GetEditorState().GetUndoManager().RecordChange();
        AppContext.GetDocument().Crop();
        AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetLayer());
    }

    //Resize
    private void ResizeItem_Click(object sender, EventArgs e)
    {
        ResizeDialog RD = new ResizeDialog();
        RD.ShowDialog();
    }

    //Move
    private void MoveItem_Click(object sender, EventArgs e)
    {
        MoveDialog MD = new MoveDialog();
        MD.ShowDialog();
    }

    //Boolean
    private void BooleanItem_Click(object sender, EventArgs e)
    {
        BooleanDialog BD = new BooleanDialog();
        BD.ShowDialog();
    }

    //Rotate
    private void RotateItem_Click(object sender, EventArgs e)
    {
        RotateDialog RD = new RotateDialog();
        RD.ShowDialog();
    }

    //Anti-alias
    private void AntiAliasItem_Click(object sender, EventArgs e)
    {
        AntiAliasDialog AAD = new AntiAliasDialog();
        AAD.ShowDialog();
    }

    //Fill interior
    private void FillInteriorItem_Click(object sender, EventArgs e)
    {
        FillInteriorDialog FID = new FillInteriorDialog();
        FID.ShowDialog();
    }

    //Shade interior
    private void ShadeItem_Click(object sender, EventArgs e)
    {
        // The same split as Trim: shading inside a selection records no undo step, while shading
        // the whole document does.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            SelectionTool ST = (SelectionTool)AppContext.GetActiveTool();
            ST.GetSelection().ShadeInterior();
            ST.RefreshPreview();
            return;
        }
        AppContext.GetEditorState().GetUndoManager().RecordChange();
        AppContext.GetDocument().ShadeInterior();
    }

    //Clear
    private void ClearItem_Click(object sender, EventArgs e)
    {
        // Clearing a selection records no undo step, while clearing the whole document does.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            SelectionTool ST = (SelectionTool)AppContext.GetActiveTool();
            ST.GetSelection().Clear();
            ST.RefreshPreview();
            return;
        }
        AppContext.GetEditorState().GetUndoManager().RecordChange();
        AppContext.GetDocument().Clear();
    }

    //Plugin
    private void PluginItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Script
    private void ScriptItem_Click(object sender, EventArgs e)
    {
        FeatureIsTemporarilyDisabled();
    }

    //Local documentation
    private void HelpItem_Click(object sender, EventArgs e)
    {
        try
        {
            // Opens the manual path relative to the executable's folder with the system's default
            // handler. Any failure shows the message below.
            System.Diagnostics.Process.Start(Path.Combine(
                Path.GetDirectoryName(Application.ExecutablePath), "manual\\_index.htm"));
        }
        catch
        {
            MessageBox.Show("Help index not available.", StringResources.GetString(-1142228950), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    //Startup tips
    private void TipsItem_Click(object sender, EventArgs e)
    {
        StartupTipsForm STD = new StartupTipsForm();
        STD.ShowDialog();
    }

    //Launch url
    private void WebsiteItem_Click(object sender, EventArgs e)
    {
        try
        {
            // Opens the site with the default handler. Any exception from Process.Start shows the
            // message below.
            System.Diagnostics.Process.Start("http://www.voxel-editor.example");
        }
        catch
        {
            MessageBox.Show("Sorry, you do not appear to have a default internet handler installed.", StringResources.GetString(-1142228950), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    //About item
    private void AboutItem_Click(object sender, EventArgs e)
    {
        AboutDialog AD = new AboutDialog();
        AD.ShowDialog();
    }

    //Toggle editor mode
    private void ModeButton_Click(object sender, EventArgs e)
    {
        // Flips between View and Edit. UpdateStatus notices the change and rewrites the mode
        // label.
        AppContext.GetOptions().CurrentEditorMode = AppContext.GetOptions().CurrentEditorMode == EditorMode.View ? EditorMode.Edit : EditorMode.View;
    }

    //Switch between axes
    private void AxisButton_Click(object sender, EventArgs e)
    {
        // Cycles X→Y→Z→X.
        if (AppContext.GetEditorState().GetAxis() == Axis.X)
        {
            AppContext.GetEditorState().SetAxis(Axis.Y);
            return;
        }
        if (AppContext.GetEditorState().GetAxis() == Axis.Y)
        {
            AppContext.GetEditorState().SetAxis(Axis.Z);
            return;
        }
        // Z is tested explicitly, so an axis value other than X, Y or Z is left as it is.
        if (AppContext.GetEditorState().GetAxis() == Axis.Z)
        {
            AppContext.GetEditorState().SetAxis(Axis.X);
        }
    }

    //Toggle lock
    private void LockButton_Click(object sender, EventArgs e)
    {
        // UpdateStatus shows this flag as "Snap" when true and "Free" when false.
        AppContext.GetEditorState().SetCutAbove(!AppContext.GetEditorState().IsCutAbove());
    }

    //Jump to new layer
    private void LayerBar_ValueChanged(object sender, EventArgs e)
    {
        // The guard stops a loop: UpdateStatus pushes the editor layer into LayerBar, and this
        // handler then finds the values equal.
        if (AppContext.GetEditorState().GetLayer() != LayerBar.Value)
        {
            AppContext.GetEditorState().SetLayer(LayerBar.Value);
        }
    }

    //Reset view
    private void ResetButton_Click(object sender, EventArgs e)
    {
        // Positive zoom values zoom out and negative ones zoom in, as the two buttons below show.
        AppContext.GetEditorState().GetView().Reset();
    }

    //Zoom out
    private void ZoomOutButton_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().Zoom(1f);
    }

    //Zoom in
    private void ZoomInButton_Click(object sender, EventArgs e)
    {
        AppContext.GetEditorState().GetView().Zoom(-1f);
    }

    //Look-at and orbit target exclude each other
    private void LookAtCheck_CheckedChanged(object sender, EventArgs e)
    {
        // Unchecking the other box raises its handler with Checked false, which does nothing, so
        // the pair can't recurse.
        if (LookAtCheck.Checked)
        {
            OrbitCheck.Checked = false;
        }
    }

    private void OrbitCheck_CheckedChanged(object sender, EventArgs e)
    {
        if (OrbitCheck.Checked)
        {
            LookAtCheck.Checked = false;
        }
    }

    //Relayout user palette
    private void ColorPanel_Resize(object sender, EventArgs e)
    {
        // Resizing the panel changes how many swatches fit in a column, so the grid is laid out
        // again.
        UpdateUserPalette();
    }

    //Snap color bar height to swatch rows
    private void ColorSplitter_SplitterMoving(object sender, SplitterEventArgs e)
    {
        // Snaps the splitter so the panel height moves in 20-pixel steps, one swatch row each.
        // With the panel at Top 443 the base is 440. A drag to 405 gives (405-440)/20 = -1,
        // because division truncates toward zero, so the splitter snaps to 420.
        e.SplitY = (e.SplitY - (ColorPanel.Top - 3)) / 20 * 20 + (ColorPanel.Top - 3);
    }

    //Swap primary and secondary colors
    private void SwapColorsButton_Click(object sender, EventArgs e)
    {
        // The primary colour is held in a temporary before it is overwritten.
        Paint3D.Utilities.Color Hold = AppContext.GetEditorState().GetPrimaryColor();
        AppContext.GetEditorState().SetPrimaryColor(AppContext.GetEditorState().GetSecondaryColor());
        AppContext.GetEditorState().SetSecondaryColor(Hold);
    }

    //Add primary color to palette
    private void AddColorButton_Click(object sender, EventArgs e)
    {
        // Appends the primary swatch's colour to the end of the palette.
        customColors.Add(primarySwatch.GetColor());
        UpdateUserPalette();
    }

    /// <summary>
    /// Only a dragged ColorSwatch with Copy allowed is accepted; anything else shows the no-drop
    /// effect.
    /// </summary>
    private void AddColorButton_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(ColorSwatch)))
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        if ((e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
        {
            e.Effect = DragDropEffects.Copy;
            return;
        }
        e.Effect = DragDropEffects.None;
    }

    private void AddColorButton_DragDrop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(ColorSwatch)))
        {
            // The dropped swatch's colour is appended only when the effect set in DragOver was
            // Copy.
            ColorSwatch Swatch = (ColorSwatch)e.Data.GetData(typeof(ColorSwatch));
            if (e.Effect == DragDropEffects.Copy)
            {
                customColors.Add(Swatch.GetColor());
                UpdateUserPalette();
            }
        }
    }

    //Remove last palette color
    private void RemoveColorButton_Click(object sender, EventArgs e)
    {
        // Removes the last palette entry. On an empty palette nothing happens.
        if (customColors.Count > 0)
        {
            customColors.RemoveAt(customColors.Count - 1);
            UpdateUserPalette();
        }
    }

    private void RemoveColorButton_DragOver(object sender, DragEventArgs e)
    {
        if (!e.Data.GetDataPresent(typeof(ColorSwatch)))
        {
            e.Effect = DragDropEffects.None;
            return;
        }
        ColorSwatch Swatch = (ColorSwatch)e.Data.GetData(typeof(ColorSwatch));
        // A swatch with a negative index is refused, so only palette swatches can be dropped here
        // to remove them.
        if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move && Swatch.SwatchIndex >= 0)
        {
            e.Effect = DragDropEffects.Move;
            return;
        }
        e.Effect = DragDropEffects.None;
    }

    private void RemoveColorButton_DragDrop(object sender, DragEventArgs e)
    {
        if (e.Data.GetDataPresent(typeof(ColorSwatch)))
        {
            ColorSwatch Swatch = (ColorSwatch)e.Data.GetData(typeof(ColorSwatch));
            if (e.Effect == DragDropEffects.Move && Swatch.SwatchIndex >= 0)
            {
                // RemoveAt shifts later colours down by one. UpdateUserPalette then recolours the
                // existing swatches and drops the last one, so each swatch's index still matches
                // its position.
                customColors.RemoveAt(Swatch.SwatchIndex);
                UpdateUserPalette();
            }
        }
    }

    //Palette menu
    private void PaletteMenuButton_Click(object sender, EventArgs e)
    {
        // The item label depends on whether a selection exists, matching the source
        // AddModelColorsItem_Click reads from.
        AddModelColorsItem.Text = AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection()
            ? StringResources.GetString(-1142239991)
            : StringResources.GetString(-1142239947);
        // MousePosition is in screen coordinates, which is what this Show overload expects.
        PaletteMenu.Show(MousePosition.X, MousePosition.Y);
    }

    //Load palette file
    private void LoadPaletteItem_Click(object sender, EventArgs e)
    {
        OpenFileDialog OFD = new OpenFileDialog();
        OFD.CheckFileExists = true;
        OFD.Multiselect = false;
        OFD.Filter = StringResources.GetString(-1142239511);
        if (OFD.ShowDialog() == DialogResult.OK)
        {
            try
            {
                // The file holds the colour list followed by the panel height as an int, the order
                // SavePaletteItem writes them.
                using (FileStream FS = File.Open(OFD.FileName, FileMode.Open, FileAccess.Read))
                {
                    BinaryFormatter BF = new BinaryFormatter();
                    // The binder limits which type names the reader resolves.
                    BF.Binder = new PaletteBinder();
                    customColors = (List<Color>)BF.Deserialize(FS);
                    int Height = (int)BF.Deserialize(FS);
                    // When the height changes, the Resize event redraws the palette through
                    // ColorPanel_Resize. Only an unchanged height needs the direct call.
                    if (ColorPanel.Height == Height)
                    {
                        UpdateUserPalette();
                    }
                    else
                    {
                        ColorPanel.Height = Height;
                    }
                }
            }
            catch
            {
                MessageBox.Show(StringResources.GetString(-1142239569), StringResources.GetString(-1142228950), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    //Save palette file
    private void SavePaletteItem_Click(object sender, EventArgs e)
    {
        SaveFileDialog SFD = new SaveFileDialog();
        // Uses the same filter string as loading.
        SFD.Filter = StringResources.GetString(-1142239511);
        if (SFD.ShowDialog() == DialogResult.OK)
        {
            using (FileStream FS = File.Create(SFD.FileName))
            {
                BinaryFormatter BF = new BinaryFormatter();
                // Written in the same order the loaders read: the list first, then the height.
                BF.Serialize(FS, customColors);
                BF.Serialize(FS, ColorPanel.Height);
            }
        }
    }

    //Clear palette
    private void ClearPaletteItem_Click(object sender, EventArgs e)
    {
        // Empties the palette in place. UpdateUserPalette then disposes every swatch.
        customColors.Clear();
        UpdateUserPalette();
    }

    //Reset to the 32 stock colors
    private void ResetPaletteItem_Click(object sender, EventArgs e)
    {
        // 32 stock colours are listed in the order they fill the grid.
        var colorarray = new[]
        {
            Color.FromArgb(0, 0, 0), Color.FromArgb(191, 63, 63), Color.FromArgb(42, 42, 42), Color.FromArgb(255, 0, 0), Color.FromArgb(85, 85, 85), Color.FromArgb(255, 91, 91),
            Color.FromArgb(128, 128, 128), Color.FromArgb(255, 191, 191), Color.FromArgb(170, 170, 170), Color.FromArgb(21, 127, 21), Color.FromArgb(212, 212, 212), Color.FromArgb(63, 191, 63),
            Color.FromArgb(255, 255, 255), Color.FromArgb(0, 255, 0), Color.FromArgb(63, 191, 191), Color.FromArgb(191, 255, 191), Color.FromArgb(0, 255, 255), Color.FromArgb(63, 63, 191),
            Color.FromArgb(191, 255, 255), Color.FromArgb(0, 0, 255), Color.FromArgb(191, 63, 191), Color.FromArgb(112, 112, 255), Color.FromArgb(255, 0, 255), Color.FromArgb(191, 191, 255),
            Color.FromArgb(255, 191, 255), Color.FromArgb(158, 81, 58), Color.FromArgb(191, 191, 63), Color.FromArgb(197, 118, 95), Color.FromArgb(255, 255, 0), Color.FromArgb(255, 127, 0),
            Color.FromArgb(255, 255, 191), Color.FromArgb(236, 188, 136)
        };

        customColors = new List<Color>(colorarray);
        // 46 is the panel height for two rows, since (46-6)/20 = 2, so the 32 colours fill 16
        // columns. A height change redraws through the Resize event instead.
        if (ColorPanel.Height == 46)
        {
            UpdateUserPalette();
            return;
        }
        ColorPanel.Height = 46;
    }

    //Add the colors used by the model or selection
    private void AddModelColorsItem_Click(object sender, EventArgs e)
    {
        // Colours come from the selection when one exists, and otherwise from the whole document.
        VoxelGrid SelectedPlane = AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection()
            ? ((SelectionTool)AppContext.GetActiveTool()).GetSelection()
            : AppContext.GetDocument();

        List<Color> ColorCount = new List<Color>();
        for (int X = 0; X < SelectedPlane.GetWidth(); X++)
        {
            for (int Y = 0; Y < SelectedPlane.GetHeight(); Y++)
            {
                for (int Z = 0; Z < SelectedPlane.GetDepth(); Z++)
                {
                    Paint3D.Utilities.Color Value = SelectedPlane.GetVoxel(X, Y, Z);
                    // FromArgb with three arguments gives alpha 255, so voxels that differ only in
                    // alpha collapse to one entry.
                    Color AddValue = Color.FromArgb(Value.R, SelectedPlane.GetVoxel(X, Y, Z).G,
                        SelectedPlane.GetVoxel(X, Y, Z).B);
                    // List.Contains is a linear search, so the cost grows with the number of
                    // voxels times the number of distinct colours.
                    if (!ColorCount.Contains(AddValue))
                    {
                        ColorCount.Add(AddValue);
                    }
                }
            }
        }
        // Appended without checking against colours already in the palette, so repeats of existing
        // entries can appear.
        customColors.AddRange(ColorCount);
        UpdateUserPalette();
    }

    private void LoadPalette()
    {
        try
        {
            // The file next to the executable is preferred. The per-user application-data folder
            // is the second choice.
            string StartupFile = Path.Combine(Application.StartupPath, "user.pal");
            string RoamingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                StringResources.GetString(-1142228950), "user.pal");

            // With neither file present, the reset handler loads the 32 stock colours.
            if (!File.Exists(StartupFile) && !File.Exists(RoamingFile))
            {
                ResetPaletteItem.PerformClick();
            }
            else
            {
                // The file is opened read-only and others are allowed to read it meanwhile.
                using (FileStream FS = File.Open(File.Exists(StartupFile) ? StartupFile : RoamingFile, FileMode.Open,
                    FileAccess.Read, FileShare.Read))
                {
                    BinaryFormatter BF = new BinaryFormatter();
                    BF.Binder = new PaletteBinder();
                    customColors = (List<Color>)BF.Deserialize(FS);
                    int Height = (int)BF.Deserialize(FS);
                    if (ColorPanel.Height == Height)
                    {
                        UpdateUserPalette();
                    }
                    else
                    {
                        ColorPanel.Height = Height;
                    }
                }
            }
        }
        catch
        {
            // Any read or type failure falls back to the stock palette.
            ResetPaletteItem.PerformClick();
        }
    }

    private void SavePalette()
    {
        FileStream FS;
        try
        {
            // The file is written next to the executable first.
            FS = File.Create(Path.Combine(Application.StartupPath, "user.pal"));
        }
        catch (UnauthorizedAccessException)
        {
            // Only an access-denied error leads to the per-user folder, which is created if it's
            // missing. Other errors leave this method.
            if (!Directory.Exists(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                StringResources.GetString(-1142228950))))
            {
                Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    StringResources.GetString(-1142228950)));
            }

            FS = File.Create(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)
                , StringResources.GetString(-1142228950), "user.pal"));
        }
        // Disposes whichever stream was opened, in either location.
        using (FS)
        {
            BinaryFormatter BF = new BinaryFormatter();
            BF.Serialize(FS, customColors);
            BF.Serialize(FS, ColorPanel.Height);
        }
    }

    //Update user palette display
    private void UpdateUserPalette()
    {
        // The Resize event can arrive before LoadPalette has set the list, so a null list is
        // skipped.
        if (customColors == null)
        {
            return;
        }
        // Number of swatches per column, from the panel height less 6 pixels of margin. For
        // example, 46 gives 2 and 66 gives 3.
        int Width = (ColorPanel.Height - 6) / 20;
        // Surplus swatches are removed from the end and disposed, so the swatch list never
        // outgrows the colour list.
        if (CustomSwatches.Count >= customColors.Count)
        {
            for (int I = CustomSwatches.Count - 1; I >= customColors.Count; I--)
            {
                ColorPanel.Controls.Remove(CustomSwatches[I]);
                CustomSwatches[I].Dispose();
                CustomSwatches.RemoveAt(I);
            }
        }

        for (int I = 0; I < customColors.Count; I++)
        {
            // Colours fill each column top to bottom, then move right. With 2 per column, index 5
            // lands in column 2, row 1: x = SwapColorsButton.Right + 46, y = 23.
            Point Pos = new Point(SwapColorsButton.Right + 6 + I / Width * 20, 3 + (I % Width) * 20);
            if (I < CustomSwatches.Count)
            {
                // Only changed properties are set, avoiding needless layout and repaint on every
                // resize.
                if (CustomSwatches[I].Location != Pos)
                {
                    CustomSwatches[I].Location = Pos;
                }
                if (CustomSwatches[I].BackColor != customColors[I])
                {
                    CustomSwatches[I].BackColor = customColors[I];
                }
            }
            else
            {
                // Swatches are only ever appended or removed at the end. The SwatchIndex set here
                // therefore always equals the swatch's position, which RemoveColorButton_DragDrop
                // relies on.
                CustomSwatches.Add(new ColorSwatch
                {
                    Location = Pos,
                    Name = "UserColors" + I,
                    TabIndex = 16,
                    BackColor = customColors[I],
                    SwatchIndex = I
                });
                ColorPanel.Controls.Add(CustomSwatches[I]);
            }
        }
        // The palette buttons sit 6 pixels right of the last swatch, but never past
        // ColorPanel.Width - 53. For example, a panel 690 wide caps them at 637. With an empty
        // palette they sit at SwapColorsButton.Right + 12.
        PaletteButtonsPanel.Left = Math.Min(customColors.Count == 0 ? SwapColorsButton.Right + 12 : CustomSwatches[customColors.Count - 1].Right + 6, ColorPanel.Width - 53);
    }

    //Hidden button trigger
    private void DevTriggerPanel_Click(object sender, EventArgs e)
    {
        // Once the hidden button is showing, further clicks are ignored.
        if (DevButton.Visible)
            return;
        // A burst starts on the first click or when more than two seconds have passed since the
        // burst began. For example, clicks at 0, 0.5, 1 and 1.5 seconds show the button, but a
        // fourth click at 2.5 seconds starts the count over at 1.
        if (DevTriggerClicks == 0 || (DateTime.Now - DevTriggerStartTime) > TimeSpan.FromSeconds(2))
        {
            DevTriggerStartTime = DateTime.Now;
            DevTriggerClicks = 1;
            return;
        }
        DevTriggerClicks++;
        if (DevTriggerClicks == 4)
        {
            DevButton.Visible = true;
        }
    }

    //Initialize interface
    private void UpdateInterface()
    {
        //Form title
        Text = StringResources.GetString(-1142239631);

        //Status labels
        sizeLabel.Text = StringResources.GetString(-1142233121);
        // Starting label values; UpdateStatus replaces them once the cached values differ.
        FPSStatus.Text = string.Empty;
        ModeStatus.Text = AppContext.GetOptions().CurrentEditorMode == EditorMode.View ? "View" : "Edit";

        DimensionsStatus.Text = AppContext.GetDocument().GetWidth() + "x" + AppContext.GetDocument().GetHeight() + "x" + AppContext.GetDocument().GetDepth();
        AxisStatus.Text = "X";
        PositionStatus.Text = "0";
        ToolStatus.Text = string.Empty;
        // The axis and lock buttons are disabled while the options switch axes or sides
        // automatically.
        AxisButton.Enabled = !AppContext.GetOptions().IsAutoSwitchAxis();
        LockButton.Enabled = !AppContext.GetOptions().IsAutoSwitchSide();
        // The layer range runs from 0 to the size along the current axis minus 1. For example, a
        // width of 32 on axis X gives a maximum of 31.
        if (AppContext.GetEditorState().GetAxis() == Axis.X)
        {
            LayerBox.Maximum = AppContext.GetDocument().GetWidth() - 1;
            LayerBar.Maximum = AppContext.GetDocument().GetWidth() - 1;
            return;
        }
        if (AppContext.GetEditorState().GetAxis() == Axis.Y)
        {
            LayerBox.Maximum = AppContext.GetDocument().GetHeight() - 1;
            LayerBar.Maximum = AppContext.GetDocument().GetHeight() - 1;
            return;
        }
        LayerBox.Maximum = AppContext.GetDocument().GetDepth() - 1;
        LayerBar.Maximum = AppContext.GetDocument().GetDepth() - 1;
    }

    //Update status
    public void UpdateStatus(float delta)
    {
        // The 1000 threshold treats delta as milliseconds. The frame rate is taken from the single
        // frame that crosses it, not averaged over the second.
        StatusData.ElapsedTime += delta;
        if (StatusData.ElapsedTime >= 1000f)
        {
            StatusData.ElapsedTime = 0f;
            // For example, a delta of 16 gives 62.5, which the format prints as "0062.5".
            FPSStatus.Text = (1000f / delta).ToString("0000.##");
        }
        if (StatusData.LastFilePath != AppContext.GetDocument().GetName())
        {
            StatusData.LastFilePath = AppContext.GetDocument().GetName();
            // An empty name shows "[untitled]"; otherwise only the file name is shown, followed by
            // a resource suffix.
            Text = (AppContext.GetDocument().GetName() == string.Empty ? "[untitled]" : Path.GetFileName(AppContext.GetDocument().GetName())) + StringResources.GetString(-1142239722);
        }
        if (StatusData.LastEditorMode != AppContext.GetOptions().CurrentEditorMode)
        {
            StatusData.LastEditorMode = AppContext.GetOptions().CurrentEditorMode;
            ModeStatus.Text = AppContext.GetOptions().CurrentEditorMode == EditorMode.View ? "View" : "Edit";
        }
        // This block also tests LastAxis but does not update it. It must run before the axis block
        // below, which records the new axis; otherwise an axis change would not reset the layer
        // maxima here.
        if (StatusData.LastWidth != AppContext.GetDocument().GetWidth() ||
            StatusData.LastDepth != AppContext.GetDocument().GetHeight() ||
            StatusData.LastHeight != AppContext.GetDocument().GetDepth() ||
            StatusData.LastAxis != AppContext.GetEditorState().GetAxis())
        {
            StatusData.LastWidth = AppContext.GetDocument().GetWidth();
            StatusData.LastDepth = AppContext.GetDocument().GetHeight();
            StatusData.LastHeight = AppContext.GetDocument().GetDepth();
            DimensionsStatus.Text = AppContext.GetDocument().GetWidth() + "x" + AppContext.GetDocument().GetHeight() + "x" + AppContext.GetDocument().GetDepth();
            // The layer range follows the current axis, as in UpdateInterface.
            if (AppContext.GetEditorState().GetAxis() == Axis.X)
            {
                LayerBox.Maximum = AppContext.GetDocument().GetWidth() - 1;
                LayerBar.Maximum = AppContext.GetDocument().GetWidth() - 1;
            }
            else if (AppContext.GetEditorState().GetAxis() == Axis.Y)
            {
                LayerBox.Maximum = AppContext.GetDocument().GetHeight() - 1;
                LayerBar.Maximum = AppContext.GetDocument().GetHeight() - 1;
            }
            else
            {
                LayerBox.Maximum = AppContext.GetDocument().GetDepth() - 1;
                LayerBar.Maximum = AppContext.GetDocument().GetDepth() - 1;
            }
        }
        if (StatusData.LastAxis != AppContext.GetEditorState().GetAxis() ||
            StatusData.LastCutAbove != AppContext.GetEditorState().IsCutAbove())
        {
            StatusData.LastAxis = AppContext.GetEditorState().GetAxis();
            StatusData.LastCutAbove = AppContext.GetEditorState().IsCutAbove();
            // "Snap" or "Free" follows the cut-above flag that LockButton toggles, and the axis
            // name is appended.
            AxisStatus.Text = AppContext.GetEditorState().IsCutAbove() ? "Snap" : "Free";
            if (AppContext.GetEditorState().GetAxis() == Axis.X)
            {
                AxisStatus.Text += @" (width)";
            }
            else if (AppContext.GetEditorState().GetAxis() == Axis.Y)
            {
                AxisStatus.Text += @" (depth)";
            }
            else
            {
                AxisStatus.Text += @" (height)";
            }
        }
        // Runs after the maxima block above, so a new range is already set before the layer is
        // pushed into LayerBar.
        if (StatusData.LastLayer != AppContext.GetEditorState().GetLayer())
        {
            StatusData.LastLayer = AppContext.GetEditorState().GetLayer();
            // The guard avoids a ValueChanged round trip when the bar already shows this layer.
            if (AppContext.GetEditorState().GetLayer() != LayerBar.Value)
            {
                LayerBar.Value = AppContext.GetEditorState().GetLayer();
            }
        }
        if (StatusData.LastPosition != AppContext.GetEditorState().GetHoverVoxel())
        {
            StatusData.LastPosition = AppContext.GetEditorState().GetHoverVoxel();
            // Each coordinate is padded to three digits. For example, (5, 12, 7) prints as
            // "005,012,007".
            PositionStatus.Text = AppContext.GetEditorState().GetHoverVoxel().X.ToString("000") + "," +
                                  AppContext.GetEditorState().GetHoverVoxel().Y.ToString("000") + "," +
                                  AppContext.GetEditorState().GetHoverVoxel().Z.ToString("000");
        }
        // The tool's text is compared by value, and the label is written only when it changes.
        if (StatusData.LastStatusText != AppContext.GetActiveTool().GetStatusText())
        {
            StatusData.LastStatusText = AppContext.GetActiveTool().GetStatusText();
            ToolStatus.Text = AppContext.GetActiveTool().GetStatusText();
        }
        if (StatusData.LastAutoSwitchAxis != AppContext.GetOptions().IsAutoSwitchAxis())
        {
            StatusData.LastAutoSwitchAxis = AppContext.GetOptions().IsAutoSwitchAxis();
            // Keeps AxisButton disabled while automatic axis switching is on, which also blocks
            // the space shortcut through PerformClick.
            AxisButton.Enabled = !AppContext.GetOptions().IsAutoSwitchAxis();
        }
        if (StatusData.LastAutoSwitchSide != AppContext.GetOptions().IsAutoSwitchSide())
        {
            StatusData.LastAutoSwitchSide = AppContext.GetOptions().IsAutoSwitchSide();
            LockButton.Enabled = !AppContext.GetOptions().IsAutoSwitchSide();
        }
    }
}
