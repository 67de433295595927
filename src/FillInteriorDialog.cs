/*
 * Fills the interior of the active selection, or of the whole document, in one of two ways. The
 * first fills with the color and can include inner spilled pixels. The second fills with the
 * border color. Ok reads the radio buttons and applies the chosen fill, and Cancel closes without
 * changes. The Inner spilled pixels box applies only to the first way, so it is enabled only while
 * that button is selected.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Paint3D.Tools;

#endregion

internal sealed class FillInteriorDialog : Form
{
    //The components needed by this form
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// These two radio buttons have no text; label2 and label3 to their left act as their captions.
    /// </summary>
    private RadioButton rbTransparentBorder;
    private RadioButton rbOpaqueBorder;
    private Button btnOk;
    private Button btnCancel;
    private Label label2;
    private Label label3;
    private CheckBox chkBorderInner;

    //Constructor
    public FillInteriorDialog()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        //Dispose of the components that we used
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        rbTransparentBorder = new RadioButton();
        rbOpaqueBorder = new RadioButton();
        btnOk = new Button();
        btnCancel = new Button();
        label2 = new Label();
        label3 = new Label();
        chkBorderInner = new CheckBox();
        SuspendLayout();

        //RadioButton: rbTransparentBorder
        rbTransparentBorder.AutoSize = true;
        rbTransparentBorder.Checked = true;
        rbTransparentBorder.Location = new Point(123, 13);
        rbTransparentBorder.Name = "rbTransparentBorder";
        rbTransparentBorder.Size = new Size(14, 13);
        rbTransparentBorder.TabIndex = 0;
        rbTransparentBorder.TabStop = true;
        rbTransparentBorder.UseVisualStyleBackColor = true;
        rbTransparentBorder.CheckedChanged += SetBorderInner;

        //RadioButton: rbOpaqueBorder
        rbOpaqueBorder.AutoSize = true;
        rbOpaqueBorder.Location = new Point(123, 32);
        rbOpaqueBorder.Name = "rbOpaqueBorder";
        rbOpaqueBorder.Size = new Size(14, 13);
        rbOpaqueBorder.TabIndex = 1;
        rbOpaqueBorder.UseVisualStyleBackColor = true;

        //Button: The Ok button - apply the fill, close this form
        btnOk.Location = new Point(12, 65);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(123, 23);
        btnOk.TabIndex = 12;
        btnOk.Text = "Ok";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += Ok;

        //Button: The cancel button - close this form
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(142, 65);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(123, 23);
        btnCancel.TabIndex = 13;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += Cancel;

        //Label: Label2
        label2.AutoSize = true;
        label2.Location = new Point(12, 13);
        label2.Name = "label2";
        label2.Size = new Size(69, 13);
        label2.TabIndex = 14;
        label2.Text = "Fill with color";

        //Label: Label3
        label3.AutoSize = true;
        label3.Location = new Point(12, 32);
        label3.Name = "label3";
        label3.Size = new Size(105, 13);
        label3.TabIndex = 15;
        label3.Text = "Fill with border color";

        //CheckBox: Border inner
        chkBorderInner.AutoSize = true;
        chkBorderInner.Checked = true;
        chkBorderInner.CheckState = CheckState.Checked;
        chkBorderInner.Location = new Point(143, 12);
        chkBorderInner.Name = "chkBorderInner";
        chkBorderInner.Size = new Size(122, 17);
        chkBorderInner.TabIndex = 16;
        chkBorderInner.Text = "Inner spilled pixels";
        chkBorderInner.UseVisualStyleBackColor = true;

        //Dialog: This form (accepted refers to the Ok button)
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new Size(277, 100);

        Controls.Add(chkBorderInner);
        Controls.Add(label3);
        Controls.Add(label2);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        Controls.Add(rbOpaqueBorder);
        Controls.Add(rbTransparentBorder);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "dFillInSelection";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Fill In Selection";
        ResumeLayout(false);
        PerformLayout();
    }

    private void Ok(object sender, EventArgs e)
    {
        // With a selection tool holding a selection, only the selection is filled and its preview
        // refreshed. Otherwise an undo step is recorded first and the whole document is filled.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            var tool = (SelectionTool)AppContext.GetActiveTool();

            if (rbTransparentBorder.Checked)
            {
                // The checkbox is read here even while disabled, but it can only be disabled when
                // this branch is not taken.
                tool.GetSelection().FillInterior(chkBorderInner.Checked);
            }
            else if (rbOpaqueBorder.Checked)
            {
                tool.GetSelection().FillWithBorderColor();
            }

            tool.RefreshPreview();
        }
        else
        {
            AppContext.GetEditorState().GetUndoManager().RecordChange();
            if (rbTransparentBorder.Checked)
            {
                AppContext.GetDocument().FillInterior(chkBorderInner.Checked);
            }
            else if (rbOpaqueBorder.Checked)
            {
                AppContext.GetDocument().FillWithBorderColor();
            }
        }
        Close();
    }

    private void Cancel(object sender, EventArgs e)
    {
        Close();
    }

    /// <summary>
    /// CheckedChanged also fires when the transparent button is unchecked. Picking the border-color
    /// option disables the box, and switching back enables it again with its checked state
    /// unchanged.
    /// </summary>
    private void SetBorderInner(object sender, EventArgs e)
    {
        if (rbTransparentBorder.Checked)
            chkBorderInner.Enabled = true;
        else
            chkBorderInner.Enabled = false;
    }
}
