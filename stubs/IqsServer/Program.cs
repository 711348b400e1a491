// IqsServer: stand-in for the vendor's servers that CalmeTra.BroadCastConverterObj talks to:
// the IQS quote server (TCP, default 18001) and the strategy/chart server (TCP 21001 and 21002).
// It serves only what the files on its command line hold. The wire records are written byte by byte
// here (this program does not reference CalmeTra.dll); offsets follow the library's structs:
// OverlayRecord (30), CodeRecord (40), OrderRecord + TaggedRecord (76), TEODDataReplyRecord (22),
// RawQuote (24), TickRecord (22), FlagPair (4), NameRecord2 (66), IndexedFlag (5).
//
// Command line (every option may be left out; missing files serve nothing):
//   IqsServer.exe --iqs 18001 --strat1 21001 --strat2 21002 --ticks ticks.csv --daily daily.csv
//     --minute minute.csv --corpact corpact.csv --depth depth.csv [--date yyyy-MM-dd] [--heartbeat 5]
//     [--udp 127.0.0.1:17001] [--mcast 239.1.1.1:17002]   (the datagram feed, DatagramFeed.cs)
//
// File formats (comma separated, '#' lines and blank lines skipped):
//   ticks   exch,code,time,ltp,ltq[,oi]       time HH:mm:ss on --date (default today) or seconds since 1980-01-01.
//           One tick of each scrip is released per second from server start; cumulative qty and ATP are summed.
//           Codes N 26000-26099, B 999901-999999, D 777701-777799, M 323-331 are indices (sent as 'H').
//   daily   exch,code,yyyy-MM-dd,open,high,low,close,volume          (route 1; last date = route 3 LastDate)
//   minute  exch,code,yyyy-MM-dd HH:mm[:ss],open,high,low,close,volume  (route 5)
//   corpact exch,code,exdate yyyy-MM-dd,type,ratioFrom,ratioTo,lot,factor,key
//           = TickRecord {Code, Number, Bid=ExDate, Side=type B/S/R/M/D, Depth=RatioFrom, Spread=RatioTo, Lot, Fraction=Factor, Total=key}
//   depth   exch,code,level 1..5,bidRate,bidQty,bidOrders,offerRate,offerQty,offerOrders   ('B'..'F' records)
// Feature rights: route 102 is answered with no rows, so every allowance stays 0 (a purchase check stays in force:
// the Events tracker, Condition tracker and Spread watch show the Subscription placard, as for a user who has not bought them).
// sample/ holds a small set of each, and master.txt, the client's scrip master (UpdateMasters reads <zip name>.txt
// from a password zip: cd sample && zip -P secret master.zip master.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace IqsServer
{
	internal class Tick
	{
		public char Exch;
		public int Code;
		public int Time;
		public float Ltp;
		public int Ltq;
		public int Oi;
		public int Cum;
		public double Value;
	}

	internal class Bar
	{
		public char Exch;
		public int Code;
		public int Time;
		public float Open;
		public float High;
		public float Low;
		public float Close;
		public int Volume;
	}

	internal static class Market
	{
		public static readonly DateTime BaseDate = new DateTime(1980, 1, 1);
		public static DateTime SessionDate = DateTime.Today;
		public static DateTime Start;
		public static Dictionary<string, List<Tick>> Ticks = new Dictionary<string, List<Tick>>();
		public static List<Bar> Daily = new List<Bar>();
		public static List<Bar> Minute = new List<Bar>();
		public static List<byte[]> CorpActs = new List<byte[]>();
		public static Dictionary<string, float[][]> Depth = new Dictionary<string, float[][]>();
		static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

		public static string Key(char exch, int code)
		{
			return exch + ":" + code;
		}

		public static bool IsIndex(char exch, int code)
		{
			return (exch == 'N' && code >= 26000 && code <= 26099) || (exch == 'B' && code >= 999901 && code <= 999999)
				|| (exch == 'D' && code >= 777701 && code <= 777799) || (exch == 'M' && code >= 323 && code <= 331);
		}

		// Ticks of a scrip released so far: one a second since start.
		public static int Released(string key)
		{
			List<Tick> list;
			if (!Ticks.TryGetValue(key, out list))
				return 0;
			return Math.Min(list.Count, (int)(DateTime.Now - Start).TotalSeconds + 1);
		}

		public static int LatestTime()
		{
			int t = 0;
			foreach (var p in Ticks)
			{
				int n = Released(p.Key);
				if (n > 0 && p.Value[n - 1].Time > t)
					t = p.Value[n - 1].Time;
			}
			return t;
		}

		public static ushort LastDate()
		{
			return Daily.Count == 0 ? (ushort)0 : (ushort)Daily.Max(b => b.Time);
		}

		public static float PrevClose(char exch, int code)
		{
			int today = (int)SessionDate.ToOADate();
			Bar last = null;
			foreach (Bar b in Daily)
				if (b.Exch == exch && b.Code == code && b.Time < today && (last == null || b.Time > last.Time))
					last = b;
			return last == null ? 0f : last.Close;
		}

		public static int Secs(DateTime t)
		{
			return (int)(t - BaseDate).TotalSeconds;
		}

		static IEnumerable<string[]> Rows(string path)
		{
			if (path == null)
				yield break;
			foreach (string line in File.ReadAllLines(path))
			{
				string s = line.Trim();
				if (s.Length == 0 || s[0] == '#')
					continue;
				string[] f = s.Split(',');
				for (int i = 0; i < f.Length; i++)
					f[i] = f[i].Trim();
				yield return f;
			}
		}

		static float F(string s) { return float.Parse(s, Inv); }
		static int I(string s) { return int.Parse(s, Inv); }
		static DateTime D(string s) { return DateTime.Parse(s, Inv); }

		public static void Load(Dictionary<string, string> a)
		{
			string v;
			if (a.TryGetValue("date", out v))
				SessionDate = D(v);
			foreach (string[] f in Rows(a.ContainsKey("ticks") ? a["ticks"] : null))
			{
				Tick t = new Tick { Exch = f[0][0], Code = I(f[1]), Ltp = F(f[3]), Ltq = I(f[4]), Oi = f.Length > 5 ? I(f[5]) : 0 };
				t.Time = f[2].Contains(":") ? Secs(SessionDate + TimeSpan.Parse(f[2], Inv)) : I(f[2]);
				string key = Key(t.Exch, t.Code);
				List<Tick> list;
				if (!Ticks.TryGetValue(key, out list))
					Ticks[key] = list = new List<Tick>();
				Tick prev = list.Count > 0 ? list[list.Count - 1] : null;
				t.Cum = (prev == null ? 0 : prev.Cum) + t.Ltq;
				t.Value = (prev == null ? 0 : prev.Value) + (double)t.Ltp * t.Ltq;
				if (prev != null && t.Time < prev.Time)
					t.Time = prev.Time;
				list.Add(t);
			}
			foreach (string[] f in Rows(a.ContainsKey("daily") ? a["daily"] : null))
				Daily.Add(new Bar { Exch = f[0][0], Code = I(f[1]), Time = (int)D(f[2]).ToOADate(), Open = F(f[3]), High = F(f[4]), Low = F(f[5]), Close = F(f[6]), Volume = I(f[7]) });
			foreach (string[] f in Rows(a.ContainsKey("minute") ? a["minute"] : null))
				Minute.Add(new Bar { Exch = f[0][0], Code = I(f[1]), Time = Secs(D(f[2])), Open = F(f[3]), High = F(f[4]), Low = F(f[5]), Close = F(f[6]), Volume = I(f[7]) });
			Daily.Sort((x, y) => x.Time.CompareTo(y.Time));
			Minute.Sort((x, y) => x.Time.CompareTo(y.Time));
			foreach (string[] f in Rows(a.ContainsKey("corpact") ? a["corpact"] : null))
			{
				byte[] r = new byte[22];
				r[0] = (byte)f[0][0];
				Wire.Put(r, 1, I(f[1]));
				Wire.Put(r, 5, (ushort)D(f[2]).ToOADate());
				r[7] = (byte)f[3][0];
				Wire.Put(r, 8, (ushort)I(f[4]));
				Wire.Put(r, 10, (ushort)I(f[5]));
				Wire.Put(r, 12, (ushort)I(f[6]));
				Wire.Put(r, 14, F(f[7]));
				Wire.Put(r, 18, I(f[8]));
				CorpActs.Add(r);
			}
			foreach (string[] f in Rows(a.ContainsKey("depth") ? a["depth"] : null))
			{
				string key = Key(f[0][0], I(f[1]));
				if (!Depth.ContainsKey(key))
					Depth[key] = new float[5][];
				Depth[key][I(f[2]) - 1] = f.Skip(3).Take(6).Select(F).ToArray();
			}
		}
	}

	internal static class Wire
	{
		public static void Put(byte[] b, int o, int v) { BitConverter.GetBytes(v).CopyTo(b, o); }
		public static void Put(byte[] b, int o, uint v) { BitConverter.GetBytes(v).CopyTo(b, o); }
		public static void Put(byte[] b, int o, short v) { BitConverter.GetBytes(v).CopyTo(b, o); }
		public static void Put(byte[] b, int o, ushort v) { BitConverter.GetBytes(v).CopyTo(b, o); }
		public static void Put(byte[] b, int o, float v) { BitConverter.GetBytes(v).CopyTo(b, o); }

		public static byte[] Read(Socket s, int n)
		{
			byte[] b = new byte[n];
			int got = 0;
			while (got < n)
			{
				int k = s.Receive(b, got, n - got, SocketFlags.None);
				if (k <= 0)
					throw new IOException("closed");
				got += k;
			}
			return b;
		}
	}

	internal static class Program
	{
		static void Main(string[] args)
		{
			Dictionary<string, string> a = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
				a[args[i].TrimStart('-').ToLowerInvariant()] = args[i + 1];
			Market.Load(a);
			Market.Start = DateTime.Now;
			int hb = a.ContainsKey("heartbeat") ? int.Parse(a["heartbeat"]) : 5;
			Listen(a.ContainsKey("iqs") ? int.Parse(a["iqs"]) : 18001, s => new IqsSession(s, hb).Run());
			Listen(a.ContainsKey("strat1") ? int.Parse(a["strat1"]) : 21001, s => new StratSession(s, 1).Run());
			Listen(a.ContainsKey("strat2") ? int.Parse(a["strat2"]) : 21002, s => new StratSession(s, 2).Run());
			Console.WriteLine("ready: {0} scrips with ticks, {1} daily bars, {2} minute bars, {3} corporate actions",
				Market.Ticks.Count, Market.Daily.Count, Market.Minute.Count, Market.CorpActs.Count);
			List<DatagramFeed> feeds = new List<DatagramFeed>();
			if (a.ContainsKey("udp"))
				feeds.Add(new DatagramFeed(a["udp"], false));
			if (a.ContainsKey("mcast"))
				feeds.Add(new DatagramFeed(a["mcast"], true));
			while (true)
			{
				Thread.Sleep(1000);
				IqsSession.Pulse();
				feeds.ForEach(f => f.Pulse());
			}
		}

		static void Listen(int port, Action<Socket> serve)
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, port);
			l.Start();
			Console.WriteLine("listening on 127.0.0.1:{0}", port);
			new Thread(() =>
			{
				while (true)
				{
					Socket s = l.AcceptSocket();
					new Thread(() =>
					{
						try { serve(s); }
						catch (Exception e) { Console.WriteLine("{0}: {1}", s.LocalEndPoint, e.Message); }
						s.Close();
					}) { IsBackground = true }.Start();
				}
			}) { IsBackground = true }.Start();
		}
	}
}
