using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class WindowTests1
    {
        private const int Code = 2885;

        // A converter with one NSE cash scrip loaded from its master, as LoadMasters leaves it.
        internal static BroadCastConverterObj Converter()
        {
            BroadCastConverterObj bc = new BroadCastConverterObj();
            bc.Exchanges = new BroadcastConverter[12];
            for (int i = 0; i < 12; i++)
                bc.Exchanges[i] = new BroadcastConverter();
            PairedRecord master = new PairedRecord();
            master.Label.Code = 'N';
            master.Label.Start = Code;
            master.Label.Group = 8;
            master.Label.Text = "RELIANCE";
            bc.Exchanges[0].Initialize('N', "NSE", 'C', "NSECM", 26000, 26099, 50, new List<object> { master }, TNewExchangesMO.NSE);
            bc.BarCount = 5;
            bc.SeriesCount = 5;
            return bc;
        }

        private static IBcastCompleteRec Feed(BroadCastConverterObj bc, OverlayRecord packet)
        {
            packet.Marker = (byte)'N';
            packet.LeadingInt = Code;
            return bc.Exchanges[0].ProcessBroadcast(packet, false, null);
        }

        private static OverlayRecord Ohlc(float open, float high, float low, float prevClose)
        {
            OverlayRecord g = new OverlayRecord { Selector = (byte)'G', TrailingInt = 1000 };
            g.PitchValue = open;
            g.RollValue = high;
            g.YawValue = low;
            g.HeadingValue = prevClose;
            return g;
        }

        private static OverlayRecord Trade(int time, float ltp, int ltq, int cumQty)
        {
            return new OverlayRecord { Selector = (byte)'A', TrailingInt = time, Scalar = ltp, Counter = ltq, Offset = cumQty, Weight = ltp };
        }

        [Fact]
        public void EventsTrackerListsANewDayHighFromTheTicks()
        {
            BroadCastConverterObj bc = Converter();
            EventsTracker tracker = new EventsTracker(bc);
            tracker.CheckBoxAtHighOfDay.Checked = true;
            DataGridView grid = StrategyTests.Field<DataGridView>(tracker, "grid");

            tracker.EvaluateAlerts(Feed(bc, Ohlc(100f, 105f, 99f, 101f)));
            Assert.Equal(0, grid.Rows.Count - (grid.AllowUserToAddRows ? 1 : 0));

            tracker.EvaluateAlerts(Feed(bc, Ohlc(100f, 107f, 99f, 101f)));
            Assert.Equal(Code.ToString(), grid[1, 0].Value);
            Assert.EndsWith("107", (string)grid[7, 0].Value);

            // the price range turned on while its boxes hold 0 and 0: one warning, and the session stops
            int warnings = 0;
            Timer dismiss = new Timer { Interval = 100 };
            dismiss.Tick += (s, e) => { foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray()) { warnings++; box.Close(); } };
            dismiss.Start();
            StrategyTests.Field<CheckBox>(tracker, "limitCheckBox").Checked = true;
            tracker.EvaluateAlerts(Feed(bc, Ohlc(100f, 108f, 99f, 101f)));
            tracker.EvaluateAlerts(Feed(bc, Ohlc(100f, 109f, 99f, 101f)));
            dismiss.Stop();
            Assert.Equal(1, warnings);
        }

        [Fact]
        public void EventsTrackerListsARoute66EventItWatches()
        {
            BroadCastConverterObj bc = Converter();
            EventsTracker tracker = new EventsTracker(bc);
            StrategyTests.Field<CheckBox>(tracker, "openCheckBox").Checked = true;
            DataGridView grid = StrategyTests.Field<DataGridView>(tracker, "grid");
            Assert.NotEqual(IntPtr.Zero, grid.Handle);

            OrderRecord header = new OrderRecord { Route = 66, Tier = 1 };
            CompositeRecord[] events = new CompositeRecord[1];
            events[0].Extended.Code = (byte)'N';
            events[0].Extended.Index = Code;
            events[0].Extended.Notes = (EmbeddedStringTable.ReadString(50605) + ":105").PadRight(250).ToCharArray();
            events[0].Extended.Mode = 250;
            foreach (BatchReplyHandler handler in bc.QuoteRecords)
                if (handler != null) handler(header, events);

            Assert.Equal(Code.ToString(), grid[1, 0].Value);
            Assert.Equal(EmbeddedStringTable.ReadString(50605) + ":105", grid[7, 0].Value);
        }

        [Fact]
        public void EventsTrackerListsTheNoBuyersEventPublishSignalsSends()
        {
            BroadCastConverterObj bc = Converter();
            PublishSignals publisher = new PublishSignals(bc);
            StrategyTests.Field<CheckBox>(publisher, "chkAllAHighBse").Checked = true;
            Feed(bc, new OverlayRecord { Selector = (byte)'Y', BitsA = (byte)TNewExchangeStatus.nesOpen });
            IBcastCompleteRec tick = Feed(bc, Trade(2000, 105f, 10, 10));
            CodeRecord head;
            ExtendedBlock sent = WindowTests2.SentFrame(bc, () => publisher.IndirectDataOut(tick), out head);
            Assert.Equal(66, head.Priority);

            // the server relays the block on route 66; the tracker watches "no buyers"
            EventsTracker tracker = new EventsTracker(bc);
            StrategyTests.Field<CheckBox>(tracker, "optionCheckBox10").Checked = true;
            DataGridView grid = StrategyTests.Field<DataGridView>(tracker, "grid");
            Assert.NotEqual(IntPtr.Zero, grid.Handle);
            CompositeRecord[] events = new CompositeRecord[1];
            events[0].Extended = sent;
            foreach (BatchReplyHandler handler in bc.QuoteRecords)
                if (handler != null) handler(new OrderRecord { Route = 66, Tier = 1 }, events);

            Assert.Equal(Code.ToString(), grid[1, 0].Value);
            Assert.Equal(new string(sent.Notes).Trim(), grid[7, 0].Value);
        }

        [Fact]
        public void ConditionTrackerListsOnlyTicksThatMeetTheCondition()
        {
            BroadCastConverterObj bc = Converter();
            Condition_Tracker tracker = new Condition_Tracker(bc);
            StrategyTests.Field<CheckBox>(tracker, "chkStart").Checked = true;
            StrategyTests.Field<List<Tuple<char, int>>>(tracker, "exchScrcodes").Add(Tuple.Create('N', 0));
            tracker.AdvEditQty.Text = "0";
            tracker.AdvEditValue.Text = "0";
            tracker.chkConditions.Checked = true;
            tracker.txtCondition.Text = "MyMin(ltp, 200) > pclose";
            Assert.NotEqual(IntPtr.Zero, tracker.ASGTickQuery.Handle);
            int empty = tracker.ASGTickQuery.Rows.Count;

            Feed(bc, Ohlc(100f, 106f, 99f, 100f));
            tracker.NewTick(Feed(bc, Trade(2000, 105f, 10, 10)));
            tracker.NewTick(Feed(bc, Trade(2001, 95f, 10, 20)));

            Assert.Equal(empty + 1, tracker.ASGTickQuery.Rows.Count);
            Assert.Equal("105.00", tracker.ASGTickQuery[4, 0].Value);
        }

        [Fact]
        public void MarketMovementShowsTheIntervalBarsNewestFirst()
        {
            BroadCastConverterObj bc = Converter();
            MarketMovement window = new MarketMovement(bc);
            OverlayRecord header = new OverlayRecord { Selector = (byte)'p' };
            header.ShortE = 2;
            Feed(bc, header);
            for (int i = 0; i < 2; i++)
            {
                OverlayRecord bar = new OverlayRecord { Selector = (byte)'q', TrailingInt = 33300 + 60 * i };
                bar.LongA = 10000 + 100 * i;
                bar.ShortF = 200;
                bar.ShortG = -100;
                bar.ShortH = 50;
                bar.ShortI = 25;
                bar.UnsignedC = 1000;
                Feed(bc, bar);
            }

            window.comboBox_Exch.SelectedItem = TNewExchangesIntellect.NSE;
            StrategyTests.Field<TextBox>(window, "tbox_code").Text = "RELIANCE\t|" + Code;
            StrategyTests.Field<TextBox>(window, "tbox_minutes").Text = "1";
            window.GetType().GetMethod("FillRows", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(window, new object[] { null, null });

            DataGridView grid = StrategyTests.Field<DataGridView>(window, "dataGridView_MarketMovement");
            Assert.Equal(2, grid.RowCount);
            Assert.Equal("101.00", grid[1, 0].Value);
            Assert.Equal("102.00", grid[2, 1].Value);
            Assert.Equal("101.25", grid[grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == "ATP").Index, 0].Value);
        }

        [Fact]
        public void MarketMovementOffersTheScripsOfAnExchangeListedAfterTheOmittedOnes()
        {
            BroadCastConverterObj bc = Converter();
            PairedRecord master = new PairedRecord();
            master.Label = new LabelRecord { Code = 'B', Start = 1101, Group = 6, Text = "SENSEX" };
            bc.Exchanges[(int)TNewExchangesIntellect.BSEFO].Initialize('B', "NSE", 'C', "BSEFO", 0, 0, 50, new List<object> { master }, TNewExchangesMO.BSEFO);
            MarketMovement window = new MarketMovement(bc);

            window.comboBox_Exch.SelectedItem = TNewExchangesIntellect.BSEFO;

            TextBox code = StrategyTests.Field<TextBox>(window, "tbox_code");
            Assert.Equal(new[] { "SENSEX\t" + Helper.RATE_MULTIPLIER + "|1101" }, code.AutoCompleteCustomSource.Cast<string>());
        }

        [Fact]
        public void ChatListsARoute74MessageFromAnotherUser()
        {
            BroadCastConverterObj bc = Converter();
            FrmChatBox chat = new FrmChatBox(bc);
            OrderRecord header = new OrderRecord { Route = 74, Tier = 1, Priority = 5, Symbol = "user2".PadRight(15).ToCharArray() };
            CompositeRecord[] body = new CompositeRecord[1];
            body[0].Marker.Index = 60;
            body[0].Marker.Flag = 5;
            body[0].Comment = "hello";
            foreach (BatchReplyHandler handler in bc.QuoteRecords)
                if (handler != null) handler(header, body);

            ListView list = StrategyTests.Field<ListView>(chat, "listViewChatMessage");
            Assert.EndsWith("user2:hello", list.Items[0].Text);
        }

        [Fact]
        public void EventsTrackerArmsThePlacardWhenTheRightsGrantNoTracker()
        {
            BroadCastConverterObj bc = Converter();
            bc.BarCount = 0;
            EventsTracker tracker = new EventsTracker(bc);
            Assert.NotEqual(IntPtr.Zero, tracker.Handle);
            tracker.GetType().GetMethod("HandleFeedCheck", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tracker, new object[] { tracker, EventArgs.Empty });
            Assert.Equal(1, StrategyTests.Field<Subscription>(tracker, "subscription").Mode);
        }
    }
}
