using System.Windows.Forms;

namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        // Inserts a new signal row at the top of the route-64 grid (invoked on the grid's thread).
        private sealed class FirstMirrorRowInserter
        {
            public LanmeNixSignalTracker form;
            public object[] rowValues;

            internal void InsertRow()
            {
                form.dgvSecondary.Rows.Insert(0, rowValues);
            }
        }

        // Inserts a new signal row at the top of the route-65 grid (invoked on the grid's thread).
        private sealed class RowUpdateContext
        {
            public LanmeNixSignalTracker form;
            public object[] rowValues;

            internal void InsertRow()
            {
                form.dgvArchive.Rows.Insert(0, rowValues);
            }
        }
    }

    internal static class Utilities
    {
        // Field separator of the order text sent to the host (as OnOrderGridCellClick builds it).
        internal static string GlobalDelimiter = ";";
    }
}
