/*
 * Records one row of trade statistics per call for a worker job and reports the updated progress
 * through that worker's background worker. When the row count is reached, all collected lines go
 * to a dated CSV file in the export directory; otherwise the next job is started with the
 * report-item index found by matching Major against the job's JobId.
 */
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
            WorkerState instrument = ttype.TimeDataSource.Settlement;
            int InstrIndex = 0;

            // Linear search; if no item matches, next_index stays -1 and that value is passed to
            // ApplyNextJob.
            while (InstrIndex < ReportItems.Length)
            {
                if (ReportItems[InstrIndex].Major == instrument.JobId)
                {
                    next_index = InstrIndex;
                    break;
                }
                InstrIndex++;
            }

            // Total trades, also the divisor for average profit per trade; the zero check below
            // avoids dividing by zero.
            maxDDAmount = ttype.WinningTrades + ttype.LosingTrades;
            
            // Example: 3 wins, 1 loss, NetProfit 10 gives count 4 and average Truncate(2.5) = 2;
            // ratio 0.625 becomes 62.5, rounded away from zero to 63.
            instrument.Status = instrument.Status + "," + maxDDAmount + "," + ttype.WinningTrades + "," + ttype.LosingTrades + "," + Math.Round((double)(ttype.WinningRatio * 100f), MidpointRounding.AwayFromZero) + "," + Math.Round((double)(ttype.LosingRatio * 100f), MidpointRounding.AwayFromZero) + "," + Math.Truncate((double)ttype.NetProfit) + "," + Math.Truncate((double)ttype.ProfitFactor) + "," + Math.Truncate((double)(maxDDAmount == 0 ? 0 : ttype.NetProfit / maxDDAmount));
            instrument.Messages.Add(instrument.Status);
            // Progress is the index of the newest message, so the first row gives 0.
            instrument.Progress = instrument.Messages.Count - 1;
            instrument.Worker.ReportProgress(instrument.Progress, instrument);

            // Cleared so the next row starts a fresh line.
            instrument.Status = "";

            // Writing happens only after RowCount + 1 messages exist.
            if (instrument.Progress == instrument.RowCount)
            {
                string profi = "";
                // Any other Series value leaves the prefix empty.
                if (Groups[instrument.JobId].Series == 63) profi = "Futures";
                if (Groups[instrument.JobId].Series == 64) profi = "InstitutionalForex";
                if (Groups[instrument.JobId].Series == 65) profi = "RetailForex";

                // Needs at least one trade in the group; WriteAllLines replaces an existing file
                // of the same name.
                string filter = BroadCastConverterObj.ExportDirectory + profi + "_" + Groups[instrument.JobId].Trades[0].strategyName + "_" + DateTime.Today.ToString("dd.MM.yyyy") + ".csv";
                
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
