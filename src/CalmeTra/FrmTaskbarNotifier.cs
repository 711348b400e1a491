using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeTra
{
    // Small popup at the bottom right of the screen that shows a notification for a while.
    public class FrmTaskbarNotifier : Form
    {
        public Rectangle TitleRectangle = new Rectangle(3, 3, 200, 16);
        public Rectangle ContentRectangle = new Rectangle(3, 20, 200, 80);
        private string titleText = "";
        private string contentText = "";
        private Timer hideTimer = new Timer();

        public FrmTaskbarNotifier()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(206, 106);
            hideTimer.Tick += new EventHandler(OnHideTimerTick);
            Click += new EventHandler(OnHideTimerTick);
            CreateHandle();
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        public void SetBackgroundBitmap(Image image, Color transparencyColor)
        {
            BackgroundImage = image;
            TransparencyKey = transparencyColor;
            Size = image.Size;
        }

        public void Show(string strTitle, string strContent, int nTimeToShow, int nTimeToStay, int nTimeToHide, string strTag)
        {
            titleText = strTitle;
            contentText = strContent;
            Tag = strTag;
            ClientSize = new Size(Math.Max(ClientSize.Width, ContentRectangle.Right + 3), Math.Max(ClientSize.Height, ContentRectangle.Bottom + 3));
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            Location = new Point(area.Right - Width, area.Bottom - Height);
            hideTimer.Stop();
            hideTimer.Interval = Math.Max(1, nTimeToShow + nTimeToStay + nTimeToHide);
            hideTimer.Start();
            base.Show();
            Invalidate();
        }

        private void OnHideTimerTick(object sender, EventArgs e)
        {
            hideTimer.Stop();
            Hide();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font titleFont = new Font(Font, FontStyle.Bold))
            {
                TextRenderer.DrawText(e.Graphics, titleText, titleFont, TitleRectangle, ForeColor, TextFormatFlags.WordBreak);
            }
            TextRenderer.DrawText(e.Graphics, contentText, Font, ContentRectangle, ForeColor, TextFormatFlags.WordBreak);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                hideTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
