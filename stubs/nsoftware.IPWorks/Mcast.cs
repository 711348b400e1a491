// Stand-in for IP*Works' Mcast (multicast receiver). Its callers only set TimeToLive and read Active; they receive through their own socket class.
using System;
using System.ComponentModel;

namespace nsoftware.IPWorks
{
	public class McastDataInEventArgs : EventArgs
	{
		public byte[] DatagramB { get; }
	}

	public class McastErrorEventArgs : EventArgs
	{
	}

	public class Mcast : Component
	{
		public delegate void OnDataInHandler(object sender, McastDataInEventArgs e);
		public delegate void OnErrorHandler(object sender, McastErrorEventArgs e);

		public event OnDataInHandler OnDataIn;
		public event OnErrorHandler OnError;

		public Mcast(IContainer container)
		{
			container.Add(this);
		}

		public string About { get; set; }

		public int TimeToLive { get; set; }

		public bool Active
		{
			get { return false; }
		}
	}
}
