// The two servers of the stand-in: IqsSession speaks the IQS quote protocol (30-byte OverlayRecord broadcasts,
// requests D r R y h O 1 from the client), StratSession the strategy/chart protocol (40-byte CodeRecord requests,
// replies with a 76-byte OrderRecord header) on ports 1 and 2.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Text;

namespace IqsServer
{
	internal class IqsSession
	{
		static readonly List<IqsSession> sessions = new List<IqsSession>();
		readonly Socket sock;
		readonly int heartbeat;
		readonly Dictionary<string, int> next = new Dictionary<string, int>();
		int pulses;
		int heartbeatReplies;

		public IqsSession(Socket s, int hb)
		{
			sock = s;
			heartbeat = hb;
		}

		// OverlayRecord: [0] Marker exch, [1] LeadingInt code, [5] TrailingInt time, [9] Selector, [10..29] payload.
		static byte[] Rec(char exch, int code, int time, char type)
		{
			byte[] r = new byte[30];
			r[0] = (byte)exch;
			Wire.Put(r, 1, code);
			Wire.Put(r, 5, time);
			r[9] = (byte)type;
			return r;
		}

		// 'Y' status (open) for each exchange and segment that has ticks.
		public static List<byte[]> StatusRecords()
		{
			List<byte[]> status = new List<byte[]>();
			int now = Market.LatestTime();
			foreach (var g in Market.Ticks.Values.Select(l => l[0]).GroupBy(t => t.Exch + (t.Exch == 'N' ? (t.Code < 35000 ? "C" : "D") : t.Exch == 'B' ? (t.Code >= 500000 && t.Code <= 999999 ? "C" : "D") : "")))
			{
				byte[] r = Rec(g.First().Exch, g.First().Code, now, 'Y');
				r[10] = 1;
				status.Add(r);
			}
			return status;
		}

		void Send(List<byte[]> recs)
		{
			byte[] all = recs.SelectMany(x => x).ToArray();
			lock (this)
				sock.Send(all);
		}

		public void Run()
		{
			byte[] h = Wire.Read(sock, 3);
			if (h[0] != 'Q' && h[0] != 'q')
				throw new Exception("no login");
			byte[] login = Wire.Read(sock, 111);
			Console.WriteLine("IQS login '{0}' user {1}", (char)h[0], Encoding.ASCII.GetString(login, 1, Math.Min((int)login[0], 15)));
			Send(StatusRecords());
			lock (sessions)
				sessions.Add(this);
			try
			{
				while (true)
				{
					h = Wire.Read(sock, 3);
					char type = (char)h[0];
					int len = BitConverter.ToUInt16(h, 1);
					switch (type)
					{
						case 'D': len = 7; break;
						case 'r': len = 9; break;
						case 'h': len = 9; break;
						case 'y': len = 4; break;
						case 'O': len = 5; break;
						case '1': len = 0; break;
					}
					byte[] b = Wire.Read(sock, len);
					Handle(type, b);
				}
			}
			finally
			{
				lock (sessions)
					sessions.Remove(this);
			}
		}

