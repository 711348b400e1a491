using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        private const string DATE_FORMAT_THREE = "dd-MM-yyyy";
        private const string FILE_EXTENSION_LOG = ".log";
        private const string DEFAULT_FILE_SCRIP_CODES_IMPORT = "";

        private void InitializeGridColumns()
        {
            AlertGrid.Columns.Add("Exchange", "Exchange");
            AlertGrid.Columns.Add("Code", "Code");
            AlertGrid.Columns.Add("Symbol", "Symbol");
            foreach (string name in new string[] { "Buy", "Sell", "Stop Loss", "Target", "Exit" })
            {
                DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn();
                column.Name = name;
                column.HeaderText = name;
                AlertGrid.Columns.Add(column);
            }
        }

        private void OnInputValidated(object sender, EventArgs e)
        {
            if (!IsNumber(limitTextBox.Text))
                limitTextBox.Text = EmbeddedStringTable.ReadString(10790);
        }

        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            string[] parts = (sender as TextBox).Text.Split(':');
            string search = parts[parts.Length - 1].Trim();
            if (search == "")
                return;
            for (int i = 0; i < AlertList.Items.Count; i++)
            {
                if (AlertList.Items[i].ToString().StartsWith(search, StringComparison.OrdinalIgnoreCase))
                {
                    AlertList.SelectedIndex = i;
                    break;
                }
            }
        }

        private void OnOpenCsvClick(object sender, EventArgs e)
        {
            AlertImportDialog.Filter = "Excel file|*.csv";
            AlertImportDialog.FileName = "";
            if (AlertImportDialog.ShowDialog() != DialogResult.OK)
                return;
            string[] lines = File.ReadAllLines(AlertImportDialog.FileName);
            HistoryGrid.Rows.Clear();
            HistoryGrid.Columns.Clear();
            if (lines.Length == 0)
                return;
            foreach (string header in lines[0].Split(','))
                HistoryGrid.Columns.Add(header, header);
            for (int i = 1; i < lines.Length; i++)
                HistoryGrid.Rows.Add(lines[i].Split(','));
        }

        private void OnSaveCsvClick(object sender, EventArgs e)
        {
            AlertExportDialog.Filter = "Excel file|*.csv";
            AlertExportDialog.FileName = "";
            if (AlertExportDialog.ShowDialog() == DialogResult.OK)
                writedgvtocsv(HistoryGrid, AlertExportDialog.FileName);
        }

        private void UpdateStatusColors(object sender, EventArgs e)
        {
            for (int i = 0; i < SelectionGrid.RowCount; i++)
            {
                if (Convert.ToString(SelectionGrid[7, i].Value) == RunState.RUNNING.ToString())
                    SelectionGrid.Rows[i].DefaultCellStyle.ForeColor = Color.Lime;
                else
                    SelectionGrid.Rows[i].DefaultCellStyle.ForeColor = Constants.MODULE_FORE_COLOR;
            }
        }

        private IndicatorResult CreateIndicatorResult(int layoutIndex, int bookIndex, LongRecord[] records)
        {
            return SampleFeatureExtractor.CreateStudyResult(Groups[layoutIndex], bookIndex, records);
        }

        private ContractRecord[] BuildContractRecords(int groupIndex, int bookIndex, LongRecord[] records)
        {
            ContractRecord[] contracts = new ContractRecord[records.Length];
            for (int k = 0; k < records.Length; k++)
            {
                contracts[k].Symbol = Groups[groupIndex].Trades[0].strategyName;
                contracts[k].Lot = records[k].Sequence;
                contracts[k].Description = GetSideText(records[k].Kind);
                contracts[k].MaxQty = records[k].Ticks;
                contracts[k].ListingDate = BaseTime.AddSeconds(records[k].Width);
                contracts[k].Yield = records[k].Scale;
                contracts[k].Premium = records[k].Rate;
                contracts[k].ExpiryDate = BaseTime.AddSeconds(records[k].Height);
                contracts[k].Isin = new string(records[k].Label, 0, records[k].Status);
                contracts[k].Open = records[k].Left;
                contracts[k].Low = records[k].Top;
                contracts[k].High = records[k].Right;
                contracts[k].Close = records[k].Bottom;
                contracts[k].LastTrade = records[k].Kind == 0 ? (records[k].Rate - records[k].Scale) * records[k].Ticks : (records[k].Scale - records[k].Rate) * records[k].Ticks;
            }
            return contracts;
        }

        private void DownloadCatalog(string text, string caption)
        {
            File.AppendAllText(BroadCastConverterObj.AlertDirectory + "Alerts_" + DateTime.Today.ToString(DATE_FORMAT_THREE) + FILE_EXTENSION_LOG, caption + Environment.NewLine + text + Environment.NewLine);
        }

        private void SendReportEmail(string text, string caption)
        {
            if (converter.MsgOut != null)
                converter.MsgOut(TNewMsgTypeOut.AWACS_MESSAGE, caption + Environment.NewLine + text);
        }
    }

    internal static class MessageTypes
    {
        public const string Pivot_Log_First_Line = "Date Time|Exchange|Code|Strategy|Side|Status";
        public const string SelectStrategyFirst_MSG = "Select Scrip or Group first.";
        public const string CSV_FILE_MSG_3 = "Strategy Files (*.*)|*.*";
        public const string IMPORT_SCRIP_CODES_MSG = "Import Strategy Files";
        public const string REPLACED_FILE_FOR_SAME_CODE = " file(s) not loaded: a strategy for the same code is already loaded.";
    }

    internal enum WindowLayout
    {
        Default
    }

    internal static class SeriesType
    {
        public const byte Futures = 63;
        public const byte InstitutionalForex = 64;
        public const byte RetailForex = 65;
    }
}
