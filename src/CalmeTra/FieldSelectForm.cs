using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace CalmeTra
{
    /// <summary>
    /// Lists the quote fields and functions a Condition Tracker expression can use.
    /// </summary>
    internal class FieldSelectForm : Form
    {
        public ListBox AdvSelInstName;
        public ListBox AdvDExpInstName;
        private IContainer components = null;
        public FieldSelectForm(Condition_Tracker owner)
        {
            InitializeComponent();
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
            AdvSelInstName = new ListBox();
            AdvDExpInstName = new ListBox();
            SuspendLayout();
            AdvSelInstName.Dock = DockStyle.Fill;
            AdvSelInstName.FormattingEnabled = true;
            AdvSelInstName.Items.AddRange(new object[] { "O", "LTP", "BUYQTY", "SELLQTY", "ATV", "LTQ", "LTT", "AVGPRICE", "PCLOSE", "HLOC.HIGH", "HLOC.LOW",
                "SNAPQUOTE.BUYRATE", "SNAPQUOTE.SELLRATE", "SNAPQUOTE.BUYORDQTY", "SNAPQUOTE.SELLORDQTY", "SNAPQUOTE.BUYNOOFORD", "SNAPQUOTE.SELLNOOFORD",
                "OPENINTEREST", "YHIGH", "YLOW", "CASHDELVOL", "CASHAVGDELPERC" });
            AdvSelInstName.Location = new Point(0, 0);
            AdvSelInstName.Name = "AdvSelInstName";
            AdvSelInstName.Size = new Size(178, 251);
            AdvSelInstName.TabIndex = 0;
            AdvDExpInstName.Dock = DockStyle.Bottom;
            AdvDExpInstName.FormattingEnabled = true;
            AdvDExpInstName.Items.AddRange(new object[] { "MyMin", "MyMax", "MySin" });
            AdvDExpInstName.Location = new Point(0, 251);
            AdvDExpInstName.Name = "AdvDExpInstName";
            AdvDExpInstName.Size = new Size(178, 56);
            AdvDExpInstName.TabIndex = 1;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(178, 307);
            Controls.Add(AdvSelInstName);
            Controls.Add(AdvDExpInstName);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FieldSelectForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Fields";
            FormClosing += new FormClosingEventHandler(FieldSelectForm_FormClosing);
            ResumeLayout(false);
        }
        private void FieldSelectForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.UserClosing)
                return;
            e.Cancel = true;
            Hide();
        }
    }
}
