/*
 * Lets the user pick an amount, a quality and an all-pixels option, then anti-aliases either the
 * active selection or the whole document when Ok is clicked. The three amount buttons map in order
 * to Axis.X, Axis.Y and Axis.Z. The Medium quality button and the All pixels box are passed on as
 * booleans. Cancel and Escape close the form without changes.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Paint3D.Tools;

#endregion

internal sealed class AntiAliasDialog : Form
{
    //Components needed by this form
    private System.ComponentModel.IContainer components;
    private GroupBox groupBox2;
    private RadioButton rbQualitySoft;
    private RadioButton rbQualityMedium;
    private GroupBox groupBox1;
    private RadioButton rbAmountMax;
    private RadioButton rbAmountNormal;
    private RadioButton rbAmountSoft;
    private Button btnOk;
    private Button btnCancel;
    private CheckBox chkAllPixels;

    //Constructor
    public AntiAliasDialog()
    {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        //When this form closes, dispose of the components it used
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        groupBox2 = new GroupBox();
        rbQualitySoft = new RadioButton();
        rbQualityMedium = new RadioButton();
        groupBox1 = new GroupBox();
        rbAmountMax = new RadioButton();
        rbAmountNormal = new RadioButton();
        rbAmountSoft = new RadioButton();
        btnOk = new Button();
        btnCancel = new Button();
        chkAllPixels = new CheckBox();
        groupBox2.SuspendLayout();
        groupBox1.SuspendLayout();
        SuspendLayout();

        //GroupBox: This group box contains the radio buttons for the Quality box
        groupBox2.Controls.Add(rbQualitySoft);
        groupBox2.Controls.Add(rbQualityMedium);
        groupBox2.Location = new Point(128, 12);
        groupBox2.Name = "groupBox2";
        groupBox2.Size = new Size(110, 65);
        groupBox2.TabIndex = 29;
        groupBox2.TabStop = false;
        groupBox2.Text = "Quality";

        //RadioButton: The first radio button of the quality group box
        rbQualitySoft.AutoSize = true;
        rbQualitySoft.Checked = true;
        rbQualitySoft.Location = new Point(10, 19);
        rbQualitySoft.Name = "rbQualitySoft";
        rbQualitySoft.Size = new Size(49, 17);
        rbQualitySoft.TabIndex = 21;
        rbQualitySoft.TabStop = true;
        rbQualitySoft.Text = "Soft";
        rbQualitySoft.UseVisualStyleBackColor = true;

        //RadioButton: The second radio button of the quality group box
        rbQualityMedium.AutoSize = true;
        rbQualityMedium.Location = new Point(10, 42);
        rbQualityMedium.Name = "rbQualityMedium";
        rbQualityMedium.Size = new Size(49, 17);
        rbQualityMedium.TabIndex = 22;
        rbQualityMedium.Text = "Medium";
        rbQualityMedium.UseVisualStyleBackColor = true;

        //GroupBox: This group box holds the radio buttons for the axis choice
        groupBox1.Controls.Add(rbAmountMax);
        groupBox1.Controls.Add(rbAmountNormal);
        groupBox1.Controls.Add(rbAmountSoft);
        groupBox1.Location = new Point(12, 12);
        groupBox1.Name = "groupBox1";
        groupBox1.Size = new Size(110, 88);
        groupBox1.TabIndex = 28;
        groupBox1.TabStop = false;
        groupBox1.Text = "Amount";

        //RadioButton: The first axis radio button
        rbAmountMax.AutoSize = true;
        rbAmountMax.Checked = true;
        rbAmountMax.Location = new Point(6, 19);
        rbAmountMax.Name = "rbAmountMax";
        rbAmountMax.Size = new Size(32, 17);
        rbAmountMax.TabIndex = 16;
        rbAmountMax.TabStop = true;
        rbAmountMax.Text = "Max";
        rbAmountMax.UseVisualStyleBackColor = true;

        //RadioButton: The second axis radio button
        rbAmountNormal.AutoSize = true;
        rbAmountNormal.Location = new Point(6, 42);
        rbAmountNormal.Name = "rbAmountNormal";
        rbAmountNormal.Size = new Size(32, 17);
        rbAmountNormal.TabIndex = 17;
        rbAmountNormal.Text = "Normal";
        rbAmountNormal.UseVisualStyleBackColor = true;

        //RadioButton: The third axis radio button
        rbAmountSoft.AutoSize = true;
        rbAmountSoft.Location = new Point(6, 65);
        rbAmountSoft.Name = "rbAmountSoft";
        rbAmountSoft.Size = new Size(32, 17);
        rbAmountSoft.TabIndex = 18;
        rbAmountSoft.Text = "Soft";
        rbAmountSoft.UseVisualStyleBackColor = true;

        //Button: The cancel button
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(128, 115);
        btnCancel.Name = "btnCancel";
        btnCancel.Size = new Size(110, 23);
        btnCancel.TabIndex = 27;
        btnCancel.Text = "Cancel";
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += Cancel;

        //Button: The OK button
        btnOk.Location = new Point(12, 115);
        btnOk.Name = "btnOk";
        btnOk.Size = new Size(110, 23);
        btnOk.TabIndex = 26;
        btnOk.Text = "Ok";
        btnOk.UseVisualStyleBackColor = true;
        btnOk.Click += Ok;

        //CheckBox: Apply to all pixels
        chkAllPixels.AutoSize = true;
        chkAllPixels.Location = new Point(138, 83);
        chkAllPixels.Name = "chkAllPixels";
        chkAllPixels.Size = new Size(71, 17);
        chkAllPixels.TabIndex = 30;
        chkAllPixels.Text = "All pixels";
        chkAllPixels.UseVisualStyleBackColor = true;

        //Dialog: This form (the "Ok" button is considered accepted, and using escape activates the cancel button)
        AcceptButton = btnOk;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = btnCancel;
        ClientSize = new Size(250, 150);

        //Add the controls to the dialog
        Controls.Add(chkAllPixels);
        Controls.Add(groupBox2);
        Controls.Add(groupBox1);
        Controls.Add(btnCancel);
        Controls.Add(btnOk);
        FormBorderStyle = FormBorderStyle.FixedDialog;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "dAntiAliasSelection";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        Text = "Anti-Alias Selection";
        groupBox2.ResumeLayout(false);
        groupBox2.PerformLayout();
        groupBox1.ResumeLayout(false);
        groupBox1.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }

    private void Ok(object sender, EventArgs e)
    {
        // The amount buttons share one group box, so only one is checked and the final else covers
        // Soft; with Normal checked, axis becomes Axis.Y.
        Axis axis;
        if (rbAmountMax.Checked)
        {
            axis = Axis.X;
        }
        else if (rbAmountNormal.Checked)
        {
            axis = Axis.Y;
        }
        else
        {
            axis = Axis.Z;
        }

        // A selection tool holding a selection takes precedence: only the selection is smoothed,
        // then its preview and size text are redrawn.
        if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection())
        {
            var tool = (SelectionTool)AppContext.GetActiveTool();
            tool.GetSelection().AntiAlias(axis, rbQualityMedium.Checked, chkAllPixels.Checked);
            tool.RefreshPreview();
            tool.UpdateSizeText();
        }
        else
        {
            // The change is recorded for undo before the document is modified.
            AppContext.GetEditorState().GetUndoManager().RecordChange();
            AppContext.GetDocument().AntiAlias(axis, rbQualityMedium.Checked, chkAllPixels.Checked);

            //Update the drawing area
            AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetLayer());
        }
        // Both paths close the form, so the dialog applies at most one anti-alias per opening.
        Close();
    }

    private void Cancel(object sender, EventArgs e)
    {
        Close();
    }
}
