/*
 * Fixed-size dialog with OK and Cancel buttons and four keep-setting check boxes, two of them
 * hidden. Cancel and the Escape key close it with DialogResult.Cancel, and Enter clicks OK.
 */
using System;
using System.Windows.Forms;

sealed class ResetCameraForm : Form
{
	System.ComponentModel.IContainer components;
	CheckBox checkKeepFOV;
	Button buttonCancel;
	Button buttonOk;
	CheckBox checkKeepMoveSpeed;
	CheckBox checkKeepRotSpeed;
	CheckBox checkKeepZStrafeSpeed;

	public ResetCameraForm()
	{
		InitializeComponent();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	void InitializeComponent()
	{
		checkKeepFOV = new CheckBox();
		buttonCancel = new Button();
		buttonOk = new Button();
		checkKeepMoveSpeed = new CheckBox();
		checkKeepRotSpeed = new CheckBox();
		checkKeepZStrafeSpeed = new CheckBox();
		SuspendLayout();
		checkKeepFOV.AutoSize = true;
		checkKeepFOV.Location = new System.Drawing.Point(12, 12);
		checkKeepFOV.Name = "checkKeepFOV";
		checkKeepFOV.Size = new System.Drawing.Size(102, 17);
		checkKeepFOV.TabIndex = 2;
		checkKeepFOV.Text = "Keep FOV Setting";
		checkKeepFOV.UseVisualStyleBackColor = true;
		buttonCancel.DialogResult = DialogResult.Cancel;
		buttonCancel.Location = new System.Drawing.Point(93, 117);
		buttonCancel.Name = "buttonCancel";
		buttonCancel.Size = new System.Drawing.Size(75, 23);
		buttonCancel.TabIndex = 9;
		buttonCancel.Text = "Cancel";
		buttonCancel.UseVisualStyleBackColor = true;
		buttonCancel.Click += buttonCancel_Click;
		buttonOk.Location = new System.Drawing.Point(12, 117);
		buttonOk.Name = "buttonOk";
		buttonOk.Size = new System.Drawing.Size(75, 23);
		buttonOk.TabIndex = 8;
		buttonOk.Text = "OK";
		buttonOk.UseVisualStyleBackColor = true;
		buttonOk.Click += buttonOk_Click;
		checkKeepMoveSpeed.AutoSize = true;
		checkKeepMoveSpeed.Location = new System.Drawing.Point(12, 35);
		checkKeepMoveSpeed.Name = "checkKeepMoveSpeed";
		checkKeepMoveSpeed.Size = new System.Drawing.Size(132, 17);
		checkKeepMoveSpeed.TabIndex = 10;
		checkKeepMoveSpeed.Text = "Keep Move Speed Setting";
		checkKeepMoveSpeed.UseVisualStyleBackColor = true;
		checkKeepMoveSpeed.CheckedChanged += checkKeepMoveSpeed_CheckedChanged;
		checkKeepRotSpeed.AutoSize = true;
		checkKeepRotSpeed.Location = new System.Drawing.Point(12, 58);
		checkKeepRotSpeed.Name = "checkKeepRotSpeed";
		checkKeepRotSpeed.Size = new System.Drawing.Size(142, 17);
		checkKeepRotSpeed.TabIndex = 11;
		checkKeepRotSpeed.Text = "Keep Rotation Sensitivity";
		checkKeepRotSpeed.UseVisualStyleBackColor = true;
		checkKeepRotSpeed.Visible = false;
		checkKeepRotSpeed.CheckedChanged += checkKeepRotSpeed_CheckedChanged;
		checkKeepZStrafeSpeed.AutoSize = true;
		checkKeepZStrafeSpeed.Location = new System.Drawing.Point(12, 81);
		checkKeepZStrafeSpeed.Name = "checkKeepZStrafeSpeed";
		checkKeepZStrafeSpeed.Size = new System.Drawing.Size(129, 17);
		checkKeepZStrafeSpeed.TabIndex = 12;
		checkKeepZStrafeSpeed.Text = "Keep Z Strafe Setting";
		checkKeepZStrafeSpeed.UseVisualStyleBackColor = true;
		checkKeepZStrafeSpeed.Visible = false;
		AcceptButton = buttonOk;
		AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = buttonCancel;
		ClientSize = new System.Drawing.Size(180, 152);
		Controls.Add(checkKeepZStrafeSpeed);
		Controls.Add(checkKeepRotSpeed);
		Controls.Add(checkKeepMoveSpeed);
		Controls.Add(buttonCancel);
		Controls.Add(buttonOk);
		Controls.Add(checkKeepFOV);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "ResetCameraForm";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Reset Camera";
		ResumeLayout(false);
		PerformLayout();
	}

	void buttonCancel_Click(object sender, EventArgs e)
	{
	}

	void buttonOk_Click(object sender, EventArgs e)
	{
	}

	void checkKeepMoveSpeed_CheckedChanged(object sender, EventArgs e)
	{
	}

	void checkKeepRotSpeed_CheckedChanged(object sender, EventArgs e)
	{
	}
}
