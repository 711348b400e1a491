using WeifenLuo.WinFormsUI.Docking;
using System.Windows.Forms;
using System;

#pragma warning disable IDE1006
namespace CalmeTra
{
	public partial class EventsTracker : DockContent
	{
        private static string Identity(string value)
        {
            return value;
        }

        /// <summary>
        /// Names appear verbatim in the grid through ToString, so renaming a member changes the
        /// displayed text.
        /// </summary>
        private enum AlertKind
        {
            Code0,
            Code1,
            Code2,
            Code3,
            Code4,
            Code5,
            Code6,
            Code7,
            Code8,
            Code9,
            Code10,
            Code11,
            Code12,
            Code13,
            Code14,
            Code15,
            Code16,
            Code17,
            Code18,
            Code19,
            Code20,
            Code21,
            Code22,
            Code23,
            Code24,
            Code25,
            Code26,
            Code27,
            Code28,
        };

    /// <summary>
    /// Invoke runs the insert on the grid's UI thread and blocks until it finishes; inserting at
    /// row 0 keeps the newest alert on top.
    /// </summary>
    private void Add(AlertKind type, string msg)
        {
            string[] parms = new string[] { DateTime.UtcNow.ToLongTimeString(), type.ToString(), msg };
            Invoke(new MethodInvoker(() => grid.Rows.Insert(0, parms)));
        }
    }
}
