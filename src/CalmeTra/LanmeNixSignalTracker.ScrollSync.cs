/*
 * Keeps four data grids scrolled horizontally in step with dgvMirrorA and plays system sounds
 * through Win32 calls. Each scroll handler copies dgvMirrorA's current horizontal offset onto one
 * other grid, so the grids line up only while these handlers are wired to scroll events.
 * NativeBeeper exposes one shared instance whose methods pass straight through to the native beep
 * functions.
 */
using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {

        #region Scroll Bar

        /// <summary>
        /// Reads the offset from dgvMirrorA whichever control raised the event, so sender and e are
        /// not used.
        /// </summary>
        private void SyncPositionalScroll(object sender, ScrollEventArgs e)
        {
            dgv_Positional.HorizontalScrollingOffset = dgvMirrorA.HorizontalScrollingOffset;
        }
        private void SyncMirrorGridAScroll(object sender, ScrollEventArgs e)
        {
            dgvSecondary.HorizontalScrollingOffset = dgvMirrorA.HorizontalScrollingOffset;
        }
        private void SyncMirrorGridBScroll(object sender, ScrollEventArgs e)
        {
            dgvArchive.HorizontalScrollingOffset = dgvMirrorA.HorizontalScrollingOffset;
        }
        private void SyncMirrorGridCScroll(object sender, ScrollEventArgs e)
        {
            historyGrid.HorizontalScrollingOffset = dgvMirrorA.HorizontalScrollingOffset;
        }

        #endregion

        #region Beeps
        private sealed class NativeBeeper
        {
            [System.Runtime.InteropServices.DllImport("user32.dll")]
            public static extern bool MessageBeep(MessageBeepKind type);

            /// <summary>
            /// Win32 Beep takes a tone frequency in hertz and a duration in milliseconds.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("kernel32.dll")]
            public static extern bool Beep(int musicalNote, int duration);

            private NativeBeeper()
            {
            }

            /// <summary>
            /// With the constructor private, code outside the class reaches the beep methods only
            /// through this field.
            /// </summary>
            public static readonly NativeBeeper Instance = new NativeBeeper();

            public enum MessageBeepKind : uint
            {
                SimpleBeep = 0xffffffff,
                OkBeep = 0x00000000,
                ErrorBeep = 0x00000010,
                QuestionBeep = 0x00000020,
                WarningBeep = 0x00000030,
                InformationBeep = 0x00000040,
            }

            public void PlayBeep(int musicalNote, int duration)
            {
                bool today = Beep(musicalNote, duration);
            }

            public void PlayMessageBeep(MessageBeepKind msgbType)
            {
                bool today = MessageBeep(msgbType);
            }
        }
        #endregion

    }
}
