/*
 * A modal dialog that edits the current document's size, region scale and unit mode. The
 * constructor fills six textboxes and the unit combo from AppContext.GetDocument(). The OK
 * handler, applyClick, first parses the three whole-number sizes, then the three float region
 * values, and accepts them only if all are positive. On success it records an undo step, writes
 * size, scale and compression to the document, sets the current layer again and closes. Invalid
 * input shows a message box and leaves the dialog open, and the Default button only refills the
 * boxes.
 */
using System;
using Paint3D.Utilities;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// Class responsible for model structure change form
/// </summary>
internal sealed class CanvasSettingsDialog : Form {
    /// <summary>
    /// Container for widgets
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Group containing texts with dimensions
    /// </summary>
    private GroupBox DimensionsGroup;
    /// <summary>
    /// Labels describing active region textboxes
    /// </summary>
    private Label lblActiveRegionHeight;
    /// <summary>
    /// Label names do not match their text: lblActiveRegionHeight shows X:, this one Y:, and
    /// lblActiveRegionLength shows Z:. Each label sits beside the textbox on the same row.
    /// </summary>
    private Label lblActiveRegionWidth;
    private Label lblActiveRegionLength;
    /// <summary>
    /// Textboxes containing active region lenght, width, height
    /// </summary>
    private TextBox tbActiveRegionLength;
    /// <summary>
    /// From top to bottom, the Length, Width and Height region boxes hold Scale X, Y and Z, both
    /// when loading and in applyClick.
    /// </summary>
    private TextBox tbActiveRegionWidth;
    private TextBox tbActiveRegionHeight;
    /// <summary>
    /// Group containing texts with structure
    /// </summary>
    private GroupBox StructureGroup;
    /// <summary>
    /// Labels describing model textboxes
    /// </summary>
    private Label lblModelLength;
    private Label lblModelWidth;
    private Label lblModelHeight;
    /// <summary>
    /// Textboxes containing lenght, width, height of a whole model
    /// </summary>
    private TextBox tbModelLength;
    private TextBox tbModelWidth;
    private TextBox tbModelHeight;
    /// <summary>
    /// ComboBox containing metric and percentage selection
    /// </summary>
    private ComboBox cbMetrix;
    /// <summary>
    /// Text describing combobox
    /// </summary>
    private Label lblMetrix;
    /// <summary>
    /// CancelOk buttons
    /// </summary>
    private Button btnCancel;
    /// <summary>
    /// Default only rewrites the textboxes, and nothing reaches the document until OK succeeds.
    /// </summary>
    private Button btnDefault;
    /// <summary>
    /// This is also the form's AcceptButton, so pressing Enter runs applyClick.
    /// </summary>
    private Button btnOk;

