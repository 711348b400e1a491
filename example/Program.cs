// The host's part: the broker's terminal loads CalmeTra.dll and drives BroadCastConverterObj; this is a small stand-in for it.
using System;
using System.Windows.Forms;

namespace CalmeTraHost
{
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.Run(new MainForm(args));
		}
	}
}
