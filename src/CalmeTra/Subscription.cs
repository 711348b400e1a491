using WeifenLuo.WinFormsUI.Docking;
using System.Drawing;
using System.Windows.Forms;
using System;

#pragma warning disable IDE1006

namespace CalmeTra
{
    public class Subscription : DockContent
    {
        internal int Mode;

        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public Subscription(BroadCastConverterObj BcastObj)
        {
            InitializeComponent();
            this.BringToFront();
            FullMsg = BcastObj.MsgOut;
        }
        private MsgOutDelegate FullMsg;

        /// <summary>
        /// Mode must be set before the form loads; values other than 1, 3 and 4 keep the Tick_Watch
        /// image set in InitializeComponent.
        /// </summary>
        private void Subscription_Load(object sender, EventArgs e)
        {
            if (Mode == 1)
                BmpFeatureNotAllowed.Image = new Bitmap(ColorPickerUi.Resources2.Event_Tracker);

            if (Mode == 3)
                BmpFeatureNotAllowed.Image = new Bitmap(ColorPickerUi.Resources2.Spread_Watch);

            if (Mode == 4)
                BmpFeatureNotAllowed.Image = new Bitmap(ColorPickerUi.Resources2.Tick_Watch);
        }

        /// <summary>
        /// Reports the refused feature together with this form's Mode, then closes even when no
        /// callback was supplied.
        /// </summary>
        private void BmpFeatureNotAllowed_Click(object sender, EventArgs e)
        {
            if (FullMsg != null)
            {
                FullMsg(CalmeTra.TNewMsgTypeOut.FEATURE_NOT_ALLOWED, Mode);
            }
            this.Close();
        }

        private PictureBox BmpFeatureNotAllowed;
        private void InitializeComponent()
        {
            this.BmpFeatureNotAllowed = new PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.BmpFeatureNotAllowed)).BeginInit();
            this.SuspendLayout();
            // 
            // BmpFeatureNotAllowed
            // 
            this.BmpFeatureNotAllowed.Cursor = Cursors.Hand;
            this.BmpFeatureNotAllowed.Dock = DockStyle.Fill;
            BmpFeatureNotAllowed.Image = ColorPickerUi.Resources2.Tick_Watch;
            this.BmpFeatureNotAllowed.Location = new Point(0, 0);
            this.BmpFeatureNotAllowed.Name = "BmpFeatureNotAllowed";
            this.BmpFeatureNotAllowed.Size = new Size(504, 339);
            this.BmpFeatureNotAllowed.SizeMode = PictureBoxSizeMode.StretchImage;
            this.BmpFeatureNotAllowed.TabIndex = 0;
            this.BmpFeatureNotAllowed.TabStop = false;
            this.BmpFeatureNotAllowed.Click += new System.EventHandler(this.BmpFeatureNotAllowed_Click);
            // 
            // Subscription
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(504, 339);
            this.Controls.Add(this.BmpFeatureNotAllowed);
            this.Font = new Font("MS Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.MinimizeBox = false;
            this.Name = "Subscription";
            this.ShowInTaskbar = false;
            this.Text = "Subscription";
            this.Load += new System.EventHandler(this.Subscription_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BmpFeatureNotAllowed)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
