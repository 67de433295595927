/*
 * Collects size, scale and compression for a new model, then replaces the current document and
 * editor state. The boxes are filled from the saved options when the dialog opens and again
 * whenever Reset is pressed. Create checks every box, then either builds the new grid or shows a
 * warning and keeps the dialog open.
 */
using System.Windows.Forms;
using Vector3 = Paint3D.Utilities.Vector3;

sealed class NewModelDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Label widthLabel;
    private Label depthLabel;
    private Label heightLabel;
    private TextBox widthTextBox;
    private TextBox depthTextBox;
    private TextBox heightTextBox;
    private Button createButton;
    private Button cancelButton;
    private Button resetButton;
    private Label compressionLabel;
    private ComboBox compressionComboBox;
    private GroupBox sizeGroupBox;
    private GroupBox originGroupBox;
    private Label originLabelX;
    private Label originLabelY;
    private Label originLabelZ;
    private TextBox originTextBoxX;
    private TextBox originTextBoxY;
    private TextBox originTextBoxZ;

    public NewModelDialog()
    {
        InitializeComponent();
        ResetComboBox();
    }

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
        widthLabel = new Label();
        depthLabel = new Label();
        heightLabel = new Label();
        widthTextBox = new TextBox();
        depthTextBox = new TextBox();
        heightTextBox = new TextBox();
        createButton = new Button();
        cancelButton = new Button();
        resetButton = new Button();
        compressionLabel = new Label();
        compressionComboBox = new ComboBox();
        sizeGroupBox = new GroupBox();
        originGroupBox = new GroupBox();
        originLabelX = new Label();
        originLabelY = new Label();
        originLabelZ = new Label();
        originTextBoxX = new TextBox();
        originTextBoxY = new TextBox();
        originTextBoxZ = new TextBox();
        sizeGroupBox.SuspendLayout();
        originGroupBox.SuspendLayout();
        SuspendLayout();
        // 
        // widthLabel
        // 
        widthLabel.AutoSize = true;
        widthLabel.Location = new System.Drawing.Point(5, 22);
        widthLabel.Name = "widthLabel";
        widthLabel.Size = new System.Drawing.Size(38, 13);
        widthLabel.TabIndex = 0;
        widthLabel.Text = StringResources.GetString(-1142241404);
        // 
        // depthLabel
        // 
        depthLabel.AutoSize = true;
        depthLabel.Location = new System.Drawing.Point(5, 48);
        depthLabel.Name = "depthLabel";
        depthLabel.Size = new System.Drawing.Size(39, 13);
        depthLabel.TabIndex = 1;
        depthLabel.Text = StringResources.GetString(-1142241382);
        // 
        // heightLabel
        // 
        heightLabel.AutoSize = true;
        heightLabel.Location = new System.Drawing.Point(5, 74);
        heightLabel.Name = "heightLabel";
        heightLabel.Size = new System.Drawing.Size(41, 13);
        heightLabel.TabIndex = 2;
        heightLabel.Text = StringResources.GetString(-1142241415);
        // 
        // widthTextBox
        // 
        widthTextBox.Location = new System.Drawing.Point(49, 19);
        widthTextBox.Name = "widthTextBox";
        widthTextBox.Size = new System.Drawing.Size(100, 20);
        widthTextBox.TabIndex = 3;
        // 
        // depthTextBox
        // 
        depthTextBox.Location = new System.Drawing.Point(49, 45);
        depthTextBox.Name = "depthTextBox";
        depthTextBox.Size = new System.Drawing.Size(100, 20);
        depthTextBox.TabIndex = 4;
        // 
        // heightTextBox
        // 
        heightTextBox.Location = new System.Drawing.Point(49, 71);
        heightTextBox.Name = "heightTextBox";
        heightTextBox.Size = new System.Drawing.Size(100, 20);
        heightTextBox.TabIndex = 5;
        // 
        // createButton
        // 
        createButton.Location = new System.Drawing.Point(12, 155);
        createButton.Name = "createButton";
        createButton.Size = new System.Drawing.Size(94, 23);
        createButton.TabIndex = 6;
        createButton.Text = StringResources.GetString(-1142249218);
        createButton.UseVisualStyleBackColor = true;
        createButton.Click += new System.EventHandler(createButton_Click);
        // 
        // cancelButton
        // 
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new System.Drawing.Point(214, 155);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new System.Drawing.Size(94, 23);
        cancelButton.TabIndex = 7;
        cancelButton.Text = StringResources.GetString(-1142229055);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new System.EventHandler(cancelButton_Click);
        // 
        // resetButton
        // 
        resetButton.Location = new System.Drawing.Point(113, 155);
        resetButton.Name = "resetButton";
        resetButton.Size = new System.Drawing.Size(94, 23);
        resetButton.TabIndex = 8;
        resetButton.Text = StringResources.GetString(-1142241103);
        resetButton.UseVisualStyleBackColor = true;
        resetButton.Click += new System.EventHandler(buttonReset_Click);
        // 
        // compressionLabel
        // 
        compressionLabel.AutoSize = true;
        compressionLabel.Location = new System.Drawing.Point(61, 118);
        compressionLabel.Name = "compressionLabel";
        compressionLabel.Size = new System.Drawing.Size(70, 13);
        compressionLabel.TabIndex = 9;
        compressionLabel.Text = StringResources.GetString(-1142241078);
        // 
        // compressionComboBox
        // 
        compressionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        compressionComboBox.FormattingEnabled = true;
        compressionComboBox.IntegralHeight = false;
        compressionComboBox.Items.AddRange(new object[] {
            StringResources.GetString(-1142231985),
            StringResources.GetString(-1142241535),
            StringResources.GetString(-1142241525)});
        compressionComboBox.Location = new System.Drawing.Point(137, 115);
        compressionComboBox.Name = "compressionComboBox";
        compressionComboBox.Size = new System.Drawing.Size(121, 21);
        compressionComboBox.TabIndex = 10;
        // 
        // sizeGroupBox
        // 
        sizeGroupBox.Controls.Add(widthLabel);
        sizeGroupBox.Controls.Add(depthLabel);
        sizeGroupBox.Controls.Add(heightLabel);
        sizeGroupBox.Controls.Add(widthTextBox);
        sizeGroupBox.Controls.Add(depthTextBox);
        sizeGroupBox.Controls.Add(heightTextBox);
        sizeGroupBox.Location = new System.Drawing.Point(12, 12);
        sizeGroupBox.Name = "sizeGroupBox";
        sizeGroupBox.Size = new System.Drawing.Size(155, 97);
        sizeGroupBox.TabIndex = 11;
        sizeGroupBox.TabStop = false;
        sizeGroupBox.Text = StringResources.GetString(-1142241318);
        // 
        // originGroupBox
        // 
        originGroupBox.Controls.Add(originLabelX);
        originGroupBox.Controls.Add(originLabelY);
        originGroupBox.Controls.Add(originLabelZ);
        originGroupBox.Controls.Add(originTextBoxX);
        originGroupBox.Controls.Add(originTextBoxY);
        originGroupBox.Controls.Add(originTextBoxZ);
        originGroupBox.Location = new System.Drawing.Point(173, 12);
        originGroupBox.Name = "originGroupBox";
        originGroupBox.Size = new System.Drawing.Size(134, 97);
        originGroupBox.TabIndex = 12;
        originGroupBox.TabStop = false;
        originGroupBox.Text = StringResources.GetString(-1142241696);
        // 
        // originLabelX
        // 
        originLabelX.AutoSize = true;
        originLabelX.Location = new System.Drawing.Point(5, 22);
        originLabelX.Name = "originLabelX";
        originLabelX.Size = new System.Drawing.Size(17, 13);
        originLabelX.TabIndex = 0;
        originLabelX.Text = StringResources.GetString(-1142227426);
        // 
        // originLabelY
        // 
        originLabelY.AutoSize = true;
        originLabelY.Location = new System.Drawing.Point(5, 48);
        originLabelY.Name = "originLabelY";
        originLabelY.Size = new System.Drawing.Size(17, 13);
        originLabelY.TabIndex = 1;
        originLabelY.Text = StringResources.GetString(-1142226949);
        // 
        // originLabelZ
        // 
        originLabelZ.AutoSize = true;
        originLabelZ.Location = new System.Drawing.Point(5, 74);
        originLabelZ.Name = "originLabelZ";
        originLabelZ.Size = new System.Drawing.Size(17, 13);
        originLabelZ.TabIndex = 2;
        originLabelZ.Text = StringResources.GetString(-1142227040);
        // 
        // originTextBoxX
        // 
        originTextBoxX.Location = new System.Drawing.Point(28, 19);
        originTextBoxX.Name = "originTextBoxX";
        originTextBoxX.Size = new System.Drawing.Size(100, 20);
        originTextBoxX.TabIndex = 3;
        // 
        // originTextBoxY
        // 
        originTextBoxY.Location = new System.Drawing.Point(28, 45);
        originTextBoxY.Name = "originTextBoxY";
        originTextBoxY.Size = new System.Drawing.Size(100, 20);
        originTextBoxY.TabIndex = 4;
        // 
        // originTextBoxZ
        // 
        originTextBoxZ.Location = new System.Drawing.Point(28, 71);
        originTextBoxZ.Name = "originTextBoxZ";
        originTextBoxZ.Size = new System.Drawing.Size(100, 20);
        originTextBoxZ.TabIndex = 5;
        // 
        // NewModelDialog
        // 
        AcceptButton = createButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(319, 190);
        Controls.Add(originGroupBox);
        Controls.Add(sizeGroupBox);
        Controls.Add(compressionComboBox);
        Controls.Add(compressionLabel);
        Controls.Add(resetButton);
        Controls.Add(cancelButton);
        Controls.Add(createButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "NewModelDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResources.GetString(-1142249250);
        sizeGroupBox.ResumeLayout(false);
        sizeGroupBox.PerformLayout();
        originGroupBox.ResumeLayout(false);
        originGroupBox.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private void ResetComboBox()
    {
        widthTextBox.Text = AppContext.GetOptions().DefaultWidth.ToString();
        depthTextBox.Text = AppContext.GetOptions().DefaultDepth.ToString();
        heightTextBox.Text = AppContext.GetOptions().DefaultHeight.ToString();

        originTextBoxX.Text = StringResources.GetString(-1142240780);
        originTextBoxY.Text = StringResources.GetString(-1142240780);
        originTextBoxZ.Text = StringResources.GetString(-1142240780);

        // The combo index is the numeric value of the compression setting, and createButton_Click
        // casts it back the same way, so the item order must match the ModelCompression values.
        compressionComboBox.SelectedIndex = (int)AppContext.GetOptions().CompressionSetting;
    }

    private void createButton_Click(object sender, System.EventArgs e)
    {
        int width, depth, height;
        // Each size must be an integer above zero; 0, a negative number or text fails here with
        // the warning.
        if (int.TryParse(widthTextBox.Text, out width) && int.TryParse(depthTextBox.Text, out depth) && int.TryParse(heightTextBox.Text, out height) && width > 0 && depth > 0 && height > 0)
        {
            float originX, originY, originZ;
            // The voxel scale (the origin boxes) must be strictly positive. Zero or a negative value is rejected
            // with the same message as a bad size.
            if (float.TryParse(originTextBoxX.Text, out originX) && float.TryParse(originTextBoxY.Text, out originY) && float.TryParse(originTextBoxZ.Text, out originZ) && originX > 0 && originY > 0 && originZ > 0)
            {
                // The grid is replaced before a fresh EditorState is made, so the new model starts
                // with a new undo manager, a new camera and layer 0.
                AppContext.SetDocument(new VoxelGrid(width, depth, height));
                AppContext.GetDocument().SetScale(new Vector3(originX, originY, originZ));
                AppContext.GetDocument().SetCompression((ModelCompression)compressionComboBox.SelectedIndex);
                AppContext.SetEditorState(new EditorState());

                Close();
            }
            else MessageBox.Show("Invalid size!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
        else MessageBox.Show("Invalid size!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void buttonReset_Click(object sender, System.EventArgs e)
    {
        ResetComboBox();
    }

    private void cancelButton_Click(object sender, System.EventArgs e)
    {
        Close();
    }
}
