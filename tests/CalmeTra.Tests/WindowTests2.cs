using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    // J7, J14, J16, J20, J22, J23: the signal tracker, spread watch, AWACS publish and Subscription windows.
    public class WindowTests2
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        private static object Call(object target, Type type, string name, params object[] args)
        {
            return type.GetMethod(name, Any, null, Array.ConvertAll(args, a => a.GetType()), null).Invoke(target, args);
        }

        // Converter with an NSE cash scrip ACC (22, group 1) and its three futures (near/next/far expiry).
        private static BroadCastConverterObj Converter()
        {
            BroadCastConverterObj bc = new BroadCastConverterObj();
            bc.Exchanges = new BroadcastConverter[12];
            for (int i = 0; i < 12; i++)
            {
                bc.Exchanges[i] = new BroadcastConverter();
                List<object> rows = new List<object>();
                if (i == 0)
                {
                    PairedRecord cash = new PairedRecord { FirstId = 2, LastId = 1 };
                    cash.Label = new LabelRecord { Code = 'N', Start = 22, Group = 3, Text = "ACC" };
                    rows.Add(cash);
                }
                if (i == 1)
                {
                    for (int k = 0; k < 3; k++)
                    {
                        PairedRecord fut = new PairedRecord();
                        fut.Bar = new BarRecord { Marker = 'N', Sequence = 40001 + k, Group = 3, Code = "ACC", IsActive = 1, Mode = 0, Count = 1400000000 + k * 2600000, Description = "ACC FUT" };
                        rows.Add(fut);
                    }
                }
                bc.Exchanges[i].Initialize(i == 0 ? 'N' : (i == 1 ? 'N' : 'X'), i == 1 ? "NSEFO" : "NSE", 'C', "M" + i, 0, 0, 50, rows, TNewExchangesMO.NSE);
            }
            return bc;
        }

        private static CompositeRecord[] Signal(char action, int code, byte subRoute)
        {
            CompositeRecord[] batch = new CompositeRecord[1];
            batch[0].TradeSignal.Exch = (byte)'N';
            batch[0].TradeSignal.Code = code;
            batch[0].TradeSignal.Action = action;
            batch[0].TradeSignal.SignalRate = 100f;
            batch[0].TradeSignal.StopLoss = 95f;
            batch[0].TradeSignal.EntryStopLoss = 95f;
            batch[0].TradeSignal.PeakPrice = 100f;
            batch[0].TradeSignal.Status = EmbeddedStringTable.ReadString(14476).PadRight(20).ToCharArray();
            batch[0].TradeSignal.StatusLength = (byte)EmbeddedStringTable.ReadString(14476).Length;
            batch[0].TradeSignal.SignalTime = 1300000000;
            batch[0].TradeSignal.Reserved1 = subRoute;
            return batch;
        }

        private static void Deliver(BroadCastConverterObj bc, byte route, CompositeRecord[] batch)
        {
            OrderRecord header = new OrderRecord { Route = route, Tier = (ushort)batch.Length, Depth = 1 };
            foreach (BatchReplyHandler handler in bc.QuoteRecords) handler(header, batch);
        }

        [Fact]
        public void SignalTrackerListsRoutedSignalsTracksLtpAndExportsCsv()
        {
            BroadCastConverterObj bc = Converter();
            LanmeNixSignalTracker tracker = new LanmeNixSignalTracker(bc);

            Deliver(bc, 63, Signal('B', 22, 0));
            Deliver(bc, 68, Signal('S', 22, 64));
            Assert.Equal(1, tracker.dgv_Positional.RowCount);
            Assert.Equal("BUY", tracker.dgv_Positional[0, 0].Value);
            Assert.Equal("ACC", tracker.dgv_Positional[1, 0].Value);
            Assert.True(tracker.dgv_Positional.Rows[0].Visible);
            DataGridView weekly = StrategyTests.Field<DataGridView>(tracker, "dgvSecondary");
            Assert.Equal(1, weekly.RowCount);
            Assert.Equal("SELL", weekly[0, 0].Value);

            IBcastCompleteRec tick = new IBcastCompleteRec { ExchChar = 'N', ScripCode = 22, LTP = 104.5f, ZJunk3 = (byte)'A' };
            tracker.feedClient(tick);
            Assert.Equal(104.5f, Convert.ToSingle(tracker.dgv_Positional[4, 0].Value));
            Assert.Equal(104.5f, Convert.ToSingle(weekly[4, 0].Value));

            string csv = Path.GetTempFileName();
            tracker.SaveCsvFileASDISPLAY(tracker.dgv_Positional, csv);
            string[] lines = File.ReadAllLines(csv);
            File.Delete(csv);
            Assert.Equal(2, lines.Length);
            Assert.Contains("ACC", lines[1]);
            Assert.Contains("104.5", lines[1]);
        }

        [Fact]
        public void SignalTrackerClosesAnExitedPositionAndListsTheReversal()
        {
            BroadCastConverterObj bc = Converter();
            LanmeNixSignalTracker tracker = new LanmeNixSignalTracker(bc);
            Deliver(bc, 63, Signal('B', 22, 0));
            CompositeRecord[] exit = Signal('B', 22, 0);
            exit[0].TradeSignal.SignalTime += 120;
            exit[0].TradeSignal.Status = EmbeddedStringTable.ReadString(9632).PadRight(20).ToCharArray();
            Deliver(bc, 63, exit);
            CompositeRecord[] reversal = Signal('S', 22, 0);
            reversal[0].TradeSignal.SignalTime += 120;

            Deliver(bc, 63, reversal);

            Assert.Equal(2, tracker.dgv_Positional.RowCount);
            Assert.Equal("SELL", tracker.dgv_Positional[0, 0].Value);
        }

        [Fact]
        public void OrderCellOfABuySignalReachesTheHostAsBuy()
        {
            BroadCastConverterObj bc = Converter();
            List<KeyValuePair<TNewMsgTypeOut, object>> sent = new List<KeyValuePair<TNewMsgTypeOut, object>>();
            bc.MsgOut = (type, msg) => sent.Add(new KeyValuePair<TNewMsgTypeOut, object>(type, msg));
            LanmeNixSignalTracker tracker = new LanmeNixSignalTracker(bc);
            Deliver(bc, 63, Signal('B', 22, 0));

            StrategyTests.Field<CheckBox>(tracker, "RiskCheckBox").Checked = true;
            tracker.chk_Long_Sig.Checked = true;
            Call(tracker.dgv_Positional, typeof(DataGridView), "OnCellClick", new DataGridViewCellEventArgs(0, 0));

            Assert.Single(sent);
            Assert.Equal(TNewMsgTypeOut.BUY, sent[0].Key);
            Assert.StartsWith("N;22;ACC;100;", (string)sent[0].Value);
        }

        [Fact]
        public void LongExitOrderReachesTheHostAsSellWithTheFixedQuantity()
        {
            BroadCastConverterObj bc = Converter();
            List<KeyValuePair<TNewMsgTypeOut, object>> sent = new List<KeyValuePair<TNewMsgTypeOut, object>>();
            bc.MsgOut = (type, msg) => sent.Add(new KeyValuePair<TNewMsgTypeOut, object>(type, msg));
            LanmeNixSignalTracker tracker = new LanmeNixSignalTracker(bc);
            tracker.chk_ShwQuantity.Checked = true;
            tracker.rdQtyonRisk.Checked = true;
            tracker.numQtyonRisk.Value = 50;
            LanmeNixSignalRecord exit = Signal('B', 22, 0)[0].TradeSignal;
            exit.Status = EmbeddedStringTable.ReadString(9632).PadRight(20).ToCharArray();
            exit.StatusLength = (byte)EmbeddedStringTable.ReadString(9632).Length;

            tracker.PlaceOrder(exit);

            Assert.Single(sent);
            Assert.Equal(TNewMsgTypeOut.SELL, sent[0].Key);
            Assert.Equal("N;22;0;100;0;50;0", sent[0].Value);
        }

        [Fact]
        public void SpreadWatchComputesCashAndCalendarSpreadsFromTicks()
        {
            BroadCastConverterObj bc = Converter();
            float[] closes = { 500f, 505f, 510f, 512f };
            int[] codes = { 22, 40001, 40002, 40003 };
            for (int i = 0; i < 4; i++)
            {
                OverlayRecord packet = new OverlayRecord { LeadingInt = codes[i], Selector = (byte)'A', TrailingInt = 1000, Scalar = closes[i], Counter = 10, Offset = 10, Weight = closes[i] };
                bc.Exchanges[i == 0 ? 0 : 1].ProcessBroadcast(packet, false, null);
            }
            SpreadWatch watch = new SpreadWatch(bc);
            Call(watch, typeof(SpreadWatch), "LoadSavedGroup", 'G', "1", false);
            Call(watch, typeof(SpreadWatch), "btnRefresh_Click", watch, EventArgs.Empty);

            DataGridView grid = StrategyTests.Field<DataGridView>(watch, "dgvSpread");
            Assert.Equal("ACC", grid[2, 0].Value);
            float[] expected = { -5f, -10f, -5f, -7f, -2f };
            for (int c = 0; c < 5; c++) Assert.Equal(expected[c], Convert.ToSingle(grid[7 + c, 0].Value));
        }

        [Fact]
        public void SpreadWatchWithoutItsRightClosesToThePlacardAndWithItOnlyHides()
        {
            BroadCastConverterObj bc = Converter();
            bc.BarCount = 1;
            SpreadWatch watch = new SpreadWatch(bc);
            watch.Show();
            Application.DoEvents();
            Subscription placard = StrategyTests.Field<Subscription>(watch, "subscription");
            Assert.True(watch.IsDisposed && placard.Visible && placard.Mode == 3);
            placard.Dispose();

            bc.TickCount = 1;
            watch = new SpreadWatch(bc);
            watch.Show();
            watch.Close();
            Assert.False(watch.IsDisposed || watch.Visible);
            watch.Dispose();
        }

        [Fact]
        public void ASystemGroupPickedByItsCategoryFillsTheSpreadWatch()
        {
            BroadCastConverterObj bc = Converter();
            TGroupRecord group = new TGroupRecord { GrType = 'N', GrCodeLength = 2, GrCode = "N1    ".ToCharArray(), GrNameLength = 5, GrName = "STOCK".PadRight(30).ToCharArray() };
            TMemberRecord member = new TMemberRecord { Exch = 'N', ExchType = 'C', Code = 22, NameLength = 3, Name = "ACC".PadRight(50).ToCharArray(), GrType = 'N', GrCodeLength = 2, GrCode = "N1    ".ToCharArray() };
            File.WriteAllBytes(BroadCastConverterObj.RootDirectory + "groups.dat", ErrorLogger.ToBytes(group));
            File.WriteAllBytes(BroadCastConverterObj.RootDirectory + EmbeddedStringTable.ReadString(73845), ErrorLogger.ToBytes(member));
            try
            {
                bc.UpdateGroups();
                frmGroupSelect select = new frmGroupSelect(bc);
                select.Show();
                select.comboBoxGroupCate.SelectedIndex = 0;
                Call(select, typeof(frmGroupSelect), "sheetGridGroups_CellClick", select, new DataGridViewCellEventArgs(0, 0));
                Assert.Equal("N1", frmGroupSelect.FGrCode);
                select.Dispose();

                SpreadWatch watch = new SpreadWatch(bc);
                Call(watch, typeof(SpreadWatch), "LoadGroup", (char)frmGroupSelect.FType, frmGroupSelect.FGrCode, true);
                Assert.Equal("ACC", StrategyTests.Field<DataGridView>(watch, "dgvSpread")[2, 0].Value);
            }
            finally
            {
                File.Delete(BroadCastConverterObj.RootDirectory + "groups.dat");
                File.Delete(BroadCastConverterObj.RootDirectory + EmbeddedStringTable.ReadString(73845));
                bc.UpdateGroups();
            }
        }

        [Fact]
        public void EnterOnTheOnlyGroupRowPicksThatGroup()
        {
            BroadCastConverterObj bc = Converter();
            TGroupRecord group = new TGroupRecord { GrType = 'N', GrCodeLength = 2, GrCode = "N1    ".ToCharArray(), GrNameLength = 5, GrName = "STOCK".PadRight(30).ToCharArray() };
            File.WriteAllBytes(BroadCastConverterObj.RootDirectory + "groups.dat", ErrorLogger.ToBytes(group));
            try
            {
                bc.UpdateGroups();
                frmGroupSelect select = new frmGroupSelect(bc);
                select.Show();
                select.comboBoxGroupCate.SelectedIndex = 0;
                DataGridView grid = StrategyTests.Field<DataGridView>(select, "sheetGridGroups");
                Assert.Equal(1, grid.RowCount);

                Call(grid, typeof(DataGridView), "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Call(grid, typeof(DataGridView), "OnKeyPress", new KeyPressEventArgs('\r'));
                Assert.Equal("N1", frmGroupSelect.FGrCode);
                Assert.Equal("STOCK", frmGroupSelect.FGrName);
                select.Dispose();
            }
            finally
            {
                File.Delete(BroadCastConverterObj.RootDirectory + "groups.dat");
                bc.UpdateGroups();
            }
        }

        // The ExtendedBlock message (and its CodeRecord header) the converter sends to the quote server while `send` runs.
        internal static ExtendedBlock SentFrame(BroadCastConverterObj bc, Action send, out CodeRecord head)
        {
            TcpListener server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            try
            {
                bc.DataFeed.ConnectIqs("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, null);
                using (Socket peer = server.AcceptSocket())
                {
                    send();
                    int size = System.Runtime.InteropServices.Marshal.SizeOf(typeof(ExtendedBlock));
                    while (true)
                    {
                        head = ErrorLogger.RawMemoryToStructure<CodeRecord>(new MemoryStream(ConverterTests.Read(peer, 40)));
                        byte[] block = ConverterTests.Read(peer, head.Rank);
                        if (head.Rank == size)
                            return ErrorLogger.RawMemoryToStructure<ExtendedBlock>(new MemoryStream(block));
                    }
                }
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void AwacsPublishSendsARoute62MarketMessage()
        {
            BroadCastConverterObj bc = Converter();
            AwacsMessagePublish publish = new AwacsMessagePublish(bc);
            StrategyTests.Field<TextBox>(publish, "textBoxMarketMessage").Text = "Circuit filter revised";
            StrategyTests.Field<ComboBox>(publish, "comboBoxMo").SelectedIndex = 0;
            CodeRecord head;
            ExtendedBlock body = SentFrame(bc, () => Call(publish, typeof(AwacsMessagePublish), "buttonPublish_Click", publish, EventArgs.Empty), out head);
            Assert.Equal(62, head.Priority);
            Assert.Equal(22, body.Index);
            Assert.Equal("Circuit filter revised", new string(body.Notes).Trim());
        }

        [Fact]
        public void PlacardClickTellsTheHostTheFeatureIsNotAllowed()
        {
            BroadCastConverterObj bc = new BroadCastConverterObj();
            List<KeyValuePair<TNewMsgTypeOut, object>> sent = new List<KeyValuePair<TNewMsgTypeOut, object>>();
            bc.MsgOut = (type, msg) => sent.Add(new KeyValuePair<TNewMsgTypeOut, object>(type, msg));
            Subscription placard = new Subscription(bc);
            placard.Mode = 3;
            Call(placard, typeof(Form), "OnLoad", EventArgs.Empty);
            Call(placard.Controls[0], typeof(Control), "OnClick", EventArgs.Empty);

            Assert.Single(sent);
            Assert.Equal(TNewMsgTypeOut.FEATURE_NOT_ALLOWED, sent[0].Key);
            Assert.Equal(3, sent[0].Value);
        }
    }
}
