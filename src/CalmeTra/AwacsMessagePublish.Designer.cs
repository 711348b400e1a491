using ColorPickerUi;

namespace CalmeTra
{
    partial class AwacsMessagePublish
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBoxMessage = new System.Windows.Forms.GroupBox();
            this.buttonPublish = new System.Windows.Forms.Button();
            this.textBoxMarketMessage = new System.Windows.Forms.TextBox();
            this.groupBoxMessageType = new System.Windows.Forms.GroupBox();
            this.radioButtonOption1 = new System.Windows.Forms.RadioButton();
            this.radioButtonOption2 = new System.Windows.Forms.RadioButton();
            this.radioButtonClassB = new System.Windows.Forms.RadioButton();
            this.groupBoxDetails = new System.Windows.Forms.GroupBox();
            this.textBoxIdlePercentage = new System.Windows.Forms.TextBox();
            this.comboBoxClass = new System.Windows.Forms.ComboBox();
            this.comboBoxMo = new System.Windows.Forms.ComboBox();
            this.labelIdle = new System.Windows.Forms.Label();
            this.labelClass = new System.Windows.Forms.Label();
            this.labelMo = new System.Windows.Forms.Label();
            this.labelExchange = new System.Windows.Forms.Label();
            this.comboBoxLast = new System.Windows.Forms.ComboBox();
            this.groupBoxMessage.SuspendLayout();
            this.groupBoxMessageType.SuspendLayout();
            this.groupBoxDetails.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMessage
            // 
            this.groupBoxMessage.Controls.Add(this.buttonPublish);
            this.groupBoxMessage.Controls.Add(this.textBoxMarketMessage);
            this.groupBoxMessage.Controls.Add(this.groupBoxMessageType);
            this.groupBoxMessage.Location = new System.Drawing.Point(1, 7);
            this.groupBoxMessage.Name = EmbeddedStringTable.ReadString(14944);
            this.groupBoxMessage.Size = new System.Drawing.Size(217, 183);
            this.groupBoxMessage.TabIndex = 0;
            this.groupBoxMessage.TabStop = false;
            this.groupBoxMessage.Text = EmbeddedStringTable.ReadString(14969);
            // 
            // buttonPublish
            // 
            this.buttonPublish.Location = new System.Drawing.Point(75, 147);
            this.buttonPublish.Name = EmbeddedStringTable.ReadString(14998);
            this.buttonPublish.Size = new System.Drawing.Size(60, 25);
            this.buttonPublish.TabIndex = 52;
            this.buttonPublish.Text = EmbeddedStringTable.ReadString(15027);
            this.buttonPublish.UseVisualStyleBackColor = true;
            this.buttonPublish.Click += new System.EventHandler(this.buttonPublish_Click);
            // 
            // textBoxMarketMessage
            // 
            this.textBoxMarketMessage.Location = new System.Drawing.Point(9, 71);
            this.textBoxMarketMessage.Multiline = true;
            this.textBoxMarketMessage.Name = EmbeddedStringTable.ReadString(15042);
            this.textBoxMarketMessage.Size = new System.Drawing.Size(200, 68);
            this.textBoxMarketMessage.TabIndex = 51;
            // 
            // groupBoxMessageType
            // 
            this.groupBoxMessageType.Controls.Add(this.radioButtonOption1);
            this.groupBoxMessageType.Controls.Add(this.radioButtonOption2);
            this.groupBoxMessageType.Controls.Add(this.radioButtonClassB);
            this.groupBoxMessageType.Location = new System.Drawing.Point(9, 19);
            this.groupBoxMessageType.Name = EmbeddedStringTable.ReadString(15055);
            this.groupBoxMessageType.Size = new System.Drawing.Size(200, 46);
            this.groupBoxMessageType.TabIndex = 50;
            this.groupBoxMessageType.TabStop = false;
            this.groupBoxMessageType.Text = EmbeddedStringTable.ReadString(15084);
            // 
            // radioButtonOption1
            // 
            this.radioButtonOption1.AutoSize = true;
            this.radioButtonOption1.Location = new System.Drawing.Point(66, 19);
            this.radioButtonOption1.Name = EmbeddedStringTable.ReadString(15117);
            this.radioButtonOption1.Size = new System.Drawing.Size(56, 17);
            this.radioButtonOption1.TabIndex = 1;
            this.radioButtonOption1.TabStop = true;
            this.radioButtonOption1.Text = EmbeddedStringTable.ReadString(15138);
            this.radioButtonOption1.UseVisualStyleBackColor = true;
            // 
            // radioButtonOption2
            // 
            this.radioButtonOption2.AutoSize = true;
            this.radioButtonOption2.Location = new System.Drawing.Point(127, 19);
            this.radioButtonOption2.Name = EmbeddedStringTable.ReadString(15151);
            this.radioButtonOption2.Size = new System.Drawing.Size(47, 17);
            this.radioButtonOption2.TabIndex = 2;
            this.radioButtonOption2.TabStop = true;
            this.radioButtonOption2.Text = EmbeddedStringTable.ReadString(15168);
            this.radioButtonOption2.UseVisualStyleBackColor = true;
            // 
            // radioButtonClassB
            // 
            this.radioButtonClassB.AutoSize = true;
            this.radioButtonClassB.Location = new System.Drawing.Point(9, 19);
            this.radioButtonClassB.Name = EmbeddedStringTable.ReadString(15177);
            this.radioButtonClassB.Size = new System.Drawing.Size(51, 17);
            this.radioButtonClassB.TabIndex = 0;
            this.radioButtonClassB.TabStop = true;
            this.radioButtonClassB.Text = EmbeddedStringTable.ReadString(15198);
            this.radioButtonClassB.UseVisualStyleBackColor = true;
            // 
            // groupBoxDetails
            // 
            this.groupBoxDetails.Controls.Add(this.textBoxIdlePercentage);
            this.groupBoxDetails.Controls.Add(this.comboBoxClass);
            this.groupBoxDetails.Controls.Add(this.comboBoxMo);
            this.groupBoxDetails.Controls.Add(this.labelIdle);
            this.groupBoxDetails.Controls.Add(this.labelClass);
            this.groupBoxDetails.Controls.Add(this.labelMo);
            this.groupBoxDetails.Controls.Add(this.labelExchange);
            this.groupBoxDetails.Controls.Add(this.comboBoxLast);
            this.groupBoxDetails.Location = new System.Drawing.Point(224, 7);
            this.groupBoxDetails.Name = EmbeddedStringTable.ReadString(15211);
            this.groupBoxDetails.Size = new System.Drawing.Size(189, 183);
            this.groupBoxDetails.TabIndex = 1;
            this.groupBoxDetails.TabStop = false;
            this.groupBoxDetails.Text = EmbeddedStringTable.ReadString(15238);
            // 
            // textBoxIdlePercentage
            // 
            this.textBoxIdlePercentage.Location = new System.Drawing.Point(56, 124);
            this.textBoxIdlePercentage.Name = EmbeddedStringTable.ReadString(15267);
            this.textBoxIdlePercentage.Size = new System.Drawing.Size(81, 20);
            this.textBoxIdlePercentage.TabIndex = 58;
            this.textBoxIdlePercentage.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBoxIdlePercentage.Leave += new System.EventHandler(this.textBoxIdlePercentage_Leave);
            // 
            // comboBoxClass
            // 
            this.comboBoxClass.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClass.FormattingEnabled = true;
            this.comboBoxClass.Items.AddRange(new object[] {
            EmbeddedStringTable.ReadString(15286),
            EmbeddedStringTable.ReadString(15295),
            EmbeddedStringTable.ReadString(15302)});
            this.comboBoxClass.Location = new System.Drawing.Point(56, 91);
            this.comboBoxClass.Name = EmbeddedStringTable.ReadString(15311);
            this.comboBoxClass.Size = new System.Drawing.Size(81, 21);
            this.comboBoxClass.TabIndex = 57;
            // 
            // comboBoxMo
            // 
            this.comboBoxMo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMo.FormattingEnabled = true;
            this.comboBoxMo.Location = new System.Drawing.Point(57, 59);
            this.comboBoxMo.Name = EmbeddedStringTable.ReadString(15334);
            this.comboBoxMo.Size = new System.Drawing.Size(126, 21);
            this.comboBoxMo.TabIndex = 55;
            // 
            // labelIdle
            // 
            this.labelIdle.AutoSize = true;
            this.labelIdle.Location = new System.Drawing.Point(12, 127);
            this.labelIdle.Name = EmbeddedStringTable.ReadString(15357);
            this.labelIdle.Size = new System.Drawing.Size(34, 13);
            this.labelIdle.TabIndex = 54;
            this.labelIdle.Text = EmbeddedStringTable.ReadString(15370);
            // 
            // labelClass
            // 
            this.labelClass.AutoSize = true;
            this.labelClass.Location = new System.Drawing.Point(10, 94);
            this.labelClass.Name = EmbeddedStringTable.ReadString(15383);
            this.labelClass.Size = new System.Drawing.Size(40, 13);
            this.labelClass.TabIndex = 53;
            this.labelClass.Text = EmbeddedStringTable.ReadString(10449);
            // 
            // labelMo
            // 
            this.labelMo.AutoSize = true;
            this.labelMo.Location = new System.Drawing.Point(8, 59);
            this.labelMo.Name = EmbeddedStringTable.ReadString(15396);
            this.labelMo.Size = new System.Drawing.Size(38, 13);
            this.labelMo.TabIndex = 52;
            this.labelMo.Text = EmbeddedStringTable.ReadString(15409);
            // 
            // labelExchange
            // 
            this.labelExchange.AutoSize = true;
            this.labelExchange.Location = new System.Drawing.Point(12, 30);
            this.labelExchange.Name = EmbeddedStringTable.ReadString(451);
            this.labelExchange.Size = new System.Drawing.Size(34, 13);
            this.labelExchange.TabIndex = 50;
            this.labelExchange.Text = EmbeddedStringTable.ReadString(15420);
            // 
            // comboBoxLast
            // 
            this.comboBoxLast.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLast.FormattingEnabled = true;
            this.comboBoxLast.Location = new System.Drawing.Point(56, 25);
            this.comboBoxLast.Name = EmbeddedStringTable.ReadString(15431);
            this.comboBoxLast.Size = new System.Drawing.Size(126, 21);
            this.comboBoxLast.TabIndex = 49;
            this.comboBoxLast.SelectedIndexChanged += new System.EventHandler(this.comboBoxLast_SelectedIndexChanged);
            // 
            // AwacsMessagePublish
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 194);
            this.Controls.Add(this.groupBoxDetails);
            this.Controls.Add(this.groupBoxMessage);
            this.Font = new System.Drawing.Font(EmbeddedStringTable.ReadString(552), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = EmbeddedStringTable.ReadString(15452);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = EmbeddedStringTable.ReadString(15491);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AwacsMessagePublish_FormClosing);
            this.Load += new System.EventHandler(this.AwacsMessagePublish_Load);
            this.groupBoxMessage.ResumeLayout(false);
            this.groupBoxMessage.PerformLayout();
            this.groupBoxMessageType.ResumeLayout(false);
            this.groupBoxMessageType.PerformLayout();
            this.groupBoxDetails.ResumeLayout(false);
            this.groupBoxDetails.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox groupBoxMessage;
        private System.Windows.Forms.GroupBox groupBoxDetails;
        private System.Windows.Forms.ComboBox comboBoxLast;
        private System.Windows.Forms.GroupBox groupBoxMessageType;
        private System.Windows.Forms.RadioButton radioButtonOption1;
        private System.Windows.Forms.RadioButton radioButtonOption2;
        private System.Windows.Forms.RadioButton radioButtonClassB;
        private System.Windows.Forms.TextBox textBoxMarketMessage;
        private System.Windows.Forms.Button buttonPublish;
        private System.Windows.Forms.Label labelMo;
        private System.Windows.Forms.Label labelExchange;
        private System.Windows.Forms.TextBox textBoxIdlePercentage;
        private System.Windows.Forms.ComboBox comboBoxClass;
        private System.Windows.Forms.ComboBox comboBoxMo;
        private System.Windows.Forms.Label labelIdle;
        private System.Windows.Forms.Label labelClass;
    }
}
