using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    // Price alerts: the converter hands every tick to CheckforTarget.
    public class frmPriceAlerts : DockContent
    {
        private BroadCastConverterObj converter;
        internal ListView alertList;
        internal TextBox exchBox;
        internal TextBox codeBox;
        internal ComboBox conditionBox;
        internal TextBox targetBox;
        internal Button addButton;

        public frmPriceAlerts(BroadCastConverterObj bc)
        {
            InitializeComponent();
            converter = bc;
            converter.PriceAlertForm = this;
        }

        internal void CheckforTarget(IBcastCompleteRec rec)
        {
            foreach (ListViewItem item in alertList.Items)
            {
                if (item.Tag == null || item.Text[0] != rec.ExchChar || item.SubItems[1].Text != rec.ScripCode.ToString())
                    continue;
                float target = (float)item.Tag;
                bool above = item.SubItems[2].Text == ">=";
                if ((above && rec.LTP >= target) || (!above && rec.LTP <= target))
                {
                    item.Tag = null;
                    item.SubItems[4].Text = rec.LTP.ToString("0.00") + " " + DateTime.Now.ToString("HH:mm:ss");
                    item.ForeColor = Color.Red;
                }
            }
        }

        private void addButton_Click(object sender, EventArgs e)
        {
            float target;
            int code;
            if (exchBox.Text.Length == 0 || !int.TryParse(codeBox.Text, out code) || !float.TryParse(targetBox.Text, out target))
                return;
            ListViewItem item = new ListViewItem(new string[] { exchBox.Text.Substring(0, 1).ToUpper(), code.ToString(), conditionBox.Text, target.ToString("0.00"), "" });
            item.Tag = target;
            alertList.Items.Add(item);
        }

        private void InitializeComponent()
        {
            this.alertList = new System.Windows.Forms.ListView();
            this.exchBox = new System.Windows.Forms.TextBox();
            this.codeBox = new System.Windows.Forms.TextBox();
            this.conditionBox = new System.Windows.Forms.ComboBox();
            this.targetBox = new System.Windows.Forms.TextBox();
            this.addButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // alertList
            // 
            this.alertList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.alertList.Columns.Add("Exch", 40);
            this.alertList.Columns.Add("Code", 70);
            this.alertList.Columns.Add("If", 35);
            this.alertList.Columns.Add("Target", 70);
            this.alertList.Columns.Add("Hit", 120);
            this.alertList.FullRowSelect = true;
            this.alertList.Location = new System.Drawing.Point(4, 32);
            this.alertList.Name = "alertList";
            this.alertList.Size = new System.Drawing.Size(352, 200);
            this.alertList.View = System.Windows.Forms.View.Details;
            // 
            // exchBox
            // 
            this.exchBox.Location = new System.Drawing.Point(4, 6);
            this.exchBox.MaxLength = 1;
            this.exchBox.Name = "exchBox";
            this.exchBox.Size = new System.Drawing.Size(30, 20);
            // 
            // codeBox
            // 
            this.codeBox.Location = new System.Drawing.Point(40, 6);
            this.codeBox.Name = "codeBox";
            this.codeBox.Size = new System.Drawing.Size(80, 20);
            // 
            // conditionBox
            // 
            this.conditionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.conditionBox.Items.AddRange(new object[] { ">=", "<=" });
            this.conditionBox.Location = new System.Drawing.Point(126, 6);
            this.conditionBox.Name = "conditionBox";
            this.conditionBox.SelectedIndex = 0;
            this.conditionBox.Size = new System.Drawing.Size(45, 21);
            // 
            // targetBox
            // 
            this.targetBox.Location = new System.Drawing.Point(177, 6);
            this.targetBox.Name = "targetBox";
            this.targetBox.Size = new System.Drawing.Size(80, 20);
            // 
            // addButton
            // 
            this.addButton.Location = new System.Drawing.Point(263, 5);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(60, 22);
            this.addButton.Text = "Add";
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // frmPriceAlerts
            // 
            this.ClientSize = new System.Drawing.Size(360, 236);
            this.Controls.Add(this.alertList);
            this.Controls.Add(this.exchBox);
            this.Controls.Add(this.codeBox);
            this.Controls.Add(this.conditionBox);
            this.Controls.Add(this.targetBox);
            this.Controls.Add(this.addButton);
            this.Name = "frmPriceAlerts";
            this.Text = "Price Alerts";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
