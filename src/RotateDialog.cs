/*
 * Rotates the model from a dialog: OK reads an axis and either a quarter-turn count or a typed
 * angle, then rotates the active selection if the selection tool holds one, otherwise records an
 * undo snapshot and rotates the whole document. UndoManager keeps cloned document snapshots in
 * undo and redo lists used as stacks, newest last, bounded by the UndoLimit option. Quintuple is a
 * five-value holder like Pair, and StreamCipher rewrites a byte array in place for
 * StringResources.
 */
using Paint3D.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Vector3 = Paint3D.Utilities.Vector3;

internal sealed class RotateDialog : Form {
    public RotateDialog() {
        InitializeComponent();
    }

    protected override void Dispose(bool disposing) {
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// X axis and 90 degrees start checked, so pressing OK at once rotates one quarter turn about
    /// X; the angle box starts disabled. AcceptButton and CancelButton map Enter and Escape to the
    /// OK and Cancel buttons.
    /// </summary>
    private void InitializeComponent() {
        this.cancelButton = new System.Windows.Forms.Button();
        this.okButton = new System.Windows.Forms.Button();
        this.xAxisRadioButton = new System.Windows.Forms.RadioButton();
        this.yAxisRadioButton = new System.Windows.Forms.RadioButton();
        this.zAxisRadioButton = new System.Windows.Forms.RadioButton();
        this.rotate270RadioButton = new System.Windows.Forms.RadioButton();
        this.rotate180RadioButton = new System.Windows.Forms.RadioButton();
        this.rotate90RadioButton = new System.Windows.Forms.RadioButton();
        this.axisGroupBox = new System.Windows.Forms.GroupBox();
        this.angleGroupBox = new System.Windows.Forms.GroupBox();
        this.label1 = new System.Windows.Forms.Label();
        this.angleTextBox = new System.Windows.Forms.TextBox();
        this.customAngleRadioButton = new System.Windows.Forms.RadioButton();
        this.pictureBox = new System.Windows.Forms.PictureBox();
        this.axisGroupBox.SuspendLayout();
        this.angleGroupBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
        this.SuspendLayout();
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(128, 138);
        this.cancelButton.Name = StringResources.GetString(-1142229001);
        this.cancelButton.Size = new System.Drawing.Size(110, 23);
        this.cancelButton.TabIndex = 15;
        this.cancelButton.Text = StringResources.GetString(-1142229055);
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
        this.okButton.Location = new System.Drawing.Point(12, 138);
        this.okButton.Name = StringResources.GetString(-1142229473);
        this.okButton.Size = new System.Drawing.Size(110, 23);
        this.okButton.TabIndex = 14;
        this.okButton.Text = StringResources.GetString(-1142229010);
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        this.xAxisRadioButton.AutoSize = true;
        this.xAxisRadioButton.Checked = true;
        this.xAxisRadioButton.Location = new System.Drawing.Point(6, 19);
        this.xAxisRadioButton.Name = StringResources.GetString(-1142242393);
        this.xAxisRadioButton.Size = new System.Drawing.Size(32, 17);
        this.xAxisRadioButton.TabIndex = 16;
        this.xAxisRadioButton.TabStop = true;
        this.xAxisRadioButton.Text = StringResources.GetString(-1142242382);
        this.xAxisRadioButton.UseVisualStyleBackColor = true;
        this.yAxisRadioButton.AutoSize = true;
        this.yAxisRadioButton.Location = new System.Drawing.Point(6, 42);
        this.yAxisRadioButton.Name = StringResources.GetString(-1142242374);
        this.yAxisRadioButton.Size = new System.Drawing.Size(32, 17);
        this.yAxisRadioButton.TabIndex = 17;
        this.yAxisRadioButton.Text = StringResources.GetString(-1142242411);
        this.yAxisRadioButton.UseVisualStyleBackColor = true;
        this.zAxisRadioButton.AutoSize = true;
        this.zAxisRadioButton.Location = new System.Drawing.Point(6, 65);
        this.zAxisRadioButton.Name = StringResources.GetString(-1142242403);
        this.zAxisRadioButton.Size = new System.Drawing.Size(32, 17);
        this.zAxisRadioButton.TabIndex = 18;
        this.zAxisRadioButton.Text = StringResources.GetString(-1142242456);
        this.zAxisRadioButton.UseVisualStyleBackColor = true;
        this.rotate270RadioButton.AutoSize = true;
        this.rotate270RadioButton.Location = new System.Drawing.Point(10, 65);
        this.rotate270RadioButton.Name = StringResources.GetString(-1142242448);
        this.rotate270RadioButton.Size = new System.Drawing.Size(47, 17);
        this.rotate270RadioButton.TabIndex = 23;
        this.rotate270RadioButton.Text = StringResources.GetString(-1142242486);
        this.rotate270RadioButton.UseVisualStyleBackColor = true;
        this.rotate180RadioButton.AutoSize = true;
        this.rotate180RadioButton.Location = new System.Drawing.Point(10, 42);
        this.rotate180RadioButton.Name = StringResources.GetString(-1142242467);
        this.rotate180RadioButton.Size = new System.Drawing.Size(47, 17);
        this.rotate180RadioButton.TabIndex = 22;
        this.rotate180RadioButton.Text = StringResources.GetString(-1142242505);
        this.rotate180RadioButton.UseVisualStyleBackColor = true;
        this.rotate90RadioButton.AutoSize = true;
        this.rotate90RadioButton.Checked = true;
        this.rotate90RadioButton.Location = new System.Drawing.Point(10, 19);
        this.rotate90RadioButton.Name = StringResources.GetString(-1142242502);
        this.rotate90RadioButton.Size = new System.Drawing.Size(41, 17);
        this.rotate90RadioButton.TabIndex = 21;
        this.rotate90RadioButton.TabStop = true;
        this.rotate90RadioButton.Text = StringResources.GetString(-1142242541);
        this.rotate90RadioButton.UseVisualStyleBackColor = true;
        this.axisGroupBox.Controls.Add(this.xAxisRadioButton);
        this.axisGroupBox.Controls.Add(this.yAxisRadioButton);
        this.axisGroupBox.Controls.Add(this.zAxisRadioButton);
        this.axisGroupBox.Location = new System.Drawing.Point(12, 12);
        this.axisGroupBox.Name = StringResources.GetString(-1142242075);
        this.axisGroupBox.Size = new System.Drawing.Size(110, 88);
        this.axisGroupBox.TabIndex = 24;
        this.axisGroupBox.TabStop = false;
        this.axisGroupBox.Text = StringResources.GetString(-1142242056);
        this.angleGroupBox.Controls.Add(this.label1);
        this.angleGroupBox.Controls.Add(this.angleTextBox);
        this.angleGroupBox.Controls.Add(this.customAngleRadioButton);
        this.angleGroupBox.Controls.Add(this.pictureBox);
        this.angleGroupBox.Controls.Add(this.rotate90RadioButton);
        this.angleGroupBox.Controls.Add(this.rotate180RadioButton);
        this.angleGroupBox.Controls.Add(this.rotate270RadioButton);
        this.angleGroupBox.Location = new System.Drawing.Point(128, 12);
        this.angleGroupBox.Name = StringResources.GetString(-1142242092);
        this.angleGroupBox.Size = new System.Drawing.Size(110, 111);
        this.angleGroupBox.TabIndex = 25;
        this.angleGroupBox.TabStop = false;
        this.angleGroupBox.Text = StringResources.GetString(-1142242136);
        this.label1.AutoSize = true;
        this.label1.Location = new System.Drawing.Point(72, 88);
        this.label1.Name = StringResources.GetString(-1142242171);
        this.label1.Size = new System.Drawing.Size(11, 13);
        this.label1.TabIndex = 29;
        this.label1.Text = StringResources.GetString(-1142242150);
        this.angleTextBox.Enabled = false;
        this.angleTextBox.Location = new System.Drawing.Point(30, 85);
        this.angleTextBox.Name = StringResources.GetString(-1142242206);
        this.angleTextBox.Size = new System.Drawing.Size(40, 20);
        this.angleTextBox.TabIndex = 28;
        this.angleTextBox.Text = StringResources.GetString(-1142242182);
        this.customAngleRadioButton.AutoSize = true;
        this.customAngleRadioButton.Location = new System.Drawing.Point(10, 88);
        this.customAngleRadioButton.Name = StringResources.GetString(-1142242237);
        this.customAngleRadioButton.Size = new System.Drawing.Size(14, 13);
        this.customAngleRadioButton.TabIndex = 27;
        this.customAngleRadioButton.UseVisualStyleBackColor = true;
        this.customAngleRadioButton.CheckedChanged += new System.EventHandler(this.customAngleRadioButton_CheckedChanged);
        this.pictureBox.Image = ImageResources.GetBitmap25();
        this.pictureBox.Location = new System.Drawing.Point(59, 32);
        this.pictureBox.Name = StringResources.GetString(-1142242265);
        this.pictureBox.Size = new System.Drawing.Size(45, 27);
        this.pictureBox.TabIndex = 26;
        this.pictureBox.TabStop = false;
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(250, 173);
        this.Controls.Add(this.angleGroupBox);
        this.Controls.Add(this.axisGroupBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.okButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = StringResources.GetString(-1142242301);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = StringResources.GetString(-1142242276);
        this.axisGroupBox.ResumeLayout(false);
        this.axisGroupBox.PerformLayout();
        this.angleGroupBox.ResumeLayout(false);
        this.angleGroupBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
        this.ResumeLayout(false);
    }

    private void okButton_Click(object sender, EventArgs e) {
        Axis axis;
        if (this.xAxisRadioButton.Checked) {
            axis = Axis.X;
        } else if (this.yAxisRadioButton.Checked) {
            axis = Axis.Y;
        } else {
            axis = Axis.Z;
        }
        // turns counts quarter turns; the value 4 marks the custom-angle choice rather than a full
        // turn, and then the typed angle is used instead.
        int turns;
        if (this.rotate90RadioButton.Checked) {
            turns = 1;
        } else if (this.rotate180RadioButton.Checked) {
            turns = 2;
        } else if (this.rotate270RadioButton.Checked) {
            turns = 3;
        } else {
            turns = 4;
        }
        float angle = 0f;
        // Only the custom case parses the text, using current-culture rules; on failure a warning
        // appears and the dialog stays open. For presets angle stays 0 and is unused.
        if ((turns == 4) && !float.TryParse(this.angleTextBox.Text, out angle)) {
            MessageBox.Show(StringResources.GetString(-1142241823), StringResources.GetString(-1142228950), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        } else {
            // With a selection present only the selection rotates, and its preview and size text
            // are refreshed afterwards so they match the new shape.
            if (AppContext.GetActiveTool() is SelectionTool && ((SelectionTool)AppContext.GetActiveTool()).HasSelection()) {
                SelectionTool activeTool = (SelectionTool)AppContext.GetActiveTool();
                if (turns == 4) {
                    activeTool.GetSelection().Rotate(axis, angle);
                } else {
                    activeTool.GetSelection().Rotate90(axis, turns);
                }
                activeTool.RefreshPreview();
                activeTool.UpdateSizeText();
            } else {
                // The snapshot is taken before rotating, so Undo brings back the unrotated model.
                AppContext.GetEditorState().GetUndoManager().RecordChange();
                if (turns == 4) {
                    AppContext.GetDocument().Rotate(axis, angle);
                } else {
                    AppContext.GetDocument().Rotate90(axis, turns);
                }
                AppContext.GetEditorState().SetLayer(AppContext.GetEditorState().GetLayer());
            }
            base.Close();
        }
    }

    private void cancelButton_Click(object sender, EventArgs e) {
        this.Close();
    }

    private void customAngleRadioButton_CheckedChanged(object sender, EventArgs e) {
        // CheckedChanged fires on both check and uncheck, so choosing a preset disables the box
        // again.
        this.angleTextBox.Enabled = this.customAngleRadioButton.Checked;
    }

    private IContainer components;
    private Button cancelButton;
    private Button okButton;
    private RadioButton xAxisRadioButton;
    private RadioButton yAxisRadioButton;
    private RadioButton zAxisRadioButton;
    private RadioButton rotate270RadioButton;
    private RadioButton rotate180RadioButton;
    private RadioButton rotate90RadioButton;
    private GroupBox axisGroupBox;
    private GroupBox angleGroupBox;
    private PictureBox pictureBox;
    private TextBox angleTextBox;
    private RadioButton customAngleRadioButton;
    private Label label1;
}

internal sealed class UndoManager {
    /// <summary>
    /// Set true by every recorded change, undo and redo; callers reset it through SetModified.
    /// </summary>
    private bool modified;
    private List<VoxelGrid> undoList = new List<VoxelGrid>();
    private List<VoxelGrid> redoList = new List<VoxelGrid>();

    public bool IsModified() {
        return modified;
    }

    public void SetModified(bool value) {
        modified = value;
    }

    public bool CanUndo() {
        return undoList.Count > 0;
    }
    public bool CanRedo() {
        return redoList.Count > 0;
    }
    /// <summary>
    /// Call before changing the document: it pushes a clone of the current state and discards redo
    /// history, since a new edit replaces it.
    /// </summary>
    public void RecordChange() {
        AddHistory(true);
    }
    /// <summary>
    /// Redo passes false so the remaining redo states survive its push onto undo.
    /// </summary>
    private void AddHistory(bool clearRedo) {
        StackAdd<VoxelGrid>(undoList, AppContext.GetDocument().Clone(), AppContext.GetOptions().UndoLimit);
        if (clearRedo) {
            redoList.Clear();
        }
        SetModified(true);
    }

    private void AddRedo() {
        StackAdd<VoxelGrid>(redoList, AppContext.GetDocument().Clone(), AppContext.GetOptions().UndoLimit);
        SetModified(true);
    }

    /// <summary>
    /// Requires CanUndo, since StackPop throws on an empty list. The current state is pushed onto
    /// redo before the newest undo snapshot becomes the document.
    /// </summary>
    public void Undo() {
        AddRedo();
        // Scale, name and compression are kept from the current document so undo changes only the
        // model contents.
        Vector3 scale = AppContext.GetDocument().GetScale();
        string name = AppContext.GetDocument().GetName();
        ModelCompression compression = AppContext.GetDocument().GetCompression();
        AppContext.SetDocument(StackPop<VoxelGrid>(undoList));
        AppContext.GetDocument().SetScale(scale);
        AppContext.GetDocument().SetName(name);
        AppContext.GetDocument().SetCompression(compression);
    }

    /// <summary>
    /// Mirror of Undo and requires CanRedo: the current state goes to undo without clearing redo,
    /// and scale, name and compression carry over the same way.
    /// </summary>
    public void Redo() {
        AddHistory(false);
        Vector3 scale = AppContext.GetDocument().GetScale();
        string name = AppContext.GetDocument().GetName();
        ModelCompression compression = AppContext.GetDocument().GetCompression();
        AppContext.SetDocument(StackPop<VoxelGrid>(redoList));
        AppContext.GetDocument().SetScale(scale);
        AppContext.GetDocument().SetName(name);
        AppContext.GetDocument().SetCompression(compression);
    }

    /// <summary>
    /// A limit of 0 clears the list and drops h; -1 means no bound. Otherwise the oldest entries at
    /// index 0 go first, e.g. limit 3 with 3 entries removes one, then adds, keeping 3.
    /// </summary>
    private static void StackAdd<T>(List<T> list, T h, int limit) {
        if (limit == 0) {
            list.Clear();
        } else {
            if (limit != -1) {
                while (list.Count >= limit) {
                    list.RemoveAt(0);
                }
            }
            list.Add(h);
        }
    }

    private static T StackPop<T>(List<T> list) {
        // The last element is the most recent push; an empty list throws here.
        T h = list[list.Count - 1];
        list.RemoveAt(list.Count - 1);
        return h;
    }

}

/// <summary>
/// Five-value counterpart of Pair with the same equality, hashing and ToString layout.
/// </summary>
internal sealed class Quintuple<T0, T1, T2, T3, T4> {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T0 item1;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T1 item2;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T2 item3;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T3 item4;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly T4 item5;

    [DebuggerHidden]
    public Quintuple(T0 item1, T1 item2, T2 item3, T3 item4, T4 item5) {
        this.item1 = item1;
        this.item2 = item2;
        this.item3 = item3;
        this.item4 = item4;
        this.item5 = item5;
    }

    public T0 GetFirst() {
        return this.item1;
    }

    public T1 GetSecond() {
        return this.item2;
    }

    public T2 GetThird() {
        return this.item3;
    }

    public T3 GetFourth() {
        return this.item4;
    }

    public T4 GetFifth() {
        return this.item5;
    }

    [DebuggerHidden]
    public override string ToString() {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(StringResources.GetString(-1142249434));
        stringBuilder.Append(this.item1);
        stringBuilder.Append(StringResources.GetString(-1142249429));
        stringBuilder.Append(this.item2);
        stringBuilder.Append(StringResources.GetString(-1142249416));
        stringBuilder.Append(this.item3);
        stringBuilder.Append(StringResources.GetString(-1142249459));
        stringBuilder.Append(this.item4);
        stringBuilder.Append(StringResources.GetString(-1142249454));
        stringBuilder.Append(this.item5);
        stringBuilder.Append(StringResources.GetString(-1142249379));
        return stringBuilder.ToString();
    }

    [DebuggerHidden]
    public override bool Equals(object obj) {
        Quintuple<T0, T1, T2, T3, T4> quintuple = obj as Quintuple<T0, T1, T2, T3, T4>;
        return quintuple != null && EqualityComparer<T0>.Default.Equals(this.item1, quintuple.item1) && EqualityComparer<T1>.Default.Equals(this.item2, quintuple.item2) && EqualityComparer<T2>.Default.Equals(this.item3, quintuple.item3) && EqualityComparer<T3>.Default.Equals(this.item4, quintuple.item4) && EqualityComparer<T4>.Default.Equals(this.item5, quintuple.item5);
    }

    [DebuggerHidden]
    public override int GetHashCode() {
        int num = 1241682090;
        int hashCode1 = -1521134295 * num + EqualityComparer<T0>.Default.GetHashCode(this.item1);
        int hashCode2 = -1521134295 * hashCode1 + EqualityComparer<T1>.Default.GetHashCode(this.item2);
        int hashCode3 = -1521134295 * hashCode2 + EqualityComparer<T2>.Default.GetHashCode(this.item3);
        int hashCode4 = -1521134295 * hashCode3 + EqualityComparer<T3>.Default.GetHashCode(this.item4);
        return -1521134295 * hashCode4 + EqualityComparer<T4>.Default.GetHashCode(this.item5);
    }
}

internal static class StreamCipher {
    /// <summary>
    /// The result is the same array as data, overwritten in place; only key bytes 0 to 2 are read.
    /// </summary>
    public static byte[] Transform(byte[] key, byte[] data) {
        byte keyByte = key[1];
        int length = data.Length;
        // + binds tighter than ^, so this is (length + 11) ^ (key[1] + 7) cut to a byte; e.g.
        // length 4 and key[1] 1 give 15 ^ 8 = 7.
        byte previous = (byte)((length) + 11 ^ (keyByte) + 7);
        uint state = (uint)(((key[0]) | (key[2] << 8)) + ((previous) << 3));
        ushort bits = 0;
        for (int index = 0; index < length; ++index) {
            // A new 16-bit value is drawn every second byte: its low byte masks the even index and
            // its high byte, kept in bits, masks the following odd index.
            if ((index & 1) == 0) {
                // Linear congruential step on the 32-bit state; only the upper 16 bits are used.
                state = (uint)state * 214013U + 2531011U;
                bits = (ushort)(state >> 16);
            }
            uint current = (uint)bits;
            ushort remaining = (ushort)((uint)bits >> 8);
            byte low = (byte)current;
            byte input = data[index];
            data[index] = (byte)((int)input ^ (int)keyByte ^ ((int)previous + 3 & (int)byte.MaxValue) ^ (int)low);
            // previous takes the untransformed input byte, so each output depends on the byte
            // before it.
            previous = input;
            bits = (ushort)remaining;
        }
        return data;
    }
}
