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
            bc = new BroadCastConverterObj();
            bc.Exchanges = new BroadcastConverter[12];
            for (int i = 0; i < 12; i++)
                bc.Exchanges[i] = new BroadcastConverter();
            PairedRecord master = new PairedRecord();
            master.Label.Code = 'N';
            master.Label.Start = Code;
            master.Label.Group = 8;
            master.Label.Text = "RELIANCE";
            bc.Exchanges[0].Initialize('N', "NSE", 'C', "NSECM", 26000, 26099, 50, new List<object> { master }, TNewExchangesMO.NSE);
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

        private static T Field<T>(object owner, string name)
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
    }
}
