using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.IO.Compression;
using System.Security.Cryptography;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        #region Основной метод, реагирующий потоки
        private void ProcessRow(IndicatorResult ttype, SampleFeatureExtractor Slc)
        {
            int maxDDAmount;
            int next_index = -1;
            WorkerState instrument = ttype.Scrip.Settlement;
            int InstrIndex = 0;

            while (InstrIndex < ReportItems.Length)
            {
                if (ReportItems[InstrIndex].Major == instrument.JobId)
                {
                    next_index = InstrIndex;
                    break;
                }
                InstrIndex++;
            }

            maxDDAmount = ttype.dTotDD + ttype.dMidDD;
            
            instrument.Status = instrument.Status + trades_back.list_str[20] + maxDDAmount + trades_back.list_str[20] + ttype.dTotDD + trades_back.list_str[20] + ttype.dMidDD + trades_back.list_str[20] + Math.Round((double)(ttype.netProfit * 100f), MidpointRounding.AwayFromZero) + trades_back.list_str[20] + Math.Round((double)(ttype.maxDD * 100f), MidpointRounding.AwayFromZero) + trades_back.list_str[20] + Math.Truncate((double)ttype.nTrades) + trades_back.list_str[20] + Math.Truncate((double)ttype.winTrades) + trades_back.list_str[20] + Math.Truncate((double)(ttype.nTrades / maxDDAmount));
            instrument.Messages.Add(instrument.Status);
            instrument.Progress = instrument.Messages.Count - 1;
            instrument.Worker.ReportProgress(instrument.Progress, instrument);

            instrument.Status = "";

            if (instrument.Progress == instrument.RowCount)
            {
                string profi = "";
                if (Groups[instrument.JobId].Series == 63) profi = trades_back.list_str[26];
                if (Groups[instrument.JobId].Series == 64) profi = trades_back.list_str[27];
                if (Groups[instrument.JobId].Series == 65) profi = trades_back.list_str[28];

                string filter = BroadCastConverterObj.ExportDirectory + profi + "_" + Groups[instrument.JobId].Trades[0].StrategyName + "_" + DateTime.Today.ToString("dd.MM.yyyy") + ".csv";
                
                File.WriteAllLines(filter, instrument.Messages);
            }
            else
            {
                ApplyNextJob(instrument, next_index);
            }
        }
        #endregion
    }
}
