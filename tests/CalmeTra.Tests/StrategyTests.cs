using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ColorPickerUi;
using Xunit;

namespace CalmeTra.Tests
{
    public class StrategyTests
    {
        private const int Code = 2885;

        // The converter as the host leaves it after loading one NSE cash scrip, with the strategy window joined to it.
        private static StrategyForm Window(out BroadCastConverterObj bc)
        {
            Directory.CreateDirectory(BroadCastConverterObj.LayoutDirectory);
            bc = WindowTests1.Converter();
            return new StrategyForm(bc);
        }

        // Strategy file layout read by LoadDataFile: name, exchange, code, interval, segment, then the entries.
        private static string StrategyFile(string name, int nameLength)
        {
            List<byte> b = new List<byte>();
            b.AddRange(BitConverter.GetBytes(nameLength));
            b.AddRange(Encoding.ASCII.GetBytes("TEST"));
            b.Add((byte)'N');
            b.AddRange(BitConverter.GetBytes(Code));
            b.AddRange(BitConverter.GetBytes(0));
            b.Add((byte)'C');
            b.AddRange(BitConverter.GetBytes(1));
            b.AddRange(BitConverter.GetBytes(0));
            b.AddRange(new byte[Marshal.SizeOf(typeof(PackedRecord))]);
            b.AddRange(Encoding.ASCII.GetBytes("Trend".PadRight(50)));
            b.AddRange(new byte[20]);
            File.WriteAllBytes(name, b.ToArray());
            return name;
        }

        // A Strategy_Pro strategy: entries 0-1 empty, 2 the system (long entry = entry 3, short entry = entry 4,
        // triggers high/low), 3 close crossing above the level, 4 close crossing below it, 5 a Super Trend to sweep.
        private static string ProStrategyFile(string name, float level)
        {
            PackedRecord[] entries = new PackedRecord[6];
            entries[2].StudyType = (int)TNewStudies.Strategy_Pro;
            entries[2].Header47.FirstIndex = 3 + 4;
            entries[2].Header47.FifthComboIndex = 4 + 4;
            entries[2].Header47.ChoiceNine = 3;
            entries[2].Header47.ChoiceTen = 4;
            entries[2].Header108.FirstIndex = 2;
            entries[2].Header108.FifthComboIndex = 2;
            entries[2].Variant243H.Side = 2;
            entries[2].Variant243H.Kind = 2;
            entries[2].Variant243H.OfferQty = -100000;
            entries[2].Variant243H.BidQty = 1;
            entries[2].Variant243H.BidRate = 100000f;
            entries[2].Variant243H.Sequence = 1000000;
            entries[3].StudyType = (int)TNewStudies.Cut_Level_Up;
            entries[4].StudyType = (int)TNewStudies.Cut_Level_Down;
            for (int i = 3; i <= 4; i++)
            {
                entries[i].Header47.FirstIndex = 5;
                entries[i].Byte97 = 3;
                entries[i].Variant243F.Level = level;
            }
            entries[5].StudyType = (int)TNewStudies.Super_Trend;
            List<byte> b = new List<byte>();
            b.AddRange(BitConverter.GetBytes(3));
            b.AddRange(Encoding.ASCII.GetBytes("PRO"));
            b.Add((byte)'N');
            b.AddRange(BitConverter.GetBytes(Code));
            b.AddRange(BitConverter.GetBytes(60));
            b.Add((byte)'C');
            b.AddRange(BitConverter.GetBytes(entries.Length));
            for (int i = 0; i < entries.Length; i++)
            {
                b.AddRange(BitConverter.GetBytes(i));
                b.AddRange(ErrorLogger.ToBytes(entries[i]));
                b.AddRange(Encoding.ASCII.GetBytes(((TNewStudies)entries[i].StudyType).ToString().PadRight(50)));
                b.AddRange(new byte[20]);
            }
            File.WriteAllBytes(name, b.ToArray());
            return name;
        }

