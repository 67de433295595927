using System;
using System.ComponentModel;
using System.Windows.Forms;
using Paint3D.Tools;

/// <summary>
/// Class responsible for model resize dialog
/// </summary>
internal sealed class ResizeDialog : Form {
    /// <summary>
    /// Containter for components
    /// </summary>
    private IContainer components;
    /// <summary>
    /// Widget containing texts with dimensions
    /// </summary>
    private TextBox DimensionZ, DimensionY;
    private TextBox DimensionX;
    /// <summary>
    /// Labels describing textboxes
    /// </summary>
    private Label l1, l3, l5;
    /// <summary>
    /// Cancel-Accept buttons
    /// </summary>
    private Button btnCancel;
    private Button btnOk;
    /// <summary>
    /// Vertical, horizontal label on left of textboxes
    /// </summary>
    private Label lblHorizontal;
    private Label lblVertical;
    /// <summary>
    /// Checkbox containing option whether is wished to preserve proportions
    /// </summary>
    private CheckBox chbPreserve;
    /// <summary>
    /// ComboBox with metric and pixels selection
    /// </summary>
    private ComboBox cbMetrix;
    /// <summary>
    /// Whether is object during loading. Needed for preventing event handling
    /// in been-changed-event handler
    /// </summary>
    private bool Loading = false;
    /// <summary>
    /// Countains index of previously selected metric
    /// </summary>
    private int SelectionCounter = 0;
    /// <summary>
    /// Counts number of metric changes
    /// </summary>
    private int MetrixChangeCounter = 0;