		void Handle(char type, byte[] b)
		{
			switch (type)
			{
				case '1':
					heartbeatReplies++;
					break;
				case 'D':
					{
						// CharHeaderRecord body: Exchange, Series, Code, Status (1 add, 0 remove)
						string key = Market.Key((char)b[0], BitConverter.ToInt32(b, 2));
						Console.WriteLine("IQS D {0} {1}", key, b[6]);
						lock (this)
						{
							if (b[6] == 0)
								next.Remove(key);
							else if (!next.ContainsKey(key))
								next[key] = Math.Max(0, Market.Released(key) - 1);
						}
						SendTicks();
						float[][] depth;
						if (b[6] != 0 && Market.Depth.TryGetValue(key, out depth))
							Send(DepthRecords((char)b[0], BitConverter.ToInt32(b, 2), depth));
					}
					break;
				case 'r':
					{
						// HeaderedStatusRecord body: Exchange, Code, Count = time of the first record the client holds
						char exch = (char)b[0];
						int code = BitConverter.ToInt32(b, 1), upTo = BitConverter.ToInt32(b, 5);
						string key = Market.Key(exch, code);
						List<Tick> all;
						Market.Ticks.TryGetValue(key, out all);
						List<Tick> hist = all == null ? new List<Tick>() : all.Take(Market.Released(key)).Where(t => t.Time <= upTo).ToList();
						Console.WriteLine("IQS r {0} up to {1}: {2} ticks", key, upTo, hist.Count);
						Send(TickChart(exch, code, hist));
					}
					break;
				case 'R':
					{
						// ExtendedHeader body: Code = exch, Length = last cumulative qty held, Checksum = next held qty, Offset = scrip code
						if (b.Length < 13)
							break;
						char exch = (char)b[0];
						int from = BitConverter.ToInt32(b, 1), to = BitConverter.ToInt32(b, 5), code = BitConverter.ToInt32(b, 9);
						string key = Market.Key(exch, code);
						List<Tick> all;
						Market.Ticks.TryGetValue(key, out all);
						List<Tick> hist = all == null ? new List<Tick>() : all.Take(Market.Released(key)).Where(t => t.Cum > from && t.Cum < to).ToList();
						Console.WriteLine("IQS R {0} qty {1}..{2}: {3} ticks", key, from, to, hist.Count);
						Send(TickChart(exch, code, hist));
					}
					break;
				case 'h':
					Send(Movement((char)b[0], BitConverter.ToInt32(b, 1)));
					break;
				case 'O':
					{
						float[][] depth;
						if (Market.Depth.TryGetValue(Market.Key((char)b[0], BitConverter.ToInt32(b, 1)), out depth))
							Send(DepthRecords((char)b[0], BitConverter.ToInt32(b, 1), depth));
					}
					break;
				case 'y':
					{
						// LinkRecord body: exch, exchType ('C' cash / 'D' derivative), report type, group id
						char exch = (char)b[0];
						int code = b[1] == 'D' ? (exch == 'N' ? 35000 : 0) : (exch == 'B' ? 500000 : 0);
						byte[] r = Rec(exch, code, Market.LatestTime(), 'y');
						r[10] = b[0];
						r[11] = b[1];
						r[12] = b[2];
						r[13] = b[3];
						Send(new List<byte[]> { r });
					}
					break;
				default:
					Console.WriteLine("IQS request '{0}' ignored", type);
					break;
			}
		}

		// 's' header (ShortK = points, ShortL = 'D' cumulative chart), two points per 't', then 'u'.
		static List<byte[]> TickChart(char exch, int code, List<Tick> hist)
		{
			List<byte[]> recs = new List<byte[]>();
			int time = hist.Count > 0 ? hist[hist.Count - 1].Time : Market.LatestTime();
			byte[] s = Rec(exch, code, time, 's');
			Wire.Put(s, 10, (short)hist.Count);
			Wire.Put(s, 12, (short)'D');
			recs.Add(s);
			int cum = hist.Count > 0 ? hist[0].Cum - hist[0].Ltq : 0;
			for (int i = 0; i < hist.Count; i += 2)
			{
				byte[] t = Rec(exch, code, hist[i].Time, 't');
				Wire.Put(t, 10, hist[i].Ltp);
				Wire.Put(t, 14, hist[i].Cum - cum);
				cum = hist[i].Cum;
				if (i + 1 < hist.Count)
				{
					Wire.Put(t, 18, hist[i + 1].Time);
					Wire.Put(t, 22, hist[i + 1].Ltp);
					Wire.Put(t, 26, hist[i + 1].Cum - cum);
					cum = hist[i + 1].Cum;
				}
				recs.Add(t);
			}
			recs.Add(Rec(exch, code, time, 'u'));
			return recs;
		}