        // Minute bars of the scrip on 10-12-2026 from 09:15, one close each.
        private static SensorSample[] Bars(params float[] closes)
        {
            SensorSample[] bars = new SensorSample[closes.Length];
            int start = (int)(new DateTime(2026, 12, 10, 9, 15, 0) - new DateTime(1980, 1, 1)).TotalSeconds;
            for (int i = 0; i < closes.Length; i++)
                bars[i] = new SensorSample { Id = start + 60 * i, Altitude = closes[i], Longitude = closes[i] + 0.5f, Latitude = closes[i] - 0.5f, Heading = closes[i], Ticks = 100 };
            return bars;
        }

        private static object Call(object owner, string method, params object[] args)
        {
            try
            {
                return owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        internal static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        [Fact]
        public void LoadsAStrategyFileForAScrip()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", StrategyFile(EmbeddedStringTable.ReadString(2183) + "_TEST.bin", 4), 0);

            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            Assert.Single(groups);
            Assert.Equal(63, groups[0].Series);
            Assert.Equal('N', groups[0].Trades[0].Exchange);
            Assert.Equal(Code, groups[0].Trades[0].ProductCode);
            Assert.Equal("RELIANCE", groups[0].Trades[0].strategyName);
            Assert.Equal("Trend", new string(groups[0].OrderBooks[0].Info.Title).Trim());
            Assert.Equal(Code, Field<DataGridView>(form, "SelectionGrid")[3, 0].Value);
        }

        [Fact]
        public void RefusesAMalformedStrategyFile()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            string path = StrategyFile(EmbeddedStringTable.ReadString(2183) + "_BAD.bin", 100000);

            InvalidDataException e = Assert.Throws<InvalidDataException>(() => Call(form, "LoadDataFile", path, 0));
            Assert.Equal("Invalid name length in strategy file.", e.Message);
            Assert.Empty(Field<ScripDetailRecord[]>(form, "Groups"));
        }

        [Fact]
        public void RunningStrategyBuildsBarsFromLiveTicks()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", StrategyFile(EmbeddedStringTable.ReadString(2183) + "_LIVE.bin", 4), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            groups[0].Trades[0].Bars = new SensorSample[] { new SensorSample { Id = 1000, Altitude = 10f, Longitude = 10f, Latitude = 10f, Heading = 10f, Ticks = 5 } };

            IBcastCompleteRec tick = new IBcastCompleteRec { ZJunk3 = 65, ExchChar = 'N', ScripCode = Code, Time = 1000, LTP = 12f, CumQty = 7 };
            form.ApplyCompleteRecord(tick);
            tick.Time = 1060;
            tick.LTP = 9f;
            tick.CumQty = 10;
            form.ApplyCompleteRecord(tick);

            SensorSample[] bars = groups[0].Trades[0].Bars;
            Assert.Equal(2, bars.Length);
            Assert.Equal(12f, bars[0].Longitude);
            Assert.Equal(12f, bars[0].Heading);
            Assert.Equal(9f, bars[1].Altitude);
            Assert.Equal(3, bars[1].Ticks);
            Assert.Equal(9f, groups[0].Trades[0].LastPrice);
        }