    /// <summary>
    /// Constructor, initializes all widgets and values
    /// </summary>
    public ResizeDialog() {
        InitializeComponent();
        // Setting SelectedIndex raises SelectedIndexChanged; the flag keeps that handler from
        // converting the default texts during construction.
        Loading = true;
        this.cbMetrix.SelectedIndex = 0;
        Loading = false;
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
    /// Initializes widgets
    /// </summary>
    private void InitializeComponent() {
        this.DimensionZ = new System.Windows.Forms.TextBox();
        this.l1 = new System.Windows.Forms.Label();
        this.DimensionY = new System.Windows.Forms.TextBox();
        this.l3 = new System.Windows.Forms.Label();
        this.DimensionX = new System.Windows.Forms.TextBox();
        this.l5 = new System.Windows.Forms.Label();
        this.btnCancel = new System.Windows.Forms.Button();
        this.btnOk = new System.Windows.Forms.Button();
        this.lblHorizontal = new System.Windows.Forms.Label();
        this.lblVertical = new System.Windows.Forms.Label();
        this.chbPreserve = new System.Windows.Forms.CheckBox();
        this.cbMetrix = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // DimensionZ
        // 
        this.DimensionZ.Location = new System.Drawing.Point(35, 64);
        this.DimensionZ.Name = "DimensionZ";
        this.DimensionZ.Size = new System.Drawing.Size(52, 20);
        this.DimensionZ.TabIndex = 23;
        this.DimensionZ.Text = "2";
        this.DimensionZ.TextChanged += new System.EventHandler(this.DimensionChanged);
        // 
        // l1
        // 
        this.l1.AutoSize = true;
        this.l1.Location = new System.Drawing.Point(12, 67);
        this.l1.Name = "l1";
        this.l1.Size = new System.Drawing.Size(17, 13);
        this.l1.TabIndex = 22;
        this.l1.Text = "Z:";
        // 
        // DimensionY
        // 
        this.DimensionY.Location = new System.Drawing.Point(35, 38);
        this.DimensionY.Name = "DimensionY";
        this.DimensionY.Size = new System.Drawing.Size(52, 20);
        this.DimensionY.TabIndex = 21;
        this.DimensionY.Text = "2";
        this.DimensionY.TextChanged += new System.EventHandler(this.DimensionChanged);
        // 
        // l3
        // 
        this.l3.AutoSize = true;
        this.l3.Location = new System.Drawing.Point(12, 41);
        this.l3.Name = "l3";
        this.l3.Size = new System.Drawing.Size(17, 13);
        this.l3.TabIndex = 20;
        this.l3.Text = "Y:";
        // 
        // DimensionX
        // 
        this.DimensionX.Location = new System.Drawing.Point(35, 12);
        this.DimensionX.Name = "DimensionX";
        this.DimensionX.Size = new System.Drawing.Size(52, 20);
        this.DimensionX.TabIndex = 19;
        this.DimensionX.Text = "2";
        this.DimensionX.TextChanged += new System.EventHandler(this.DimensionChanged);
        // 
        // l5
        // 
        this.l5.AutoSize = true;
        this.l5.Location = new System.Drawing.Point(12, 15);
        this.l5.Name = "l5";
        this.l5.Size = new System.Drawing.Size(17, 13);
        this.l5.TabIndex = 18;
        this.l5.Text = "X:";
        // 
        // btnCancel
        // 
        this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btnCancel.Location = new System.Drawing.Point(87, 127);
        this.btnCancel.Name = "btnCancel";
        this.btnCancel.Size = new System.Drawing.Size(65, 23);
        this.btnCancel.TabIndex = 17;
        this.btnCancel.Text = "Cancel";
        this.btnCancel.UseVisualStyleBackColor = true;
        this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
        // 
        // btnOk
        // 
        this.btnOk.Location = new System.Drawing.Point(12, 127);
        this.btnOk.Name = "btnOk";
        this.btnOk.Size = new System.Drawing.Size(65, 23);
        this.btnOk.TabIndex = 16;
        this.btnOk.Text = "OK";
        this.btnOk.UseVisualStyleBackColor = true;
        this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
        // 
        // lblHorizontal
        // 
        this.lblHorizontal.AutoSize = true;
        this.lblHorizontal.Location = new System.Drawing.Point(90, 41);
        this.lblHorizontal.Name = "lblHorizontal";
        this.lblHorizontal.Size = new System.Drawing.Size(15, 13);
        this.lblHorizontal.TabIndex = 25;
        this.lblHorizontal.Text = "%";
        // 
        // lblVertical
        // 
        this.lblVertical.AutoSize = true;
        this.lblVertical.Location = new System.Drawing.Point(90, 67);
        this.lblVertical.Name = "lblVertical";
        this.lblVertical.Size = new System.Drawing.Size(15, 13);
        this.lblVertical.TabIndex = 26;
        this.lblVertical.Text = "%";
        // 
        // chbPreserve
        // 
        this.chbPreserve.AutoSize = true;
        this.chbPreserve.Location = new System.Drawing.Point(15, 90);
        this.chbPreserve.Name = "chbPreserve";
        this.chbPreserve.Size = new System.Drawing.Size(109, 17);
        this.chbPreserve.TabIndex = 27;
        this.chbPreserve.Text = "Preserve Ratio";
        this.chbPreserve.UseVisualStyleBackColor = true;
        this.chbPreserve.CheckedChanged += new System.EventHandler(this.chbPreserve_CheckedChanged);
        // 
        // cbMetrix
        // 
        this.cbMetrix.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cbMetrix.FormattingEnabled = true;
        this.cbMetrix.Items.AddRange(new object[] {
        "%",
        "Pixels"});
        this.cbMetrix.Location = new System.Drawing.Point(93, 11);
        this.cbMetrix.MaxDropDownItems = 2;
        this.cbMetrix.Name = "cbMetrix";
        this.cbMetrix.Size = new System.Drawing.Size(59, 21);
        this.cbMetrix.TabIndex = 28;
        this.cbMetrix.SelectedIndexChanged += new System.EventHandler(this.cbMetrix_SelectedIndexChanged);
        // 
        // ResizeDialog
        // 
        this.AcceptButton = this.btnOk;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btnCancel;
        this.ClientSize = new System.Drawing.Size(164, 161);
        this.Controls.Add(this.cbMetrix);
        this.Controls.Add(this.chbPreserve);
        this.Controls.Add(this.lblVertical);
        this.Controls.Add(this.lblHorizontal);
        this.Controls.Add(this.DimensionZ);
        this.Controls.Add(this.l1);
        this.Controls.Add(this.DimensionY);
        this.Controls.Add(this.l3);
        this.Controls.Add(this.DimensionX);
        this.Controls.Add(this.l5);
        this.Controls.Add(this.btnCancel);
        this.Controls.Add(this.btnOk);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ModelSizeForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "Resize";
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    /// <summary>
    /// Applies changes and resizes selection or model
    /// </summary>
    /// <param name="sender">Ok-button sender</param>
    /// <param name="e">Event paremters</param>
    private void btnOk_Click(object sender, EventArgs e) {
        float scaleX;
        float scaleY;
        float scaleZ;
        // All three values must parse and be strictly positive, which also keeps the scale factors
        // from being zero or negative.
        if (Single.TryParse(this.DimensionX.Text, out scaleX) &&
            Single.TryParse(this.DimensionY.Text, out scaleY) &&
            Single.TryParse(this.DimensionZ.Text, out scaleZ) && scaleX > 0 &&
            scaleY > 0 && scaleZ > 0) {
            //Convert % to scale factor
            if (this.cbMetrix.SelectedIndex == 0) {
                // Percent becomes a scale factor, for example 150 becomes 1.5.
                scaleX = scaleX / 100f;
                scaleY = scaleY / 100f;
                scaleZ = scaleZ / 100f;
            } else {
                VoxelCoord modelSize;
                if (AppContext.GetActiveTool() is SelectionTool &&
                    ((SelectionTool)AppContext.GetActiveTool()).HasSelection()) {
                    modelSize = ((SelectionTool)AppContext.GetActiveTool()).
                        GetSelection().GetModelSize();
                } else {
                    modelSize = AppContext.GetDocument().GetModelSize();
                }
                // Pixel targets are divided by the current size, for example 30 over a size of 20
                // gives 1.5.
                scaleX = scaleX / modelSize.X;
                scaleY = scaleY / modelSize.Y;
                scaleZ = scaleZ / modelSize.Z;
            }

            // The selection is resized in place with no undo entry here; only the whole-model
            // branch records undo.
            if (AppContext.GetActiveTool() is SelectionTool && 
                ((SelectionTool)AppContext.GetActiveTool()).HasSelection()) {
                SelectionTool tool = (SelectionTool)AppContext.GetActiveTool();
                tool.GetSelection().Resize(scaleX, scaleY, scaleZ);
                tool.RefreshPreview();
                tool.UpdateSizeText();
            } else {
                // The state is saved before the resize and an entry is added after it, so undo
                // returns to the size before the change.
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                AppContext.GetDocument().Resize(scaleX, scaleY, scaleZ);
                AppContext.GetEditorState().SetLayer(
                    AppContext.GetEditorState().GetLayer());
            }
            // Closes only on success, so an invalid entry leaves the dialog open for correction.
            Close();
        } else {
            //Parse got an error == invalid numeric format, show error message
            MessageBox.Show(StringResources.GetString(-1142241578),
                StringResources.GetString(-1142228950), MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }
    }
    /// <summary>
    /// Closes the dialog
    /// </summary>
    /// <param name="sender">Cancel-button sender</param>
    /// <param name="e">Event parameters</param>
    private void btnCancel_Click(object sender, EventArgs e) {
        Close();
    }
    /// <summary>
    /// Occurs when any textbox valuens has changed. The other values will
    /// be corrected, if preserve checkbox is checked.
    /// </summary>
    /// <param name="sender">Textbox filed that has changed</param>
    /// <param name="e">Event parameters</param>
    private void DimensionChanged(object sender, EventArgs e) {
        // Writing to the other boxes raises TextChanged again; the flag stops that recursion.
        if (Loading)
            return;
        Loading = true;
        TextBox tb = (TextBox)sender;
        float valueX, valueY, valueZ;
        if (this.chbPreserve.Checked && Single.TryParse(
            this.DimensionX.Text, out valueX) && Single.TryParse(
            this.DimensionY.Text, out valueY) && Single.TryParse(
            this.DimensionZ.Text, out valueZ) && valueX > 0 &&
            valueY > 0 && valueZ > 0) {
            //Changes are done by %. We simply copy value  from one field to all
            //others
            if (this.cbMetrix.SelectedIndex == 0) {
                // Boxes are matched by Name, so every dimension box needs a distinct Name.
                if (tb.Name == this.DimensionX.Name) {
                    this.DimensionY.Text = this.DimensionX.Text;
                    this.DimensionZ.Text = this.DimensionX.Text;
                } else if (tb.Name == this.DimensionY.Name) {
                    this.DimensionX.Text = this.DimensionY.Text;
                    this.DimensionZ.Text = this.DimensionY.Text;
                } else {
                    this.DimensionX.Text = this.DimensionZ.Text;
                    this.DimensionY.Text = this.DimensionZ.Text;
                }
            } else {
                //Changes are in pixels, we must convert it to remain relative sizes
                //fit same
                VoxelCoord model;
                if (AppContext.GetActiveTool() is SelectionTool
                    && ((SelectionTool)AppContext.GetActiveTool()).HasSelection()) {
                    model = ((SelectionTool)AppContext.GetActiveTool()).
                        GetSelection().GetModelSize();
                } else {
                    model = AppContext.GetDocument().GetModelSize();
                }
                if (tb.Name == this.DimensionX.Name) {
                    // Other boxes follow the edited one's ratio, rounded down; for example 30
                    // typed over a size of 20 with a second size of 10 gives 15.
                    this.DimensionY.Text = Math.Floor((valueX / model.X * model.Y)).ToString();
                    this.DimensionZ.Text = Math.Floor((valueX / model.X * model.Z)).ToString();
                } else if (tb.Name == this.DimensionY.Name) {
                    this.DimensionX.Text = Math.Floor((valueY / model.Y * model.X)).ToString();
                    this.DimensionZ.Text = Math.Floor((valueY / model.Y * model.Z)).ToString();
                } else {
                    this.DimensionX.Text = Math.Floor((valueZ / model.Z * model.X)).ToString();
                    this.DimensionY.Text = Math.Floor((valueZ / model.Z * model.Y)).ToString();
                }
            }
        }
        // The flag is cleared on every path, including when ratio keeping is off or parsing
        // failed.
        Loading = false;
    }
    /// <summary>
    /// Occurs when metrix selection has changed. ALl values are converted to
    /// match old fitting with new metric
    /// </summary>
    /// <param name="sender">Metrix combobox sender</param>
    /// <param name="e">Event parameters</param>
    private void cbMetrix_SelectedIndexChanged(object sender, EventArgs e) {
        //Return when we are loading, or selection has not changed
        if (Loading || this.cbMetrix.SelectedIndex == this.SelectionCounter)
            return;
        // Set before rewriting the texts so that DimensionChanged does not rescale them again.
        Loading = true;
        //Save current -> needed for comparing next change
        this.SelectionCounter = this.cbMetrix.SelectedIndex;
        //Show selected unit next to the textboxes
        this.lblHorizontal.Text = (string)this.cbMetrix.SelectedItem;
        this.lblVertical.Text = (string)this.cbMetrix.SelectedItem;
        //Final model size
        VoxelCoord modelSize;
        if (AppContext.GetActiveTool() is SelectionTool &&
            ((SelectionTool)AppContext.GetActiveTool()).HasSelection()) {
            modelSize = ((SelectionTool)AppContext.GetActiveTool()).
                GetSelection().GetModelSize();
        } else {
            modelSize = AppContext.GetDocument().GetModelSize();
        }
        //Try parse if first
        float dimZ, dimX, dimY;
        if (Single.TryParse(this.DimensionX.Text, out dimX) &&
            Single.TryParse(this.DimensionY.Text, out dimY) &&
            Single.TryParse(this.DimensionZ.Text, out dimZ) && dimX > 0 &&
            dimY > 0 && dimZ > 0) {
            //Convert pixels to %
            if (this.cbMetrix.SelectedIndex == 0) {
                // Pixels to percent, for example 30 over a size of 20 gives 150.
                this.DimensionX.Text = ((100f * dimX) / modelSize.X).ToString();
                this.DimensionY.Text = ((100f * dimY) / modelSize.Y).ToString();
                this.DimensionZ.Text = ((100f * dimZ) / modelSize.Z).ToString();
            } else {
                //Convert % to pixels
                this.DimensionX.Text = Math.Floor((modelSize.X *
                    dimX) / 100f).ToString();
                // Percent to pixels is rounded down, so switching back and forth can lose a
                // fraction.
                this.DimensionY.Text = Math.Floor((modelSize.Y *
                    dimY) / 100f).ToString();
                this.DimensionZ.Text = Math.Floor((modelSize.Z *
                    dimZ) / 100f).ToString();
            }
        }
        //Accumulate function call
        this.MetrixChangeCounter++;
        Loading = false;
    }
    /// <summary>
    /// Occurs when proportions check has been checked. Corrects states if
    /// values mismatch
    /// </summary>
    /// <param name="sender">Preserve proportions checkbox sender</param>
    /// <param name="e">Event parameters</param>
    private void chbPreserve_CheckedChanged( object sender, EventArgs e ) {
        if (Loading)
            return;
        if (this.chbPreserve.Checked) {
            // Checking the box makes Y the reference and aligns the other two boxes to it.
            this.DimensionChanged(this.DimensionX,new EventArgs());
        }
    }

}
