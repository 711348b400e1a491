// Stand-in for the DockPanel Suite's DockPanel: the panel of the main window that dock contents are shown in.
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	public class DockPanel : Panel
	{
	}
}