        [Fact]
        public void SweepEditorCountsTheCombinations()
        {
            StrategyParamSettings settings = new StrategyParamSettings();
            DataGridView target = new DataGridView();
            target.ColumnCount = 5;
            target.Rows.Add();
            settings.dgv = target;
            settings.RowPos = 0;
            settings.ParamGrid.Rows.Add(new object[] { 0, 1, 1, true, "ATR_Band/Regular", 5, 1, 10, 1, false, 0 });
            settings.ParamGrid.Rows.Add(new object[] { 0, 1, 2, true, "ATR_Band/Buy", 5, 2, 10, 2, true, 0 });

            settings.dataGridView2_CellEndEdit(settings.ParamGrid, new DataGridViewCellEventArgs(8, 0));
            settings.dataGridView2_CellEndEdit(settings.ParamGrid, new DataGridViewCellEventArgs(8, 1));

            Assert.Equal(10, settings.ParamGrid[10, 0].Value);
            Assert.Equal(3, settings.ParamGrid[10, 1].Value);
            Assert.Equal(30, target[3, 0].Value);
        }
        [Fact]
        public void RunningStrategyGivesABuySignalWhenTheCloseCrossesAboveTheLevel()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", ProStrategyFile(EmbeddedStringTable.ReadString(2183) + "_PRO.bin", 4100f), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            groups[0].Trades[0].Bars = Bars(4090f, 4095f, 4105f, 4110f);
            groups[0].Flags = RunState.RUNNING;

            // the first tick of a new minute closes the bar before it and runs the strategy
            IBcastCompleteRec tick = new IBcastCompleteRec { ZJunk3 = 65, ExchChar = 'N', ScripCode = Code, Time = groups[0].Trades[0].Bars[3].Id + 60, LTP = 4112f, CumQty = 500 };
            form.ApplyCompleteRecord(tick);

