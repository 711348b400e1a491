// The stand-in's datagram feed (--udp HOST:PORT, --mcast GROUP:PORT): once a second the broadcast records of the ticks
// released since the last pulse, of every scrip ('Y' status records once first), as one BZip2-compressed datagram,
// as the library's UdpConnectToIQS / McastConnectToIQS read them. Multicast goes out with TTL 0: this machine only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.BZip2;

namespace IqsServer
{
	internal class DatagramFeed
	{
		readonly UdpClient udp = new UdpClient();
		readonly IPEndPoint target;
		readonly Dictionary<string, int> sent = new Dictionary<string, int>();
		bool statusSent;

		public DatagramFeed(string hostPort, bool multicast)
		{
			string[] f = hostPort.Split(':');
			target = new IPEndPoint(IPAddress.Parse(f[0]), int.Parse(f[1]));
			if (multicast)
				udp.Client.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, 0);
		}

		public void Pulse()
		{
			List<byte[]> recs = statusSent ? new List<byte[]>() : IqsSession.StatusRecords();
			statusSent = true;
			foreach (var p in Market.Ticks)
			{
				int from, n = Market.Released(p.Key);
				sent.TryGetValue(p.Key, out from);
				for (int i = from; i < n; i++)
					IqsSession.TickRecords(recs, p.Value, i);
				sent[p.Key] = n;
			}
			if (recs.Count == 0)
				return;
			MemoryStream packed = new MemoryStream();
			BZip2.Compress(new MemoryStream(recs.SelectMany(x => x).ToArray()), packed, true, 9);
			byte[] datagram = packed.ToArray();
			udp.Send(datagram, datagram.Length, target);
			Console.WriteLine("datagram to {0}: {1} records, {2} bytes", target, recs.Count, datagram.Length);
		}
	}
}
