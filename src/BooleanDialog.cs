/*
 * Lets the user tick exclusive, intersect and union flags and passes them to CombineWithMirror: on
 * the active selection tool's selection when it has one, otherwise on the whole document.
 */
using System;
using Paint3D.Tools;
using System.Windows.Forms;
using System.ComponentModel;

internal sealed class BooleanDialog : Form
{
    private IContainer components = null;

    private CheckBox xorCheckBox;
    private CheckBox intersectCheckBox;
    private CheckBox unionCheckBox;
    private Button okButton;
    private Button cancelButton;
    private Label xorLabel;
    private Label intersectLabel;
    private Label unionLabel;

    public BooleanDialog()
    {
        InitializeComponent();
    }

    private void ApplyOptions(object sender, EventArgs e)
    {
        // Both conditions must hold; any other active tool, or a selection tool reporting no
        // selection, falls through to the document branch.
        if (AppContext.GetActiveTool() is SelectionTool selection &&
            selection.HasSelection())
        {
            SelectionTool st = (SelectionTool)AppContext.GetActiveTool();

            st.GetSelection().CombineWithMirror(xorCheckBox.Checked, intersectCheckBox.Checked, unionCheckBox.Checked);
            // Only the preview is refreshed here; this branch records no undo step.
            st.RefreshPreview();
        }
        else
        {
            // RecordChange runs before the combine call alters the document.
            AppContext.GetEditorState().GetUndoManager().RecordChange();
            AppContext.GetDocument().CombineWithMirror(xorCheckBox.Checked, intersectCheckBox.Checked, unionCheckBox.Checked);
        }

        Close();
    }

    /// <summary>
    /// Cancel closes without applying any of the flags.
    /// </summary>
    private void CloseDialog(object sender, EventArgs e)
    {
        Close();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        xorCheckBox = new CheckBox();
        intersectCheckBox = new CheckBox();
        unionCheckBox = new CheckBox();
        okButton = new Button();
        cancelButton = new Button();
        xorLabel = new Label();
        intersectLabel = new Label();
        unionLabel = new Label();
        this.SuspendLayout();
        // 
        // xorCheckBox
        // 
        this.xorCheckBox.AutoSize = true;
        this.xorCheckBox.Location = new System.Drawing.Point(76, 12);
        this.xorCheckBox.Name = "xorCheckBox";
        this.xorCheckBox.Size = new System.Drawing.Size(15, 14);
        this.xorCheckBox.TabIndex = 0;
        this.xorCheckBox.UseVisualStyleBackColor = true;
        // 
        // intersectCheckBox
        // 
        this.intersectCheckBox.AutoSize = true;
        this.intersectCheckBox.Location = new System.Drawing.Point(76, 32);
        this.intersectCheckBox.Name = "intersectCheckBox";
        this.intersectCheckBox.Size = new System.Drawing.Size(15, 14);
        this.intersectCheckBox.TabIndex = 1;
        this.intersectCheckBox.UseVisualStyleBackColor = true;
        // 
        // unionCheckBox
        // 
        this.unionCheckBox.AutoSize = true;
        this.unionCheckBox.Location = new System.Drawing.Point(76, 52);
        this.unionCheckBox.Name = "unionCheckBox";
        this.unionCheckBox.Size = new System.Drawing.Size(15, 14);
        this.unionCheckBox.TabIndex = 2;
        this.unionCheckBox.UseVisualStyleBackColor = true;
        // 
        // okButton
        // 
        this.okButton.DialogResult = DialogResult.Cancel;
        this.okButton.Location = new System.Drawing.Point(83, 87);
        this.okButton.Name = "okButton";
        this.okButton.Size = new System.Drawing.Size(65, 23);
        this.okButton.TabIndex = 11;
        this.okButton.Text = "OK";
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.ApplyOptions);
        // 
        // cancelButton
        // 
        this.cancelButton.Location = new System.Drawing.Point(12, 87);
        this.cancelButton.Name = "cancelButton";
        this.cancelButton.Size = new System.Drawing.Size(65, 23);
        this.cancelButton.TabIndex = 10;
        this.cancelButton.Text = "Cancel";
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.CloseDialog);
        // 
        // xorLabel
        // 
        this.xorLabel.AutoSize = true;
        this.xorLabel.Location = new System.Drawing.Point(12, 12);
        this.xorLabel.Name = "xorLabel";
        this.xorLabel.Size = new System.Drawing.Size(58, 13);
        this.xorLabel.TabIndex = 12;
        this.xorLabel.Text = "Exclusive ";
        // 
        // intersectLabel
        // 
        this.intersectLabel.AutoSize = true;
        this.intersectLabel.Location = new System.Drawing.Point(12, 32);
        this.intersectLabel.Name = "intersectLabel";
        this.intersectLabel.Size = new System.Drawing.Size(58, 13);
        this.intersectLabel.TabIndex = 13;
        this.intersectLabel.Text = "Intersect ";
        // 
        // unionLabel
        // 
        this.unionLabel.AutoSize = true;
        this.unionLabel.Location = new System.Drawing.Point(12, 52);
        this.unionLabel.Name = "unionLabel";
        this.unionLabel.Size = new System.Drawing.Size(58, 13);
        this.unionLabel.TabIndex = 14;
        this.unionLabel.Text = "Union   ";
        // 
        // SelectionOptionsForm
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(160, 122);
        this.Controls.Add(this.unionLabel);
        this.Controls.Add(this.intersectLabel);
        this.Controls.Add(this.xorLabel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.unionCheckBox);
        this.Controls.Add(this.intersectCheckBox);
        this.Controls.Add(this.xorCheckBox);
        this.FormBorderStyle = FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "SelectionOptionsForm";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = "Selection Options";
        this.ResumeLayout(false);
        this.PerformLayout();

    }
    #endregion
}