            LongRecord[] signals = groups[0].Trades[0].Signals;
            Assert.NotNull(signals);
            Assert.NotEmpty(signals);
            Assert.Equal(0, signals[0].Kind);
            Assert.Equal(groups[0].Trades[0].Bars[2].Id, signals[0].Width);
        }

        [Fact]
        public void ExportedStrategyReportNamesTheSideOfEachTrade()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", ProStrategyFile(EmbeddedStringTable.ReadString(2183) + "_REPORT.bin", 4100f), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            groups[0].Trades[0].Bars = Bars(4090f, 4095f, 4105f, 4110f);
            groups[0].Flags = RunState.RUNNING;
            Field<CheckBox>(form, "HistoryArchiveCheck").Checked = true;
            foreach (string old in Directory.GetFiles(BroadCastConverterObj.AlertDirectory, "*" + EmbeddedStringTable.ReadString(32073)))
                File.Delete(old);

            Call(form, "ExportReport", null, null);

            string[] lines = File.ReadAllLines(Directory.GetFiles(BroadCastConverterObj.AlertDirectory, "*" + EmbeddedStringTable.ReadString(32073))[0]);
            Assert.Equal("BUY", lines[1].Split(',')[2]);
        }

        [Fact]
        public void OptimisationSweepFileIsReadBackIntoTheBackTest()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Directory.CreateDirectory(BroadCastConverterObj.ThemeDirectory);
            Call(form, "LoadDataFile", ProStrategyFile(EmbeddedStringTable.ReadString(2183) + "_SWEEP.bin", 3f), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            groups[0].Trades[0].Bars = Bars(1f, 2f, 4f, 5f, 2f);
            object[] series = { groups[0].Trades[0] };
            typeof(StrategyForm).GetMethod("RebuildSeries", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, series);
            groups[0].Trades[0] = (ProductSeries)series[0];
            StrategyParamSettings settings = new StrategyParamSettings();
            settings.thisText = "SweepTest";
            settings.ParamGrid.Rows.Add(new object[] { 0, 5, 1, true, "Super_Trend/Pro/Buy", 5, 5, 6, 1, false, 0 });
            settings.ParamGrid.Rows.Add(new object[] { 0, 5, 2, true, "Super_Trend/Pro/SignalBuy", 1.5m, 1.5m, 2.5m, 0.5m, false, 0 });
            Field<System.Collections.Hashtable>(form, "ParamSettingsByCode")[0] = settings;
            string path = BroadCastConverterObj.ThemeDirectory + "SweepTest.txt";
            File.WriteAllText(path, "");

            WorkerState state = default(WorkerState);
            Call(form, "WriteIntSweep", state, settings, 0, new System.Data.DataTable(), path, "|Super_Trend" + EmbeddedStringTable.ReadString(33075) + "5.1", "Super_Trend" + EmbeddedStringTable.ReadString(33075) + "5.1");
            Call(form, "WriteDecimalSweep", state, settings, 1, new System.Data.DataTable(), path, "|Super_Trend" + EmbeddedStringTable.ReadString(33100) + "5.2", "Super_Trend" + EmbeddedStringTable.ReadString(33100) + "5.2");
            state.Title = path;
            state.Worker = new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true };
            List<string> lines = (List<string>)Call(form, "BuildResultLines", state);

            Assert.Equal(7, lines.Count);
            Assert.StartsWith("6|2.5,", lines[6]);
            Assert.Equal(6, groups[0].OrderBooks[5].Info.Variant243D.Minimum);
            Assert.Equal(2.5f, groups[0].OrderBooks[5].Info.Variant243D.Ratio);
        }

        [Fact]
        public void HistoryReplyOnTheChartLinkLoadsTheStrategyBars()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", ProStrategyFile(EmbeddedStringTable.ReadString(2183) + "_HIST.bin", 3f), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            SensorSample[] source = Bars(1f, 2f, 4f);
            List<byte> bars = new List<byte>();
            foreach (SensorSample s in source)
                bars.AddRange(ErrorLogger.ToBytes(new RawQuote { Level = s.Id, Open = s.Altitude, High = s.Longitude, Low = s.Latitude, Close = s.Heading, Volume = 100 }));
            File.WriteAllBytes(ErrorLogger._FilePath('N', Code), bars.ToArray());

            // the converter's route-5 reply as it arrives on the chart server's second link
            byte[] frame = new byte[76 + bars.Count];
            frame[0] = 5;
            BitConverter.GetBytes(bars.Count).CopyTo(frame, 9);
            frame[70] = (byte)'N';
            BitConverter.GetBytes(Code).CopyTo(frame, 71);
            bars.CopyTo(frame, 76);
            // in the same chunk behind an empty reply for another scrip
            byte[] chunk = new byte[76 + frame.Length];
            chunk[0] = 5;
            chunk[70] = (byte)'N';
            BitConverter.GetBytes(Code + 1).CopyTo(chunk, 71);
            frame.CopyTo(chunk, 76);
            // while the user is clearing the day limit to type another
            Field<TextBox>(form, "limitTextBox").Text = "";
            nsoftware.IPWorks.Ipport link = bc.DataFeed.mirrorConnection;
            Delegate dataIn = (Delegate)typeof(nsoftware.IPWorks.Ipport).GetField("OnDataIn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(link);
            foreach (Delegate handler in dataIn.GetInvocationList())
                if (handler.Target == form)
                    handler.DynamicInvoke(link, new nsoftware.IPWorks.IpportDataInEventArgs(chunk));

            Assert.NotNull(groups[0].Trades[0].Bars);
            Assert.Equal(3, groups[0].Trades[0].Bars.Length);
            Assert.Equal(4f, groups[0].Trades[0].Bars[2].Heading);
            Assert.True(groups[0].Trades[0].Processed);
        }

        [Fact]
        public void SelectAllMarksEveryRowAndGenerateRunsThem()
        {
            BroadCastConverterObj bc;
            StrategyForm form = Window(out bc);
            Call(form, "LoadDataFile", ProStrategyFile(EmbeddedStringTable.ReadString(2183) + "_ALL.bin", 3f), 0);
            ScripDetailRecord[] groups = Field<ScripDetailRecord[]>(form, "Groups");
            groups[0].Trades[0].Bars = Bars(1f, 2f);

            Field<CheckBox>(form, "SelectAll").Checked = true;
            Call(form, "ApplyCheckedRowStatus", Field<Button>(form, "StartButton"), EventArgs.Empty);

            Assert.Equal(RunState.RUNNING, groups[0].Flags);
        }
    }
}
