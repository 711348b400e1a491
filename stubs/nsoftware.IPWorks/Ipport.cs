// Stand-in for IP*Works' Ipport: a TCP client over System.Net.Sockets whose events run on the InvokeThrough control's thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace nsoftware.IPWorks
{
	public class IpportConnectedEventArgs : EventArgs
	{
		private int statusCode;

		public IpportConnectedEventArgs(int statusCode)
		{
			this.statusCode = statusCode;
		}

		public int StatusCode
		{
			get { return statusCode; }
		}
	}

	public class IpportDataInEventArgs : EventArgs
	{
		private byte[] textB;

		public IpportDataInEventArgs(byte[] textB)
		{
			this.textB = textB;
		}

		public byte[] TextB
		{
			get { return textB; }
		}
	}

	public class IpportDisconnectedEventArgs : EventArgs
	{
	}

	public class IpportErrorEventArgs : EventArgs
	{
	}

	public class Ipport : Component
	{
		public delegate void OnConnectedHandler(object sender, IpportConnectedEventArgs e);
		public delegate void OnDataInHandler(object sender, IpportDataInEventArgs e);
		public delegate void OnDisconnectedHandler(object sender, IpportDisconnectedEventArgs e);
		public delegate void OnErrorHandler(object sender, IpportErrorEventArgs e);

		public event OnConnectedHandler OnConnected;
		public event OnDataInHandler OnDataIn;
		public event OnDisconnectedHandler OnDisconnected;
		public event OnErrorHandler OnError;

		private TcpClient client;
		private Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public Ipport(IContainer container)
		{
			container.Add(this);
		}

		public string About { get; set; }

		public string RuntimeLicense { get; set; }

		public Control InvokeThrough { get; set; }

		public bool Connected
		{
			get
			{
				TcpClient current = client;
				return current != null && current.Connected;
			}
		}

		// "name=value" sets a setting (InBufferSize, OutBufferSize, TcpNoDelay are applied on connect); "name" returns it.
		public string Config(string configurationString)
		{
			int equals = configurationString.IndexOf('=');
			if (equals < 0)
			{
				string value;
				return settings.TryGetValue(configurationString.Trim(), out value) ? value : string.Empty;
			}
			settings[configurationString.Substring(0, equals).Trim()] = configurationString.Substring(equals + 1).Trim();
			return string.Empty;
		}

		public void Connect(string host, int port)
		{
			// IP*Works fires its events through window messages: on a thread that runs a message loop, give InvokeThrough its window.
			if (InvokeThrough != null && !InvokeThrough.IsHandleCreated && Application.MessageLoop)
				GC.KeepAlive(InvokeThrough.Handle);
			TcpClient connecting = new TcpClient();
			string value;
			if (settings.TryGetValue("InBufferSize", out value))
				connecting.ReceiveBufferSize = int.Parse(value);
			if (settings.TryGetValue("OutBufferSize", out value))
				connecting.SendBufferSize = int.Parse(value);
			if (settings.TryGetValue("TcpNoDelay", out value))
				connecting.NoDelay = value == "1" || string.Compare(value, "true", StringComparison.OrdinalIgnoreCase) == 0;
			try
			{
				connecting.Connect(host, port);
			}
			catch (SocketException ex)
			{
				connecting.Close();
				Raise(() => { if (OnConnected != null) OnConnected(this, new IpportConnectedEventArgs(ex.ErrorCode)); });
				return;
			}
			client = connecting;
			Raise(() => { if (OnConnected != null) OnConnected(this, new IpportConnectedEventArgs(0)); });
			Thread reader = new Thread(() => Receive(connecting));
			reader.IsBackground = true;
			reader.Start();
		}

		public void Disconnect()
		{
			Close(client);
		}

		public void Send(byte[] data)
		{
			client.GetStream().Write(data, 0, data.Length);
		}

		private void Receive(TcpClient connection)
		{
			byte[] buffer = new byte[Math.Max(connection.ReceiveBufferSize, 8192)];
			try
			{
				NetworkStream stream = connection.GetStream();
				int count;
				while ((count = stream.Read(buffer, 0, buffer.Length)) > 0)
				{
					byte[] data = new byte[count];
					Array.Copy(buffer, data, count);
					Raise(() => { if (OnDataIn != null) OnDataIn(this, new IpportDataInEventArgs(data)); });
				}
			}
			catch (Exception)
			{
				if (client == connection)
					Raise(() => { if (OnError != null) OnError(this, new IpportErrorEventArgs()); });
			}
			Close(connection);
		}

		// Closes the connection once and reports it.
		private void Close(TcpClient connection)
		{
			if (connection == null || Interlocked.CompareExchange(ref client, null, connection) != connection)
				return;
			connection.Close();
			Raise(() => { if (OnDisconnected != null) OnDisconnected(this, new IpportDisconnectedEventArgs()); });
		}

		private void Raise(MethodInvoker handler)
		{
			Control target = InvokeThrough;
			if (target != null && target.IsHandleCreated)
				target.BeginInvoke(handler);
			else
				handler();
		}
	}
}