		// 'p' header (ShortE = rows), then one 'q' per minute of the ticks released so far.
		static List<byte[]> Movement(char exch, int code)
		{
			string key = Market.Key(exch, code);
			List<Tick> all;
			Market.Ticks.TryGetValue(key, out all);
			var rows = (all ?? new List<Tick>()).Take(Market.Released(key)).GroupBy(t => t.Time / 60).ToList();
			int div = exch == 'C' ? 10000 : 100;
			List<byte[]> recs = new List<byte[]>();
			byte[] p = Rec(exch, code, Market.LatestTime(), 'p');
			Wire.Put(p, 10, (short)rows.Count);
			recs.Add(p);
			foreach (var g in rows)
			{
				float o = g.First().Ltp, hi = g.Max(t => t.Ltp), lo = g.Min(t => t.Ltp), c = g.Last().Ltp;
				int qty = g.Sum(t => t.Ltq);
				double value = g.Sum(t => (double)t.Ltp * t.Ltq);
				int open = (int)Math.Round(o * div);
				byte[] q = Rec(exch, code, g.Key * 60, 'q');
				Wire.Put(q, 10, open);
				Wire.Put(q, 14, (short)(Math.Round(hi * div) - open));
				Wire.Put(q, 16, (short)(Math.Round(lo * div) - open));
				Wire.Put(q, 18, (short)(Math.Round(c * div) - open));
				Wire.Put(q, 20, (short)(Math.Round(value / qty * div) - open));
				Wire.Put(q, 22, (uint)qty);
				Wire.Put(q, 26, (float)(value / 100000));
				recs.Add(q);
			}
			Console.WriteLine("IQS h {0}: {1} rows", key, rows.Count);
			return recs;
		}

		// 'B'..'F': bid rate, bid qty, bid orders (u16), offer rate, offer qty, offer orders (u16).
		static List<byte[]> DepthRecords(char exch, int code, float[][] depth)
		{
			List<byte[]> recs = new List<byte[]>();
			for (int i = 0; i < 5; i++)
			{
				if (depth[i] == null)
					continue;
				byte[] r = Rec(exch, code, Market.LatestTime(), (char)('B' + i));
				Wire.Put(r, 10, depth[i][0]);
				Wire.Put(r, 14, (int)depth[i][1]);
				Wire.Put(r, 18, (ushort)depth[i][2]);
				Wire.Put(r, 20, depth[i][3]);
				Wire.Put(r, 24, (int)depth[i][4]);
				Wire.Put(r, 28, (ushort)depth[i][5]);
				recs.Add(r);
			}
			return recs;
		}

		// 'A' trade: LTP, LTQ, cumulative qty, ATP, OI; index 'H' in the same slots: value, LTQ, cumulative qty, turnover.
		// Each is followed by 'G': open, high, low, previous close.
		void SendTicks()
		{
			List<byte[]> recs = new List<byte[]>();
			lock (this)
			{
				foreach (string key in next.Keys.ToList())
				{
					List<Tick> list = Market.Ticks.ContainsKey(key) ? Market.Ticks[key] : null;
					int n = Market.Released(key);
					for (int i = next[key]; i < n; i++)
						TickRecords(recs, list, i);
					next[key] = Math.Max(next[key], n);
				}
			}
			if (recs.Count > 0)
				Send(recs);
		}

		public static void TickRecords(List<byte[]> recs, List<Tick> list, int i)
		{
			Tick t = list[i];
			bool index = Market.IsIndex(t.Exch, t.Code);
			byte[] r = Rec(t.Exch, t.Code, t.Time, index ? 'H' : 'A');
			Wire.Put(r, 10, t.Ltp);
			Wire.Put(r, 14, t.Ltq);
			Wire.Put(r, 18, t.Cum);
			Wire.Put(r, 22, index ? (float)t.Value : (float)(t.Value / t.Cum));
			if (!index)
				Wire.Put(r, 26, t.Oi);
			recs.Add(r);
			byte[] g = Rec(t.Exch, t.Code, t.Time, 'G');
			Wire.Put(g, 10, list[0].Ltp);
			Wire.Put(g, 14, list.Take(i + 1).Max(x => x.Ltp));
			Wire.Put(g, 18, list.Take(i + 1).Min(x => x.Ltp));
			Wire.Put(g, 22, Market.PrevClose(t.Exch, t.Code));
			recs.Add(g);
		}