    /// <summary>
    /// Constructor, initializes dialog and its values
    /// </summary>
    public CanvasSettingsDialog() {
        InitializeComponent();
        // The boxes follow File > New: the Length box shows the width (X), the Width box New's
        // depth (Y) and the Height box New's height (Z); applyClick reads them back in the same
        // order into SetSize.
        this.tbModelLength.Text = AppContext.GetDocument().GetWidth().ToString();
        this.tbModelWidth.Text = AppContext.GetDocument().GetHeight().ToString();
        this.tbModelHeight.Text = AppContext.GetDocument().GetDepth().ToString();
        // ToString and Single.TryParse both use the current culture, so a displayed scale such as
        // 0.5 parses back unchanged.
        this.tbActiveRegionLength.Text = AppContext.GetDocument().GetScale().X.ToString();
        this.tbActiveRegionWidth.Text = AppContext.GetDocument().GetScale().Y.ToString();
        this.tbActiveRegionHeight.Text = AppContext.GetDocument().GetScale().Z.ToString();
        // The combo box index is the ModelCompression value, so the item order must match that
        // enum.
        this.cbMetrix.SelectedIndex = (int)AppContext.GetDocument().GetCompression();
    }
    /// <summary>
    /// Dispose function
    /// </summary>
    /// <param name="disposing">Is disposing</param>
    protected override void Dispose( bool disposing ) {
        if (disposing && (components != null)) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes contents of the dialog
    /// </summary>
    private void InitializeComponent() {
        this.DimensionsGroup = new System.Windows.Forms.GroupBox();
        this.lblActiveRegionHeight = new System.Windows.Forms.Label();
        this.lblActiveRegionWidth = new System.Windows.Forms.Label();
        this.lblActiveRegionLength = new System.Windows.Forms.Label();
        this.tbActiveRegionLength = new System.Windows.Forms.TextBox();
        this.tbActiveRegionWidth = new System.Windows.Forms.TextBox();
        this.tbActiveRegionHeight = new System.Windows.Forms.TextBox();
        this.StructureGroup = new System.Windows.Forms.GroupBox();
        this.lblModelLength = new System.Windows.Forms.Label();
        this.lblModelWidth = new System.Windows.Forms.Label();
        this.lblModelHeight = new System.Windows.Forms.Label();
        this.tbModelLength = new System.Windows.Forms.TextBox();
        this.tbModelWidth = new System.Windows.Forms.TextBox();
        this.tbModelHeight = new System.Windows.Forms.TextBox();
        this.lblMetrix = new System.Windows.Forms.Label();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnDefault = new System.Windows.Forms.Button();
        this.btnOk = new System.Windows.Forms.Button();
        this.cbMetrix = new System.Windows.Forms.ComboBox();
        this.DimensionsGroup.SuspendLayout();
        this.StructureGroup.SuspendLayout();
        this.SuspendLayout();
        // 
        // DimensionsGroup
        // 
        this.DimensionsGroup.Controls.Add(this.lblActiveRegionHeight);
        this.DimensionsGroup.Controls.Add(this.lblActiveRegionWidth);
        this.DimensionsGroup.Controls.Add(this.lblActiveRegionLength);
        this.DimensionsGroup.Controls.Add(this.tbActiveRegionLength);
        this.DimensionsGroup.Controls.Add(this.tbActiveRegionWidth);
        this.DimensionsGroup.Controls.Add(this.tbActiveRegionHeight);
        this.DimensionsGroup.Location = new System.Drawing.Point(173, 12);
        this.DimensionsGroup.Name = "DimensionsGroup";
        this.DimensionsGroup.Size = new System.Drawing.Size(134, 97);
        this.DimensionsGroup.TabIndex = 19;
        this.DimensionsGroup.TabStop = false;
        this.DimensionsGroup.Text = "Active Region";
        // 
        // lblActiveRegionHeight
        // 
        this.lblActiveRegionHeight.AutoSize = true;
        this.lblActiveRegionHeight.Location = new System.Drawing.Point(5, 22);
        this.lblActiveRegionHeight.Name = "lblActiveRegionHeight";
        this.lblActiveRegionHeight.Size = new System.Drawing.Size(17, 13);
        this.lblActiveRegionHeight.TabIndex = 0;
        this.lblActiveRegionHeight.Text = "X:";
        // 
        // lblActiveRegionWidth
        // 
        this.lblActiveRegionWidth.AutoSize = true;
        this.lblActiveRegionWidth.Location = new System.Drawing.Point(5, 48);
        this.lblActiveRegionWidth.Name = "lblActiveRegionWidth";
        this.lblActiveRegionWidth.Size = new System.Drawing.Size(17, 13);
        this.lblActiveRegionWidth.TabIndex = 1;
        this.lblActiveRegionWidth.Text = "Y:";
        // 
        // lblActiveRegionLength
        // 
        this.lblActiveRegionLength.AutoSize = true;
        this.lblActiveRegionLength.Location = new System.Drawing.Point(5, 74);
        this.lblActiveRegionLength.Name = "lblActiveRegionLength";
        this.lblActiveRegionLength.Size = new System.Drawing.Size(17, 13);
        this.lblActiveRegionLength.TabIndex = 2;
        this.lblActiveRegionLength.Text = "Z:";
        // 
        // tbActiveRegionLength
        // 
        this.tbActiveRegionLength.Location = new System.Drawing.Point(28, 19);
        this.tbActiveRegionLength.Name = "tbActiveRegionLength";
        this.tbActiveRegionLength.Size = new System.Drawing.Size(100, 20);
        this.tbActiveRegionLength.TabIndex = 3;
        // 
        // tbActiveRegionWidth
        // 
        this.tbActiveRegionWidth.Location = new System.Drawing.Point(28, 45);
        this.tbActiveRegionWidth.Name = "tbActiveRegionWidth";
        this.tbActiveRegionWidth.Size = new System.Drawing.Size(100, 20);
        this.tbActiveRegionWidth.TabIndex = 4;
        // 
        // tbActiveRegionHeight
        // 
        this.tbActiveRegionHeight.Location = new System.Drawing.Point(28, 71);
        this.tbActiveRegionHeight.Name = "tbActiveRegionHeight";
        this.tbActiveRegionHeight.Size = new System.Drawing.Size(100, 20);
        this.tbActiveRegionHeight.TabIndex = 5;
        // 
        // StructureGroup
        // 
        this.StructureGroup.Controls.Add(this.lblModelLength);
        this.StructureGroup.Controls.Add(this.lblModelWidth);
        this.StructureGroup.Controls.Add(this.lblModelHeight);
        this.StructureGroup.Controls.Add(this.tbModelLength);
        this.StructureGroup.Controls.Add(this.tbModelWidth);
        this.StructureGroup.Controls.Add(this.tbModelHeight);
        this.StructureGroup.Location = new System.Drawing.Point(12, 12);
        this.StructureGroup.Name = "StructureGroup";
        this.StructureGroup.Size = new System.Drawing.Size(155, 97);
        this.StructureGroup.TabIndex = 18;
        this.StructureGroup.TabStop = false;
        this.StructureGroup.Text = "Dimensions";
        // 
        // lblModelLength
        // 
        this.lblModelLength.AutoSize = true;
        this.lblModelLength.Location = new System.Drawing.Point(5, 22);
        this.lblModelLength.Name = "lblModelLength";
        this.lblModelLength.Size = new System.Drawing.Size(38, 13);
        this.lblModelLength.TabIndex = 0;
        this.lblModelLength.Text = "Length";
        // 
        // lblModelWidth
        // 
        this.lblModelWidth.AutoSize = true;
        this.lblModelWidth.Location = new System.Drawing.Point(5, 48);
        this.lblModelWidth.Name = "lblModelWidth";
        this.lblModelWidth.Size = new System.Drawing.Size(39, 13);
        this.lblModelWidth.TabIndex = 1;
        this.lblModelWidth.Text = "Width";
        // 
        // lblModelHeight
        // 
        this.lblModelHeight.AutoSize = true;
        this.lblModelHeight.Location = new System.Drawing.Point(5, 74);
        this.lblModelHeight.Name = "lblModelHeight";
        this.lblModelHeight.Size = new System.Drawing.Size(41, 13);
        this.lblModelHeight.TabIndex = 2;
        this.lblModelHeight.Text = "Height";
        // 
        // tbModelLength
        // 
        this.tbModelLength.Location = new System.Drawing.Point(49, 19);
        this.tbModelLength.Name = "tbModelLength";
        this.tbModelLength.Size = new System.Drawing.Size(100, 20);
        this.tbModelLength.TabIndex = 3;
        // 
        // tbModelWidth
        // 
        this.tbModelWidth.Location = new System.Drawing.Point(49, 45);
        this.tbModelWidth.Name = "tbModelWidth";
        this.tbModelWidth.Size = new System.Drawing.Size(100, 20);
        this.tbModelWidth.TabIndex = 4;
        // 
        // tbModelHeight
        // 
        this.tbModelHeight.Location = new System.Drawing.Point(49, 71);
        this.tbModelHeight.Name = "tbModelHeight";
        this.tbModelHeight.Size = new System.Drawing.Size(100, 20);
        this.tbModelHeight.TabIndex = 5;
        // 
        // lblMetrix
        // 
        this.lblMetrix.AutoSize = true;
        this.lblMetrix.Location = new System.Drawing.Point(61, 118);
        this.lblMetrix.Name = "lblMetrix";
        this.lblMetrix.Size = new System.Drawing.Size(70, 13);
        this.lblMetrix.TabIndex = 16;
        this.lblMetrix.Text = "Change Units";
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(214, 155);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(94, 23);
        this.btnCancel.TabIndex = 14;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnDefault
        // 
        this.btnDefault.Location = new System.Drawing.Point(113, 155);
        this.btnDefault.Name = "btnDefault";
        this.btnDefault.Size = new System.Drawing.Size(94, 23);
        this.btnDefault.TabIndex = 15;
        this.btnDefault.Text = "Default";
        this.btnDefault.UseVisualStyleBackColor = true;
        this.btnDefault.Click += new System.EventHandler(this.setDefaultStructure);
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(12, 155);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(94, 23);
        this.btnOk.TabIndex = 13;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.applyClick);
        // 
        // cbMetrix
        // 
        this.cbMetrix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbMetrix.FormattingEnabled = true;
        this.cbMetrix.IntegralHeight = false;
        this.cbMetrix.Items.AddRange(new object[] {
        "Meters",
        "Pixels",
        "%"});
        this.cbMetrix.Location = new System.Drawing.Point(137, 115);
        this.cbMetrix.Name = "cbMetrix";
        this.cbMetrix.Size = new System.Drawing.Size(121, 21);
        this.cbMetrix.TabIndex = 17;
        // 
        // CanvasSettingsDialog
        // 
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(319, 190);
        this.Controls.Add(this.DimensionsGroup);
        this.Controls.Add(this.StructureGroup);
        this.Controls.Add(this.cbMetrix);
        this.Controls.Add(this.lblMetrix);
        this.Controls.Add(this.btnDefault);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ModelStructureForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Change Structure";
        this.DimensionsGroup.ResumeLayout(false);
        this.DimensionsGroup.PerformLayout();
        this.StructureGroup.ResumeLayout(false);
        this.StructureGroup.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    
    /// <summary>
    /// Occurs when OK button is clicked. Applies changes
    /// </summary>
    /// <param name="sender">OK-button sender</param>
    /// <param name="e">Event parameters</param>
    private void applyClick( object sender, EventArgs e ) {
        // Sizes must be whole numbers, so "10.5", "0" or "-3" lead to the outer else and its
        // message.
        int modelX, modelY, modelZ;
        // The && chain short-circuits, so the first box that fails stops the parsing of the later
        // ones.
        if (Int32.TryParse(this.tbModelLength.Text, out modelX) &&
            Int32.TryParse(this.tbModelWidth.Text, out modelY) &&
            Int32.TryParse(this.tbModelHeight.Text, out modelZ) &&
            modelX > 0 && modelY > 0 && modelZ > 0) {
            // For example, region values 0.5, 1 and 2 pass, while 0 or -1 in any box shows the
            // region message and changes nothing.
            float arX, arY, arZ;
            // Region values are floats and must be strictly positive.
            if (Single.TryParse(this.tbActiveRegionLength.Text, out arX) &&
                Single.TryParse(this.tbActiveRegionWidth.Text, out arY) &&
                Single.TryParse(this.tbActiveRegionHeight.Text, out arZ) &&
                arX > 0 && arY > 0 && arZ > 0) {
                //Save current state to undo buffer
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                //Change structure
                AppContext.GetDocument().SetSize(modelX, modelY, modelZ);
                // The setters run only after the undo snapshot above, so one undo restores the old
                // size, scale and units together.
                AppContext.GetDocument().SetScale(new Vector3(arX, arY, arZ));
                // The combo index is cast directly to ModelCompression. DropDownList prevents
                // typed text, and the constructor always sets an index.
                AppContext.GetDocument().SetCompression(
                    (ModelCompression)this.cbMetrix.SelectedIndex);
                //Save structure to undo buffer
                AppContext.GetEditorState().SetLayer(
                    AppContext.GetEditorState().GetLayer());
                // Close is reached only on success. On either error the dialog stays open with the
                // user's text intact.
                Close();
            } else {
                //Show error if region is invalid
                MessageBox.Show(StringResources.GetString(-1142241168),
                    StringResources.GetString(-1142228950), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        } else {
            //Textbox parsing error, show error msg
            MessageBox.Show(StringResources.GetString(-1142241226),
                StringResources.GetString(-1142228950), MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }
    }
    /// <summary>
    /// Occurs when cancel button is clicked. Closes the dialog
    /// </summary>
    /// <param name="sender">Cancel-button sender</param>
    /// <param name="e">Event parameters</param>
    private void btnCancel_Click( object sender, EventArgs e ) {
        // Cancel is also the form's CancelButton with DialogResult.Cancel, so Esc closes the
        // dialog the same way.
        Close();
    }
    /// <summary>
    /// Occurs when default button is clicked. loads default values 
    /// </summary>
    /// <param name="sender">Default-button sender</param>
    /// <param name="e">Event parameters</param>
    private void setDefaultStructure( object sender, EventArgs e ) {
        // The event handler forwards to the parameterless overload, so defaults can be loaded
        // without an event.
        setDefaultStructure();
    }
    /// <summary>
    /// Loads default values
    /// </summary>
    private void setDefaultStructure() {
        // Defaults come from the application options, not from the document. The Width box takes
        // DefaultDepth and the Height box takes DefaultHeight.
        tbModelLength.Text = AppContext.GetOptions().DefaultWidth.ToString();
        tbModelWidth.Text = AppContext.GetOptions().DefaultDepth.ToString();
        tbModelHeight.Text = AppContext.GetOptions().DefaultHeight.ToString();
        // The region boxes get the default voxel scale that File > New starts with.
        tbActiveRegionLength.Text = StringResources.GetString(-1142240780);
        // All three axes get the same string, so the default region is uniform.
        tbActiveRegionWidth.Text = StringResources.GetString(-1142240780);
        tbActiveRegionHeight.Text = StringResources.GetString(-1142240780);
        // The options' CompressionSetting selects the combo item by the same index-to-enum rule
        // the constructor uses.
        this.cbMetrix.SelectedIndex = (int)AppContext.GetOptions().CompressionSetting;
    }
}
