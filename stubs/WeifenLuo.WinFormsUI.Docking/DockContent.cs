// Stand-in for the DockPanel Suite's DockContent: a form shown in a DockPanel (as MDI child of its window, else owned by it).
using System.Windows.Forms;

namespace WeifenLuo.WinFormsUI.Docking
{
	public class DockContent : Form
	{
		private DockPanel dockPanel;

		public DockPanel DockPanel
		{
			get { return dockPanel; }
		}

		public void Show(DockPanel dockPanel)
		{
			this.dockPanel = dockPanel;
			Form host = dockPanel == null ? null : dockPanel.FindForm();
			if (Visible)
			{
				Activate();
			}
			else if (host == null)
			{
				Show();
			}
			else if (host.IsMdiContainer)
			{
				MdiParent = host;
				Show();
			}
			else
			{
				Show(host);
			}
		}

		protected virtual string GetPersistString()
		{
			return GetType().ToString();
		}
	}
}