		public static void Pulse()
		{
			IqsSession[] all;
			lock (sessions)
				all = sessions.ToArray();
			foreach (IqsSession s in all)
			{
				try
				{
					s.SendTicks();
					if (++s.pulses % s.heartbeat == 0)
						s.Send(new List<byte[]> { Rec(' ', 0, Market.Secs(DateTime.Now), '1') });
				}
				catch (Exception)
				{
					s.sock.Close();
				}
			}
		}
	}

	internal class StratSession
	{
		static readonly List<StratSession> sessions = new List<StratSession>();
		readonly Socket sock;
		readonly int port;
		string user = "";

		public StratSession(Socket s, int p)
		{
			sock = s;
			port = p;
		}

		// OrderRecord: [0] Route, [1] Side, [2] Venue, [3] Lot, [5] Depth, [7] Tier, [9] Quantity, [13] Comment[20],
		// [33] Priority (uid length), [34] Symbol[15], [49] Account[20], [69] Settled, [70] Meta {Code, Number, Compression}.
		static byte[] Reply(byte route, int depth, int tier, byte[] payload, byte[] req, char metaCode, int metaNumber)
		{
			byte[] r = new byte[76 + payload.Length];
			r[0] = route;
			Wire.Put(r, 5, (ushort)depth);
			Wire.Put(r, 7, (ushort)tier);
			Wire.Put(r, 9, payload.Length);
			Array.Copy(req, 0, r, 13, 20);
			r[33] = req[21];
			Array.Copy(req, 22, r, 34, 15);
			r[70] = (byte)metaCode;
			Wire.Put(r, 71, metaNumber);
			payload.CopyTo(r, 76);
			return r;
		}

		void Send(byte[] b)
		{
			lock (this)
				sock.Send(b);
		}

		public void Run()
		{
			lock (sessions)
				sessions.Add(this);
			try
			{
				while (true)
				{
					// CodeRecord: [0] Comment[20], [20] Side, [21] uid length, [22] Symbol[15], [37] Priority = type, [38] Rank = payload length
					byte[] req = Wire.Read(sock, 40);
					byte[] body = Wire.Read(sock, BitConverter.ToUInt16(req, 38));
					if (req[37] == 74 && body.Length >= 5)
						body = body.Concat(Wire.Read(sock, body[4])).ToArray();
					Handle(req, body);
				}
			}
			finally
			{
				lock (sessions)
					sessions.Remove(this);
			}
		}

