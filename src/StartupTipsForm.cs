/*
 * Startup tips dialog whose check box mirrors the ShowStartupTips option: the constructor loads
 * the saved value, and each click writes it back, first showing a notice when the box is cleared.
 * OK closes the form and, as the cancel button, also answers Escape.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

sealed class StartupTipsForm : Form
{
	System.ComponentModel.IContainer components;
	Button buttonOk;
	Label label1;
	Label label2;
	Label label3;
	Panel panelTips;
	CheckBox checkShow;

	public StartupTipsForm()
	{
		InitializeComponent();
		checkShow.Checked = AppContext.GetOptions().ShowStartupTips;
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

	private void InitializeComponent()
	{
		buttonOk = new Button();
		label1 = new Label();
		label2 = new Label();
		label3 = new Label();
		panelTips = new Panel();
		checkShow = new CheckBox();
		panelTips.SuspendLayout();
		SuspendLayout();
		buttonOk.DialogResult = DialogResult.Cancel;
		buttonOk.Location = new Point(88, 250);
		buttonOk.Name = "buttonOk";
		buttonOk.Size = new Size(75, 23);
		buttonOk.TabIndex = 4;
		buttonOk.Text = "OK";
		buttonOk.UseVisualStyleBackColor = true;
		buttonOk.Click += buttonOk_Click;
		label1.Location = new Point(3, 4);
		label1.Name = "labelLine0";
		label1.Size = new Size(220, 66);
		label1.TabIndex = 5;
		label1.Text = "Welcome to Paint3D, a simple 3D voxel model editor by Alex Sample.";
		label2.Location = new Point(3, 70);
		label2.Name = "labelLine1";
		label2.Size = new Size(220, 66);
		label2.TabIndex = 6;
		label2.Text = "- Get started by using File -> New Model to create a new model and select a model size. You can save your creation using File -> Export.";
		label3.Location = new Point(3, 136);
		label3.Name = "labelLine2";
		label3.Size = new Size(220, 53);
		label3.TabIndex = 7;
		label3.Text = "- You can find help and more tips using Help -> Documentation or on Paint3D's website.";
		panelTips.BackColor = SystemColors.ControlLightLight;
		panelTips.Controls.Add(label2);
		panelTips.Controls.Add(label3);
		panelTips.Controls.Add(label1);
		panelTips.Location = new Point(12, 12);
		panelTips.Name = "panel1";
		panelTips.Size = new Size(226, 195);
		panelTips.TabIndex = 8;
		checkShow.AutoSize = true;
		checkShow.Checked = true;
		checkShow.CheckState = CheckState.Checked;
		checkShow.Location = new Point(12, 213);
		checkShow.Name = "checkShowStartupTips";
		checkShow.Size = new Size(122, 17);
		checkShow.TabIndex = 9;
		checkShow.Text = "Show Startup Tips";
		checkShow.UseVisualStyleBackColor = true;
		checkShow.Click += checkShow_CheckedChanged;
		AcceptButton = buttonOk;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = buttonOk;
		ClientSize = new Size(250, 285);
		Controls.Add(checkShow);
		Controls.Add(panelTips);
		Controls.Add(buttonOk);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "StartupForm";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterParent;
		Text = "Startup Tips";
		panelTips.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	void buttonOk_Click(object sender, EventArgs e)
	{
		Close();
	}

	void checkShow_CheckedChanged(object sender, EventArgs e)
	{
		if (!checkShow.Checked)
		{
			MessageBox.Show("Feel free to disable this popup again if you get tired of it!", "Startup Tips", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
		}
		AppContext.GetOptions().ShowStartupTips = checkShow.Checked;
	}
}
