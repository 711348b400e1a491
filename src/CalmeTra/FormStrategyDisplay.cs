/*
 * Builds a fixed dialog of two captioned group boxes holding checkboxes, seven on the left and
 * three on the right, with no event handlers of its own. The checkboxes are internal so that other
 * code in the assembly can read or set their state.
 */
using System.Windows.Forms;
using CalmeTra;
using ColorPickerUi;
using System.ComponentModel;
using System.Drawing;

namespace CalmeTra
{
    public class FormStrategyDisplay : Form
    {
        private GroupBox leftGroupBox;
        private GroupBox rightGroupBox;
        internal CheckBox RightOption4;
        internal CheckBox RightOption2;
        internal CheckBox RightOption0;
        internal CheckBox LeftOption4;
        internal CheckBox LeftOption3;
        internal CheckBox LeftOption2;
        internal CheckBox LeftOption6;
        internal CheckBox LeftOption7;
        internal CheckBox LeftOption8;
        internal CheckBox LeftOption9;
        private IContainer components = null;
        public FormStrategyDisplay()
        {
            InitializeComponent();
            // Set after InitializeComponent so the module colours replace whatever colours the
            // layout code left.
            BackColor = Constants.MODULE_BACK_COLOR;
            ForeColor = Constants.MODULE_FORE_COLOR;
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
            leftGroupBox = new GroupBox();
            LeftOption9 = new CheckBox();
            LeftOption8 = new CheckBox();
            LeftOption7 = new CheckBox();
            LeftOption6 = new CheckBox();
            LeftOption4 = new CheckBox();
            LeftOption3 = new CheckBox();
            LeftOption2 = new CheckBox();
            RightOption4 = new CheckBox();
            RightOption2 = new CheckBox();
            rightGroupBox = new GroupBox();
            RightOption0 = new CheckBox();
            leftGroupBox.SuspendLayout();
            rightGroupBox.SuspendLayout();
            SuspendLayout();
            leftGroupBox.Controls.Add(LeftOption9);
            leftGroupBox.Controls.Add(LeftOption8);
            leftGroupBox.Controls.Add(LeftOption7);
            leftGroupBox.Controls.Add(LeftOption6);
            leftGroupBox.Controls.Add(LeftOption4);
            leftGroupBox.Controls.Add(LeftOption3);
            leftGroupBox.Controls.Add(LeftOption2);
            leftGroupBox.Location = new Point(6, 12);
            leftGroupBox.Name = EmbeddedStringTable.ReadString(20465);
            leftGroupBox.Size = new Size(154, 181);
            leftGroupBox.TabIndex = 0;
            leftGroupBox.TabStop = false;
            leftGroupBox.Text = EmbeddedStringTable.ReadString(20496);
            LeftOption8.AutoSize = true;
            LeftOption8.Location = new Point(11, 132);
            LeftOption8.Name = EmbeddedStringTable.ReadString(20523);
            LeftOption8.Size = new Size(99, 17);
            LeftOption8.TabIndex = 8;
            LeftOption8.Text = EmbeddedStringTable.ReadString(20548);
            LeftOption8.UseVisualStyleBackColor = true;
            LeftOption7.AutoSize = true;
            LeftOption7.Location = new Point(11, 109);
            LeftOption7.Name = EmbeddedStringTable.ReadString(20577);
            LeftOption7.Size = new Size(121, 17);
            LeftOption7.TabIndex = 7;
            LeftOption7.Text = EmbeddedStringTable.ReadString(20618);
            LeftOption7.UseVisualStyleBackColor = true;
            LeftOption6.AutoSize = true;
            LeftOption6.Location = new Point(11, 44);
            LeftOption6.Name = EmbeddedStringTable.ReadString(20657);
            LeftOption6.Size = new Size(118, 17);
            LeftOption6.TabIndex = 6;
            LeftOption6.Text = EmbeddedStringTable.ReadString(20694);
            LeftOption6.UseVisualStyleBackColor = true;
            LeftOption4.AutoSize = true;
            LeftOption4.Location = new Point(11, 88);
            LeftOption4.Name = EmbeddedStringTable.ReadString(20733);
            LeftOption4.Size = new Size(133, 17);
            LeftOption4.TabIndex = 4;
            LeftOption4.Text = EmbeddedStringTable.ReadString(20776);
            LeftOption4.UseVisualStyleBackColor = true;
            LeftOption3.AutoSize = true;
            LeftOption3.Location = new Point(11, 66);
            LeftOption3.Name = EmbeddedStringTable.ReadString(20825);
            LeftOption3.Size = new Size(137, 17);
            LeftOption3.TabIndex = 3;
            LeftOption3.Text = EmbeddedStringTable.ReadString(20850);
            LeftOption3.UseVisualStyleBackColor = true;
            LeftOption2.AutoSize = true;
            LeftOption2.Location = new Point(11, 23);
            LeftOption2.Name = EmbeddedStringTable.ReadString(20895);
            LeftOption2.Size = new Size(134, 17);
            LeftOption2.TabIndex = 2;
            LeftOption2.Text = EmbeddedStringTable.ReadString(20930);
            LeftOption2.UseVisualStyleBackColor = true;
            RightOption4.AutoSize = true;
            RightOption4.Location = new Point(12, 66);
            RightOption4.Name = EmbeddedStringTable.ReadString(20973);
            RightOption4.Size = new Size(112, 17);
            RightOption4.TabIndex = 4;
            RightOption4.Text = EmbeddedStringTable.ReadString(21002);
            RightOption4.UseVisualStyleBackColor = true;
            RightOption2.AutoSize = true;
            RightOption2.Location = new Point(12, 44);
            RightOption2.Name = EmbeddedStringTable.ReadString(21037);
            RightOption2.Size = new Size(128, 17);
            RightOption2.TabIndex = 2;
            RightOption2.Text = EmbeddedStringTable.ReadString(21060);
            RightOption2.UseVisualStyleBackColor = true;
            rightGroupBox.Controls.Add(RightOption4);
            rightGroupBox.Controls.Add(RightOption0);
            rightGroupBox.Controls.Add(RightOption2);
            rightGroupBox.Location = new Point(167, 12);
            rightGroupBox.Name = EmbeddedStringTable.ReadString(21101);
            rightGroupBox.Size = new Size(148, 181);
            rightGroupBox.TabIndex = 1;
            rightGroupBox.TabStop = false;
            rightGroupBox.Text = EmbeddedStringTable.ReadString(21136);
            RightOption0.AutoSize = true;
            RightOption0.Location = new Point(12, 23);
            RightOption0.Name = EmbeddedStringTable.ReadString(21173);
            RightOption0.Size = new Size(105, 17);
            RightOption0.TabIndex = 0;
            RightOption0.Text = EmbeddedStringTable.ReadString(21200);
            RightOption0.UseVisualStyleBackColor = true;
            LeftOption9.AutoSize = true;
            LeftOption9.Location = new Point(11, 155);
            LeftOption9.Name = EmbeddedStringTable.ReadString(21235);
            LeftOption9.Size = new Size(117, 17);
            LeftOption9.TabIndex = 9;
            LeftOption9.Text = EmbeddedStringTable.ReadString(21270);
            LeftOption9.UseVisualStyleBackColor = true;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(321, 205);
            Controls.Add(rightGroupBox);
            Controls.Add(leftGroupBox);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = EmbeddedStringTable.ReadString(21309);
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = EmbeddedStringTable.ReadString(21309);
            leftGroupBox.ResumeLayout(false);
            leftGroupBox.PerformLayout();
            rightGroupBox.ResumeLayout(false);
            rightGroupBox.PerformLayout();
            ResumeLayout(false);
        }
    }
}
