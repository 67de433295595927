/*
 * A small dialog that reads three integer offsets and moves either the active selection or the
 * whole model by them.
 */
using Paint3D.Tools;
using System.Windows.Forms;

sealed class MoveDialog : Form
{
    private System.ComponentModel.IContainer components;
    private Button cancelButton;
    private Button okButton;
    private TextBox xTextBox;
    private Label xLabel;
    private TextBox yTextBox;
    private Label yLabel;
    private TextBox zTextBox;
    private Label zLabel;

    public MoveDialog()
    {
        InitializeComponent();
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
        cancelButton = new Button();
        okButton = new Button();
        xTextBox = new TextBox();
        xLabel = new Label();
        yTextBox = new TextBox();
        yLabel = new Label();
        zTextBox = new TextBox();
        zLabel = new Label();
        SuspendLayout();
        // 
        // cancelButton
        // 
        cancelButton.DialogResult = DialogResult.Cancel;
        cancelButton.Location = new System.Drawing.Point(87, 104);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new System.Drawing.Size(65, 23);
        cancelButton.TabIndex = 9;
        cancelButton.Text = StringResources.GetString(-1142229055);
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new System.EventHandler(cancelButton_Click);
        // 
        // okButton
        // 
        okButton.Location = new System.Drawing.Point(12, 104);
        okButton.Name = "okButton";
        okButton.Size = new System.Drawing.Size(65, 23);
        okButton.TabIndex = 8;
        okButton.Text = StringResources.GetString(-1142229010);
        okButton.UseVisualStyleBackColor = true;
        okButton.Click += new System.EventHandler(okButton_Click);
        // 
        // xTextBox
        // 
        xTextBox.Location = new System.Drawing.Point(35, 12);
        xTextBox.Name = "xTextBox";
        xTextBox.Size = new System.Drawing.Size(100, 20);
        xTextBox.TabIndex = 11;
        xTextBox.Text = StringResources.GetString(-1142227455);
        // 
        // xLabel
        // 
        xLabel.AutoSize = true;
        xLabel.Location = new System.Drawing.Point(12, 15);
        xLabel.Name = "xLabel";
        xLabel.Size = new System.Drawing.Size(17, 13);
        xLabel.TabIndex = 10;
        xLabel.Text = StringResources.GetString(-1142227426);
        // 
        // yTextBox
        // 
        yTextBox.Location = new System.Drawing.Point(35, 38);
        yTextBox.Name = "yTextBox";
        yTextBox.Size = new System.Drawing.Size(100, 20);
        yTextBox.TabIndex = 13;
        yTextBox.Text = StringResources.GetString(-1142227455);
        // 
        // yLabel
        // 
        yLabel.AutoSize = true;
        yLabel.Location = new System.Drawing.Point(12, 41);
        yLabel.Name = "yLabel";
        yLabel.Size = new System.Drawing.Size(17, 13);
        yLabel.TabIndex = 12;
        yLabel.Text = StringResources.GetString(-1142226949);
        // 
        // zTextBox
        // 
        zTextBox.Location = new System.Drawing.Point(35, 64);
        zTextBox.Name = "zTextBox";
        zTextBox.Size = new System.Drawing.Size(100, 20);
        zTextBox.TabIndex = 15;
        zTextBox.Text = StringResources.GetString(-1142227455);
        // 
        // zLabel
        // 
        zLabel.AutoSize = true;
        zLabel.Location = new System.Drawing.Point(12, 67);
        zLabel.Name = "zLabel";
        zLabel.Size = new System.Drawing.Size(17, 13);
        zLabel.TabIndex = 14;
        zLabel.Text = StringResources.GetString(-1142227040);
        // 
        // MoveDialog
        // 
        AcceptButton = okButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(164, 138);
        Controls.Add(zTextBox);
        Controls.Add(zLabel);
        Controls.Add(yTextBox);
        Controls.Add(yLabel);
        Controls.Add(xTextBox);
        Controls.Add(xLabel);
        Controls.Add(cancelButton);
        Controls.Add(okButton);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "MoveDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = StringResources.GetString(-1142227016);
        ResumeLayout(false);
        PerformLayout();
    }

    private void okButton_Click(object sender, System.EventArgs e)
    {
        int x, y, z;
        // All three boxes must hold integers, and negative ones are allowed; otherwise a warning
        // is shown and the dialog stays open.
        if (int.TryParse(xTextBox.Text, out x) && int.TryParse(yTextBox.Text, out y) && int.TryParse(zTextBox.Text, out z))
        {
            // When a selection tool holds a selection, only the selection moves and its preview is
            // redrawn; in every other case the whole grid moves.
            SelectionTool tool = AppContext.GetActiveTool() as SelectionTool;
            if (tool != null && tool.HasSelection())
            {
                tool.GetSelection().Shift(x, y, z);
                tool.RefreshPreview();
            }
            else
            {
                // Called before Shift, so anything it saves is the unshifted grid.
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                AppContext.GetDocument().Shift(x, y, z);
            }
            Close();
        }
        else MessageBox.Show("Invalid size!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    private void cancelButton_Click(object sender, System.EventArgs e)
    {
        Close();
    }
}
