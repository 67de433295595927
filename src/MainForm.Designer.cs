using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

sealed partial class MainForm
{
    private IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
        StatusBar = new StatusStrip();
        sizeLabel = new ToolStripStatusLabel();
        FPSStatus = new ToolStripStatusLabel();
        ModeStatus = new ToolStripStatusLabel();
        DimensionsStatus = new ToolStripStatusLabel();
        AxisStatus = new ToolStripStatusLabel();
        PositionStatus = new ToolStripStatusLabel();
        ToolStatus = new ToolStripStatusLabel();
        FileMenu = new ToolStripMenuItem();
        NewItem = new ToolStripMenuItem();
        OpenItem = new ToolStripMenuItem();
        SaveItem = new ToolStripMenuItem();
        SaveAsItem = new ToolStripMenuItem();
        ReloadItem = new ToolStripMenuItem();
        FileSeparator1 = new ToolStripSeparator();
        ImportItem = new ToolStripMenuItem();
        ImportLegacyItem = new ToolStripMenuItem();
        ExportItem = new ToolStripMenuItem();
        ExportLegacyItem = new ToolStripMenuItem();
        ExportOtherItem = new ToolStripMenuItem();
        FileSeparator2 = new ToolStripSeparator();
        ExitItem = new ToolStripMenuItem();
        EditMenu = new ToolStripMenuItem();
        UndoItem = new ToolStripMenuItem();
        RedoItem = new ToolStripMenuItem();
        EditSeparator1 = new ToolStripSeparator();
        CutItem = new ToolStripMenuItem();
        CopyItem = new ToolStripMenuItem();
        PasteItem = new ToolStripMenuItem();
        CopyToFileItem = new ToolStripMenuItem();
        PasteFromFileItem = new ToolStripMenuItem();
        CenterItem = new ToolStripMenuItem();
        EditSeparator2 = new ToolStripSeparator();
        CutImageItem = new ToolStripMenuItem();
        CopyImageItem = new ToolStripMenuItem();
        PasteImageItem = new ToolStripMenuItem();
        CopyImageToFileItem = new ToolStripMenuItem();
        PasteImageFromFileItem = new ToolStripMenuItem();
        SelectAllItem = new ToolStripMenuItem();
        EditSeparator3 = new ToolStripSeparator();
        DeleteItem = new ToolStripMenuItem();
        ViewMenu = new ToolStripMenuItem();
        ViewBarItem = new ToolStripMenuItem();
        ToolBarItem = new ToolStripMenuItem();
        ColorBarItem = new ToolStripMenuItem();
        StatusBarItem = new ToolStripMenuItem();
        FPSItem = new ToolStripMenuItem();
        ModeItem = new ToolStripMenuItem();
        SizeItem = new ToolStripMenuItem();
        AxisItem = new ToolStripMenuItem();
        PositionItem = new ToolStripMenuItem();
        ToolItem = new ToolStripMenuItem();
        ViewSeparator1 = new ToolStripSeparator();
        CameraMenu = new ToolStripMenuItem();
        ResetViewItem = new ToolStripMenuItem();
        ZoomInItem = new ToolStripMenuItem();
        ZoomOutItem = new ToolStripMenuItem();
        LookAtItem = new ToolStripMenuItem();
        OrbitItem = new ToolStripMenuItem();
        CameraSeparator1 = new ToolStripSeparator();
        RotateModeItem = new ToolStripMenuItem();
        PanModeItem = new ToolStripMenuItem();
        OrbitModeItem = new ToolStripMenuItem();
        CameraSeparator2 = new ToolStripSeparator();
        OrthoItem = new ToolStripMenuItem();
        PanoItem = new ToolStripMenuItem();
        CameraSeparator3 = new ToolStripSeparator();
        AngleItem1 = new ToolStripMenuItem();
        AngleItem2 = new ToolStripMenuItem();
        AngleItem3 = new ToolStripMenuItem();
        AngleItem4 = new ToolStripMenuItem();
        AngleItem5 = new ToolStripMenuItem();
        AngleItem6 = new ToolStripMenuItem();
        SnapAnglesItem = new ToolStripMenuItem();
        ViewSeparator2 = new ToolStripSeparator();
        OptionsItem = new ToolStripMenuItem();
        ToolsMenu = new ToolStripMenuItem();
        CanvasSettingsItem = new ToolStripMenuItem();
        ToolsSeparator1 = new ToolStripSeparator();
        CropItem = new ToolStripMenuItem();
        TrimItem = new ToolStripMenuItem();
        ResizeItem = new ToolStripMenuItem();
        MoveItem = new ToolStripMenuItem();
        BooleanItem = new ToolStripMenuItem();
        RotateItem = new ToolStripMenuItem();
        AntiAliasItem = new ToolStripMenuItem();
        FillInteriorItem = new ToolStripMenuItem();
        ShadeItem = new ToolStripMenuItem();
        ClearItem = new ToolStripMenuItem();
        ToolsSeparator2 = new ToolStripSeparator();
        PluginsMenu = new ToolStripMenuItem();
        PluginItem = new ToolStripMenuItem();
        PluginsSeparator = new ToolStripSeparator();
        ScriptItem = new ToolStripMenuItem();
        HelpMenu = new ToolStripMenuItem();
        HelpItem = new ToolStripMenuItem();
        TipsItem = new ToolStripMenuItem();
        HelpSeparator = new ToolStripSeparator();
        WebsiteItem = new ToolStripMenuItem();
        AboutItem = new ToolStripMenuItem();
        MainMenu = new MenuStrip();
        LeftPanel = new Panel();
        toolPanel = new Panel();
        DevTriggerPanel = new Panel();
        sideBarPanel = new Panel();
        GrowSpeedBox = new NumericUpDown();
        MatchAlphaCheck = new CheckBox();
        SolidCheck = new CheckBox();
        GlobalCheck = new CheckBox();
        Work3DCheck = new CheckBox();
        BrushSizeBox = new NumericUpDown();
        RoundCheck = new CheckBox();
        SideBarSeparator = new Label();
        ColorPanel = new Panel();
        PaletteButtonsPanel = new Panel();
        PaletteMenuButton = new Button();
        AddColorButton = new Button();
        RemoveColorButton = new Button();
        SecondaryLevelBar = new TrackBar();
        SecondaryLevelBox = new NumericUpDown();
        SwapColorsButton = new Button();
        PrimaryLevelBar = new TrackBar();
        PrimaryLevelBox = new NumericUpDown();
        PaletteMenu = new ContextMenuStrip(components);
        LoadPaletteItem = new ToolStripMenuItem();
        SavePaletteItem = new ToolStripMenuItem();
        PaletteSeparator = new ToolStripSeparator();
        ClearPaletteItem = new ToolStripMenuItem();
        ResetPaletteItem = new ToolStripMenuItem();
        AddModelColorsItem = new ToolStripMenuItem();
        ViewBarPanel = new Panel();
        OrbitCheck = new CheckBox();
        LookAtCheck = new CheckBox();
        CameraModePanel = new Panel();
        OrbitRadio = new RadioButton();
        PanRadio = new RadioButton();
        RotateRadio = new RadioButton();
        ResetButton = new Button();
        ViewBarSeparator3 = new Label();
        ZoomOutButton = new Button();
        ZoomInButton = new Button();
        ViewBarSeparator2 = new Label();
        ExtraCheck = new CheckBox();
        ViewBarSeparator1 = new Label();
        LayerBox = new NumericUpDown();
        LayerBar = new TrackBar();
        PickCheck = new CheckBox();
        AxisButton = new Button();
        LockButton = new Button();
        ModeButton = new Button();
        ViewPortPanel = new Panel();
        colorDialog = new ColorDialog();
        toolTip = new ToolTip(components);
        ColorSplitter = new TransparentSplitter();
        viewport = new Viewport();
        secondarySwatch = new ColorSwatch();
        primarySwatch = new ColorSwatch();
        DevButton = new ToolButton();
        ToolButton18 = new ToolButton();
        ToolButton17 = new ToolButton();
        ToolButton16 = new ToolButton();
        ToolButton15 = new ToolButton();
        ToolButton14 = new ToolButton();
        ToolButton13 = new ToolButton();
        ToolButton12 = new ToolButton();
        ToolButton11 = new ToolButton();
        ToolButton10 = new ToolButton();
        ToolButton09 = new ToolButton();
        ToolButton08 = new ToolButton();
        ToolButton07 = new ToolButton();
        ToolButton06 = new ToolButton();
        ToolButton05 = new ToolButton();
        ToolButton04 = new ToolButton();
        ToolButton03 = new ToolButton();
        ToolButton02 = new ToolButton();
        ToolButton01 = new ToolButton();
        StatusBar.SuspendLayout();
        MainMenu.SuspendLayout();
        LeftPanel.SuspendLayout();
        toolPanel.SuspendLayout();
        sideBarPanel.SuspendLayout();
        ((ISupportInitialize)GrowSpeedBox).BeginInit();
        ((ISupportInitialize)BrushSizeBox).BeginInit();
        ColorPanel.SuspendLayout();
        PaletteButtonsPanel.SuspendLayout();
        ((ISupportInitialize)SecondaryLevelBar).BeginInit();
        ((ISupportInitialize)SecondaryLevelBox).BeginInit();
        ((ISupportInitialize)PrimaryLevelBar).BeginInit();
        ((ISupportInitialize)PrimaryLevelBox).BeginInit();
        PaletteMenu.SuspendLayout();
        ViewBarPanel.SuspendLayout();
        CameraModePanel.SuspendLayout();
        ((ISupportInitialize)LayerBox).BeginInit();
        ((ISupportInitialize)LayerBar).BeginInit();
        ViewPortPanel.SuspendLayout();
        SuspendLayout();
        //
        // StatusBar
        //
        StatusBar.Items.AddRange(new ToolStripItem[] {
            sizeLabel,
            FPSStatus,
            ModeStatus,
            DimensionsStatus,
            AxisStatus,
            PositionStatus,
            ToolStatus});
        StatusBar.Location = new Point(0, 489);
        StatusBar.Name = StringResources.GetString(-1142239233);
        StatusBar.ShowItemToolTips = true;
        StatusBar.Size = new Size(746, 24);
        StatusBar.TabIndex = 2;
        StatusBar.Text = StringResources.GetString(-1142239233);
        //
        // sizeLabel
        //
        sizeLabel.BorderSides = ToolStripStatusLabelBorderSides.All;
        sizeLabel.BorderStyle = Border3DStyle.SunkenOuter;
        sizeLabel.Margin = new Padding(0, 3, 0, -1);
        sizeLabel.Name = StringResources.GetString(-1142239288);
        sizeLabel.Padding = new Padding(0, 0, 0, 5);
        sizeLabel.Size = new Size(327, 22);
        sizeLabel.Spring = true;
        sizeLabel.Text = StringResources.GetString(-1142239288);
        sizeLabel.TextAlign = ContentAlignment.MiddleLeft;
        sizeLabel.ToolTipText = StringResources.GetString(-1142239324);
        //
        // FPSStatus
        //
        FPSStatus.AutoSize = false;
        FPSStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        FPSStatus.BorderStyle = Border3DStyle.SunkenOuter;
        FPSStatus.Margin = new Padding(0, 3, 0, -1);
        FPSStatus.Name = StringResources.GetString(-1142239305);
        FPSStatus.Padding = new Padding(0, 0, 0, 5);
        FPSStatus.Size = new Size(38, 22);
        FPSStatus.Text = StringResources.GetString(-1142239305);
        FPSStatus.ToolTipText = StringResources.GetString(-1142239353);
        //
        // ModeStatus
        //
        ModeStatus.AutoSize = false;
        ModeStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        ModeStatus.BorderStyle = Border3DStyle.SunkenOuter;
        ModeStatus.Margin = new Padding(0, 3, 0, -1);
        ModeStatus.Name = StringResources.GetString(-1142239351);
        ModeStatus.Padding = new Padding(0, 0, 0, 5);
        ModeStatus.Size = new Size(38, 22);
        ModeStatus.Text = StringResources.GetString(-1142239351);
        ModeStatus.ToolTipText = StringResources.GetString(-1142239334);
        //
        // DimensionsStatus
        //
        DimensionsStatus.AutoSize = false;
        DimensionsStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        DimensionsStatus.BorderStyle = Border3DStyle.SunkenOuter;
        DimensionsStatus.Margin = new Padding(0, 3, 0, -1);
        DimensionsStatus.Name = StringResources.GetString(-1142239371);
        DimensionsStatus.Padding = new Padding(0, 0, 0, 5);
        DimensionsStatus.Size = new Size(82, 22);
        DimensionsStatus.Text = StringResources.GetString(-1142239371);
        DimensionsStatus.ToolTipText = StringResources.GetString(-1142241318);
        //
        // AxisStatus
        //
        AxisStatus.AutoSize = false;
        AxisStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        AxisStatus.BorderStyle = Border3DStyle.SunkenOuter;
        AxisStatus.Margin = new Padding(0, 3, 0, -1);
        AxisStatus.Name = StringResources.GetString(-1142239418);
        AxisStatus.Padding = new Padding(0, 0, 0, 5);
        AxisStatus.Size = new Size(112, 22);
        AxisStatus.Text = StringResources.GetString(-1142239418);
        AxisStatus.ToolTipText = StringResources.GetString(-1142239401);
        //
        // PositionStatus
        //
        PositionStatus.AutoSize = false;
        PositionStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        PositionStatus.BorderStyle = Border3DStyle.SunkenOuter;
        PositionStatus.Margin = new Padding(0, 3, 0, -1);
        PositionStatus.Name = StringResources.GetString(-1142239435);
        PositionStatus.Padding = new Padding(0, 0, 0, 5);
        PositionStatus.Size = new Size(120, 22);
        PositionStatus.Text = StringResources.GetString(-1142239435);
        PositionStatus.ToolTipText = StringResources.GetString(-1142239486);
        //
        // ToolStatus
        //
        ToolStatus.AutoSize = false;
        ToolStatus.BorderSides = ToolStripStatusLabelBorderSides.All;
        ToolStatus.BorderStyle = Border3DStyle.SunkenOuter;
        ToolStatus.Margin = new Padding(0, 3, 0, -1);
        ToolStatus.Name = StringResources.GetString(-1142239457);
        ToolStatus.Padding = new Padding(0, 0, 0, 5);
        ToolStatus.Size = new Size(134, 22);
        ToolStatus.Text = StringResources.GetString(-1142239457);
        ToolStatus.ToolTipText = StringResources.GetString(-1142239000);
        //
        // FileMenu
        //
        FileMenu.DropDownItems.AddRange(new ToolStripItem[] {
            NewItem,
            OpenItem,
            SaveItem,
            SaveAsItem,
            ReloadItem,
            FileSeparator1,
            ImportItem,
            ExportItem,
            FileSeparator2,
            ExitItem});
        FileMenu.Name = StringResources.GetString(-1142239033);
        FileMenu.Size = new Size(35, 20);
        FileMenu.Text = StringResources.GetString(-1142239018);
        FileMenu.DropDownOpening += new System.EventHandler(FileMenu_DropDownOpening);
        //
        // NewItem
        //
        NewItem.Name = StringResources.GetString(-1142239015);
        NewItem.ShortcutKeys = Keys.N | Keys.Control;
        NewItem.Size = new Size(152, 22);
        NewItem.Text = StringResources.GetString(-1142239061);
        NewItem.Click += new System.EventHandler(NewItem_Click);
        //
        // OpenItem
        //
        OpenItem.Name = StringResources.GetString(-1142239048);
        OpenItem.ShortcutKeys = Keys.O | Keys.Control;
        OpenItem.Size = new Size(152, 22);
        OpenItem.Text = StringResources.GetString(-1142239093);
        OpenItem.Click += new System.EventHandler(OpenItem_Click);
        //
        // SaveItem
        //
        SaveItem.Name = StringResources.GetString(-1142239079);
        SaveItem.ShortcutKeys = Keys.S | Keys.Control;
        SaveItem.Size = new Size(152, 22);
        SaveItem.Text = StringResources.GetString(-1142239116);
        SaveItem.Click += new System.EventHandler(SaveItem_Click);
        //
        // SaveAsItem
        //
        SaveAsItem.Name = StringResources.GetString(-1142239105);
        SaveAsItem.Size = new Size(152, 22);
        SaveAsItem.Text = StringResources.GetString(-1142239148);
        SaveAsItem.Click += new System.EventHandler(SaveAsItem_Click);
        //
        // ReloadItem
        //
        ReloadItem.Name = StringResources.GetString(-1142239195);
        ReloadItem.Size = new Size(152, 22);
        ReloadItem.Text = StringResources.GetString(-1142239182);
        ReloadItem.Click += new System.EventHandler(ReloadItem_Click);
        //
        // FileSeparator1
        //
        FileSeparator1.Name = StringResources.GetString(-1142239225);
        FileSeparator1.Size = new Size(149, 6);
        //
        // ImportItem
        //
        ImportItem.DropDownItems.AddRange(new ToolStripItem[] {
            ImportLegacyItem});
        ImportItem.Name = StringResources.GetString(-1142239208);
        ImportItem.Size = new Size(152, 22);
        ImportItem.Text = StringResources.GetString(-1142238731);
        //
        // ImportLegacyItem
        //
        ImportLegacyItem.Name = StringResources.GetString(-1142238726);
        ImportLegacyItem.Size = new Size(112, 22);
        ImportLegacyItem.Text = StringResources.GetString(-1142238756);
        ImportLegacyItem.Click += new System.EventHandler(ImportLegacyItem_Click);
        //
        // ExportItem
        //
        ExportItem.DropDownItems.AddRange(new ToolStripItem[] {
            ExportLegacyItem,
            ExportOtherItem});
        ExportItem.Name = StringResources.GetString(-1142238813);
        ExportItem.Size = new Size(152, 22);
        ExportItem.Text = StringResources.GetString(-1142238792);
        //
        // ExportLegacyItem
        //
        ExportLegacyItem.Name = StringResources.GetString(-1142238835);
        ExportLegacyItem.Size = new Size(117, 22);
        ExportLegacyItem.Text = StringResources.GetString(-1142238756);
        ExportLegacyItem.Click += new System.EventHandler(ExportLegacyItem_Click);
        //
        // ExportOtherItem
        //
        ExportOtherItem.Name = StringResources.GetString(-1142238873);
        ExportOtherItem.Size = new Size(117, 22);
        ExportOtherItem.Text = StringResources.GetString(-1142238854);
        ExportOtherItem.Click += new System.EventHandler(ExportOtherItem_Click);
        //
        // FileSeparator2
        //
        FileSeparator2.Name = StringResources.GetString(-1142238902);
        FileSeparator2.Size = new Size(149, 6);
        //
        // ExitItem
        //
        ExitItem.Name = StringResources.GetString(-1142238941);
        ExitItem.ShortcutKeys = Keys.F4 | Keys.Alt;
        ExitItem.Size = new Size(152, 22);
        ExitItem.Text = StringResources.GetString(-1142238914);
        ExitItem.Click += new System.EventHandler(ExitItem_Click);
        //
        // EditMenu
        //
        EditMenu.DropDownItems.AddRange(new ToolStripItem[] {
            UndoItem,
            RedoItem,
            EditSeparator1,
            CutItem,
            CopyItem,
            PasteItem,
            CopyToFileItem,
            PasteFromFileItem,
            CenterItem,
            EditSeparator2,
            CutImageItem,
            CopyImageItem,
            PasteImageItem,
            CopyImageToFileItem,
            PasteImageFromFileItem,
            SelectAllItem,
            EditSeparator3,
            DeleteItem});
        EditMenu.Name = StringResources.GetString(-1142238975);
        EditMenu.Size = new Size(37, 20);
        EditMenu.Text = "Edit";
        EditMenu.DropDownOpening += new System.EventHandler(EditMenu_DropDownOpening);
        EditMenu.DropDownClosed += new System.EventHandler(EditMenu_DropDownClosed);
        //
        // UndoItem
        //
        UndoItem.Name = StringResources.GetString(-1142238960);
        UndoItem.ShortcutKeys = Keys.Z | Keys.Control;
        UndoItem.Size = new Size(212, 22);
        UndoItem.Text = StringResources.GetString(-1142238493);
        UndoItem.Click += new System.EventHandler(UndoItem_Click);
        //
        // RedoItem
        //
        RedoItem.Name = StringResources.GetString(-1142238474);
        RedoItem.ShortcutKeys = Keys.Y | Keys.Control;
        RedoItem.Size = new Size(212, 22);
        RedoItem.Text = StringResources.GetString(-1142238527);
        RedoItem.Click += new System.EventHandler(RedoItem_Click);
        //
        // EditSeparator1
        //
        EditSeparator1.Name = StringResources.GetString(-1142238508);
        EditSeparator1.Size = new Size(209, 6);
        //
        // CutItem
        //
        CutItem.Name = StringResources.GetString(-1142238547);
        CutItem.ShortcutKeys = Keys.X | Keys.Control;
        CutItem.Size = new Size(212, 22);
        CutItem.Text = StringResources.GetString(-1142238529);
        CutItem.Click += new System.EventHandler(CutItem_Click);
        //
        // CopyItem
        //
        CopyItem.Name = StringResources.GetString(-1142238591);
        CopyItem.ShortcutKeys = Keys.C | Keys.Control;
        CopyItem.Size = new Size(212, 22);
        CopyItem.Text = StringResources.GetString(-1142238564);
        CopyItem.Click += new System.EventHandler(CopyItem_Click);
        //
        // PasteItem
        //
        PasteItem.Name = StringResources.GetString(-1142238617);
        PasteItem.ShortcutKeys = Keys.V | Keys.Control;
        PasteItem.Size = new Size(212, 22);
        PasteItem.Text = StringResources.GetString(-1142238605);
        PasteItem.Click += new System.EventHandler(PasteItem_Click);
        //
        // CopyToFileItem
        //
        CopyToFileItem.Name = StringResources.GetString(-1142238649);
        CopyToFileItem.Size = new Size(212, 22);
        CopyToFileItem.Text = StringResources.GetString(-1142238632);
        CopyToFileItem.Click += new System.EventHandler(CopyToFileItem_Click);
        //
        // PasteFromFileItem
        //
        PasteFromFileItem.Name = StringResources.GetString(-1142238666);
        PasteFromFileItem.Size = new Size(212, 22);
        PasteFromFileItem.Text = StringResources.GetString(-1142238710);
        PasteFromFileItem.Click += new System.EventHandler(PasteFromFileItem_Click);
        //
        // CenterItem
        //
        CenterItem.Name = StringResources.GetString(-1142238237);
        CenterItem.ShortcutKeys = Keys.A | Keys.Control;
        CenterItem.Size = new Size(212, 22);
        CenterItem.Text = StringResources.GetString(-1142238213);
        CenterItem.Click += new System.EventHandler(CenterItem_Click);
        //
        // EditSeparator2
        //
        EditSeparator2.Name = StringResources.GetString(-1142238252);
        EditSeparator2.Size = new Size(209, 6);
        //
        // CutImageItem
        //
        CutImageItem.Name = StringResources.GetString(-1142238291);
        CutImageItem.ShortcutKeys = Keys.X | Keys.Shift | Keys.Control;
        CutImageItem.Size = new Size(212, 22);
        CutImageItem.Text = StringResources.GetString(-1142238279);
        CutImageItem.Click += new System.EventHandler(CutImageItem_Click);
        //
        // CopyImageItem
        //
        CopyImageItem.Name = StringResources.GetString(-1142238327);
        CopyImageItem.ShortcutKeys = Keys.C | Keys.Shift | Keys.Control;
        CopyImageItem.Size = new Size(212, 22);
        CopyImageItem.Text = StringResources.GetString(-1142238362);
        CopyImageItem.Click += new System.EventHandler(CopyImageItem_Click);
        //
        // PasteImageItem
        //
        PasteImageItem.Name = StringResources.GetString(-1142238345);
        PasteImageItem.ShortcutKeys = Keys.V | Keys.Shift | Keys.Control;
        PasteImageItem.Size = new Size(212, 22);
        PasteImageItem.Text = StringResources.GetString(-1142238387);
        PasteImageItem.Click += new System.EventHandler(PasteImageItem_Click);
        //
        // CopyImageToFileItem
        //
        CopyImageToFileItem.Name = StringResources.GetString(-1142238375);
        CopyImageToFileItem.Size = new Size(212, 22);
        CopyImageToFileItem.Text = StringResources.GetString(-1142238404);
        CopyImageToFileItem.Click += new System.EventHandler(CopyImageToFileItem_Click);
        //
        // PasteImageFromFileItem
        //
        PasteImageFromFileItem.Name = StringResources.GetString(-1142238443);
        PasteImageFromFileItem.Size = new Size(212, 22);
        PasteImageFromFileItem.Text = StringResources.GetString(-1142237973);
        PasteImageFromFileItem.Click += new System.EventHandler(PasteImageFromFileItem_Click);
        //
        // SelectAllItem
        //
        SelectAllItem.Name = StringResources.GetString(-1142238001);
        SelectAllItem.ShortcutKeys = Keys.A | Keys.Shift | Keys.Control;
        SelectAllItem.Size = new Size(212, 22);
        SelectAllItem.Text = StringResources.GetString(-1142238047);
        SelectAllItem.Click += new System.EventHandler(SelectAllItem_Click);
        //
        // EditSeparator3
        //
        EditSeparator3.Name = StringResources.GetString(-1142238020);
        EditSeparator3.Size = new Size(209, 6);
        //
        // DeleteItem
        //
        DeleteItem.Name = StringResources.GetString(-1142238059);
        DeleteItem.ShortcutKeys = Keys.Delete;
        DeleteItem.Size = new Size(212, 22);
        DeleteItem.Text = StringResources.GetString(-1142238101);
        DeleteItem.Click += new System.EventHandler(DeleteItem_Click);
        //
        // ViewMenu
        //
        ViewMenu.DropDownItems.AddRange(new ToolStripItem[] {
            ViewBarItem,
            ToolBarItem,
            ColorBarItem,
            StatusBarItem,
            ViewSeparator1,
            CameraMenu,
            ViewSeparator2,
            OptionsItem});
        ViewMenu.Name = StringResources.GetString(-1142238142);
        ViewMenu.Size = new Size(41, 20);
        ViewMenu.Text = "View";
        //
        // ViewBarItem
        //
        ViewBarItem.Checked = true;
        ViewBarItem.CheckOnClick = true;
        ViewBarItem.CheckState = CheckState.Checked;
        ViewBarItem.Name = StringResources.GetString(-1142238127);
        ViewBarItem.Size = new Size(124, 22);
        ViewBarItem.Text = StringResources.GetString(-1142238161);
        ViewBarItem.CheckedChanged += new System.EventHandler(ViewBarItem_CheckedChanged);
        //
        // ToolBarItem
        //
        ToolBarItem.Checked = true;
        ToolBarItem.CheckOnClick = true;
        ToolBarItem.CheckState = CheckState.Checked;
        ToolBarItem.Name = StringResources.GetString(-1142238146);
        ToolBarItem.Size = new Size(124, 22);
        ToolBarItem.Text = StringResources.GetString(-1142238188);
        ToolBarItem.CheckedChanged += new System.EventHandler(ToolBarItem_CheckedChanged);
        //
        // ColorBarItem
        //
        ColorBarItem.Checked = true;
        ColorBarItem.CheckOnClick = true;
        ColorBarItem.CheckState = CheckState.Checked;
        ColorBarItem.Name = StringResources.GetString(-1142238181);
        ColorBarItem.Size = new Size(124, 22);
        ColorBarItem.Text = StringResources.GetString(-1142237710);
        ColorBarItem.CheckedChanged += new System.EventHandler(ColorBarItem_CheckedChanged);
        //
        // StatusBarItem
        //
        StatusBarItem.Checked = true;
        StatusBarItem.Click += new System.EventHandler(StatusBarItem_Click);
        StatusBarItem.CheckState = CheckState.Checked;
        StatusBarItem.DropDownItems.AddRange(new ToolStripItem[] {
            FPSItem,
            ModeItem,
            SizeItem,
            AxisItem,
            PositionItem,
            ToolItem});
        StatusBarItem.Name = StringResources.GetString(-1142237758);
        StatusBarItem.Size = new Size(124, 22);
        StatusBarItem.Text = StringResources.GetString(-1142237734);
        StatusBarItem.CheckedChanged += new System.EventHandler(StatusBarItem_CheckedChanged);
        //
        // FPSItem
        //
        FPSItem.Checked = true;
        FPSItem.CheckOnClick = true;
        FPSItem.CheckState = CheckState.Checked;
        FPSItem.Name = StringResources.GetString(-1142237781);
        FPSItem.Size = new Size(185, 22);
        FPSItem.Text = StringResources.GetString(-1142239353);
        FPSItem.CheckedChanged += new System.EventHandler(FPSItem_CheckedChanged);
        //
        // ModeItem
        //
        ModeItem.Checked = true;
        ModeItem.CheckOnClick = true;
        ModeItem.CheckState = CheckState.Checked;
        ModeItem.Name = StringResources.GetString(-1142237821);
        ModeItem.Size = new Size(185, 22);
        ModeItem.Text = StringResources.GetString(-1142239334);
        ModeItem.CheckedChanged += new System.EventHandler(ModeItem_CheckedChanged);
        //
        // SizeItem
        //
        SizeItem.Checked = true;
        SizeItem.CheckOnClick = true;
        SizeItem.CheckState = CheckState.Checked;
        SizeItem.Name = StringResources.GetString(-1142237852);
        SizeItem.Size = new Size(185, 22);
        SizeItem.Text = StringResources.GetString(-1142241318);
        SizeItem.CheckedChanged += new System.EventHandler(SizeItem_CheckedChanged);
        //
        // AxisItem
        //
        AxisItem.Checked = true;
        AxisItem.CheckOnClick = true;
        AxisItem.CheckState = CheckState.Checked;
        AxisItem.Name = StringResources.GetString(-1142237827);
        AxisItem.Size = new Size(185, 22);
        AxisItem.Text = StringResources.GetString(-1142237866);
        AxisItem.CheckedChanged += new System.EventHandler(AxisItem_CheckedChanged);
        //
        // PositionItem
        //
        PositionItem.Checked = true;
        PositionItem.CheckOnClick = true;
        PositionItem.CheckState = CheckState.Checked;
        PositionItem.Name = StringResources.GetString(-1142237900);
        PositionItem.Size = new Size(185, 22);
        PositionItem.Text = StringResources.GetString(-1142239486);
        PositionItem.CheckedChanged += new System.EventHandler(PositionItem_CheckedChanged);
        //
        // ToolItem
        //
        ToolItem.Checked = true;
        ToolItem.CheckOnClick = true;
        ToolItem.CheckState = CheckState.Checked;
        ToolItem.Name = StringResources.GetString(-1142237943);
        ToolItem.Size = new Size(185, 22);
        ToolItem.Text = StringResources.GetString(-1142239000);
        ToolItem.CheckedChanged += new System.EventHandler(ToolItem_CheckedChanged);
        //
        // ViewSeparator1
        //
        ViewSeparator1.Name = StringResources.GetString(-1142237470);
        ViewSeparator1.Size = new Size(121, 6);
        //
        // CameraMenu
        //
        CameraMenu.DropDownItems.AddRange(new ToolStripItem[] {
            ResetViewItem,
            ZoomInItem,
            ZoomOutItem,
            LookAtItem,
            OrbitItem,
            CameraSeparator1,
            RotateModeItem,
            PanModeItem,
            OrbitModeItem,
            CameraSeparator2,
            OrthoItem,
            PanoItem,
            CameraSeparator3,
            AngleItem1,
            AngleItem2,
            AngleItem3,
            AngleItem4,
            AngleItem5,
            AngleItem6,
            SnapAnglesItem});
        CameraMenu.Name = StringResources.GetString(-1142237445);
        CameraMenu.Size = new Size(124, 22);
        CameraMenu.Text = StringResources.GetString(-1142231505);
        CameraMenu.DropDownOpening += new System.EventHandler(CameraMenu_DropDownOpening);
        //
        // ResetViewItem
        //
        ResetViewItem.Name = StringResources.GetString(-1142237488);
        ResetViewItem.Size = new Size(151, 22);
        ResetViewItem.Text = StringResources.GetString(-1142237526);
        ResetViewItem.Click += new System.EventHandler(ResetViewItem_Click);
        //
        // ZoomInItem
        //
        ZoomInItem.Name = StringResources.GetString(-1142237563);
        ZoomInItem.Size = new Size(151, 22);
        ZoomInItem.Text = StringResources.GetString(-1142237544);
        ZoomInItem.Click += new System.EventHandler(ZoomInItem_Click);
        //
        // ZoomOutItem
        //
        ZoomOutItem.Name = StringResources.GetString(-1142237586);
        ZoomOutItem.Size = new Size(151, 22);
        ZoomOutItem.Text = StringResources.GetString(-1142237630);
        ZoomOutItem.Click += new System.EventHandler(ZoomOutItem_Click);
        //
        // LookAtItem
        //
        LookAtItem.Name = StringResources.GetString(-1142237615);
        LookAtItem.Size = new Size(151, 22);
        LookAtItem.Text = StringResources.GetString(-1142237644);
        LookAtItem.Click += new System.EventHandler(LookAtItem_Click);
        //
        // OrbitItem
        //
        OrbitItem.Name = StringResources.GetString(-1142237638);
        OrbitItem.Size = new Size(151, 22);
        OrbitItem.Text = StringResources.GetString(-1142237665);
        OrbitItem.Click += new System.EventHandler(OrbitItem_Click);
        //
        // CameraSeparator1
        //
        CameraSeparator1.Name = StringResources.GetString(-1142237195);
        CameraSeparator1.Size = new Size(148, 6);
        //
        // RotateModeItem
        //
        RotateModeItem.Name = StringResources.GetString(-1142237240);
        RotateModeItem.Size = new Size(151, 22);
        RotateModeItem.Text = StringResources.GetString(-1142237278);
        RotateModeItem.Click += new System.EventHandler(RotateModeItem_Click);
        //
        // PanModeItem
        //
        PanModeItem.Name = StringResources.GetString(-1142237258);
        PanModeItem.Size = new Size(151, 22);
        PanModeItem.Text = StringResources.GetString(-1142237298);
        PanModeItem.Click += new System.EventHandler(PanModeItem_Click);
        //
        // OrbitModeItem
        //
        OrbitModeItem.Name = StringResources.GetString(-1142237296);
        OrbitModeItem.Size = new Size(151, 22);
        OrbitModeItem.Text = StringResources.GetString(-1142237321);
        OrbitModeItem.Click += new System.EventHandler(OrbitModeItem_Click);
        //
        // CameraSeparator2
        //
        CameraSeparator2.Name = StringResources.GetString(-1142237375);
        CameraSeparator2.Size = new Size(148, 6);
        //
        // OrthoItem
        //
        OrthoItem.Name = StringResources.GetString(-1142237404);
        OrthoItem.Size = new Size(151, 22);
        OrthoItem.Text = StringResources.GetString(-1142229342);
        OrthoItem.Click += new System.EventHandler(OrthoItem_Click);
        //
        // PanoItem
        //
        PanoItem.Name = StringResources.GetString(-1142237435);
        PanoItem.Size = new Size(151, 22);
        PanoItem.Text = StringResources.GetString(-1142229315);
        PanoItem.Click += new System.EventHandler(PanoItem_Click);
        //
        // CameraSeparator3
        //
        CameraSeparator3.Name = StringResources.GetString(-1142236955);
        CameraSeparator3.Size = new Size(148, 6);
        //
        // AngleItem1
        //
        AngleItem1.Name = StringResources.GetString(-1142236936);
        AngleItem1.Size = new Size(151, 22);
        AngleItem1.Text = StringResources.GetString(-1142236976);
        AngleItem1.Click += new System.EventHandler(AngleItem1_Click);
        //
        // AngleItem2
        //
        AngleItem2.Name = StringResources.GetString(-1142236966);
        AngleItem2.Size = new Size(151, 22);
        AngleItem2.Text = StringResources.GetString(-1142236995);
        AngleItem2.Click += new System.EventHandler(AngleItem2_Click);
        //
        // AngleItem3
        //
        AngleItem3.Name = StringResources.GetString(-1142237054);
        AngleItem3.Size = new Size(151, 22);
        AngleItem3.Text = StringResources.GetString(-1142237029);
        AngleItem3.Click += new System.EventHandler(AngleItem3_Click);
        //
        // AngleItem4
        //
        AngleItem4.Name = StringResources.GetString(-1142237074);
        AngleItem4.Size = new Size(151, 22);
        AngleItem4.Text = StringResources.GetString(-1142237120);
        AngleItem4.Click += new System.EventHandler(AngleItem4_Click);
        //
        // AngleItem5
        //
        AngleItem5.Name = StringResources.GetString(-1142237100);
        AngleItem5.Size = new Size(151, 22);
        AngleItem5.Text = StringResources.GetString(-1142229919);
        AngleItem5.Click += new System.EventHandler(AngleItem5_Click);
        //
        // AngleItem6
        //
        AngleItem6.Name = StringResources.GetString(-1142237138);
        AngleItem6.Size = new Size(151, 22);
        AngleItem6.Text = StringResources.GetString(-1142237177);
        AngleItem6.Click += new System.EventHandler(AngleItem6_Click);
        //
        // SnapAnglesItem
        //
        SnapAnglesItem.Name = StringResources.GetString(-1142237174);
        SnapAnglesItem.Size = new Size(151, 22);
        SnapAnglesItem.Text = StringResources.GetString(-1142236696);
        SnapAnglesItem.Click += new System.EventHandler(SnapAnglesItem_Click);
        //
        // ViewSeparator2
        //
        ViewSeparator2.Name = StringResources.GetString(-1142236680);
        ViewSeparator2.Size = new Size(121, 6);
        //
        // OptionsItem
        //
        OptionsItem.Name = StringResources.GetString(-1142236719);
        OptionsItem.Size = new Size(124, 22);
        OptionsItem.Text = StringResources.GetString(-1142236753);
        OptionsItem.Click += new System.EventHandler(OptionsItem_Click);
        //
        // ToolsMenu
        //
        ToolsMenu.DropDownItems.AddRange(new ToolStripItem[] {
            CanvasSettingsItem,
            ToolsSeparator1,
            CropItem,
            TrimItem,
            ResizeItem,
            MoveItem,
            BooleanItem,
            RotateItem,
            AntiAliasItem,
            FillInteriorItem,
            ShadeItem,
            ClearItem,
            ToolsSeparator2,
            PluginsMenu,
            ScriptItem});
        ToolsMenu.Name = StringResources.GetString(-1142236744);
        ToolsMenu.Size = new Size(49, 20);
        ToolsMenu.Text = StringResources.GetString(-1142233117);
        //
        // CanvasSettingsItem
        //
        CanvasSettingsItem.Name = StringResources.GetString(-1142236792);
        CanvasSettingsItem.ShortcutKeys = Keys.E | Keys.Control;
        CanvasSettingsItem.Size = new Size(229, 22);
        CanvasSettingsItem.Text = StringResources.GetString(-1142236831);
        CanvasSettingsItem.Click += new System.EventHandler(CanvasSettingsItem_Click);
        //
        // ToolsSeparator1
        //
        ToolsSeparator1.Name = StringResources.GetString(-1142236803);
        ToolsSeparator1.Size = new Size(226, 6);
        //
        // CropItem
        //
        CropItem.Name = StringResources.GetString(-1142236841);
        CropItem.Size = new Size(229, 22);
        CropItem.Text = StringResources.GetString(-1142236894);
        CropItem.Click += new System.EventHandler(CropItem_Click);
        //
        // TrimItem
        //
        TrimItem.Name = StringResources.GetString(-1142236875);
        TrimItem.Size = new Size(229, 22);
        TrimItem.Text = StringResources.GetString(-1142236913);
        TrimItem.Click += new System.EventHandler(TrimItem_Click);
        //
        // ResizeItem
        //
        ResizeItem.Name = StringResources.GetString(-1142236902);
        ResizeItem.Size = new Size(229, 22);
        ResizeItem.Text = StringResources.GetString(-1142236426);
        ResizeItem.Click += new System.EventHandler(ResizeItem_Click);
        //
        // MoveItem
        //
        MoveItem.Name = StringResources.GetString(-1142236475);
        MoveItem.Size = new Size(229, 22);
        MoveItem.Text = StringResources.GetString(-1142236464);
        MoveItem.Click += new System.EventHandler(MoveItem_Click);
        //
        // BooleanItem
        //
        BooleanItem.Name = StringResources.GetString(-1142236506);
        BooleanItem.Size = new Size(229, 22);
        BooleanItem.Text = StringResources.GetString(-1142236495);
        BooleanItem.Click += new System.EventHandler(BooleanItem_Click);
        //
        // RotateItem
        //
        RotateItem.Name = StringResources.GetString(-1142236537);
        RotateItem.ShortcutKeys = Keys.R | Keys.Control;
        RotateItem.Size = new Size(229, 22);
        RotateItem.Text = StringResources.GetString(-1142236516);
        RotateItem.Click += new System.EventHandler(RotateItem_Click);
        //
        // AntiAliasItem
        //
        AntiAliasItem.Name = StringResources.GetString(-1142236564);
        AntiAliasItem.Size = new Size(229, 22);
        AntiAliasItem.Text = StringResources.GetString(-1142236551);
        AntiAliasItem.Click += new System.EventHandler(AntiAliasItem_Click);
        //
        // FillInteriorItem
        //
        FillInteriorItem.Name = StringResources.GetString(-1142236599);
        FillInteriorItem.ShortcutKeys = Keys.I | Keys.Control;
        FillInteriorItem.Size = new Size(229, 22);
        FillInteriorItem.Text = StringResources.GetString(-1142236628);
        FillInteriorItem.Click += new System.EventHandler(FillInteriorItem_Click);
        //
        // ShadeItem
        //
        ShadeItem.Name = StringResources.GetString(-1142236613);
        ShadeItem.Size = new Size(229, 22);
        ShadeItem.Text = StringResources.GetString(-1142236656);
        ShadeItem.Click += new System.EventHandler(ShadeItem_Click);
        //
        // ClearItem
        //
        ClearItem.Name = StringResources.GetString(-1142236187);
        ClearItem.ShortcutKeys = Keys.N | Keys.Shift | Keys.Control;
        ClearItem.Size = new Size(229, 22);
        ClearItem.Text = StringResources.GetString(-1142236175);
        ClearItem.Click += new System.EventHandler(ClearItem_Click);
        //
        // ToolsSeparator2
        //
        ToolsSeparator2.Name = StringResources.GetString(-1142236219);
        ToolsSeparator2.Size = new Size(226, 6);
        //
        // PluginsMenu
        //
        PluginsMenu.DropDownItems.AddRange(new ToolStripItem[] {
            PluginItem,
            PluginsSeparator});
        PluginsMenu.Name = StringResources.GetString(-1142236193);
        PluginsMenu.Size = new Size(229, 22);
        PluginsMenu.Text = StringResources.GetString(-1142236233);
        //
        // PluginItem
        //
        PluginItem.Name = StringResources.GetString(-1142236288);
        PluginItem.Size = new Size(178, 22);
        PluginItem.Text = StringResources.GetString(-1142236318);
        PluginItem.Click += new System.EventHandler(PluginItem_Click);
        //
        // PluginsSeparator
        //
        PluginsSeparator.Name = StringResources.GetString(-1142236346);
        PluginsSeparator.Size = new Size(175, 6);
        //
        // ScriptItem
        //
        ScriptItem.Name = StringResources.GetString(-1142236325);
        ScriptItem.ShortcutKeys = Keys.F11 | Keys.Alt;
        ScriptItem.Size = new Size(229, 22);
        ScriptItem.Text = StringResources.GetString(-1142236357);
        ScriptItem.Click += new System.EventHandler(ScriptItem_Click);
        //
        // HelpMenu
        //
        HelpMenu.DropDownItems.AddRange(new ToolStripItem[] {
            HelpItem,
            TipsItem,
            HelpSeparator,
            WebsiteItem,
            AboutItem});
        HelpMenu.Name = StringResources.GetString(-1142236392);
        HelpMenu.Size = new Size(40, 20);
        HelpMenu.Text = StringResources.GetString(-1142235921);
        //
        // HelpItem
        //
        HelpItem.Name = StringResources.GetString(-1142235918);
        HelpItem.ShortcutKeys = Keys.F1;
        HelpItem.Size = new Size(155, 22);
        HelpItem.Text = StringResources.GetString(-1142235921);
        HelpItem.Click += new System.EventHandler(HelpItem_Click);
        //
        // TipsItem
        //
        TipsItem.Name = StringResources.GetString(-1142235955);
        TipsItem.Size = new Size(155, 22);
        TipsItem.Text = StringResources.GetString(-1142235944);
        TipsItem.Click += new System.EventHandler(TipsItem_Click);
        //
        // HelpSeparator
        //
        HelpSeparator.Name = StringResources.GetString(-1142235986);
        HelpSeparator.Size = new Size(152, 6);
        //
        // WebsiteItem
        //
        WebsiteItem.Name = StringResources.GetString(-1142236026);
        WebsiteItem.Size = new Size(155, 22);
        WebsiteItem.Text = StringResources.GetString(-1142236004);
        WebsiteItem.Click += new System.EventHandler(WebsiteItem_Click);
        //
        // AboutItem
        //
        AboutItem.Name = StringResources.GetString(-1142236062);
        AboutItem.Size = new Size(155, 22);
        AboutItem.Text = StringResources.GetString(-1142236034);
        AboutItem.Click += new System.EventHandler(AboutItem_Click);
        //
        // MainMenu
        //
        MainMenu.BackColor = SystemColors.Control;
        MainMenu.Items.AddRange(new ToolStripItem[] {
            FileMenu,
            EditMenu,
            ViewMenu,
            ToolsMenu,
            HelpMenu});
        MainMenu.Location = new Point(0, 0);
        MainMenu.Name = StringResources.GetString(-1142236075);
        MainMenu.Padding = new Padding(0, 2, 0, 2);
        MainMenu.RenderMode = ToolStripRenderMode.System;
        MainMenu.Size = new Size(746, 24);
        MainMenu.TabIndex = 1;
        MainMenu.Text = StringResources.GetString(-1142236075);
        //
        // LeftPanel
        //
        LeftPanel.Controls.Add(toolPanel);
        LeftPanel.Controls.Add(sideBarPanel);
        LeftPanel.Controls.Add(SideBarSeparator);
        LeftPanel.Dock = DockStyle.Left;
        LeftPanel.Location = new Point(0, 24);
        LeftPanel.Name = StringResources.GetString(-1142236124);
        LeftPanel.Size = new Size(56, 465);
        LeftPanel.TabIndex = 4;
        //
        // toolPanel
        //
        toolPanel.Controls.Add(DevButton);
        toolPanel.Controls.Add(DevTriggerPanel);
        toolPanel.Controls.Add(ToolButton18);
        toolPanel.Controls.Add(ToolButton17);
        toolPanel.Controls.Add(ToolButton16);
        toolPanel.Controls.Add(ToolButton15);
        toolPanel.Controls.Add(ToolButton14);
        toolPanel.Controls.Add(ToolButton13);
        toolPanel.Controls.Add(ToolButton12);
        toolPanel.Controls.Add(ToolButton11);
        toolPanel.Controls.Add(ToolButton10);
        toolPanel.Controls.Add(ToolButton09);
        toolPanel.Controls.Add(ToolButton08);
        toolPanel.Controls.Add(ToolButton07);
        toolPanel.Controls.Add(ToolButton06);
        toolPanel.Controls.Add(ToolButton05);
        toolPanel.Controls.Add(ToolButton04);
        toolPanel.Controls.Add(ToolButton03);
        toolPanel.Controls.Add(ToolButton02);
        toolPanel.Controls.Add(ToolButton01);
        toolPanel.Location = new Point(0, 0);
        toolPanel.Name = StringResources.GetString(-1142236118);
        toolPanel.Size = new Size(56, 274);
        toolPanel.TabIndex = 20;
        //
        // DevTriggerPanel
        //
        DevTriggerPanel.Location = new Point(13, 3);
        DevTriggerPanel.Name = StringResources.GetString(-1142236101);
        DevTriggerPanel.Size = new Size(30, 30);
        DevTriggerPanel.TabIndex = 37;
        DevTriggerPanel.Click += new System.EventHandler(DevTriggerPanel_Click);
        //
        // sideBarPanel
        //
        sideBarPanel.Controls.Add(GrowSpeedBox);
        sideBarPanel.Controls.Add(MatchAlphaCheck);
        sideBarPanel.Controls.Add(SolidCheck);
        sideBarPanel.Controls.Add(GlobalCheck);
        sideBarPanel.Controls.Add(Work3DCheck);
        sideBarPanel.Controls.Add(BrushSizeBox);
        sideBarPanel.Controls.Add(RoundCheck);
        sideBarPanel.Location = new Point(3, 279);
        sideBarPanel.Name = StringResources.GetString(-1142236143);
        sideBarPanel.Size = new Size(56, 176);
        sideBarPanel.TabIndex = 40;
        //
        // GrowSpeedBox
        //
        GrowSpeedBox.Location = new Point(6, 149);
        GrowSpeedBox.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
        GrowSpeedBox.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        GrowSpeedBox.Name = StringResources.GetString(-1142235672);
        GrowSpeedBox.Size = new Size(44, 20);
        GrowSpeedBox.TabIndex = 42;
        toolTip.SetToolTip(GrowSpeedBox, StringResources.GetString(-1142235705));
        GrowSpeedBox.Value = new decimal(new int[] { 10, 0, 0, 0 });
        GrowSpeedBox.Visible = false;
        //
        // MatchAlphaCheck
        //
        MatchAlphaCheck.AutoSize = true;
        MatchAlphaCheck.FlatStyle = FlatStyle.System;
        MatchAlphaCheck.Font = new Font(StringResources.GetString(-1142240962), 7f, FontStyle.Regular, GraphicsUnit.Point, 0);
        MatchAlphaCheck.Location = new Point(6, 125);
        MatchAlphaCheck.Name = StringResources.GetString(-1142235686);
        MatchAlphaCheck.Size = new Size(59, 18);
        MatchAlphaCheck.TabIndex = 41;
        MatchAlphaCheck.Text = StringResources.GetString(-1142231936);
        toolTip.SetToolTip(MatchAlphaCheck, StringResources.GetString(-1142235727));
        MatchAlphaCheck.UseVisualStyleBackColor = true;
        MatchAlphaCheck.Visible = false;
        //
        // SolidCheck
        //
        SolidCheck.AutoSize = true;
        SolidCheck.FlatStyle = FlatStyle.System;
        SolidCheck.Font = new Font(StringResources.GetString(-1142240962), 7f, FontStyle.Regular, GraphicsUnit.Point, 0);
        SolidCheck.Location = new Point(6, 3);
        SolidCheck.Name = StringResources.GetString(-1142235756);
        SolidCheck.Size = new Size(55, 18);
        SolidCheck.TabIndex = 19;
        SolidCheck.Text = StringResources.GetString(-1142233097);
        toolTip.SetToolTip(SolidCheck, StringResources.GetString(-1142235805));
        SolidCheck.UseVisualStyleBackColor = true;
        SolidCheck.Visible = false;
        //
        // GlobalCheck
        //
        GlobalCheck.AutoSize = true;
        GlobalCheck.FlatStyle = FlatStyle.System;
        GlobalCheck.Font = new Font(StringResources.GetString(-1142240962), 7f, FontStyle.Regular, GraphicsUnit.Point, 0);
        GlobalCheck.Location = new Point(6, 101);
        GlobalCheck.Name = StringResources.GetString(-1142235818);
        GlobalCheck.Size = new Size(62, 18);
        GlobalCheck.TabIndex = 39;
        GlobalCheck.Text = StringResources.GetString(-1142231885);
        toolTip.SetToolTip(GlobalCheck, StringResources.GetString(-1142235858));
        GlobalCheck.UseVisualStyleBackColor = true;
        GlobalCheck.Visible = false;
        //
        // Work3DCheck
        //
        Work3DCheck.AutoSize = true;
        Work3DCheck.FlatStyle = FlatStyle.System;
        Work3DCheck.Font = new Font(StringResources.GetString(-1142240962), 7f, FontStyle.Regular, GraphicsUnit.Point, 0);
        Work3DCheck.Location = new Point(6, 27);
        Work3DCheck.Name = StringResources.GetString(-1142235902);
        Work3DCheck.Size = new Size(46, 18);
        Work3DCheck.TabIndex = 16;
        Work3DCheck.Text = StringResources.GetString(-1142234826);
        toolTip.SetToolTip(Work3DCheck, StringResources.GetString(-1142235874));
        Work3DCheck.UseVisualStyleBackColor = true;
        Work3DCheck.Visible = false;
        //
        // BrushSizeBox
        //
        BrushSizeBox.Location = new Point(6, 51);
        BrushSizeBox.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
        BrushSizeBox.Name = StringResources.GetString(-1142235407);
        BrushSizeBox.Size = new Size(44, 20);
        BrushSizeBox.TabIndex = 16;
        toolTip.SetToolTip(BrushSizeBox, StringResources.GetString(-1142235441));
        BrushSizeBox.Visible = false;
        //
        // RoundCheck
        //
        RoundCheck.AutoSize = true;
        RoundCheck.Checked = true;
        RoundCheck.CheckState = CheckState.Checked;
        RoundCheck.FlatStyle = FlatStyle.System;
        RoundCheck.Font = new Font(StringResources.GetString(-1142240962), 7f, FontStyle.Regular, GraphicsUnit.Point, 0);
        RoundCheck.Location = new Point(6, 77);
        RoundCheck.Name = StringResources.GetString(-1142235483);
        RoundCheck.Size = new Size(63, 18);
        RoundCheck.TabIndex = 34;
        RoundCheck.Text = StringResources.GetString(-1142234671);
        toolTip.SetToolTip(RoundCheck, StringResources.GetString(-1142235460));
        RoundCheck.UseVisualStyleBackColor = true;
        RoundCheck.Visible = false;
        //
        // SideBarSeparator
        //
        SideBarSeparator.BorderStyle = BorderStyle.Fixed3D;
        SideBarSeparator.Location = new Point(3, 277);
        SideBarSeparator.Name = StringResources.GetString(-1142235508);
        SideBarSeparator.Size = new Size(50, 2);
        SideBarSeparator.TabIndex = 26;
        //
        // ColorPanel
        //
        ColorPanel.Controls.Add(PaletteButtonsPanel);
        ColorPanel.Controls.Add(secondarySwatch);
        ColorPanel.Controls.Add(primarySwatch);
        ColorPanel.Controls.Add(SecondaryLevelBar);
        ColorPanel.Controls.Add(SecondaryLevelBox);
        ColorPanel.Controls.Add(SwapColorsButton);
        ColorPanel.Controls.Add(PrimaryLevelBar);
        ColorPanel.Controls.Add(PrimaryLevelBox);
        ColorPanel.Dock = DockStyle.Bottom;
        ColorPanel.Location = new Point(56, 443);
        ColorPanel.Name = StringResources.GetString(-1142235493);
        ColorPanel.Size = new Size(690, 46);
        ColorPanel.TabIndex = 5;
        ColorPanel.Resize += new System.EventHandler(ColorPanel_Resize);
        //
        // PaletteButtonsPanel
        //
        PaletteButtonsPanel.Anchor = AnchorStyles.Left;
        PaletteButtonsPanel.Controls.Add(PaletteMenuButton);
        PaletteButtonsPanel.Controls.Add(AddColorButton);
        PaletteButtonsPanel.Controls.Add(RemoveColorButton);
        PaletteButtonsPanel.Location = new Point(486, 8);
        PaletteButtonsPanel.Name = StringResources.GetString(-1142235542);
        PaletteButtonsPanel.Size = new Size(38, 31);
        PaletteButtonsPanel.TabIndex = 18;
        //
        // PaletteMenuButton
        //
        PaletteMenuButton.Image = ImageResources.GetBitmap17();
        PaletteMenuButton.Location = new Point(13, 3);
        PaletteMenuButton.Name = StringResources.GetString(-1142232418);
        PaletteMenuButton.Size = new Size(25, 25);
        PaletteMenuButton.TabIndex = 22;
        toolTip.SetToolTip(PaletteMenuButton, StringResources.GetString(-1142235571));
        PaletteMenuButton.UseVisualStyleBackColor = true;
        PaletteMenuButton.Click += new System.EventHandler(PaletteMenuButton_Click);
        //
        // AddColorButton
        //
        AddColorButton.AllowDrop = true;
        AddColorButton.Image = ImageResources.GetBitmap13();
        AddColorButton.ImageAlign = ContentAlignment.BottomRight;
        AddColorButton.Location = new Point(0, 3);
        AddColorButton.Name = StringResources.GetString(-1142232332);
        AddColorButton.Size = new Size(12, 12);
        AddColorButton.TabIndex = 16;
        toolTip.SetToolTip(AddColorButton, StringResources.GetString(-1142235557));
        AddColorButton.UseVisualStyleBackColor = true;
        AddColorButton.DragOver += new DragEventHandler(AddColorButton_DragOver);
        AddColorButton.Click += new System.EventHandler(AddColorButton_Click);
        AddColorButton.DragDrop += new DragEventHandler(AddColorButton_DragDrop);
        //
        // RemoveColorButton
        //
        RemoveColorButton.AllowDrop = true;
        RemoveColorButton.Image = ImageResources.GetBitmap03();
        RemoveColorButton.ImageAlign = ContentAlignment.BottomRight;
        RemoveColorButton.Location = new Point(0, 16);
        RemoveColorButton.Name = StringResources.GetString(-1142232639);
        RemoveColorButton.Size = new Size(12, 12);
        RemoveColorButton.TabIndex = 17;
        toolTip.SetToolTip(RemoveColorButton, StringResources.GetString(-1142235635));
        RemoveColorButton.UseVisualStyleBackColor = true;
        RemoveColorButton.DragOver += new DragEventHandler(RemoveColorButton_DragOver);
        RemoveColorButton.Click += new System.EventHandler(RemoveColorButton_Click);
        RemoveColorButton.DragDrop += new DragEventHandler(RemoveColorButton_DragDrop);
        //
        // SecondaryLevelBar
        //
        SecondaryLevelBar.Anchor = AnchorStyles.Left;
        SecondaryLevelBar.AutoSize = false;
        SecondaryLevelBar.Location = new Point(46, 24);
        SecondaryLevelBar.Maximum = 255;
        SecondaryLevelBar.Name = StringResources.GetString(-1142235149);
        SecondaryLevelBar.Size = new Size(61, 20);
        SecondaryLevelBar.TabIndex = 12;
        SecondaryLevelBar.TickStyle = TickStyle.None;
        toolTip.SetToolTip(SecondaryLevelBar, StringResources.GetString(-1142235189));
        //
        // SecondaryLevelBox
        //
        SecondaryLevelBox.Anchor = AnchorStyles.Left;
        SecondaryLevelBox.Location = new Point(3, 23);
        SecondaryLevelBox.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
        SecondaryLevelBox.Name = StringResources.GetString(-1142235230);
        SecondaryLevelBox.Size = new Size(43, 20);
        SecondaryLevelBox.TabIndex = 11;
        toolTip.SetToolTip(SecondaryLevelBox, StringResources.GetString(-1142235189));
        //
        // SwapColorsButton
        //
        SwapColorsButton.Anchor = AnchorStyles.Left;
        SwapColorsButton.Image = ImageResources.GetBitmap30();
        SwapColorsButton.Location = new Point(133, 3);
        SwapColorsButton.Name = StringResources.GetString(-1142232272);
        SwapColorsButton.Size = new Size(21, 40);
        SwapColorsButton.TabIndex = 8;
        toolTip.SetToolTip(SwapColorsButton, StringResources.GetString(-1142235208));
        SwapColorsButton.UseVisualStyleBackColor = true;
        SwapColorsButton.Click += new System.EventHandler(SwapColorsButton_Click);
        //
        // PrimaryLevelBar
        //
        PrimaryLevelBar.Anchor = AnchorStyles.Left;
        PrimaryLevelBar.AutoSize = false;
        PrimaryLevelBar.Location = new Point(46, 4);
        PrimaryLevelBar.Maximum = 255;
        PrimaryLevelBar.Name = StringResources.GetString(-1142235292);
        PrimaryLevelBar.Size = new Size(61, 20);
        PrimaryLevelBar.TabIndex = 6;
        PrimaryLevelBar.TickStyle = TickStyle.None;
        toolTip.SetToolTip(PrimaryLevelBar, StringResources.GetString(-1142235267));
        PrimaryLevelBar.Value = 255;
        //
        // PrimaryLevelBox
        //
        PrimaryLevelBox.Anchor = AnchorStyles.Left;
        PrimaryLevelBox.Location = new Point(3, 3);
        PrimaryLevelBox.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
        PrimaryLevelBox.Name = StringResources.GetString(-1142235307);
        PrimaryLevelBox.Size = new Size(43, 20);
        PrimaryLevelBox.TabIndex = 5;
        toolTip.SetToolTip(PrimaryLevelBox, StringResources.GetString(-1142235267));
        PrimaryLevelBox.Value = new decimal(new int[] { 255, 0, 0, 0 });
        //
        // PaletteMenu
        //
        PaletteMenu.Items.AddRange(new ToolStripItem[] {
            LoadPaletteItem,
            SavePaletteItem,
            PaletteSeparator,
            ClearPaletteItem,
            ResetPaletteItem,
            AddModelColorsItem});
        PaletteMenu.Name = StringResources.GetString(-1142235348);
        PaletteMenu.RenderMode = ToolStripRenderMode.System;
        PaletteMenu.Size = new Size(187, 120);
        //
        // LoadPaletteItem
        //
        LoadPaletteItem.Name = StringResources.GetString(-1142235380);
        LoadPaletteItem.Size = new Size(186, 22);
        LoadPaletteItem.Text = StringResources.GetString(-1142251290);
        LoadPaletteItem.Click += new System.EventHandler(LoadPaletteItem_Click);
        //
        // SavePaletteItem
        //
        SavePaletteItem.Name = StringResources.GetString(-1142251276);
        SavePaletteItem.Size = new Size(186, 22);
        SavePaletteItem.Text = StringResources.GetString(-1142239148);
        SavePaletteItem.Click += new System.EventHandler(SavePaletteItem_Click);
        //
        // PaletteSeparator
        //
        PaletteSeparator.Name = StringResources.GetString(-1142251320);
        PaletteSeparator.Size = new Size(183, 6);
        //
        // ClearPaletteItem
        //
        ClearPaletteItem.Name = StringResources.GetString(-1142251357);
        ClearPaletteItem.Size = new Size(186, 22);
        ClearPaletteItem.Text = StringResources.GetString(-1142236175);
        ClearPaletteItem.Click += new System.EventHandler(ClearPaletteItem_Click);
        //
        // ResetPaletteItem
        //
        ResetPaletteItem.Name = StringResources.GetString(-1142251386);
        ResetPaletteItem.Size = new Size(186, 22);
        ResetPaletteItem.Text = StringResources.GetString(-1142251417);
        ResetPaletteItem.Click += new System.EventHandler(ResetPaletteItem_Click);
        //
        // AddModelColorsItem
        //
        AddModelColorsItem.Name = StringResources.GetString(-1142251406);
        AddModelColorsItem.Size = new Size(186, 22);
        AddModelColorsItem.Text = StringResources.GetString(-1142239947);
        AddModelColorsItem.Click += new System.EventHandler(AddModelColorsItem_Click);
        //
        // ViewBarPanel
        //
        ViewBarPanel.Controls.Add(OrbitCheck);
        ViewBarPanel.Controls.Add(LookAtCheck);
        ViewBarPanel.Controls.Add(CameraModePanel);
        ViewBarPanel.Controls.Add(ResetButton);
        ViewBarPanel.Controls.Add(ViewBarSeparator3);
        ViewBarPanel.Controls.Add(ZoomOutButton);
        ViewBarPanel.Controls.Add(ZoomInButton);
        ViewBarPanel.Controls.Add(ViewBarSeparator2);
        ViewBarPanel.Controls.Add(ExtraCheck);
        ViewBarPanel.Controls.Add(ViewBarSeparator1);
        ViewBarPanel.Controls.Add(LayerBox);
        ViewBarPanel.Controls.Add(LayerBar);
        ViewBarPanel.Controls.Add(PickCheck);
        ViewBarPanel.Controls.Add(AxisButton);
        ViewBarPanel.Controls.Add(LockButton);
        ViewBarPanel.Controls.Add(ModeButton);
        ViewBarPanel.Dock = DockStyle.Top;
        ViewBarPanel.Location = new Point(56, 24);
        ViewBarPanel.Name = StringResources.GetString(-1142251430);
        ViewBarPanel.Size = new Size(690, 31);
        ViewBarPanel.TabIndex = 6;
        //
        // OrbitCheck
        //
        OrbitCheck.Appearance = Appearance.Button;
        OrbitCheck.Image = ImageResources.GetBitmap21();
        OrbitCheck.Location = new Point(432, 3);
        OrbitCheck.Name = StringResources.GetString(-1142232517);
        OrbitCheck.Size = new Size(25, 25);
        OrbitCheck.TabIndex = 27;
        toolTip.SetToolTip(OrbitCheck, StringResources.GetString(-1142251480));
        OrbitCheck.UseVisualStyleBackColor = true;
        OrbitCheck.CheckedChanged += new System.EventHandler(OrbitCheck_CheckedChanged);
        //
        // LookAtCheck
        //
        LookAtCheck.Appearance = Appearance.Button;
        LookAtCheck.Image = ImageResources.GetBitmap11();
        LookAtCheck.Location = new Point(407, 3);
        LookAtCheck.Name = StringResources.GetString(-1142232827);
        LookAtCheck.Size = new Size(25, 25);
        LookAtCheck.TabIndex = 26;
        toolTip.SetToolTip(LookAtCheck, StringResources.GetString(-1142251518));
        LookAtCheck.UseVisualStyleBackColor = true;
        LookAtCheck.CheckedChanged += new System.EventHandler(LookAtCheck_CheckedChanged);
        //
        // CameraModePanel
        //
        CameraModePanel.Controls.Add(OrbitRadio);
        CameraModePanel.Controls.Add(PanRadio);
        CameraModePanel.Controls.Add(RotateRadio);
        CameraModePanel.Location = new Point(463, 0);
        CameraModePanel.Name = StringResources.GetString(-1142251492);
        CameraModePanel.Size = new Size(75, 31);
        CameraModePanel.TabIndex = 25;
        //
        // OrbitRadio
        //
        OrbitRadio.Appearance = Appearance.Button;
        OrbitRadio.Image = ImageResources.GetBitmap10();
        OrbitRadio.Location = new Point(50, 3);
        OrbitRadio.Name = StringResources.GetString(-1142232799);
        OrbitRadio.Size = new Size(25, 25);
        OrbitRadio.TabIndex = 28;
        toolTip.SetToolTip(OrbitRadio, StringResources.GetString(-1142251029));
        OrbitRadio.UseVisualStyleBackColor = true;
        //
        // PanRadio
        //
        PanRadio.Appearance = Appearance.Button;
        PanRadio.Image = ImageResources.GetBitmap18();
        PanRadio.Location = new Point(25, 3);
        PanRadio.Name = StringResources.GetString(-1142232451);
        PanRadio.Size = new Size(25, 25);
        PanRadio.TabIndex = 25;
        toolTip.SetToolTip(PanRadio, StringResources.GetString(-1142251071));
        PanRadio.UseVisualStyleBackColor = true;
        //
        // RotateRadio
        //
        RotateRadio.Appearance = Appearance.Button;
        RotateRadio.Checked = true;
        RotateRadio.Image = ImageResources.GetBitmap15();
        RotateRadio.Location = new Point(0, 3);
        RotateRadio.Name = StringResources.GetString(-1142232414);
        RotateRadio.Size = new Size(25, 25);
        RotateRadio.TabIndex = 24;
        RotateRadio.TabStop = true;
        toolTip.SetToolTip(RotateRadio, StringResources.GetString(-1142251049));
        RotateRadio.UseVisualStyleBackColor = true;
        //
        // ResetButton
        //
        ResetButton.Image = ImageResources.GetBitmap23();
        ResetButton.Location = new Point(320, 3);
        ResetButton.Name = StringResources.GetString(-1142232078);
        ResetButton.Size = new Size(25, 25);
        ResetButton.TabIndex = 23;
        toolTip.SetToolTip(ResetButton, StringResources.GetString(-1142251097));
        ResetButton.UseVisualStyleBackColor = true;
        ResetButton.Click += new System.EventHandler(ResetButton_Click);
        //
        // ViewBarSeparator3
        //
        ViewBarSeparator3.BorderStyle = BorderStyle.Fixed3D;
        ViewBarSeparator3.Location = new Point(544, 3);
        ViewBarSeparator3.Name = StringResources.GetString(-1142251074);
        ViewBarSeparator3.Size = new Size(2, 25);
        ViewBarSeparator3.TabIndex = 22;
        ViewBarSeparator3.Visible = false;
        //
        // ZoomOutButton
        //
        ZoomOutButton.Image = ImageResources.GetBitmap35();
        ZoomOutButton.Location = new Point(351, 3);
        ZoomOutButton.Name = StringResources.GetString(-1142231897);
        ZoomOutButton.Size = new Size(25, 25);
        ZoomOutButton.TabIndex = 21;
        toolTip.SetToolTip(ZoomOutButton, StringResources.GetString(-1142251114));
        ZoomOutButton.UseVisualStyleBackColor = true;
        ZoomOutButton.Click += new System.EventHandler(ZoomOutButton_Click);
        //
        // ZoomInButton
        //
        ZoomInButton.Image = ImageResources.GetBitmap34();
        ZoomInButton.Location = new Point(376, 3);
        ZoomInButton.Name = StringResources.GetString(-1142231852);
        ZoomInButton.Size = new Size(25, 25);
        ZoomInButton.TabIndex = 20;
        toolTip.SetToolTip(ZoomInButton, StringResources.GetString(-1142251180));
        ZoomInButton.UseVisualStyleBackColor = true;
        ZoomInButton.Click += new System.EventHandler(ZoomInButton_Click);
        //
        // ViewBarSeparator2
        //
        ViewBarSeparator2.BorderStyle = BorderStyle.Fixed3D;
        ViewBarSeparator2.Location = new Point(312, 3);
        ViewBarSeparator2.Name = StringResources.GetString(-1142251255);
        ViewBarSeparator2.Size = new Size(2, 25);
        ViewBarSeparator2.TabIndex = 19;
        //
        // ExtraCheck
        //
        ExtraCheck.Appearance = Appearance.Button;
        ExtraCheck.Location = new Point(552, 3);
        ExtraCheck.Name = StringResources.GetString(-1142250783);
        ExtraCheck.Size = new Size(25, 25);
        ExtraCheck.TabIndex = 18;
        ExtraCheck.Text = StringResources.GetString(-1142250757);
        toolTip.SetToolTip(ExtraCheck, StringResources.GetString(-1142250813));
        ExtraCheck.UseVisualStyleBackColor = true;
        ExtraCheck.Visible = false;
        //
        // ViewBarSeparator1
        //
        ViewBarSeparator1.BorderStyle = BorderStyle.Fixed3D;
        ViewBarSeparator1.Location = new Point(34, 3);
        ViewBarSeparator1.Name = StringResources.GetString(-1142250893);
        ViewBarSeparator1.Size = new Size(2, 25);
        ViewBarSeparator1.TabIndex = 17;
        //
        // LayerBox
        //
        LayerBox.Location = new Point(141, 5);
        LayerBox.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
        LayerBox.Name = StringResources.GetString(-1142250933);
        LayerBox.Size = new Size(43, 20);
        LayerBox.TabIndex = 16;
        toolTip.SetToolTip(LayerBox, StringResources.GetString(-1142250963));
        //
        // LayerBar
        //
        LayerBar.AutoSize = false;
        LayerBar.Location = new Point(184, 6);
        LayerBar.Maximum = 999;
        LayerBar.Name = StringResources.GetString(-1142250984);
        LayerBar.Size = new Size(122, 20);
        LayerBar.TabIndex = 16;
        LayerBar.TickStyle = TickStyle.None;
        toolTip.SetToolTip(LayerBar, StringResources.GetString(-1142250963));
        LayerBar.ValueChanged += new System.EventHandler(LayerBar_ValueChanged);
        //
        // PickCheck
        //
        PickCheck.Appearance = Appearance.Button;
        PickCheck.Image = ImageResources.GetBitmap27();
        PickCheck.Location = new Point(42, 3);
        PickCheck.Name = StringResources.GetString(-1142232222);
        PickCheck.Size = new Size(25, 25);
        PickCheck.TabIndex = 14;
        toolTip.SetToolTip(PickCheck, StringResources.GetString(-1142250500));
        PickCheck.UseVisualStyleBackColor = true;
        //
        // AxisButton
        //
        AxisButton.Image = ImageResources.GetBitmap31();
        AxisButton.Location = new Point(79, 3);
        AxisButton.Name = StringResources.GetString(-1142232305);
        AxisButton.Size = new Size(25, 25);
        AxisButton.TabIndex = 6;
        toolTip.SetToolTip(AxisButton, StringResources.GetString(-1142250590));
        AxisButton.UseVisualStyleBackColor = true;
        AxisButton.Click += new System.EventHandler(AxisButton_Click);
        //
        // LockButton
        //
        LockButton.Image = ImageResources.GetBitmap33();
        LockButton.Location = new Point(110, 3);
        LockButton.Name = StringResources.GetString(-1142231811);
        LockButton.Size = new Size(25, 25);
        LockButton.TabIndex = 3;
        toolTip.SetToolTip(LockButton, StringResources.GetString(-1142250607));
        LockButton.UseVisualStyleBackColor = true;
        LockButton.Click += new System.EventHandler(LockButton_Click);
        //
        // ModeButton
        //
        ModeButton.Image = ImageResources.GetBitmap32();
        ModeButton.Location = new Point(3, 3);
        ModeButton.Name = StringResources.GetString(-1142231834);
        ModeButton.Size = new Size(25, 25);
        ModeButton.TabIndex = 0;
        toolTip.SetToolTip(ModeButton, StringResources.GetString(-1142250641));
        ModeButton.UseVisualStyleBackColor = true;
        ModeButton.Click += new System.EventHandler(ModeButton_Click);
        //
        // ViewPortPanel
        //
        ViewPortPanel.Controls.Add(viewport);
        ViewPortPanel.Dock = DockStyle.Fill;
        ViewPortPanel.Location = new Point(56, 55);
        ViewPortPanel.Name = StringResources.GetString(-1142250683);
        ViewPortPanel.Size = new Size(690, 388);
        ViewPortPanel.TabIndex = 1;
        //
        // ColorSplitter
        //
        ColorSplitter.BackColor = Color.Transparent;
        ColorSplitter.Dock = DockStyle.Bottom;
        ColorSplitter.Location = new Point(56, 440);
        ColorSplitter.MinSize = 46;
        ColorSplitter.Name = StringResources.GetString(-1142250672);
        ColorSplitter.Size = new Size(690, 3);
        ColorSplitter.TabIndex = 7;
        ColorSplitter.TabStop = false;
        ColorSplitter.SplitterMoving += new SplitterEventHandler(ColorSplitter_SplitterMoving);
        //
        // viewport
        //
        viewport.BackColor = Color.Silver;
        viewport.BorderStyle = BorderStyle.Fixed3D;
        viewport.Cursor = Cursors.Cross;
        viewport.Dock = DockStyle.Fill;
        viewport.Location = new Point(0, 0);
        viewport.MinimumSize = new Size(32, 32);
        viewport.Name = StringResources.GetString(-1142250705);
        viewport.Size = new Size(690, 388);
        viewport.TabIndex = 1;
        viewport.MouseWheel += new MouseEventHandler(Viewport_MouseWheel);
        viewport.MouseLeave += new System.EventHandler(Viewport_MouseLeave);
        viewport.MouseMove += new MouseEventHandler(Viewport_MouseMove);
        viewport.KeyUp += new KeyEventHandler(Viewport_KeyUp);
        viewport.MouseClick += new MouseEventHandler(Viewport_MouseClick);
        viewport.MouseDown += new MouseEventHandler(Viewport_MouseDown);
        viewport.KeyPress += new KeyPressEventHandler(Viewport_KeyPress);
        viewport.MouseUp += new MouseEventHandler(Viewport_MouseUp);
        viewport.MouseEnter += new System.EventHandler(Viewport_MouseEnter);
        viewport.KeyDown += new KeyEventHandler(Viewport_KeyDown);
        //
        // secondarySwatch
        //
        secondarySwatch.AllowDrop = true;
        secondarySwatch.Anchor = AnchorStyles.Left;
        secondarySwatch.BackColor = Color.White;
        secondarySwatch.BorderStyle = BorderStyle.Fixed3D;
        secondarySwatch.SetColor(Color.White);
        secondarySwatch.Location = new Point(110, 23);
        secondarySwatch.MaximumSize = new Size(20, 20);
        secondarySwatch.MinimumSize = new Size(20, 20);
        secondarySwatch.Name = StringResources.GetString(-1142250690);
        secondarySwatch.Size = new Size(20, 20);
        secondarySwatch.TabIndex = 15;
        toolTip.SetToolTip(secondarySwatch, StringResources.GetString(-1142250732));
        //
        // primarySwatch
        //
        primarySwatch.AllowDrop = true;
        primarySwatch.Anchor = AnchorStyles.Left;
        primarySwatch.BackColor = Color.Black;
        primarySwatch.BorderStyle = BorderStyle.Fixed3D;
        primarySwatch.SetColor(Color.Black);
        primarySwatch.Location = new Point(110, 3);
        primarySwatch.MaximumSize = new Size(20, 20);
        primarySwatch.MinimumSize = new Size(20, 20);
        primarySwatch.Name = StringResources.GetString(-1142250267);
        primarySwatch.Size = new Size(20, 20);
        primarySwatch.TabIndex = 14;
        toolTip.SetToolTip(primarySwatch, StringResources.GetString(-1142250244));
        //
        // DevButton
        //
        DevButton.Appearance = Appearance.Button;
        DevButton.Image = ImageResources.GetBitmap29();
        DevButton.Location = new Point(15, 6);
        DevButton.Name = StringResources.GetString(-1142250290);
        DevButton.Size = new Size(25, 25);
        DevButton.TabIndex = 19;
        DevButton.UseVisualStyleBackColor = true;
        DevButton.Visible = false;
        //
        // ToolButton18
        //
        ToolButton18.Appearance = Appearance.Button;
        ToolButton18.Image = ImageResources.GetBitmap24();
        ToolButton18.Location = new Point(28, 246);
        ToolButton18.Name = StringResources.GetString(-1142250333);
        ToolButton18.Size = new Size(25, 25);
        ToolButton18.TabIndex = 17;
        ToolButton18.UseVisualStyleBackColor = true;
        ToolButton18.Visible = false;
        //
        // ToolButton17
        //
        ToolButton17.Appearance = Appearance.Button;
        ToolButton17.Image = ImageResources.GetBitmap24();
        ToolButton17.Location = new Point(3, 246);
        ToolButton17.Name = StringResources.GetString(-1142250368);
        ToolButton17.Size = new Size(25, 25);
        ToolButton17.TabIndex = 16;
        ToolButton17.UseVisualStyleBackColor = true;
        //
        // ToolButton16
        //
        ToolButton16.Appearance = Appearance.Button;
        ToolButton16.Image = ImageResources.GetBitmap14();
        ToolButton16.Location = new Point(28, 221);
        ToolButton16.Name = StringResources.GetString(-1142250386);
        ToolButton16.Size = new Size(25, 25);
        ToolButton16.TabIndex = 15;
        ToolButton16.UseVisualStyleBackColor = true;
        //
        // ToolButton15
        //
        ToolButton15.Appearance = Appearance.Button;
        ToolButton15.Image = ImageResources.GetBitmap06();
        ToolButton15.Location = new Point(3, 221);
        ToolButton15.Name = StringResources.GetString(-1142250423);
        ToolButton15.Size = new Size(25, 25);
        ToolButton15.TabIndex = 14;
        ToolButton15.UseVisualStyleBackColor = true;
        //
        // ToolButton14
        //
        ToolButton14.Appearance = Appearance.Button;
        ToolButton14.Image = ImageResources.GetBitmap12();
        ToolButton14.Location = new Point(28, 196);
        ToolButton14.Name = StringResources.GetString(-1142250451);
        ToolButton14.Size = new Size(25, 25);
        ToolButton14.TabIndex = 13;
        ToolButton14.UseVisualStyleBackColor = true;
        //
        // ToolButton13
        //
        ToolButton13.Appearance = Appearance.Button;
        ToolButton13.Image = ImageResources.GetBitmap26();
        ToolButton13.Location = new Point(3, 196);
        ToolButton13.Name = StringResources.GetString(-1142250495);
        ToolButton13.Size = new Size(25, 25);
        ToolButton13.TabIndex = 12;
        ToolButton13.UseVisualStyleBackColor = true;
        //
        // ToolButton12
        //
        ToolButton12.Appearance = Appearance.Button;
        ToolButton12.Image = ImageResources.GetBitmap28();
        ToolButton12.Location = new Point(28, 165);
        ToolButton12.Name = StringResources.GetString(-1142250011);
        ToolButton12.Size = new Size(25, 25);
        ToolButton12.TabIndex = 11;
        ToolButton12.UseVisualStyleBackColor = true;
        //
        // ToolButton11
        //
        ToolButton11.Appearance = Appearance.Button;
        ToolButton11.Image = ImageResources.GetBitmap08();
        ToolButton11.Location = new Point(3, 165);
        ToolButton11.Name = StringResources.GetString(-1142249986);
        ToolButton11.Size = new Size(25, 25);
        ToolButton11.TabIndex = 10;
        ToolButton11.UseVisualStyleBackColor = true;
        //
        // ToolButton10
        //
        ToolButton10.Appearance = Appearance.Button;
        ToolButton10.Image = ImageResources.GetBitmap16();
        ToolButton10.Location = new Point(28, 140);
        ToolButton10.Name = StringResources.GetString(-1142250027);
        ToolButton10.Size = new Size(25, 25);
        ToolButton10.TabIndex = 9;
        ToolButton10.UseVisualStyleBackColor = true;
        //
        // ToolButton09
        //
        ToolButton09.Appearance = Appearance.Button;
        ToolButton09.Image = ImageResources.GetBitmap01();
        ToolButton09.Location = new Point(3, 140);
        ToolButton09.Name = StringResources.GetString(-1142250060);
        ToolButton09.Size = new Size(25, 25);
        ToolButton09.TabIndex = 8;
        ToolButton09.UseVisualStyleBackColor = true;
        //
        // ToolButton08
        //
        ToolButton08.Appearance = Appearance.Button;
        ToolButton08.Image = ImageResources.GetBitmap04();
        ToolButton08.Location = new Point(28, 109);
        ToolButton08.Name = StringResources.GetString(-1142250097);
        ToolButton08.Size = new Size(25, 25);
        ToolButton08.TabIndex = 7;
        ToolButton08.UseVisualStyleBackColor = true;
        //
        // ToolButton07
        //
        ToolButton07.Appearance = Appearance.Button;
        ToolButton07.Image = ImageResources.GetBitmap22();
        ToolButton07.Location = new Point(3, 109);
        ToolButton07.Name = StringResources.GetString(-1142250143);
        ToolButton07.Size = new Size(25, 25);
        ToolButton07.TabIndex = 6;
        ToolButton07.UseVisualStyleBackColor = true;
        //
        // ToolButton06
        //
        ToolButton06.Appearance = Appearance.Button;
        ToolButton06.Image = ImageResources.GetBitmap07();
        ToolButton06.Location = new Point(28, 84);
        ToolButton06.Name = StringResources.GetString(-1142250171);
        ToolButton06.Size = new Size(25, 25);
        ToolButton06.TabIndex = 5;
        ToolButton06.UseVisualStyleBackColor = true;
        //
        // ToolButton05
        //
        ToolButton05.Appearance = Appearance.Button;
        ToolButton05.Image = ImageResources.GetBitmap09();
        ToolButton05.Location = new Point(3, 84);
        ToolButton05.Name = StringResources.GetString(-1142250148);
        ToolButton05.Size = new Size(25, 25);
        ToolButton05.TabIndex = 4;
        ToolButton05.UseVisualStyleBackColor = true;
        //
        // ToolButton04
        //
        ToolButton04.Appearance = Appearance.Button;
        ToolButton04.Image = ImageResources.GetBitmap05();
        ToolButton04.Location = new Point(28, 59);
        ToolButton04.Name = StringResources.GetString(-1142250197);
        ToolButton04.Size = new Size(25, 25);
        ToolButton04.TabIndex = 3;
        ToolButton04.UseVisualStyleBackColor = true;
        //
        // ToolButton03
        //
        ToolButton03.Appearance = Appearance.Button;
        ToolButton03.Image = ImageResources.GetBitmap02();
        ToolButton03.Location = new Point(3, 59);
        ToolButton03.Name = StringResources.GetString(-1142250228);
        ToolButton03.Size = new Size(25, 25);
        ToolButton03.TabIndex = 2;
        ToolButton03.UseVisualStyleBackColor = true;
        //
        // ToolButton02
        //
        ToolButton02.Appearance = Appearance.Button;
        ToolButton02.Image = ImageResources.GetBitmap20();
        ToolButton02.Location = new Point(28, 34);
        ToolButton02.Name = StringResources.GetString(-1142249756);
        ToolButton02.Size = new Size(25, 25);
        ToolButton02.TabIndex = 1;
        ToolButton02.UseVisualStyleBackColor = true;
        //
        // ToolButton01
        //
        ToolButton01.Appearance = Appearance.Button;
        ToolButton01.Image = ImageResources.GetBitmap19();
        ToolButton01.Location = new Point(3, 34);
        ToolButton01.Name = StringResources.GetString(-1142249736);
        ToolButton01.Size = new Size(25, 25);
        ToolButton01.TabIndex = 0;
        ToolButton01.UseVisualStyleBackColor = true;
        //
        // MainForm
        //
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(746, 513);
        Controls.Add(ColorSplitter);
        Controls.Add(ViewPortPanel);
        Controls.Add(ViewBarPanel);
        Controls.Add(ColorPanel);
        Controls.Add(LeftPanel);
        Controls.Add(StatusBar);
        Controls.Add(MainMenu);
        Icon = (Icon)resources.GetObject(StringResources.GetString(-1142249775));
        MainMenuStrip = MainMenu;
        MinimumSize = new Size(617, 467);
        Name = StringResources.GetString(-1142249822);
        StartPosition = FormStartPosition.Manual;
        Text = StringResources.GetString(-1142228950);
        Load += new System.EventHandler(MainForm_Load);
        FormClosing += new FormClosingEventHandler(MainForm_FormClosing);
        StatusBar.ResumeLayout(false);
        StatusBar.PerformLayout();
        MainMenu.ResumeLayout(false);
        MainMenu.PerformLayout();
        LeftPanel.ResumeLayout(false);
        toolPanel.ResumeLayout(false);
        sideBarPanel.ResumeLayout(false);
        sideBarPanel.PerformLayout();
        ((ISupportInitialize)GrowSpeedBox).EndInit();
        ((ISupportInitialize)BrushSizeBox).EndInit();
        ColorPanel.ResumeLayout(false);
        PaletteButtonsPanel.ResumeLayout(false);
        ((ISupportInitialize)SecondaryLevelBar).EndInit();
        ((ISupportInitialize)SecondaryLevelBox).EndInit();
        ((ISupportInitialize)PrimaryLevelBar).EndInit();
        ((ISupportInitialize)PrimaryLevelBox).EndInit();
        PaletteMenu.ResumeLayout(false);
        ViewBarPanel.ResumeLayout(false);
        CameraModePanel.ResumeLayout(false);
        ((ISupportInitialize)LayerBox).EndInit();
        ((ISupportInitialize)LayerBar).EndInit();
        ViewPortPanel.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    private StatusStrip StatusBar;
    private ToolStripStatusLabel DimensionsStatus;
    private ToolStripMenuItem FileMenu;
    private ToolStripMenuItem NewItem;
    private ToolStripMenuItem OpenItem;
    private ToolStripMenuItem SaveItem;
    private ToolStripMenuItem SaveAsItem;
    private ToolStripSeparator FileSeparator1;
    private ToolStripMenuItem ExitItem;
    private ToolStripMenuItem EditMenu;
    private ToolStripMenuItem ViewMenu;
    private ToolStripMenuItem BooleanItem;
    private ToolStripMenuItem HelpMenu;
    private ToolStripSeparator HelpSeparator;
    private ToolStripMenuItem AboutItem;
    private MenuStrip MainMenu;
    private Panel ViewBarPanel;
    private Panel ViewPortPanel;
    private Button ModeButton;
    private ToolStripStatusLabel ModeStatus;
    private ToolStripStatusLabel PositionStatus;
    private ToolStripStatusLabel ToolStatus;
    private ToolStripStatusLabel FPSStatus;
    private Button AxisButton;
    private Button LockButton;
    private Button SwapColorsButton;
    public TrackBar PrimaryLevelBar;
    private NumericUpDown PrimaryLevelBox;
    private NumericUpDown SecondaryLevelBox;
    private ToolStripStatusLabel AxisStatus;
    private ToolStripMenuItem FillInteriorItem;
    private ToolStripMenuItem RotateItem;
    private ToolStripMenuItem MoveItem;
    public NumericUpDown BrushSizeBox;
    public CheckBox Work3DCheck;
    public CheckBox SolidCheck;
    public Viewport viewport;
    private ToolStripSeparator EditSeparator1;
    private ToolStripMenuItem CutItem;
    private ToolStripMenuItem CopyItem;
    private ToolStripMenuItem PasteItem;
    private ToolStripMenuItem CenterItem;
    private ToolStripMenuItem SelectAllItem;
    private ToolStripMenuItem DeleteItem;
    private ToolStripMenuItem CutImageItem;
    private ToolStripMenuItem CopyImageItem;
    private ToolStripMenuItem PasteImageItem;
    private ToolStripSeparator EditSeparator2;
    private ToolStripSeparator EditSeparator3;
    public ToolStripMenuItem ToolsMenu;
    private ToolStripSeparator FileSeparator2;
    private ToolStripMenuItem ImportItem;
    private ToolStripMenuItem ImportLegacyItem;
    private ToolStripMenuItem ExportItem;
    private ToolStripMenuItem ExportLegacyItem;
    private ToolStripMenuItem ExportOtherItem;
    private ToolStripSeparator ToolsSeparator1;
    private ToolStripSeparator ToolsSeparator2;
    private ToolStripMenuItem PluginsMenu;
    private NumericUpDown LayerBox;
    private Label SideBarSeparator;
    private Label ViewBarSeparator1;
    public ColorSwatch primarySwatch;
    private ToolStripMenuItem StatusBarItem;
    private ToolStripMenuItem ColorBarItem;
    private ToolStripMenuItem ToolBarItem;
    private ToolStripMenuItem ViewBarItem;
    private ToolStripSeparator ViewSeparator1;
    public ToolStripMenuItem CanvasSettingsItem;
    public TrackBar SecondaryLevelBar;
    public ColorSwatch secondarySwatch;
    public ToolStripStatusLabel sizeLabel;
    public ColorDialog colorDialog;
    public ToolTip toolTip;
    private ToolStripMenuItem RedoItem;
    private TrackBar LayerBar;
    private ToolStripMenuItem UndoItem;
    public CheckBox PickCheck;
    public CheckBox ExtraCheck;
    private ToolStripMenuItem ResizeItem;
    private ToolStripMenuItem HelpItem;
    private ToolStripMenuItem TipsItem;
    private ToolStripMenuItem WebsiteItem;
    private Label ViewBarSeparator2;
    private Button ZoomInButton;
    private Button ZoomOutButton;
    private Label ViewBarSeparator3;
    private Button ResetButton;
    private RadioButton RotateRadio;
    private Panel CameraModePanel;
    private RadioButton PanRadio;
    private ToolStripMenuItem FPSItem;
    private ToolStripMenuItem ModeItem;
    private ToolStripMenuItem SizeItem;
    private ToolStripMenuItem AxisItem;
    private ToolStripMenuItem PositionItem;
    private ToolStripMenuItem ToolItem;
    public ToolStripMenuItem CropItem;
    public CheckBox RoundCheck;
    private ToolStripMenuItem CameraMenu;
    private ToolStripMenuItem ResetViewItem;
    private ToolStripMenuItem ZoomInItem;
    private ToolStripMenuItem ZoomOutItem;
    private ToolStripMenuItem LookAtItem;
    private ToolStripSeparator CameraSeparator1;
    private ToolStripMenuItem RotateModeItem;
    private ToolStripMenuItem PanModeItem;
    private ToolStripSeparator CameraSeparator2;
    private ToolStripMenuItem AngleItem1;
    private ToolStripMenuItem AngleItem2;
    private ToolStripMenuItem AngleItem3;
    private ToolStripMenuItem AngleItem4;
    private ToolStripMenuItem AngleItem5;
    private ToolStripMenuItem AngleItem6;
    private ToolStripMenuItem SnapAnglesItem;
    private ToolStripSeparator ViewSeparator2;
    private ToolStripSeparator CameraSeparator3;
    private ToolStripMenuItem OrthoItem;
    private ToolStripMenuItem PanoItem;
    private Panel DevTriggerPanel;
    private ToolStripMenuItem ReloadItem;
    private RadioButton OrbitRadio;
    private ToolStripMenuItem OrbitItem;
    private ToolStripMenuItem OrbitModeItem;
    private CheckBox OrbitCheck;
    private CheckBox LookAtCheck;
    public CheckBox GlobalCheck;
    public Panel sideBarPanel;
    public CheckBox MatchAlphaCheck;
    private ToolStripMenuItem ShadeItem;
    private ToolStripMenuItem TrimItem;
    private ToolStripMenuItem AntiAliasItem;
    private ToolStripMenuItem CopyToFileItem;
    private ToolStripMenuItem PasteFromFileItem;
    private ToolStripMenuItem CopyImageToFileItem;
    private ToolStripMenuItem PasteImageFromFileItem;
    public NumericUpDown GrowSpeedBox;
    private ToolStripMenuItem PluginItem;
    private ToolStripSeparator PluginsSeparator;
    private ToolStripMenuItem ScriptItem;
    private TransparentSplitter ColorSplitter;
    private Button RemoveColorButton;
    private Button AddColorButton;
    private Panel PaletteButtonsPanel;
    private Button PaletteMenuButton;
    private ContextMenuStrip PaletteMenu;
    private ToolStripMenuItem ClearPaletteItem;
    private ToolStripMenuItem LoadPaletteItem;
    private ToolStripMenuItem SavePaletteItem;
    private ToolStripMenuItem AddModelColorsItem;
    private ToolStripMenuItem ResetPaletteItem;
    private ToolStripSeparator PaletteSeparator;
    private Panel LeftPanel;
    private Panel ColorPanel;
    public Panel toolPanel;
    private ToolStripMenuItem OptionsItem;
    private ToolStripMenuItem ClearItem;
    private ToolButton ToolButton01;
    private ToolButton ToolButton18;
    private ToolButton ToolButton17;
    private ToolButton ToolButton16;
    private ToolButton ToolButton15;
    private ToolButton ToolButton14;
    private ToolButton ToolButton13;
    private ToolButton ToolButton12;
    private ToolButton ToolButton11;
    private ToolButton ToolButton10;
    private ToolButton ToolButton09;
    private ToolButton ToolButton08;
    private ToolButton ToolButton07;
    private ToolButton ToolButton06;
    private ToolButton ToolButton05;
    private ToolButton ToolButton04;
    private ToolButton ToolButton03;
    private ToolButton ToolButton02;
    private ToolButton DevButton;
}
