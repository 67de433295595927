/*
 * Edits application settings in a tabbed dialog: camera, undo, default tool and file-association
 * options on the first tab, plus two sets of graphic options, one for view mode and one for edit
 * mode. LoadSettings fills the controls from AppContext.GetOptions() and makes field-by-field
 * working copies of the two graphic option sets, so the live settings are untouched until
 * ApplySettings succeeds. One page of graphic controls serves both sets. OnTabSelecting swaps it
 * in for whichever mode tab is picked, after StoreGraphicOptions has validated the controls and
 * saved them into the copy the page was showing. OK and Apply both run ApplySettings, which checks
 * every value before writing anything and then copies the working sets back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;

using GraphicOptions = Paint3D.Paint3DOptions.GraphicOptions;

internal sealed class OptionsWindow : Form
{
	public OptionsWindow()
	{
		this.InitializeComponent();
		// The shared graphic page starts detached, so the first tabs are the common page and two
		// empty mode placeholders. While it is detached, StoreGraphicOptions saves nothing and
		// returns true.
		this.tabControl.Controls.Remove(this.graphicPage);
		// Must run after InitializeComponent, because it writes into the controls and creates the
		// working copies that tab switching reads.
		LoadSettings();
	}
	
	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
			this.components.Dispose();
		base.Dispose(disposing);
	}
	
	/// <summary>
	/// Item order in the combo boxes carries meaning. Walk mode, projection, lighting and slice
	/// visibility map to and from their enums by index, subsampling by index plus one, and lighting
	/// smoothness by raw index, so reordering items changes stored values.
	/// </summary>
	private void InitializeComponent()
	{
		this.tabControl = new System.Windows.Forms.TabControl();
		this.commonPage = new System.Windows.Forms.TabPage();
		this.defaultToolComboBox = new System.Windows.Forms.ComboBox();
		this.defaultToolLabel = new System.Windows.Forms.Label();
		this.alternateControlsLabel = new System.Windows.Forms.Label();
		this.alternateControlsCheckBox = new System.Windows.Forms.CheckBox();
		this.undoLimitTextBox = new System.Windows.Forms.TextBox();
		this.undoLimitLabel = new System.Windows.Forms.Label();
		this.associateExtensionsLabel = new System.Windows.Forms.Label();
		this.associateExtensionsCheckBox = new System.Windows.Forms.CheckBox();
		this.cameraGroupBox = new System.Windows.Forms.GroupBox();
		this.snapIntervalUnitLabel = new System.Windows.Forms.Label();
		this.walkSpeedUnitLabel = new System.Windows.Forms.Label();
		this.walkModeComboBox = new System.Windows.Forms.ComboBox();
		this.snapIntervalTextBox = new System.Windows.Forms.TextBox();
		this.snapIntervalLabel = new System.Windows.Forms.Label();
		this.walkModeLabel = new System.Windows.Forms.Label();
		this.invertMouseYLabel = new System.Windows.Forms.Label();
		this.walkSpeedLabel = new System.Windows.Forms.Label();
		this.walkSpeedTextBox = new System.Windows.Forms.TextBox();
		this.invertMouseYCheckBox = new System.Windows.Forms.CheckBox();
		this.zoomFactorUnitLabel = new System.Windows.Forms.Label();
		this.snapThresholdUnitLabel = new System.Windows.Forms.Label();
		this.mouseSensitivityLabel = new System.Windows.Forms.Label();
		this.zoomFactorLabel = new System.Windows.Forms.Label();
		this.snapThresholdTextBox = new System.Windows.Forms.TextBox();
		this.snapThresholdLabel = new System.Windows.Forms.Label();
		this.zoomFactorTextBox = new System.Windows.Forms.TextBox();
		this.mouseSensitivityTextBox = new System.Windows.Forms.TextBox();
		this.viewModePage = new System.Windows.Forms.TabPage();
		this.editModePage = new System.Windows.Forms.TabPage();
		this.graphicPage = new System.Windows.Forms.TabPage();
		this.autoSwitchAxisLabel = new System.Windows.Forms.Label();
		this.autoSwitchAxisCheckBox = new System.Windows.Forms.CheckBox();
		this.fovUnitLabel = new System.Windows.Forms.Label();
		this.fovLabel = new System.Windows.Forms.Label();
		this.fovTextBox = new System.Windows.Forms.TextBox();
		this.subsamplingComboBox = new System.Windows.Forms.ComboBox();
		this.subsamplingLabel = new System.Windows.Forms.Label();
		this.voxelSizeUnitLabel = new System.Windows.Forms.Label();
		this.optimizeLabel = new System.Windows.Forms.Label();
		this.optimizeCheckBox = new System.Windows.Forms.CheckBox();
		this.lightingSmoothnessComboBox = new System.Windows.Forms.ComboBox();
		this.lightingComboBox = new System.Windows.Forms.ComboBox();
		this.sliceVisibilityComboBox = new System.Windows.Forms.ComboBox();
		this.showGridLabel = new System.Windows.Forms.Label();
		this.showGridCheckBox = new System.Windows.Forms.CheckBox();
		this.showImageBordersLabel = new System.Windows.Forms.Label();
		this.showImageBordersCheckBox = new System.Windows.Forms.CheckBox();
		this.autoSwitchSideLabel = new System.Windows.Forms.Label();
		this.autoSwitchSideCheckBox = new System.Windows.Forms.CheckBox();
		this.sliceVisibilityLabel = new System.Windows.Forms.Label();
		this.voxelSizeTextBox = new System.Windows.Forms.TextBox();
		this.voxelSizeCheckBox = new System.Windows.Forms.CheckBox();
		this.voxelSizeLabel = new System.Windows.Forms.Label();
		this.lightingLabel = new System.Windows.Forms.Label();
		this.projectionComboBox = new System.Windows.Forms.ComboBox();
		this.projectionLabel = new System.Windows.Forms.Label();
		this.backgroundColorButton = new System.Windows.Forms.Button();
		this.backgroundColorLabel = new System.Windows.Forms.Label();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.applyButton = new System.Windows.Forms.Button();
		this.checkCollisionsLabel = new System.Windows.Forms.Label();
		this.checkCollisionsCheckBox = new System.Windows.Forms.CheckBox();
		this.tabControl.SuspendLayout();
		this.commonPage.SuspendLayout();
		this.cameraGroupBox.SuspendLayout();
		this.graphicPage.SuspendLayout();
		this.SuspendLayout();
		this.tabControl.Controls.Add(this.commonPage);
		this.tabControl.Controls.Add(this.viewModePage);
		this.tabControl.Controls.Add(this.editModePage);
		this.tabControl.Controls.Add(this.graphicPage);
		this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
		this.tabControl.Location = new System.Drawing.Point(0, 0);
		this.tabControl.Name = "panels";
		this.tabControl.SelectedIndex = 0;
		this.tabControl.Size = new System.Drawing.Size(300, 387);
		this.tabControl.TabIndex = 0;
		this.tabControl.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.OnTabSelecting);
		this.commonPage.Controls.Add(this.defaultToolComboBox);
		this.commonPage.Controls.Add(this.defaultToolLabel);
		this.commonPage.Controls.Add(this.alternateControlsLabel);
		this.commonPage.Controls.Add(this.alternateControlsCheckBox);
		this.commonPage.Controls.Add(this.undoLimitTextBox);
		this.commonPage.Controls.Add(this.undoLimitLabel);
		this.commonPage.Controls.Add(this.associateExtensionsLabel);
		this.commonPage.Controls.Add(this.associateExtensionsCheckBox);
		this.commonPage.Controls.Add(this.cameraGroupBox);
		this.commonPage.Location = new System.Drawing.Point(4, 22);
		this.commonPage.Name = "commonPage";
		this.commonPage.Padding = new System.Windows.Forms.Padding(3);
		this.commonPage.Size = new System.Drawing.Size(292, 361);
		this.commonPage.TabIndex = 0;
		this.commonPage.Text = "Common options";
		this.commonPage.UseVisualStyleBackColor = true;
		this.defaultToolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.defaultToolComboBox.FormattingEnabled = true;
		this.defaultToolComboBox.Items.AddRange(new object[] { "AddVoxel", "Brush", "Ellipse", "Eraser", "Extrusion", "Fill", "Grow", "Line" });
		this.defaultToolComboBox.Location = new System.Drawing.Point(113, 269);
		this.defaultToolComboBox.MaxDropDownItems = 16;
		this.defaultToolComboBox.Name = "bb";
		this.defaultToolComboBox.Size = new System.Drawing.Size(107, 21);
		this.defaultToolComboBox.TabIndex = 13;
		this.defaultToolLabel.AutoSize = true;
		this.defaultToolLabel.Location = new System.Drawing.Point(15, 272);
		this.defaultToolLabel.Name = "oo";
		this.defaultToolLabel.Size = new System.Drawing.Size(68, 13);
		this.defaultToolLabel.TabIndex = 12;
		this.defaultToolLabel.Text = "Default tool:";
		this.alternateControlsLabel.AutoSize = true;
		this.alternateControlsLabel.Location = new System.Drawing.Point(15, 223);
		this.alternateControlsLabel.Name = "mn";
		this.alternateControlsLabel.Size = new System.Drawing.Size(93, 13);
		this.alternateControlsLabel.TabIndex = 11;
		this.alternateControlsLabel.Text = "Alternate controls:";
		this.alternateControlsCheckBox.AutoSize = true;
		this.alternateControlsCheckBox.Location = new System.Drawing.Point(205, 222);
		this.alternateControlsCheckBox.Name = "lm";
		this.alternateControlsCheckBox.Size = new System.Drawing.Size(15, 14);
		this.alternateControlsCheckBox.TabIndex = 10;
		this.alternateControlsCheckBox.UseVisualStyleBackColor = true;
		this.alternateControlsCheckBox.Click += new System.EventHandler(this.OnAlternateControlsClick);
		this.undoLimitTextBox.Location = new System.Drawing.Point(113, 243);
		this.undoLimitTextBox.Name = "df";
		this.undoLimitTextBox.Size = new System.Drawing.Size(107, 20);
		this.undoLimitTextBox.TabIndex = 9;
		this.undoLimitLabel.AutoSize = true;
		this.undoLimitLabel.Location = new System.Drawing.Point(15, 246);
		this.undoLimitLabel.Name = "ed";
		this.undoLimitLabel.Size = new System.Drawing.Size(60, 13);
		this.undoLimitLabel.TabIndex = 8;
		this.undoLimitLabel.Text = "Undo limit:";
		this.associateExtensionsLabel.AutoSize = true;
		this.associateExtensionsLabel.Location = new System.Drawing.Point(15, 296);
		this.associateExtensionsLabel.Name = "ce";
		this.associateExtensionsLabel.Size = new System.Drawing.Size(163, 13);
		this.associateExtensionsLabel.TabIndex = 7;
		this.associateExtensionsLabel.Text = "Associate filename extensions:";
		this.associateExtensionsCheckBox.AutoSize = true;
		this.associateExtensionsCheckBox.Location = new System.Drawing.Point(205, 296);
		this.associateExtensionsCheckBox.Name = "be";
		this.associateExtensionsCheckBox.Size = new System.Drawing.Size(15, 14);
		this.associateExtensionsCheckBox.TabIndex = 6;
		this.associateExtensionsCheckBox.UseVisualStyleBackColor = true;
		this.cameraGroupBox.Controls.Add(this.checkCollisionsLabel);
		this.cameraGroupBox.Controls.Add(this.checkCollisionsCheckBox);
		this.cameraGroupBox.Controls.Add(this.snapIntervalUnitLabel);
		this.cameraGroupBox.Controls.Add(this.walkSpeedUnitLabel);
		this.cameraGroupBox.Controls.Add(this.walkModeComboBox);
		this.cameraGroupBox.Controls.Add(this.snapIntervalTextBox);
		this.cameraGroupBox.Controls.Add(this.snapIntervalLabel);
		this.cameraGroupBox.Controls.Add(this.walkModeLabel);
		this.cameraGroupBox.Controls.Add(this.invertMouseYLabel);
		this.cameraGroupBox.Controls.Add(this.walkSpeedLabel);
		this.cameraGroupBox.Controls.Add(this.walkSpeedTextBox);
		this.cameraGroupBox.Controls.Add(this.invertMouseYCheckBox);
		this.cameraGroupBox.Controls.Add(this.zoomFactorUnitLabel);
		this.cameraGroupBox.Controls.Add(this.snapThresholdUnitLabel);
		this.cameraGroupBox.Controls.Add(this.mouseSensitivityLabel);
		this.cameraGroupBox.Controls.Add(this.zoomFactorLabel);
		this.cameraGroupBox.Controls.Add(this.snapThresholdTextBox);
		this.cameraGroupBox.Controls.Add(this.snapThresholdLabel);
		this.cameraGroupBox.Controls.Add(this.zoomFactorTextBox);
		this.cameraGroupBox.Controls.Add(this.mouseSensitivityTextBox);
		this.cameraGroupBox.Location = new System.Drawing.Point(8, 6);
		this.cameraGroupBox.Name = "ar";
		this.cameraGroupBox.Size = new System.Drawing.Size(268, 210);
		this.cameraGroupBox.TabIndex = 4;
		this.cameraGroupBox.TabStop = false;
		this.cameraGroupBox.Text = "Camera";
		this.snapIntervalUnitLabel.AutoSize = true;
		this.snapIntervalUnitLabel.Location = new System.Drawing.Point(214, 88);
		this.snapIntervalUnitLabel.Name = "lr";
		this.snapIntervalUnitLabel.Size = new System.Drawing.Size(45, 13);
		this.snapIntervalUnitLabel.TabIndex = 21;
		this.snapIntervalUnitLabel.Text = "degrees";
		this.walkSpeedUnitLabel.AutoSize = true;
		this.walkSpeedUnitLabel.Location = new System.Drawing.Point(214, 167);
		this.walkSpeedUnitLabel.Name = "fc";
		this.walkSpeedUnitLabel.Size = new System.Drawing.Size(47, 13);
		this.walkSpeedUnitLabel.TabIndex = 18;
		this.walkSpeedUnitLabel.Text = "centuri";
		this.walkModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.walkModeComboBox.FormattingEnabled = true;
		this.walkModeComboBox.Items.AddRange(new object[] { "No snapping", "Snap to grid", "Snap to axes" });
		this.walkModeComboBox.Location = new System.Drawing.Point(105, 137);
		this.walkModeComboBox.MaxDropDownItems = 16;
		this.walkModeComboBox.Name = "dc";
		this.walkModeComboBox.Size = new System.Drawing.Size(107, 21);
		this.walkModeComboBox.TabIndex = 17;
		this.snapIntervalTextBox.Location = new System.Drawing.Point(105, 85);
		this.snapIntervalTextBox.Name = "rf";
		this.snapIntervalTextBox.Size = new System.Drawing.Size(107, 20);
		this.snapIntervalTextBox.TabIndex = 20;
		this.snapIntervalLabel.AutoSize = true;
		this.snapIntervalLabel.Location = new System.Drawing.Point(7, 88);
		this.snapIntervalLabel.Name = "fa";
		this.snapIntervalLabel.Size = new System.Drawing.Size(73, 13);
		this.snapIntervalLabel.TabIndex = 19;
		this.snapIntervalLabel.Text = "Snap interval:";
		this.walkModeLabel.AutoSize = true;
		this.walkModeLabel.Location = new System.Drawing.Point(7, 140);
		this.walkModeLabel.Name = "df";
		this.walkModeLabel.Size = new System.Drawing.Size(65, 13);
		this.walkModeLabel.TabIndex = 16;
		this.walkModeLabel.Text = "Snap mode:";
		this.invertMouseYLabel.AutoSize = true;
		this.invertMouseYLabel.Location = new System.Drawing.Point(7, 40);
		this.invertMouseYLabel.Name = "ad";
		this.invertMouseYLabel.Size = new System.Drawing.Size(82, 13);
		this.invertMouseYLabel.TabIndex = 15;
		this.invertMouseYLabel.Text = "Invert mouse Y:";
		this.walkSpeedLabel.AutoSize = true;
		this.walkSpeedLabel.Location = new System.Drawing.Point(7, 167);
		this.walkSpeedLabel.Name = "db";
		this.walkSpeedLabel.Size = new System.Drawing.Size(69, 13);
		this.walkSpeedLabel.TabIndex = 12;
		this.walkSpeedLabel.Text = "Walk speed:";
		this.walkSpeedTextBox.Location = new System.Drawing.Point(105, 164);
		this.walkSpeedTextBox.Name = "dd";
		this.walkSpeedTextBox.Size = new System.Drawing.Size(107, 20);
		this.walkSpeedTextBox.TabIndex = 13;
		this.invertMouseYCheckBox.AutoSize = true;
		this.invertMouseYCheckBox.Location = new System.Drawing.Point(197, 39);
		this.invertMouseYCheckBox.Name = "ac";
		this.invertMouseYCheckBox.Size = new System.Drawing.Size(15, 14);
		this.invertMouseYCheckBox.TabIndex = 14;
		this.invertMouseYCheckBox.UseVisualStyleBackColor = true;
		this.zoomFactorUnitLabel.AutoSize = true;
		this.zoomFactorUnitLabel.Location = new System.Drawing.Point(214, 62);
		this.zoomFactorUnitLabel.Name = "ea";
		this.zoomFactorUnitLabel.Size = new System.Drawing.Size(15, 13);
		this.zoomFactorUnitLabel.TabIndex = 11;
		this.zoomFactorUnitLabel.Text = "cm";
		this.snapThresholdUnitLabel.AutoSize = true;
		this.snapThresholdUnitLabel.Location = new System.Drawing.Point(214, 114);
		this.snapThresholdUnitLabel.Name = "cb";
		this.snapThresholdUnitLabel.Size = new System.Drawing.Size(45, 13);
		this.snapThresholdUnitLabel.TabIndex = 10;
		this.snapThresholdUnitLabel.Text = "degrees";
		this.mouseSensitivityLabel.AutoSize = true;
		this.mouseSensitivityLabel.Location = new System.Drawing.Point(7, 16);
		this.mouseSensitivityLabel.Name = "bd";
		this.mouseSensitivityLabel.Size = new System.Drawing.Size(92, 13);
		this.mouseSensitivityLabel.TabIndex = 0;
		this.mouseSensitivityLabel.Text = "Mouse sensitivity:";
		this.zoomFactorLabel.AutoSize = true;
		this.zoomFactorLabel.Location = new System.Drawing.Point(7, 62);
		this.zoomFactorLabel.Name = "mn";
		this.zoomFactorLabel.Size = new System.Drawing.Size(70, 13);
		this.zoomFactorLabel.TabIndex = 1;
		this.zoomFactorLabel.Text = "Zoom factor:";
		this.snapThresholdTextBox.Location = new System.Drawing.Point(105, 111);
		this.snapThresholdTextBox.Name = "rc";
		this.snapThresholdTextBox.Size = new System.Drawing.Size(107, 20);
		this.snapThresholdTextBox.TabIndex = 5;
		this.snapThresholdLabel.AutoSize = true;
		this.snapThresholdLabel.Location = new System.Drawing.Point(7, 114);
		this.snapThresholdLabel.Name = "dn";
		this.snapThresholdLabel.Size = new System.Drawing.Size(85, 13);
		this.snapThresholdLabel.TabIndex = 4;
		this.snapThresholdLabel.Text = "Snap threshold:";
		this.zoomFactorTextBox.Location = new System.Drawing.Point(105, 59);
		this.zoomFactorTextBox.Name = "ool";
		this.zoomFactorTextBox.Size = new System.Drawing.Size(107, 20);
		this.zoomFactorTextBox.TabIndex = 3;
		this.mouseSensitivityTextBox.Location = new System.Drawing.Point(105, 13);
		this.mouseSensitivityTextBox.Name = "dz";
		this.mouseSensitivityTextBox.Size = new System.Drawing.Size(107, 20);
		this.mouseSensitivityTextBox.TabIndex = 2;
		this.viewModePage.Location = new System.Drawing.Point(4, 22);
		this.viewModePage.Name = "oy";
		this.viewModePage.Padding = new System.Windows.Forms.Padding(3);
		this.viewModePage.Size = new System.Drawing.Size(292, 341);
		this.viewModePage.TabIndex = 3;
		this.viewModePage.Text = "View mode options";
		this.viewModePage.UseVisualStyleBackColor = true;
		this.editModePage.Location = new System.Drawing.Point(4, 22);
		this.editModePage.Name = "fry";
		this.editModePage.Padding = new System.Windows.Forms.Padding(3);
		this.editModePage.Size = new System.Drawing.Size(292, 341);
		this.editModePage.TabIndex = 2;
		this.editModePage.Text = "Edit mode options";
		this.editModePage.UseVisualStyleBackColor = true;
		this.graphicPage.Controls.Add(this.autoSwitchAxisLabel);
		this.graphicPage.Controls.Add(this.autoSwitchAxisCheckBox);
		this.graphicPage.Controls.Add(this.fovUnitLabel);
		this.graphicPage.Controls.Add(this.fovLabel);
		this.graphicPage.Controls.Add(this.fovTextBox);
		this.graphicPage.Controls.Add(this.subsamplingComboBox);
		this.graphicPage.Controls.Add(this.subsamplingLabel);
		this.graphicPage.Controls.Add(this.voxelSizeUnitLabel);
		this.graphicPage.Controls.Add(this.optimizeLabel);
		this.graphicPage.Controls.Add(this.optimizeCheckBox);
		this.graphicPage.Controls.Add(this.lightingSmoothnessComboBox);
		this.graphicPage.Controls.Add(this.lightingComboBox);
		this.graphicPage.Controls.Add(this.sliceVisibilityComboBox);
		this.graphicPage.Controls.Add(this.showGridLabel);
		this.graphicPage.Controls.Add(this.showGridCheckBox);
		this.graphicPage.Controls.Add(this.showImageBordersLabel);
		this.graphicPage.Controls.Add(this.showImageBordersCheckBox);
		this.graphicPage.Controls.Add(this.autoSwitchSideLabel);
		this.graphicPage.Controls.Add(this.autoSwitchSideCheckBox);
		this.graphicPage.Controls.Add(this.sliceVisibilityLabel);
		this.graphicPage.Controls.Add(this.voxelSizeTextBox);
		this.graphicPage.Controls.Add(this.voxelSizeCheckBox);
		this.graphicPage.Controls.Add(this.voxelSizeLabel);
		this.graphicPage.Controls.Add(this.lightingLabel);
		this.graphicPage.Controls.Add(this.projectionComboBox);
		this.graphicPage.Controls.Add(this.projectionLabel);
		this.graphicPage.Controls.Add(this.backgroundColorButton);
		this.graphicPage.Controls.Add(this.backgroundColorLabel);
		this.graphicPage.Location = new System.Drawing.Point(4, 22);
		this.graphicPage.Name = "ft";
		this.graphicPage.Padding = new System.Windows.Forms.Padding(3);
		this.graphicPage.Size = new System.Drawing.Size(292, 361);
		this.graphicPage.TabIndex = 1;
		this.graphicPage.Text = "View mode options";
		this.graphicPage.UseVisualStyleBackColor = true;
		this.autoSwitchAxisLabel.AutoSize = true;
		this.autoSwitchAxisLabel.Location = new System.Drawing.Point(8, 217);
		this.autoSwitchAxisLabel.Name = "fts";
		this.autoSwitchAxisLabel.Size = new System.Drawing.Size(89, 13);
		this.autoSwitchAxisLabel.TabIndex = 37;
		this.autoSwitchAxisLabel.Text = "Auto switch axes:";
		this.autoSwitchAxisCheckBox.AutoSize = true;
		this.autoSwitchAxisCheckBox.Location = new System.Drawing.Point(127, 217);
		this.autoSwitchAxisCheckBox.Name = "sy";
		this.autoSwitchAxisCheckBox.Size = new System.Drawing.Size(15, 14);
		this.autoSwitchAxisCheckBox.TabIndex = 36;
		this.autoSwitchAxisCheckBox.UseVisualStyleBackColor = true;
		this.fovUnitLabel.AutoSize = true;
		this.fovUnitLabel.Location = new System.Drawing.Point(178, 114);
		this.fovUnitLabel.Name = "ua";
		this.fovUnitLabel.Size = new System.Drawing.Size(45, 13);
		this.fovUnitLabel.TabIndex = 35;
		this.fovUnitLabel.Text = "degrees";
		this.fovLabel.AutoSize = true;
		this.fovLabel.Location = new System.Drawing.Point(9, 114);
		this.fovLabel.Name = "ga";
		this.fovLabel.Size = new System.Drawing.Size(75, 13);
		this.fovLabel.TabIndex = 34;
		this.fovLabel.Text = "Vertical FOV:";
		this.fovTextBox.Location = new System.Drawing.Point(127, 111);
		this.fovTextBox.Name = "jz";
		this.fovTextBox.Size = new System.Drawing.Size(49, 20);
		this.fovTextBox.TabIndex = 33;
		this.subsamplingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.subsamplingComboBox.FormattingEnabled = true;
		this.subsamplingComboBox.Items.AddRange(new object[] { "Off", "10mm", "14mm", "28mm", "50mm", "105mm", "200mm", "Anaglyph", "Checker" });
		this.subsamplingComboBox.Location = new System.Drawing.Point(127, 6);
		this.subsamplingComboBox.MaxDropDownItems = 9;
		this.subsamplingComboBox.Name = "ddd";
		this.subsamplingComboBox.Size = new System.Drawing.Size(121, 21);
		this.subsamplingComboBox.TabIndex = 32;
		this.subsamplingLabel.AutoSize = true;
		this.subsamplingLabel.Location = new System.Drawing.Point(8, 9);
		this.subsamplingLabel.Name = "ab";
		this.subsamplingLabel.Size = new System.Drawing.Size(70, 13);
		this.subsamplingLabel.TabIndex = 31;
		this.subsamplingLabel.Text = "Lens preview:";
		this.voxelSizeUnitLabel.AutoSize = true;
		this.voxelSizeUnitLabel.Location = new System.Drawing.Point(178, 167);
		this.voxelSizeUnitLabel.Name = "bxo";
		this.voxelSizeUnitLabel.Size = new System.Drawing.Size(15, 13);
		this.voxelSizeUnitLabel.TabIndex = 30;
		this.voxelSizeUnitLabel.Text = "cm";
		this.optimizeLabel.AutoSize = true;
		this.optimizeLabel.Location = new System.Drawing.Point(8, 34);
		this.optimizeLabel.Name = "bc";
		this.optimizeLabel.Size = new System.Drawing.Size(50, 13);
		this.optimizeLabel.TabIndex = 29;
		this.optimizeLabel.Text = "Optimize:";
		this.optimizeCheckBox.AutoSize = true;
		this.optimizeCheckBox.Location = new System.Drawing.Point(127, 33);
		this.optimizeCheckBox.Name = "dx";
		this.optimizeCheckBox.Size = new System.Drawing.Size(15, 14);
		this.optimizeCheckBox.TabIndex = 28;
		this.optimizeCheckBox.UseVisualStyleBackColor = true;
		this.optimizeCheckBox.Click += new System.EventHandler(this.OnOptimizeClick);
		this.lightingSmoothnessComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.lightingSmoothnessComboBox.FormattingEnabled = true;
		this.lightingSmoothnessComboBox.Items.AddRange(new object[] { "Off", "Continuous", "2x2 subsample", "4x4 subsample" });
		this.lightingSmoothnessComboBox.Location = new System.Drawing.Point(200, 137);
		this.lightingSmoothnessComboBox.Name = "mc";
		this.lightingSmoothnessComboBox.Size = new System.Drawing.Size(84, 21);
		this.lightingSmoothnessComboBox.TabIndex = 27;
		this.lightingComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.lightingComboBox.FormattingEnabled = true;
		this.lightingComboBox.Items.AddRange(new object[] { "Off", "No blending", "2 images", "4 images" });
		this.lightingComboBox.Location = new System.Drawing.Point(127, 137);
		this.lightingComboBox.Name = "ff";
		this.lightingComboBox.Size = new System.Drawing.Size(67, 21);
		this.lightingComboBox.TabIndex = 26;
		this.lightingComboBox.SelectedIndexChanged += new System.EventHandler(this.OnLightingSelectedIndexChanged);
		this.sliceVisibilityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.sliceVisibilityComboBox.FormattingEnabled = true;
		this.sliceVisibilityComboBox.Items.AddRange(new object[] { "Off", "Normal", "Reversed" });
		this.sliceVisibilityComboBox.Location = new System.Drawing.Point(127, 190);
		this.sliceVisibilityComboBox.MaxDropDownItems = 3;
		this.sliceVisibilityComboBox.Name = "cq";
		this.sliceVisibilityComboBox.Size = new System.Drawing.Size(121, 21);
		this.sliceVisibilityComboBox.TabIndex = 25;
		this.showGridLabel.AutoSize = true;
		this.showGridLabel.Location = new System.Drawing.Point(8, 277);
		this.showGridLabel.Name = "eu";
		this.showGridLabel.Size = new System.Drawing.Size(59, 13);
		this.showGridLabel.TabIndex = 21;
		this.showGridLabel.Text = "Show grid:";
		this.showGridCheckBox.AutoSize = true;
		this.showGridCheckBox.Location = new System.Drawing.Point(127, 277);
		this.showGridCheckBox.Name = "du";
		this.showGridCheckBox.Size = new System.Drawing.Size(15, 14);
		this.showGridCheckBox.TabIndex = 20;
		this.showGridCheckBox.UseVisualStyleBackColor = true;
		this.showImageBordersLabel.AutoSize = true;
		this.showImageBordersLabel.Location = new System.Drawing.Point(8, 257);
		this.showImageBordersLabel.Name = "bbg";
		this.showImageBordersLabel.Size = new System.Drawing.Size(108, 13);
		this.showImageBordersLabel.TabIndex = 19;
		this.showImageBordersLabel.Text = "Show image borders:";
		this.showImageBordersCheckBox.AutoSize = true;
		this.showImageBordersCheckBox.Location = new System.Drawing.Point(127, 257);
		this.showImageBordersCheckBox.Name = "cn";
		this.showImageBordersCheckBox.Size = new System.Drawing.Size(15, 14);
		this.showImageBordersCheckBox.TabIndex = 18;
		this.showImageBordersCheckBox.UseVisualStyleBackColor = true;
		this.autoSwitchSideLabel.AutoSize = true;
		this.autoSwitchSideLabel.Location = new System.Drawing.Point(8, 237);
		this.autoSwitchSideLabel.Name = "cw";
		this.autoSwitchSideLabel.Size = new System.Drawing.Size(91, 13);
		this.autoSwitchSideLabel.TabIndex = 17;
		this.autoSwitchSideLabel.Text = "Auto switch sides";
		this.autoSwitchSideCheckBox.AutoSize = true;
		this.autoSwitchSideCheckBox.Location = new System.Drawing.Point(127, 237);
		this.autoSwitchSideCheckBox.Name = "bz";
		this.autoSwitchSideCheckBox.Size = new System.Drawing.Size(15, 14);
		this.autoSwitchSideCheckBox.TabIndex = 16;
		this.autoSwitchSideCheckBox.UseVisualStyleBackColor = true;
		this.sliceVisibilityLabel.AutoSize = true;
		this.sliceVisibilityLabel.Location = new System.Drawing.Point(8, 193);
		this.sliceVisibilityLabel.Name = "ob";
		this.sliceVisibilityLabel.Size = new System.Drawing.Size(63, 13);
		this.sliceVisibilityLabel.TabIndex = 15;
		this.sliceVisibilityLabel.Text = "Border size:";
		this.voxelSizeTextBox.Location = new System.Drawing.Point(127, 164);
		this.voxelSizeTextBox.Name = "kmv";
		this.voxelSizeTextBox.Size = new System.Drawing.Size(49, 20);
		this.voxelSizeTextBox.TabIndex = 13;
		this.voxelSizeCheckBox.AutoSize = true;
		this.voxelSizeCheckBox.Location = new System.Drawing.Point(199, 165);
		this.voxelSizeCheckBox.Name = "ao";
		this.voxelSizeCheckBox.Size = new System.Drawing.Size(59, 17);
		this.voxelSizeCheckBox.TabIndex = 12;
		this.voxelSizeCheckBox.Text = "Enable";
		this.voxelSizeCheckBox.UseVisualStyleBackColor = true;
		this.voxelSizeCheckBox.Click += new System.EventHandler(this.OnVoxelSizeCheckBoxClick);
		this.voxelSizeLabel.AutoSize = true;
		this.voxelSizeLabel.Location = new System.Drawing.Point(8, 167);
		this.voxelSizeLabel.Name = "eb";
		this.voxelSizeLabel.Size = new System.Drawing.Size(62, 13);
		this.voxelSizeLabel.TabIndex = 11;
		this.voxelSizeLabel.Text = "cm and few";
		this.lightingLabel.AutoSize = true;
		this.lightingLabel.Location = new System.Drawing.Point(8, 140);
		this.lightingLabel.Name = "du";
		this.lightingLabel.Size = new System.Drawing.Size(47, 13);
		this.lightingLabel.TabIndex = 8;
		this.lightingLabel.Text = "Blending:";
		this.projectionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.projectionComboBox.FormattingEnabled = true;
		this.projectionComboBox.Items.AddRange(new object[] { "Orthographic", "Perspective" });
		this.projectionComboBox.Location = new System.Drawing.Point(127, 84);
		this.projectionComboBox.MaxDropDownItems = 2;
		this.projectionComboBox.Name = "gb";
		this.projectionComboBox.Size = new System.Drawing.Size(121, 21);
		this.projectionComboBox.TabIndex = 3;
		this.projectionLabel.AutoSize = true;
		this.projectionLabel.Location = new System.Drawing.Point(8, 87);
		this.projectionLabel.Name = "eb";
		this.projectionLabel.Size = new System.Drawing.Size(57, 13);
		this.projectionLabel.TabIndex = 2;
		this.projectionLabel.Text = "Projection:";
		this.backgroundColorButton.BackColor = System.Drawing.SystemColors.Control;
		this.backgroundColorButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
		this.backgroundColorButton.Location = new System.Drawing.Point(127, 53);
		this.backgroundColorButton.Name = "cy";
		this.backgroundColorButton.Size = new System.Drawing.Size(25, 25);
		this.backgroundColorButton.TabIndex = 1;
		this.backgroundColorButton.UseVisualStyleBackColor = false;
		this.backgroundColorButton.Click += new System.EventHandler(this.OnBackgroundColorClick);
		this.backgroundColorLabel.AutoSize = true;
		this.backgroundColorLabel.Location = new System.Drawing.Point(8, 59);
		this.backgroundColorLabel.Name = "br";
		this.backgroundColorLabel.Size = new System.Drawing.Size(95, 13);
		this.backgroundColorLabel.TabIndex = 0;
		this.backgroundColorLabel.Text = "Background color:";
		this.okButton.Location = new System.Drawing.Point(12, 352);
		this.okButton.Name = "bs";
		this.okButton.Size = new System.Drawing.Size(86, 23);
		this.okButton.TabIndex = 1;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.okButton.Click += new System.EventHandler(this.OnOkClick);
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Location = new System.Drawing.Point(202, 352);
		this.cancelButton.Name = "du";
		this.cancelButton.Size = new System.Drawing.Size(86, 23);
		this.cancelButton.TabIndex = 2;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = true;
		this.cancelButton.Click += new System.EventHandler(this.OnCancelClick);
		this.applyButton.Location = new System.Drawing.Point(107, 352);
		this.applyButton.Name = "sdf";
		this.applyButton.Size = new System.Drawing.Size(86, 23);
		this.applyButton.TabIndex = 3;
		this.applyButton.Text = "Apply";
		this.applyButton.UseVisualStyleBackColor = true;
		this.applyButton.Click += new System.EventHandler(this.OnApplyClick);
		this.checkCollisionsLabel.AutoSize = true;
		this.checkCollisionsLabel.Location = new System.Drawing.Point(7, 190);
		this.checkCollisionsLabel.Name = "sda";
		this.checkCollisionsLabel.Size = new System.Drawing.Size(152, 13);
		this.checkCollisionsLabel.TabIndex = 23;
		this.checkCollisionsLabel.Text = "Move camera on wall collision:";
		this.checkCollisionsCheckBox.AutoSize = true;
		this.checkCollisionsCheckBox.Location = new System.Drawing.Point(197, 190);
		this.checkCollisionsCheckBox.Name = "qw";
		this.checkCollisionsCheckBox.Size = new System.Drawing.Size(15, 14);
		this.checkCollisionsCheckBox.TabIndex = 22;
		this.checkCollisionsCheckBox.UseVisualStyleBackColor = true;
		this.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.cancelButton;
		this.ClientSize = new System.Drawing.Size(300, 387);
		this.Controls.Add(this.applyButton);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.tabControl);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "MiscOptions";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		this.Text = "Movement, rendering and other options";
		this.tabControl.ResumeLayout(false);
		this.commonPage.ResumeLayout(false);
		this.commonPage.PerformLayout();
		this.cameraGroupBox.ResumeLayout(false);
		this.cameraGroupBox.PerformLayout();
		this.graphicPage.ResumeLayout(false);
		this.graphicPage.PerformLayout();
		this.ResumeLayout(false);
	}
	
	/// <summary>
	/// Runs before the tab changes. If the shared page holds an invalid value, the selection is
	/// cancelled and the user stays on that page, with the warning already shown.
	/// </summary>
	private void OnTabSelecting(object sender, TabControlCancelEventArgs e)
	{
		// Saving comes first on purpose. When moving straight from one mode's page to the other,
		// the controls still hold the old mode's values, and LoadGraphicOptions would overwrite
		// them unsaved.
		if (!this.StoreGraphicOptions())
			e.Cancel = true;
		else
		{
			// Change TabControl contents.
			this.tabControl.Hide();
			// Returning to the common page detaches the shared page and puts both placeholders
			// back at positions 1 and 2.
			if (e.TabPage == this.commonPage)
			{
				this.tabControl.Controls.Remove(this.graphicPage);
				if (!this.tabControl.Controls.Contains(this.viewModePage))
					this.tabControl.Controls.Add(this.viewModePage);
				if (!this.tabControl.Controls.Contains(this.editModePage))
					this.tabControl.Controls.Add(this.editModePage);
				this.tabControl.TabPages.Insert(1, this.viewModePage);
				this.tabControl.TabPages.Insert(2, this.editModePage);
			}
			else if (e.TabPage == this.viewModePage)
			{
				// StoreGraphicOptions later compares this text to pick the copy to save into, so
				// the two placeholder texts must differ.
				this.graphicPage.Text = this.viewModePage.Text;
				this.LoadGraphicOptions(this.viewModeOptions);
				// If the shared page is already attached, it is standing in for edit mode, so the
				// edit placeholder was detached and has to come back.
				if (!this.tabControl.Controls.Contains(this.graphicPage))
					this.tabControl.Controls.Add(this.graphicPage);
				else
					this.tabControl.Controls.Add(this.editModePage);
				// The view placeholder is then removed and the order rebuilt as common, shared
				// page, edit placeholder. The shared page is selected again after the reinsertion.
				this.tabControl.SelectTab(this.graphicPage);
				this.tabControl.Controls.Remove(this.viewModePage);
				this.tabControl.TabPages.Insert(1, this.graphicPage);
				this.tabControl.TabPages.Insert(2, this.editModePage);
				this.tabControl.SelectTab(this.graphicPage);
			}
			else if (e.TabPage == this.editModePage)
			{
				// Mirror of the view branch, ending with the order common, view placeholder,
				// shared page.
				this.graphicPage.Text = this.editModePage.Text;
				this.LoadGraphicOptions(this.editModeOptions);
				if (!this.tabControl.Controls.Contains(this.graphicPage))
					this.tabControl.Controls.Add(this.graphicPage);
				else
					this.tabControl.Controls.Add(this.viewModePage);
				this.tabControl.SelectTab(this.graphicPage);
				this.tabControl.Controls.Remove(this.editModePage);
				this.tabControl.TabPages.Insert(1, this.viewModePage);
				this.tabControl.TabPages.Insert(2, this.graphicPage);
				this.tabControl.SelectTab(this.graphicPage);
			}
			this.tabControl.Show();	
		}
	}
	
	/// <summary>
	/// Closes only when every value passed validation and was written. Otherwise the dialog stays
	/// open with a warning shown.
	/// </summary>
	private void OnOkClick(object sender, EventArgs e)
	{
		if (this.ApplySettings())
			this.Close();
	}
	
	private void OnApplyClick(object sender, EventArgs e)
	{
		this.ApplySettings();
	}
	
	/// <summary>
	/// Nothing is written here, so edits made since the last Apply never reach the settings.
	/// </summary>
	private void OnCancelClick(object sender, EventArgs e)
	{
		this.Close();
	}
	
	private void OnAlternateControlsClick(object sender, EventArgs e)
	{
		if (this.alternateControlsCheckBox.Checked)
			MessageBox.Show("This option is not for you.\nThis mode will be available only in some time.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}
	
	private void OnOptimizeClick(object sender, EventArgs e)
	{
		if (this.optimizeCheckBox.Checked)
			MessageBox.Show("This is buggy.\nIt won't work well.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
	}
	
	/// <summary>
	/// Borrows the main form's color dialog, seeded with the current swatch. The chosen color lives
	/// only in the button's BackColor until StoreGraphicOptions packs it into the working copy.
	/// </summary>
	private void OnBackgroundColorClick(object sender, EventArgs e)
	{
		var dialog = AppContext.GetMainForm().colorDialog;
		dialog.Color = this.backgroundColorButton.BackColor;
		if (dialog.ShowDialog() == DialogResult.OK)
			this.backgroundColorButton.BackColor = dialog.Color;
	}
	
	/// <summary>
	/// The combo index is compared with LightingMode values directly, so the lighting items must
	/// follow the enum numbering. LoadGraphicOptions applies the same None/Simple rule from the
	/// stored enum.
	/// </summary>
	private void OnLightingSelectedIndexChanged(object sender, EventArgs e)
	{
		this.lightingSmoothnessComboBox.Enabled = this.lightingComboBox.SelectedIndex != (int)LightingMode.None && !(this.lightingComboBox.SelectedIndex == (int)LightingMode.Simple);
	}
	
	/// <summary>
	/// The disabled text box is still validated by StoreGraphicOptions, so an invalid voxel size
	/// blocks saving even when the option is off.
	/// </summary>
	private void OnVoxelSizeCheckBoxClick(object sender, EventArgs e)
	{
		this.voxelSizeTextBox.Enabled = this.voxelSizeCheckBox.Checked;
	}
	
	private void LoadSettings()
	{
		this.mouseSensitivityTextBox.Text = AppContext.GetOptions().CameraMouseSensitivity.ToString();
		this.invertMouseYCheckBox.Checked = AppContext.GetOptions().CameraInvertMouseY;
		// Zoom factor is shown in hundredths beside a cm label: a stored 0.05 appears as 5, and
		// ApplySettings divides by 100 again.
		this.zoomFactorTextBox.Text = (100 * AppContext.GetOptions().CameraZoomFactor).ToString();
		this.snapIntervalTextBox.Text = AppContext.GetOptions().CameraSnapInterval.ToString();
		this.snapThresholdTextBox.Text = AppContext.GetOptions().CameraSnapThreshold.ToString();
		this.walkModeComboBox.SelectedIndex = (byte) AppContext.GetOptions().WalkModeSetting;
		this.walkSpeedTextBox.Text = AppContext.GetOptions().CameraWalkSpeed.ToString();
		this.checkCollisionsCheckBox.Checked = AppContext.GetOptions().CameraCheckCollisions;
		this.alternateControlsCheckBox.Checked = AppContext.GetOptions().AlternateControls;
		this.undoLimitTextBox.Text = AppContext.GetOptions().UndoLimit.ToString();
		this.defaultToolComboBox.SelectedItem = AppContext.GetOptions().DefaultTool;
		this.associateExtensionsCheckBox.Checked = this.AreExtensionsAssociated();
		// Working copies are filled by copying each instance field, public or not, from the live
		// ViewModeOptions and EditModeOptions. This is a field-by-field copy, so a reference-typed
		// field would still point at the same object as the live settings.
		this.viewModeOptions = new Paint3D.Paint3DOptions.GraphicOptions();
		this.editModeOptions = new Paint3D.Paint3DOptions.GraphicOptions();
		var fields = this.viewModeOptions.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		foreach (FieldInfo field in fields)
		{
			field.SetValue(this.viewModeOptions, field.GetValue(AppContext.GetOptions().ViewModeOptions));
			field.SetValue(this.editModeOptions, field.GetValue(AppContext.GetOptions().EditModeOptions));
		}
	}
	
	/// <summary>
	/// Checks the camera fields in a fixed order and stops at the first failure, with a warning
	/// that names the allowed range but not the field. Nothing is written unless every check
	/// passes, including StoreGraphicOptions for the graphic page on screen. TryParse without a
	/// provider uses the current culture.
	/// </summary>
	private bool ApplySettings()
	{
		float mouseSensitivity;
		// A negative sensitivity passes; only zero and unparsable text are rejected.
		if (!float.TryParse(this.mouseSensitivityTextBox.Text, out mouseSensitivity) || mouseSensitivity == 0f)
			MessageBox.Show("This must be a non-zero number.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		else
		{
			float zoomFactor;
			if (!float.TryParse(this.zoomFactorTextBox.Text, out zoomFactor) || zoomFactor <= 0f)
				MessageBox.Show("This must be a number greater than 0.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				float snapInterval;
				if (!float.TryParse(this.snapIntervalTextBox.Text, out snapInterval) || snapInterval <= 0f || snapInterval > 360f)
					MessageBox.Show("This must be a number in the range (0, 360].", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				else
				{
					float snapThreshold;
					// The threshold is bounded by half the interval just parsed: an interval of 90
					// allows thresholds from 0 to 45.
					if (!float.TryParse(this.snapThresholdTextBox.Text, out snapThreshold) || snapThreshold < 0f || snapThreshold > snapInterval / 2f)
						MessageBox.Show("This must be a number in the range [0, Snap_Interval / 2].", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					else
					{
						float walkSpeed;
						// Walk speed accepts any parsed number, including zero and negatives.
						if (!float.TryParse(this.walkSpeedTextBox.Text, out walkSpeed))
							MessageBox.Show("This must be a valid real number.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
						else
						{
							int undoLimit;
							// -1 is the only negative value allowed; any integer from 0 up is
							// accepted.
							if (!int.TryParse(this.undoLimitTextBox.Text, out undoLimit) || undoLimit < -1)
								MessageBox.Show("This must be a nonnegative integer or -1.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							else if (this.StoreGraphicOptions())
							{
								AppContext.GetOptions().CameraMouseSensitivity = mouseSensitivity;
								AppContext.GetOptions().CameraInvertMouseY = this.invertMouseYCheckBox.Checked;
								// Reverses the hundredths display: an entry of 5 becomes 0.05.
								AppContext.GetOptions().CameraZoomFactor = zoomFactor / 100f;
								AppContext.GetOptions().CameraSnapInterval = snapInterval;
								AppContext.GetOptions().CameraSnapThreshold = snapThreshold;
								AppContext.GetOptions().WalkModeSetting = (MovementMode) this.walkModeComboBox.SelectedIndex;
								AppContext.GetOptions().CameraWalkSpeed = walkSpeed;
								AppContext.GetOptions().CameraCheckCollisions = this.checkCollisionsCheckBox.Checked;
								AppContext.GetOptions().AlternateControls = this.alternateControlsCheckBox.Checked;
								AppContext.GetOptions().UndoLimit = undoLimit;
								AppContext.GetOptions().DefaultTool = (string) this.defaultToolComboBox.SelectedItem;
								// The registry is touched only when the checkbox disagrees with
								// the current association state, so an unchanged box writes
								// nothing.
								if (!this.AreExtensionsAssociated() && this.associateExtensionsCheckBox.Checked)
									this.AssociateExtensions();
								else if (this.AreExtensionsAssociated() && !this.associateExtensionsCheckBox.Checked)
									this.RemoveExtensionAssociations();
								// The working copies' fields are copied into the settings, so later
								// edits stay in the copies until the next Apply or OK.
								foreach (FieldInfo field in this.viewModeOptions.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
								{
									field.SetValue(AppContext.GetOptions().ViewModeOptions, field.GetValue(this.viewModeOptions));
									field.SetValue(AppContext.GetOptions().EditModeOptions, field.GetValue(this.editModeOptions));
								}
								return true;
							}
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Saves the visible graphic controls into the working copy the shared page represents, or
	/// returns false after a warning. Both numbers are checked before any field is assigned, so a
	/// failure leaves the copy unchanged.
	/// </summary>
	private bool StoreGraphicOptions()
	{
		GraphicOptions options;
		// With the shared page detached there is nothing to save, and that counts as success.
		if (this.tabControl.Controls.Contains(this.graphicPage))
		{
			if (this.graphicPage.Text == this.viewModePage.Text)
				options = this.viewModeOptions;
			else
				options = this.editModeOptions;
		}
		else
			return true;
		float voxelSize;
		// Voxel size is entered in cm and stored divided by 100, so the accepted range (0, 100]
		// becomes (0, 1]. For example, 25 is stored as 0.25.
		if (!float.TryParse(this.voxelSizeTextBox.Text, out voxelSize) || voxelSize <= 0f || voxelSize > 100f)
			MessageBox.Show("This must be a number in the range (0, 100].", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		else
		{
			float fov;
			if (!float.TryParse(this.fovTextBox.Text, out fov) || fov < 1f || fov > 170f)
				MessageBox.Show("This must be a number in the range [1, 170].", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			else
			{
				// Subsampling is stored one above the combo index, so Off at index 0 becomes 1.
				// LoadGraphicOptions subtracts the one again.
				options.Subsampling = this.subsamplingComboBox.SelectedIndex + 1;
				options.Optimize = this.optimizeCheckBox.Checked;
				// ToArgb packs alpha, red, green and blue into an int, and the cast keeps the same
				// bits as a uint. LoadGraphicOptions casts back to int for Color.FromArgb.
				options.BackgroundColor.PackedValue = (uint) this.backgroundColorButton.BackColor.ToArgb();
				options.ProjectionSetting = (ProjectionKind) this.projectionComboBox.SelectedIndex;
				options.FOV = fov;
				options.LightingSetting = (LightingMode) this.lightingComboBox.SelectedIndex;
				options.LightingSmoothness = this.lightingSmoothnessComboBox.SelectedIndex;
				options.VoxelSize = voxelSize / 100f;
				options.EnableVoxelSize = this.voxelSizeCheckBox.Checked;
				options.SliceVisibilitySetting = (SliceVisibility) this.sliceVisibilityComboBox.SelectedIndex;
				options.AutoSwitchAxis = this.autoSwitchAxisCheckBox.Checked;
				options.AutoSwitchSide = this.autoSwitchSideCheckBox.Checked;
				options.ShowImageBorders = this.showImageBordersCheckBox.Checked;
				options.ShowGrid = this.showGridCheckBox.Checked;
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Fills the shared page from one working copy. It mirrors the conversions in
	/// StoreGraphicOptions (index minus one, times 100, unpacked color), so values keep their
	/// meaning across a switch.
	/// </summary>
	private void LoadGraphicOptions(GraphicOptions options)
	{
		this.subsamplingComboBox.SelectedIndex = options.Subsampling - 1;
		this.optimizeCheckBox.Checked = options.Optimize;
		this.backgroundColorButton.BackColor = Color.FromArgb((int) options.BackgroundColor.PackedValue);
		this.projectionComboBox.SelectedIndex = (byte) options.ProjectionSetting;
		this.fovTextBox.Text = options.FOV.ToString();
		this.lightingComboBox.SelectedIndex = (byte) options.LightingSetting;
		this.lightingSmoothnessComboBox.SelectedIndex = options.LightingSmoothness;
		this.lightingSmoothnessComboBox.Enabled = (options.LightingSetting != LightingMode.None && !(options.LightingSetting == LightingMode.Simple));
		this.voxelSizeTextBox.Text = (100 * options.VoxelSize).ToString();
		this.voxelSizeTextBox.Enabled = options.EnableVoxelSize;
		this.voxelSizeCheckBox.Checked = options.EnableVoxelSize;
		this.sliceVisibilityComboBox.SelectedIndex = (byte) options.SliceVisibilitySetting;
		this.autoSwitchAxisCheckBox.Checked = options.AutoSwitchAxis;
		this.autoSwitchSideCheckBox.Checked = options.AutoSwitchSide;
		this.showImageBordersCheckBox.Checked = options.ShowImageBorders;
		this.showGridCheckBox.Checked = options.ShowGrid;
	}
	
	/// <summary>
	/// Returns true only when .3pc maps to the Paint3D class and that class's open command runs
	/// this executable with the quoted file path. OpenSubKey returns null for a missing key; the
	/// resulting exception, like any other, is caught and read as not associated.
	/// </summary>
	private bool AreExtensionsAssociated()
	{
		try
		{
			if ((string) Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".3pc").GetValue(String.Empty) == "Paint3D" && (string) Microsoft.Win32.Registry.ClassesRoot.OpenSubKey("Paint3D\\shell\\open\\command").GetValue(System.String.Empty) == Application.ExecutablePath + " \"%1\"")
				return true;
		}
		catch
		{
		}
		return false;
	}
	
	/// <summary>
	/// Writes the .3pc mapping, a class description, and identical open and edit commands that pass
	/// the quoted file path to this executable. Any exception shows a warning, and keys written
	/// before it stay in place.
	/// </summary>
	private void AssociateExtensions()
	{
		try
		{
			using (Microsoft.Win32.RegistryKey extension = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey(".3pc"))
				extension.SetValue(String.Empty, "Paint3D");
			using (Microsoft.Win32.RegistryKey k = Microsoft.Win32.Registry.ClassesRoot.CreateSubKey("Paint3D"))
			{
				k.SetValue(String.Empty, "Paint3D file");
				using (Microsoft.Win32.RegistryKey open = k.CreateSubKey("shell\\open\\command"))
					open.SetValue(String.Empty, Application.ExecutablePath + " \"%1\"");
				using (Microsoft.Win32.RegistryKey edit = k.CreateSubKey("shell\\edit\\command"))
					edit.SetValue(String.Empty, Application.ExecutablePath + " \"%1\"");
			}
		}
		catch
		{
			MessageBox.Show("Error adding filename extensions.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
	
	/// <summary>
	/// DeleteSubKeyTree throws when a key is missing. If .3pc is already gone, the warning appears
	/// and the class key is left.
	/// </summary>
	private void RemoveExtensionAssociations()
	{
		try
		{
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree(".3pc");
			Microsoft.Win32.Registry.ClassesRoot.DeleteSubKeyTree("Paint3D");
		}
		catch
		{
			MessageBox.Show("Error removing filename extensions.", "Paint3D", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}
	
	private IContainer components;    
	private TabControl tabControl;
	private TabPage commonPage;
	/// <summary>
	/// One page of graphic controls shared by both modes. Its Text tells which working copy it
	/// shows.
	/// </summary>
	private TabPage graphicPage;
	/// <summary>
	/// Empty placeholder tab; selecting it swaps in the shared page loaded with the edit-mode copy.
	/// </summary>
	private TabPage editModePage;
	private Button backgroundColorButton;    
	private Label backgroundColorLabel;
	private Button okButton;
	private Button cancelButton;    
	private GroupBox cameraGroupBox;    
	private Label mouseSensitivityLabel;
	private TextBox zoomFactorTextBox;
	private TextBox mouseSensitivityTextBox;
	private Label zoomFactorLabel;
	private TextBox snapThresholdTextBox;
	private Label snapThresholdLabel;    
	private ComboBox projectionComboBox;    
	private Label projectionLabel;
	private Label lightingLabel;
	private TextBox voxelSizeTextBox;    
	private CheckBox voxelSizeCheckBox;    
	private Label voxelSizeLabel;
	private Label sliceVisibilityLabel;
	private Label autoSwitchSideLabel;
	private CheckBox autoSwitchSideCheckBox;    
	private Label showImageBordersLabel;
	private CheckBox showImageBordersCheckBox;    
	private Label showGridLabel;
	private CheckBox showGridCheckBox;    
	private ComboBox sliceVisibilityComboBox;    
	private ComboBox lightingComboBox;    
	private CheckBox associateExtensionsCheckBox;    
	private Label associateExtensionsLabel;
	private TextBox undoLimitTextBox;    
	private Label undoLimitLabel;
	private ComboBox lightingSmoothnessComboBox;    
	private Label optimizeLabel;
	private CheckBox optimizeCheckBox;    
	private Label voxelSizeUnitLabel;
	private Label snapThresholdUnitLabel;
	private Label zoomFactorUnitLabel;
	/// <summary>
	/// Empty placeholder tab; selecting it swaps in the shared page loaded with the view-mode copy.
	/// </summary>
	private TabPage viewModePage;    
	private ComboBox subsamplingComboBox;    
	private Label subsamplingLabel;
	private Label alternateControlsLabel;
	private CheckBox alternateControlsCheckBox;    
	private Label fovLabel;
	private TextBox fovTextBox;    
	private Label fovUnitLabel;
	private ComboBox defaultToolComboBox;    
	private Label defaultToolLabel;
	private Label invertMouseYLabel;
	private CheckBox invertMouseYCheckBox;    
	private Label walkSpeedLabel;
	private TextBox walkSpeedTextBox;    
	private ComboBox walkModeComboBox;    
	private Label walkModeLabel;
	private Label walkSpeedUnitLabel;    
	private Button applyButton;
	private Label autoSwitchAxisLabel;
	private CheckBox autoSwitchAxisCheckBox;
	private Label snapIntervalUnitLabel;
	private TextBox snapIntervalTextBox;
	private Label snapIntervalLabel;
	private Label checkCollisionsLabel;
	private CheckBox checkCollisionsCheckBox;
	/// <summary>
	/// Working copies of the live graphic option sets, edited while the dialog is open and written
	/// back only by ApplySettings.
	/// </summary>
	private GraphicOptions viewModeOptions;
	private GraphicOptions editModeOptions;
}