		void Handle(byte[] req, byte[] body)
		{
			int type = req[37];
			Console.WriteLine("strat{0} type {1} from '{2}' ({3} bytes)", port, type, Encoding.ASCII.GetString(req, 22, Math.Min((int)req[21], 15)), body.Length);
			switch (type)
			{
				case 101:
					user = Encoding.ASCII.GetString(req, 22, Math.Min((int)req[21], 15)).Trim();
					byte[] login = Reply(101, 1, 1, new byte[] { 1 }, req, ' ', 0);
					login[2] = (byte)'P'; // Venue 'P': this user may publish (PublishSignals waits for it)
					Send(login);
					login[2] = (byte)'A'; // one reply per subscribed kind: Venue 'A' enables AwacsMessagePublish
					Send(login);
					Send(Reply(102, 66, 0, new byte[0], req, ' ', 0));
					Send(Reply(2, 22, Market.CorpActs.Count, Market.CorpActs.SelectMany(x => x).ToArray(), req, ' ', 0));
					break;
				case 20:
					Send(Reply(20, 2, 1, Encoding.ASCII.GetBytes("ND"), req, ' ', 0));
					break;
				case 3:
					{
						byte[] flag = new byte[4];
						flag[0] = (byte)'N';
						flag[1] = (byte)'C';
						Wire.Put(flag, 2, Market.LastDate());
						Send(Reply(3, 4, 1, flag, req, ' ', 0));
					}
					break;
				case 2:
					Send(Reply(2, 22, Market.CorpActs.Count, Market.CorpActs.SelectMany(x => x).ToArray(), req, ' ', 0));
					break;
				case 1:
					{
						// TEODDataRequestRecord: Exch, ScripCode, FromDate, ToDate (OLE day numbers)
						char exch = (char)body[0];
						int code = BitConverter.ToInt32(body, 1), from = BitConverter.ToUInt16(body, 5), to = BitConverter.ToUInt16(body, 7);
						List<byte> data = new List<byte>();
						int n = 0;
						foreach (Bar b in Market.Daily.Where(x => x.Exch == exch && x.Code == code && x.Time >= from && x.Time <= to))
						{
							byte[] r = new byte[22];
							Wire.Put(r, 0, (ushort)b.Time);
							Wire.Put(r, 2, b.Open);
							Wire.Put(r, 6, b.High);
							Wire.Put(r, 10, b.Low);
							Wire.Put(r, 14, b.Close);
							Wire.Put(r, 18, b.Volume);
							data.AddRange(r);
							n++;
						}
						Console.WriteLine("  daily {0}{1} {2}..{3}: {4} bars", exch, code, from, to, n);
						Send(Reply(1, 22, n, data.ToArray(), req, exch, code));
					}
					break;
				case 5:
					{
						// SyncRecord: Exch, ScripCode, _Time (last bar held, seconds since 1980), Refresh
						char exch = (char)body[0];
						int code = BitConverter.ToInt32(body, 1), after = BitConverter.ToInt32(body, 5);
						List<byte> data = new List<byte>();
						int n = 0;
						foreach (Bar b in Market.Minute.Where(x => x.Exch == exch && x.Code == code && x.Time > after))
						{
							byte[] r = new byte[24];
							Wire.Put(r, 0, b.Time);
							Wire.Put(r, 4, b.Open);
							Wire.Put(r, 8, b.High);
							Wire.Put(r, 12, b.Low);
							Wire.Put(r, 16, b.Close);
							Wire.Put(r, 20, b.Volume);
							data.AddRange(r);
							n++;
						}
						Console.WriteLine("  intraday {0}{1} after {2}: {3} bars", exch, code, after, n);
						Send(Reply(5, 24, n, data.ToArray(), req, exch, code));
					}
					break;
				case 9:
					{
						ushort[] dates = Market.Daily.Select(b => (ushort)b.Time).Distinct().ToArray();
						Send(Reply(9, 2, dates.Length, dates.SelectMany(BitConverter.GetBytes).ToArray(), req, ' ', 0));
					}
					break;
				case 62:
				case 66:
				case 67:
					Relay(Reply((byte)type, 328, body.Length / 328, body, req, ' ', 0), null);
					break;
				case 63:
				case 64:
				case 65:
				case 68:
					{
						int depth = body.Length > 0 && body.Length % 49 != 0 ? body.Length : 49;
						Relay(Reply((byte)type, depth, body.Length / depth, body, req, ' ', 0), null);
					}
					break;
				case 70:
					Relay(Reply(69, body.Length, 1, body, req, ' ', 0), null);
					break;
				case 74:
					Relay(Reply(74, 5, 1, body, req, ' ', 0), Encoding.ASCII.GetString(req, 0, 20).Trim());
					break;
			}
		}

		// To the other port-1 clients; a chat goes only to the user named in the request's Comment.
		void Relay(byte[] msg, string toUser)
		{
			StratSession[] all;
			lock (sessions)
				all = sessions.Where(s => s != this && s.port == 1 && (toUser == null || string.Equals(s.user, toUser, StringComparison.OrdinalIgnoreCase))).ToArray();
			foreach (StratSession s in all)
			{
				try { s.Send(msg); }
				catch (Exception e) { Console.WriteLine("relay: " + e.Message); }
			}
			Console.WriteLine("  relayed route {0} to {1} client(s)", msg[0], all.Length);
		}
	}
}
