using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ColorPickerUi;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

namespace CalmeTra.Tests
{
    // The chart window as the converter opens and feeds it.
    public class ChartTests
    {
        private const int Code = 2885;
        private static readonly DateTime BaseDate = new DateTime(1980, 1, 1);

        internal static BroadCastConverterObj Converter()
        {
            string zipPath = Path.Combine(Path.GetTempPath(), "chartmaster" + Guid.NewGuid().ToString("N") + ".zip");
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(zipPath)))
            {
                zip.Password = "secret";
                zip.PutNextEntry(new ZipEntry(Path.GetFileNameWithoutExtension(zipPath) + ".txt"));
                byte[] bytes = Encoding.ASCII.GetBytes("cmid|dbid|elist|emid|esid|mastertype|market|time|seqno|segment\n0|2885|RELIANCE|EQ|null|EQ|1|0|0|RELIANCE INDUSTRIES LTD\n");
                zip.Write(bytes, 0, bytes.Length);
                zip.CloseEntry();
            }
            Directory.CreateDirectory(BroadCastConverterObj.ConfigDirectory);
            BroadCastConverterObj bc = new BroadCastConverterObj();
            TNewErrors err;
            bc.UpdateMasters(zipPath, "secret", out err);
            return bc;
        }

        private static void WriteRecords<T>(string path, T[] records)
        {
            using (FileStream fs = new FileStream(path, FileMode.Create))
                foreach (T r in records)
                    fs.Write(ErrorLogger.ToBytes(r), 0, Marshal.SizeOf(typeof(T)));
        }

        // six trading days over two weeks (Mon 2024-03-04 .. Mon 2024-03-11)
        private static FrmChartNew DailyChart(BroadCastConverterObj bc, char period)
        {
            DateTime[] days = { new DateTime(2024, 3, 4), new DateTime(2024, 3, 5), new DateTime(2024, 3, 6), new DateTime(2024, 3, 7), new DateTime(2024, 3, 8), new DateTime(2024, 3, 11) };
            QuoteFloats[] quotes = new QuoteFloats[days.Length];
            for (int i = 0; i < days.Length; i++)
                quotes[i] = new QuoteFloats { Level = (ushort)days[i].ToOADate(), Open = 100 + i, High = 110 + i, Low = 90 + i, Close = 105 + i, Volume = 1000 * (i + 1) };
            WriteRecords(ErrorLogger._EODFilePath('N', Code), quotes);
            FrmChartNew chart = new FrmChartNew(period, bc);
            chart.LoadChart('N', Code, "RELIANCE", period);
            return chart;
        }

        [Fact]
        public void DailyChartOpensWithTheBarsOfTheDailyFile()
        {
            FrmChartNew chart = DailyChart(Converter(), 'D');
            Assert.Equal(6, chart.Bars.Length);
            Assert.Equal((int)new DateTime(2024, 3, 4).ToOADate(), chart.Bars[0].Id);
            Assert.Equal(100f, chart.Bars[0].Altitude);
            Assert.Equal(115f, chart.Bars[5].Longitude);
            Assert.Equal(110f, chart.Bars[5].Heading);
            Assert.Equal(6000L, chart.Bars[5].Ticks);
            Assert.Equal(5, chart.FNextRHSBarTick);
        }

        [Fact]
        public void DailyChartOpensWhenItsIntellectIniHasNoShowBorder()
        {
            string folder = BroadCastConverterObj.IniFolder;
            BroadCastConverterObj.IniFolder = Path.Combine(Path.GetTempPath(), "chartini" + Guid.NewGuid().ToString("N")) + "/";
            try
            {
                // the name the chart checks for and the one it reads (the same file on Windows)
                string ini = BroadCastConverterObj.IniFolder + @"\Intellect.ini";
                Directory.CreateDirectory(BroadCastConverterObj.IniFolder);
                foreach (string path in new[] { ini, new Ini.IniFile(ini).path })
                    File.WriteAllText(path, "[Trade]\r\nChartType=OHLC\r\n");

                FrmChartNew chart = DailyChart(Converter(), 'D');
                Assert.Equal(6, chart.Bars.Length);
                Assert.False(StrategyTests.Field<ChartSettingsForm>(chart, "optionsPanel").ShowDataLabels.Checked);
            }
            finally
            {
                Directory.Delete(BroadCastConverterObj.IniFolder, true);
                BroadCastConverterObj.IniFolder = folder;
            }
        }

        [Fact]
        public void WeeklyChartAggregatesTheDaysOfEachWeek()
        {
            FrmChartNew chart = DailyChart(Converter(), 'W');
            Assert.Equal(2, chart.Bars.Length);
            Assert.Equal(100f, chart.Bars[0].Altitude);
            Assert.Equal(114f, chart.Bars[0].Longitude);
            Assert.Equal(90f, chart.Bars[0].Latitude);
            Assert.Equal(109f, chart.Bars[0].Heading);
            Assert.Equal(15000L, chart.Bars[0].Ticks);
            Assert.Equal(105f, chart.Bars[1].Altitude);
        }

        // three minute bars from 09:15 on 2024-03-11 in the chart server's file, opened as a '7' chart
        private static FrmChartNew MinuteChart(out int start)
        {
            start = (int)(new DateTime(2024, 3, 11, 9, 15, 0) - BaseDate).TotalSeconds;
            RawQuote[] minutes = new RawQuote[3];
            for (int i = 0; i < 3; i++)
                minutes[i] = new RawQuote { Level = start + 60 * i, Open = 200 + i, High = 202 + i, Low = 199 + i, Close = 201 + i, Volume = 10 };
            WriteRecords(ErrorLogger._FilePath('N', Code), minutes);
            BroadCastConverterObj bc = Converter();
            FrmChartNew chart = new FrmChartNew('7', bc);
            chart.Configure('N', Code, "RELIANCE", 'N', 0, bc.Exchanges[0].FindScripIndex(Code));
            return chart;
        }

        [Fact]
        public void SevenDayChartBuildsMinuteBarsFromTheChartServerFile()
        {
            int start;
            FrmChartNew chart = MinuteChart(out start);
            Assert.Equal(2, chart.FNextRHSBarTick);
            Assert.True(chart.Bars.Length >= chart.LastVisibleRecord);
            Assert.Equal(start + 120, chart.Bars[2].Id);
            Assert.Equal(203f, chart.Bars[2].Heading);
        }

        [Fact]
        public void LiveTickExtendsTheLastBar()
        {
            FrmChartNew chart = DailyChart(Converter(), 'D');
            IBcastCompleteRec tick = new IBcastCompleteRec();
            tick.ZJunk3 = (byte)'A';
            tick.ExchChar = 'N';
            tick.ScripCode = Code;
            tick.Time = (int)(new DateTime(2024, 3, 11, 11, 0, 0) - BaseDate).TotalSeconds;
            tick.LTP = 130f;
            tick.LTQ = 50;
            chart.UpdateBarsFromBroadcast(tick);
            Assert.Equal(6, chart.Bars.Length);
            Assert.Equal(130f, chart.Bars[5].Longitude);
            Assert.Equal(130f, chart.Bars[5].Heading);
            Assert.Equal(6050L, chart.Bars[5].Ticks);
        }

        [Fact]
        public void OneMinuteChartStartsANewBarForTicksOfTheNextMinute()
        {
            int start;
            FrmChartNew chart = MinuteChart(out start);
            int[] seconds = { 180, 210, 240 };
            float[] prices = { 205f, 207f, 204f };
            for (int i = 0; i < seconds.Length; i++)
                chart.UpdateBarsFromBroadcast(new IBcastCompleteRec { ZJunk3 = (byte)'A', ExchChar = 'N', ScripCode = Code, Time = start + seconds[i], LTP = prices[i], CumQty = 10 * (i + 1) });

            // 09:18:00 and 09:18:30 make one bar, 09:19:00 the next; the 09:17 history bar keeps its close
            Assert.Equal(4, chart.FNextRHSBarTick);
            Assert.Equal(203f, chart.Bars[2].Heading);
            Assert.Equal(205f, chart.Bars[3].Altitude);
            Assert.Equal(207f, chart.Bars[3].Heading);
            Assert.Equal(204f, chart.Bars[4].Altitude);
        }

        [Fact]
        public void F1SendsABuyOfTheScripAtTheLastTradePrice()
        {
            BroadCastConverterObj bc = Converter();
            int scrip = bc.Exchanges[0].FindScripIndex(Code);
            bc.Exchanges[0].ScripRecords[scrip].BidOffer.LastRate = 2501.5f;
            TNewMsgTypeOut sent = TNewMsgTypeOut.SELL;
            string text = null;
            bc.MsgOut = (type, msg) => { sent = type; text = msg.ToString(); };
            FrmChartNew chart = DailyChart(bc, 'D');
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { new KeyEventArgs(Keys.F1) });
            Assert.Equal(TNewMsgTypeOut.BUY, sent);
            Assert.Equal("N,2885,0," + 2501.5f + ",0,0,0", text);
        }
    }
}
