/*
 * Shows a checklist dialog for a chart form and, on OK, applies the list back to that form. The
 * owner's CurrElement picks the action: in one mode every item's checked state goes to
 * UpdateRecordFlag. Otherwise each checked item's id goes to ModifyStudy, ToggleStudy, ClearRecord
 * or ClearNthMatchingRecord. The caller fills ElementList and may retitle OkButton before showing
 * the dialog. The owner's panel is cleared after the loop.
 */
using System;
using System.Windows.Forms;
using CalmeTra;
using System.Drawing;
using System.ComponentModel;

namespace ColorPickerUi
{
    internal class ElementSelectForm : Form
    {
        private Panel listPanel;
        private Button cancelButton;
        public CheckedListBox ElementList;
        public Button OkButton;
        private Panel buttonPanel;
        /// <summary>
        /// The owner form whose CurrElement, isModify and record or study methods decide what
        /// OkButton_Click does.
        /// </summary>
        private FrmChartNew chartForm;
        private IContainer components = null;
        public ElementSelectForm(FrmChartNew owner)
        {
            InitializeComponent();
            chartForm = owner;
            BackColor = Constants.MODULE_BACK_COLOR;
            ForeColor = Constants.MODULE_FORE_COLOR;
            OkButton.BackColor = Constants.MODULE_BACK_COLOR;
            OkButton.ForeColor = Constants.MODULE_FORE_COLOR;
            cancelButton.BackColor = Constants.MODULE_BACK_COLOR;
            cancelButton.ForeColor = Constants.MODULE_FORE_COLOR;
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
            listPanel = new Panel();
            ElementList = new CheckedListBox();
            OkButton = new Button();
            cancelButton = new Button();
            buttonPanel = new Panel();
            listPanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            listPanel.BackColor = Color.Black;
            listPanel.Controls.Add(ElementList);
            listPanel.Dock = DockStyle.Fill;
            listPanel.Location = new Point(0, 0);
            listPanel.Name = EmbeddedStringTable.ReadString(18203);
            listPanel.Size = new Size(178, 151);
            listPanel.TabIndex = 0;
            ElementList.BackColor = Color.Black;
            ElementList.CheckOnClick = true;
            ElementList.Dock = DockStyle.Fill;
            ElementList.ForeColor = Color.Silver;
            ElementList.FormattingEnabled = true;
            ElementList.Location = new Point(0, 0);
            ElementList.Name = EmbeddedStringTable.ReadString(20357);
            ElementList.Size = new Size(178, 151);
            ElementList.TabIndex = 3;
            OkButton.BackColor = SystemColors.ButtonFace;
            OkButton.Location = new Point(9, 6);
            OkButton.Name = EmbeddedStringTable.ReadString(20396);
            OkButton.Size = new Size(56, 23);
            OkButton.TabIndex = 1;
            OkButton.Text = EmbeddedStringTable.ReadString(35);
            OkButton.UseVisualStyleBackColor = false;
            OkButton.Click += new EventHandler(OkButton_Click);
            cancelButton.BackColor = SystemColors.ButtonFace;
            cancelButton.Location = new Point(78, 6);
            cancelButton.Name = EmbeddedStringTable.ReadString(20413);
            cancelButton.Size = new Size(52, 23);
            cancelButton.TabIndex = 2;
            cancelButton.Text = EmbeddedStringTable.ReadString(2311);
            cancelButton.UseVisualStyleBackColor = false;
            cancelButton.Click += new EventHandler(CancelButton_Click);
            buttonPanel.Controls.Add(OkButton);
            buttonPanel.Controls.Add(cancelButton);
            buttonPanel.Dock = DockStyle.Bottom;
            buttonPanel.Location = new Point(0, 116);
            buttonPanel.Name = EmbeddedStringTable.ReadString(19479);
            buttonPanel.Size = new Size(178, 35);
            buttonPanel.TabIndex = 3;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(0, 102, 102);
            ClientSize = new Size(178, 151);
            Controls.Add(buttonPanel);
            Controls.Add(listPanel);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = EmbeddedStringTable.ReadString(20438);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = EmbeddedStringTable.ReadString(13723);
            listPanel.ResumeLayout(false);
            buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
        private void OkButton_Click(object sender, EventArgs e)
        {
            for (int index = ElementList.Items.Count - 1; index >= 0; index--)
            {
                // This runs inside the loop, so an empty list leaves DialogResult unset and the
                // dialog open, yet ClearPanel still runs.
                DialogResult = DialogResult.OK;
                if (chartForm.CurrElement == EmbeddedStringTable.ReadString(13750))
                {
                    chartForm.UpdateRecordFlag(index, ElementList.GetItemChecked(index));
                }
                else if (ElementList.GetItemChecked(index))
                {
                    // The id is the text before the first period, so an item "12.Name" yields 12;
                    // text without a leading integer makes Convert.ToInt32 throw.
                    int id = Convert.ToInt32(ElementList.Items[index].ToString().Split('.')[0]);
                    if (chartForm.CurrElement == EmbeddedStringTable.ReadString(713))
                    {
                        if (chartForm.isModify)
                            chartForm.ModifyStudy(id);
                        else
                            chartForm.ToggleStudy(id, true);
                    }
                    else if (OkButton.Text == EmbeddedStringTable.ReadString(756))
                    {
                        chartForm.ClearRecord(id);
                    }
                    else
                    {
                        chartForm.ClearNthMatchingRecord(id);
                    }
                }
            }
            chartForm.ClearPanel();
        }
        private void CancelButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
