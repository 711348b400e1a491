using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ColorPickerUi;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace CalmeTra.Tests
{
    // The converter's jobs as the host drives them; the servers are sockets on free loopback ports.
    public class ConverterTests
    {
        private const string Master =
            "cmid|dbid|elist|emid|esid|mastertype|market|time|seqno|segment\n" +
            "0|2885|RELIANCE|EQ|null|EQ|1|0|0|RELIANCE INDUSTRIES LTD\n" +
            "0|1594|INFY|EQ|null|EQ|1|0|0|INFOSYS LTD\n" +
            "0|26000|NIFTY|EQ|null|EQ|0|1|0|NIFTY 50\n" +
            "1|500325|RELIANCE|A|null|A|1|0|0|RELIANCE INDUSTRIES LTD\n" +
            "2|35001|NIFTY|FF|FUTIDX|FUTIDX|75|0|1422718200|NIFTY 30JAN2025 FUT\n";

        private readonly List<IBcastCompleteRec> received = new List<IBcastCompleteRec>();

        private static string MasterZip(string text)
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "master" + Guid.NewGuid().ToString("N") + ".zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
            {
                zip.Password = "secret";
                zip.PutNextEntry(new ZipEntry(Path.GetFileNameWithoutExtension(zipPath) + ".txt"));
                byte[] bytes = Encoding.ASCII.GetBytes(text);
                zip.Write(bytes, 0, bytes.Length);
                zip.CloseEntry();
            }
            return zipPath;
        }

        private static BroadCastConverterObj LoadedConverter()
        {
            Directory.CreateDirectory(BroadCastConverterObj.ConfigDirectory);
            BroadCastConverterObj bc = new BroadCastConverterObj();
            bc.StratServerIP = "127.0.0.1";
            bc.StratServerPort1 = bc.StratServerPort2 = ClosedPort();
            TNewErrors err;
            bc.UpdateMasters(MasterZip(Master), "secret", out err);
            Assert.Equal(TNewErrors.None, err);
            return bc;
        }

        private static IClientInfoToIQSRecord Login()
        {
            IClientInfoToIQSRecord login = new IClientInfoToIQSRecord();
            login.Header.MsgType = 'Q';
            login.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(IClientInfoToIQSRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
            login.FEUserID = "user4".PadRight(15).ToCharArray();
            login.FEUserIDLength = 5;
            login.FEUserName = "user4".PadRight(30).ToCharArray();
            login.FEUserNameLength = 5;
            login.Version = "4.0.0.0".PadRight(10).ToCharArray();
            login.VersionLength = 7;
            login.GetAllBO = 30;
            login.Junk = new byte[43];
            return login;
        }

        private static int ClosedPort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        internal static byte[] Read(Socket s, int n)
        {
            byte[] b = new byte[n];
            s.ReceiveTimeout = 5000;
            for (int got = 0; got < n; )
                got += s.Receive(b, got, n - got, SocketFlags.None);
            return b;
        }

        private static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(5);
            while (!condition() && DateTime.Now < end)
                Thread.Sleep(20);
            Assert.True(condition());
        }

        private static byte[] Record(OverlayRecord r)
        {
            return ErrorLogger.ToBytes(r);
        }

        private static OverlayRecord Trade(int code, int time, float ltp, int ltq, int cum, float atp)
        {
            OverlayRecord r = new OverlayRecord();
            r.Marker = (byte)'N';
            r.LeadingInt = code;
            r.TrailingInt = time;
            r.Selector = (byte)'A';
            r.Scalar = ltp;
            r.Counter = ltq;
            r.Offset = cum;
            r.Weight = atp;
            return r;
        }

        // Connects the converter to a fake IQS and returns the server's end of the link (login already read).
        private Socket ConnectIqs(BroadCastConverterObj bc)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            bc.TcpConnectToIQS("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, Login(),
                (recs, err) => { if (recs != null) lock (received) received.AddRange(recs); });
            Socket s = listener.AcceptSocket();
            listener.Stop();
            byte[] login = Read(s, 114);
            Assert.Equal((byte)'Q', login[0]);
            return s;
        }

        private IBcastCompleteRec[] Received(char type)
        {
            lock (received)
                return received.Where(r => r.ZJunk3 == (byte)type).ToArray();
        }

        // Connects the strategy/chart ports to fake servers; returns port 1 and port 2 ends.
        private static Socket[] ConnectStrategyServer(BroadCastConverterObj bc)
        {
            TcpListener l1 = new TcpListener(IPAddress.Loopback, 0), l2 = new TcpListener(IPAddress.Loopback, 0);
            l1.Start();
            l2.Start();
            bc.StratServerPort1 = ((IPEndPoint)l1.LocalEndpoint).Port;
            bc.StratServerPort2 = ((IPEndPoint)l2.LocalEndpoint).Port;
            bc.WithPointer = true;
            bc.ConnectStategyserver(Login());
            Socket[] s = { l1.AcceptSocket(), l2.AcceptSocket() };
            l1.Stop();
            l2.Stop();
            return s;
        }

        private static byte[] Reply(byte route, int depth, byte[] payload, int tier = 1)
        {
            OrderRecord h = new OrderRecord();
            h.Route = route;
            h.Depth = (ushort)depth;
            h.Tier = (ushort)tier;
            h.Quantity = payload.Length;
            h.Comment = new char[20];
            h.Symbol = new char[15];
            h.Account = "";
            return ErrorLogger.ToBytes(h).Concat(payload).ToArray();
        }

        [Fact]
        public void MastersLoadFromAPasswordZipIntoTheTwelveExchanges()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Assert.Equal(12, bc.Exchanges.Length);
            Assert.Equal(3, bc.Exchanges[0].RecordCount);
            Assert.True(bc.Exchanges[0].FindScripIndex(2885) >= 0);
            Assert.True(bc.Exchanges[1].FindScripIndex(35001) >= 0);
            Assert.True(bc.Exchanges[2].FindScripIndex(500325) >= 0);
        }

        [Fact]
        public void ABadOrMissingMasterGivesItsError()
        {
            BroadCastConverterObj bc = new BroadCastConverterObj();
            string bad = Path.GetTempFileName();
            File.WriteAllText(bad, "not a zip");
            TNewErrors err;
            Assert.Null(bc.UpdateMasters(bad, "secret", out err));
            Assert.Equal(TNewErrors.Bad_Data, err);
            Assert.Null(bc.UpdateMasters(bad + ".missing", "secret", out err));
            Assert.Equal(TNewErrors.Valid_Master_Not_Available, err);
            Assert.Null(bc.UpdateMasters(MasterZip("a|b\n1|2\n"), "secret", out err));
            Assert.Equal(TNewErrors.Valid_Master_Not_Available, err);
        }

        [Fact]
        public void LiveTradeIndexAndStatusRecordsReachDataOutAndTheHeartbeatIsAnswered()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket iqs = ConnectIqs(bc);
            OverlayRecord status = new OverlayRecord();
            status.Marker = (byte)'N';
            status.Selector = (byte)'Y';
            status.BitsA = 1;
            OverlayRecord index = new OverlayRecord();
            index.Marker = (byte)'N';
            index.LeadingInt = 26000;
            index.TrailingInt = 1000;
            index.Selector = (byte)'H';
            index.LiftValue = 21500.5f;
            OverlayRecord heartbeat = new OverlayRecord();
            heartbeat.Selector = (byte)'1';
            iqs.Send(Record(status).Concat(Record(Trade(2885, 1000, 1141.95f, 495, 495, 1141.95f))).Concat(Record(index)).Concat(Record(heartbeat)).ToArray());

            Assert.Equal(new byte[] { (byte)'1', 0, 0 }, Read(iqs, 3));
            WaitFor(() => Received('A').Length == 1 && Received('H').Length == 1 && Received('Y').Length == 1);
            Assert.Equal(1141.95f, Received('A')[0].LTP);
            Assert.Equal(495, Received('A')[0].CumQty);
            Assert.Equal(21500.5f, Received('H')[0].IndexValue);
            Assert.Equal(TNewExchangeStatus.nesOpen, Received('Y')[0].Exchstatus);
            iqs.Close();
        }

        [Fact]
        public void ARecordSplitOverTwoCompressedDatagramsIsJoined()
        {
            BroadCastConverterObj bc = LoadedConverter();
            UdpClient feed = new UdpClient(0);
            int port = ((IPEndPoint)feed.Client.LocalEndPoint).Port;
            feed.Close();
            bc.UdpConnectToIQS(port, (recs, err) => { if (recs != null) lock (received) received.AddRange(recs); }, "127.0.0.1", 0, Login());
            OverlayRecord status = new OverlayRecord();
            status.Marker = (byte)'N';
            status.Selector = (byte)'Y';
            status.BitsA = 1;
            byte[] records = Record(status).Concat(Record(Trade(2885, 1000, 1141.95f, 495, 495, 1141.95f))).ToArray();
            feed = new UdpClient();
            foreach (byte[] part in new[] { records.Take(42).ToArray(), records.Skip(42).ToArray() })
            {
                MemoryStream packed = new MemoryStream();
                BZip2.Compress(new MemoryStream(part), packed, true, 9);
                byte[] datagram = packed.ToArray();
                feed.Send(datagram, datagram.Length, "127.0.0.1", port);
            }

            WaitFor(() => Received('A').Length == 1);
            Assert.Equal(1141.95f, Received('A')[0].LTP);
            Assert.Single(Received('Y'));
            feed.Close();
        }

        [Fact]
        public void SubscribeAndUnsubscribeSendTheDRequest()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket iqs = ConnectIqs(bc);
            bc.SendScripCodeToIQSIfSelective('N', 2885, true);
            byte[] add = Read(iqs, 10);
            Assert.Equal(new byte[] { (byte)'D', 7, 0, (byte)'N', (byte)'C' }, add.Take(5).ToArray());
            Assert.Equal(2885, BitConverter.ToInt32(add, 5));
            Assert.Equal(1, add[9]);
            Assert.True(bc.ISneedtoRemove('N', 2885, false));

            bc.SendScripCodeToIQSIfSelective('N', 2885, false);
            Assert.Equal(0, Read(iqs, 10)[9]);
            Assert.False(bc.ISneedtoRemove('N', 2885, false));
            iqs.Close();
        }

        [Fact]
        public void MarketSummaryIsComputedFromTheTicksAndDeliveredThroughDataOut()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket iqs = ConnectIqs(bc);
            iqs.Send(Record(Trade(2885, 1000, 100f, 10, 1000, 100f)).Concat(Record(Trade(1594, 1000, 50f, 10, 5000, 50f))).ToArray());
            bc.RequestForMarketSummary('N', 'C', (byte)TNewMSReportType.Top, 0);
            byte[] req = Read(iqs, 7);
            Assert.Equal(new byte[] { (byte)'y', 4, 0, (byte)'N', (byte)'C', 0, 0 }, req);

            OverlayRecord reply = new OverlayRecord();
            reply.Marker = (byte)'N';
            reply.Selector = (byte)'y';
            reply.NarrowB = (byte)'C';
            iqs.Send(Record(reply));
            WaitFor(() => Received('y').Length == 1);
            TMArketSummaryIQSRecord[] summary = Received('y')[0].MarketSummary;
            Assert.Equal(new[] { 1594, 2885 }, summary.Select(s => s.ScCode).ToArray());
            Assert.Equal(2.5f, summary[0].Turnover);
            iqs.Close();
        }

        [Fact]
        public void BidOfferRequestBringsTheDepthLevelsToDataOut()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket iqs = ConnectIqs(bc);
            bc.RequestForBidOffer('N', 2885);
            byte[] req = Read(iqs, 8);
            Assert.Equal((byte)'O', req[0]);
            Assert.Equal(2885, BitConverter.ToInt32(req, 4));

            OverlayRecord level = new OverlayRecord();
            level.Marker = (byte)'N';
            level.LeadingInt = 2885;
            level.Selector = (byte)'C';
            level.RawScalar = 99.5f;
            level.RawCounter = 40;
            level.RawAngle = 100.5f;
            level.RawOffset = 60;
            iqs.Send(Record(level));
            WaitFor(() => Received('C').Length == 1);
            IBcastBidOfferRec second = Received('C')[0].BidOffer[1];
            Assert.Equal(99.5f, second.BidRate);
            Assert.Equal(40, second.BidQty);
            Assert.Equal(100.5f, second.OfferRate);
            Assert.Equal(60, second.OfferQty);
            iqs.Close();
        }

        [Fact]
        public void UserGroupsAndMembersSavedByTheGroupWindowAreReadBack()
        {
            File.Delete(BroadCastConverterObj.GroupFileName);
            File.Delete(BroadCastConverterObj.MemberFileName);
            BroadCastConverterObj bc = LoadedConverter();
            frmCreateGroupTrader form = new frmCreateGroupTrader(bc);
            form.GrType = 'U';
            form.GrCode = bc.GrpMemGetNextGroup('U');
            form.GrName = "Watch";
            form.Action = Constants.ADD;
            form.ASGScrip.RowCount = 1;
            form.ASGScrip[0, 0].Value = "RELIANCE";
            form.ASGScrip[1, 0].Value = 'N';
            form.ASGScrip[2, 0].Value = 2885;
            typeof(frmCreateGroupTrader).GetMethod("btnOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });

            RecordStore.Groups = new TGroupRecord[0];
            RecordStore.Members = new TMemberRecord[0];
            bc.groupManager.ReadGroupsFromPath(BroadCastConverterObj.GroupFileName);
            bc.UpdateMember();
            Assert.True(bc.GrpMemLocateGroupOnName('U', "Watch") >= 0);
            TMemberRecord[] members = bc.GrpMemShortlistMemberOnTypeCode('U', form.GrCode);
            Assert.Single(members);
            Assert.Equal(2885, members[0].Code);

            frmGroupSelect select = new frmGroupSelect(bc);
            select.Show();
            Assert.Equal(8, select.comboBoxGroupCate.Items.Count);
            select.Dispose();
        }

        [Fact]
        public void CorporateActionsFromRouteTwoAreStoredAndLoaded()
        {
            Directory.CreateDirectory(BroadCastConverterObj.ConfigDirectory);
            File.Delete(BroadCastConverterObj.ConfigDirectory + Constants.CORP_ACT_FILE_NAME);
            BroadCastConverterObj bc = LoadedConverter();
            Socket[] strat = ConnectStrategyServer(bc);
            TickRecord split = new TickRecord();
            split.Code = 'N';
            split.Number = 2885;
            split.Bid = 45000;
            split.Side = 'S';
            split.Depth = 1;
            split.Spread = 2;
            split.Total = 7;
            strat[0].Send(Reply(2, 22, ErrorLogger.ToBytes(split)));

            WaitFor(() => File.Exists(BroadCastConverterObj.ConfigDirectory + Constants.CORP_ACT_FILE_NAME)
                && new FileInfo(BroadCastConverterObj.ConfigDirectory + Constants.CORP_ACT_FILE_NAME).Length == 22);
            bc.LoadCorpAct();
            bc.FilterCorpActs('N', 2885);
            Assert.Single(bc.FilteredCorpActs);
            Assert.Equal(2, bc.FilteredCorpActs[0].Spread);
            strat[0].Close();
            strat[1].Close();
        }

        [Fact]
        public void AwacsMessageOnRouteSixtyTwoReachesTheHostThroughMsgOut()
        {
            BroadCastConverterObj bc = LoadedConverter();
            List<object> messages = new List<object>();
            bc.MsgOut = (type, msg) => { if (type == TNewMsgTypeOut.AWACS_MESSAGE) lock (messages) messages.Add(msg); };
            Socket[] strat = ConnectStrategyServer(bc);
            ExtendedBlock block = new ExtendedBlock();
            block.Comment = "RELIANCE".PadRight(20).ToCharArray();
            block.Flag2 = 8;
            block.Account = new char[20];
            block.Reference = new char[20];
            block.Notes = "Breakout above 1150".PadRight(250).ToCharArray();
            block.Mode = 19;
            strat[0].Send(Reply(62, 328, ErrorLogger.ToBytes(block)));

            WaitFor(() => { lock (messages) return messages.Count == 1; });
            Assert.Contains("Breakout above 1150", (string)messages[0]);
            strat[0].Close();
            strat[1].Close();
        }

        [Fact]
        public void RightsOnRouteOneHundredTwoSetTheWindowAllowances()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket[] strat = ConnectStrategyServer(bc);
            NameRecord2 events = new NameRecord2();
            events.Id = 101;
            events.Tag = 3;
            events.Text = "";
            NameRecord2 conditions = new NameRecord2();
            conditions.Id = 102;
            conditions.Tag = 2;
            conditions.Text = "";
            strat[0].Send(Reply(102, 66, ErrorLogger.ToBytes(events).Concat(ErrorLogger.ToBytes(conditions)).ToArray(), 2));

            WaitFor(() => bc.SeriesCount == 2);
            Assert.Equal(3, bc.BarCount);
            strat[0].Close();
            strat[1].Close();
        }

        [Fact]
        public void CalendarRequestGoesToTheChartPort()
        {
            BroadCastConverterObj bc = LoadedConverter();
            Socket[] strat = ConnectStrategyServer(bc);
            byte[] ack = Read(strat[1], 41);
            Assert.Equal(3, ack[37]);
            bc.GetCalenderDates();
            byte[] request = Read(strat[1], 41);
            Assert.Equal(9, request[37]);
            Assert.Equal(1, BitConverter.ToUInt16(request, 38));
            Assert.Equal((byte)'A', request[40]);
            strat[0].Close();
            strat[1].Close();
        }
    }
}
