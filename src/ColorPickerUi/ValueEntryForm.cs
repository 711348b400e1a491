/*
 * Modal dialog that collects five numeric calibration values, each text box starting at "0". OK
 * parses all five into the public float fields and closes the dialog with DialogResult.OK only if
 * every parse succeeds. If a parse fails, it logs the error, shows a message and stays open.
 * Cancel closes the dialog with DialogResult.Cancel and does not touch the fields. The constructor
 * builds the controls before applying theme colors and fonts, so the theme overrides the designer
 * settings.
 */
using System;
using System.Windows.Forms;

namespace ColorPickerUi
{
	/// <summary>
	/// Summary description for frmScale.
	/// </summary>
	internal class ValueEntryForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label firstLabel;
		private System.Windows.Forms.Label secondLabel;
		private System.Windows.Forms.Label thirdLabel;
		private System.Windows.Forms.TextBox firstTextBox;
		private System.Windows.Forms.TextBox secondTextBox;
		private System.Windows.Forms.TextBox thirdTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox fourthTextBox;
		private System.Windows.Forms.Label fourthLabel;
		private System.Windows.Forms.TextBox fifthTextBox;
		private System.Windows.Forms.Label fifthLabel;
		/// <summary>
		/// These five fields are written only by OkButton_Click, so they are meaningful only after
		/// ShowDialog returns OK. They are assigned in order, so a failure on a later box leaves
		/// the earlier fields already updated.
		/// </summary>
		public float FirstValue;
		public float SecondValue;
		public float ThirdValue;
		public float FourthValue;
		public float FifthValue;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ValueEntryForm()
		{
			InitializeComponent();
			// This must follow InitializeComponent, because ApplyTheme sets properties on controls
			// that are created there.
			ApplyTheme();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null ) components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            this.firstLabel = new System.Windows.Forms.Label();
            this.secondLabel = new System.Windows.Forms.Label();
            this.thirdLabel = new System.Windows.Forms.Label();
            this.firstTextBox = new System.Windows.Forms.TextBox();
            this.secondTextBox = new System.Windows.Forms.TextBox();
            this.thirdTextBox = new System.Windows.Forms.TextBox();
            this.okButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fourthTextBox = new System.Windows.Forms.TextBox();
            this.fourthLabel = new System.Windows.Forms.Label();
            this.fifthTextBox = new System.Windows.Forms.TextBox();
            this.fifthLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // label1
            //
            this.firstLabel.AutoSize = true;
            this.firstLabel.Location = new System.Drawing.Point(13, 24);
            this.firstLabel.Name = "label1";
            this.firstLabel.Size = new System.Drawing.Size(24, 13);
            this.firstLabel.TabIndex = 0;
            this.firstLabel.Text = "Caliber1";
            //
            // label2
            //
            this.secondLabel.AutoSize = true;
            this.secondLabel.Location = new System.Drawing.Point(13, 55);
            this.secondLabel.Name = "label2";
            this.secondLabel.Size = new System.Drawing.Size(24, 13);
            this.secondLabel.TabIndex = 1;
            this.secondLabel.Text = "Caliber2";
            //
            // label3
            //
            this.thirdLabel.AutoSize = true;
            this.thirdLabel.Location = new System.Drawing.Point(13, 84);
            this.thirdLabel.Name = "label3";
            this.thirdLabel.Size = new System.Drawing.Size(24, 13);
            this.thirdLabel.TabIndex = 2;
            this.thirdLabel.Text = "Caliber3";
            //
            // firstTextBox
            //
            this.firstTextBox.Location = new System.Drawing.Point(61, 22);
            this.firstTextBox.Name = "ca338f80af608a2ec6f6a9c4c1cf1e75d";
            this.firstTextBox.Size = new System.Drawing.Size(139, 20);
            this.firstTextBox.TabIndex = 9;
            this.firstTextBox.Text = "0";
            //
            // secondTextBox
            //
            this.secondTextBox.Location = new System.Drawing.Point(61, 51);
            this.secondTextBox.Name = "c5b86ea03b19f45034528d3bd18880c2b";
            this.secondTextBox.Size = new System.Drawing.Size(139, 20);
            this.secondTextBox.TabIndex = 10;
            this.secondTextBox.Text = "0";
            //
            // thirdTextBox
            //
            this.thirdTextBox.Location = new System.Drawing.Point(61, 81);
            this.thirdTextBox.Name = "cd5f93f71dc21996ac006c6a2ddbbe62e";
            this.thirdTextBox.Size = new System.Drawing.Size(139, 20);
            this.thirdTextBox.TabIndex = 11;
            this.thirdTextBox.Text = "0";
            //
            // button1
            //
            this.okButton.BackColor = System.Drawing.SystemColors.Control;
            this.okButton.Location = new System.Drawing.Point(16, 177);
            this.okButton.Name = "button1";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 12;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += new System.EventHandler(this.OkButton_Click);
            //
            // button2
            //
            this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
            this.cancelButton.Location = new System.Drawing.Point(125, 177);
            this.cancelButton.Name = "button2";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 13;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = false;
            this.cancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            //
            // fourthTextBox
            //
            this.fourthTextBox.Location = new System.Drawing.Point(61, 108);
            this.fourthTextBox.Name = "c34acd7ee1b312da2ae9faa4cd5ea2f18";
            this.fourthTextBox.Size = new System.Drawing.Size(139, 20);
            this.fourthTextBox.TabIndex = 15;
            this.fourthTextBox.Text = "0";
            //
            // fourthLabel
            //
            this.fourthLabel.AutoSize = true;
            this.fourthLabel.Location = new System.Drawing.Point(13, 111);
            this.fourthLabel.Name = "label4";
            this.fourthLabel.Size = new System.Drawing.Size(24, 13);
            this.fourthLabel.TabIndex = 14;
            this.fourthLabel.Text = "Caliber4";
            //
            // fifthTextBox
            //
            this.fifthTextBox.Location = new System.Drawing.Point(61, 139);
            this.fifthTextBox.Name = "c8f539391202ae5ed7dca78c9d6213c99";
            this.fifthTextBox.Size = new System.Drawing.Size(139, 20);
            this.fifthTextBox.TabIndex = 17;
            this.fifthTextBox.Text = "0";
            //
            // fifthLabel
            //
            this.fifthLabel.AutoSize = true;
            this.fifthLabel.Location = new System.Drawing.Point(13, 142);
            this.fifthLabel.Name = "label5";
            this.fifthLabel.Size = new System.Drawing.Size(24, 13);
            this.fifthLabel.TabIndex = 16;
            this.fifthLabel.Text = "Caliber5";
            //
            // frmScale
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(224, 213);
            this.Controls.Add(this.fifthTextBox);
            this.Controls.Add(this.fifthLabel);
            this.Controls.Add(this.fourthTextBox);
            this.Controls.Add(this.fourthLabel);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.thirdTextBox);
            this.Controls.Add(this.secondTextBox);
            this.Controls.Add(this.firstTextBox);
            this.Controls.Add(this.thirdLabel);
            this.Controls.Add(this.secondLabel);
            this.Controls.Add(this.firstLabel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmScale";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "State Calibration";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		//Events
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// Convert.ToSingle parses using the current culture. Text such as "abc" or an empty
			// box throws FormatException, and a value beyond the float range throws
			// OverflowException. Both are caught below.
			try
			{
				//Store the values from the form
				FirstValue = System.Convert.ToSingle(firstTextBox.Text);
				SecondValue = System.Convert.ToSingle(secondTextBox.Text);
				ThirdValue = System.Convert.ToSingle(thirdTextBox.Text);
				FourthValue = System.Convert.ToSingle(fourthTextBox.Text);
				FifthValue = System.Convert.ToSingle(fifthTextBox.Text);
			}	
			catch(Exception ex)
			{
				ErrorLogger.LogError(ex);
				DialogResult result = MessageBox.Show("Scale values must be numeric only");
				return;
			}
			// Setting DialogResult on a modal form closes it. This line is reached only after all
			// five values have parsed.
			this.DialogResult = DialogResult.OK;
		}

		private void CancelButton_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}

		private void ApplyTheme()
		{
			// Shared theme constants replace the designer's colors and fonts. The buttons are also
			// set to flat style so they match the themed background.
			this.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
			firstLabel.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
			firstLabel.Font = CalmeTra.Constants.FONT_TYPE;
			secondLabel.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
			secondLabel.Font = CalmeTra.Constants.FONT_TYPE;
			thirdLabel.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
			thirdLabel.Font = CalmeTra.Constants.FONT_TYPE;
			fourthLabel.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
			fourthLabel.Font = CalmeTra.Constants.FONT_TYPE;
			fifthLabel.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
			fifthLabel.Font = CalmeTra.Constants.FONT_TYPE;
			okButton.Font = CalmeTra.Constants.FONT_TYPE;
			okButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			cancelButton.Font = CalmeTra.Constants.FONT_TYPE;
			cancelButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		}
	}
}
