/*
 * Turns trading signals into alert messages and manages the alert table and message templates on
 * the strategy form. AppendSignalLog fills a signal record from one trade of a group and a
 * LongRecord, appends a log entry, then expands a colon-separated template from one of two text
 * boxes into a comma-separated message. That message and a series-based comment go to
 * DownloadCatalog and then SendReportEmail, through the shared outputBuffer, tokens and
 * currentToken fields. The remaining handlers export and import AlertGrid as CSV, add or remove
 * grid rows, and enable, parse or extend whichever template box the selected mode points at.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using nsoftware.IPWorks;
using System.IO;
using WeifenLuo.WinFormsUI.Docking;
using ColorPickerUi;

namespace CalmeTra
{
    public partial class StrategyForm : DockContent
    {
        /// <summary>
        /// idx selects the group and jdx the trade inside it; bType only decides which LongRecord
        /// fields supply the signal time and rate.
        /// </summary>
        private void AppendSignalLog(int idx, int jdx, byte bType, LongRecord tSignalInfo)
        {
            LanmeNixSignalRecord buySignal = new LanmeNixSignalRecord();
            buySignal.Exch = (byte)Groups[idx].Trades[jdx].Exchange;
            buySignal.Code = Groups[idx].Trades[jdx].ProductCode;
            // Kind 0 gives a buy with Left as peak price; any other Kind gives a sell with Top as
            // peak price.
            if (tSignalInfo.Kind == 0)
            {
                buySignal.Action = 'B';
                buySignal.PeakPrice = tSignalInfo.Left;
            }
            else
            {
                buySignal.Action = 'S';
                buySignal.PeakPrice = tSignalInfo.Top;
            }

            // For 0 the record uses Width and Scale, for 1 Height and Rate, and for 2 Width and
            // Rate with Reserved1 set to 2. Any other bType leaves time and rate at their
            // defaults.
            switch (bType)
            {
                case 0:
                    buySignal.SignalTime = tSignalInfo.Width;
                    buySignal.SignalRate = tSignalInfo.Scale;
                    break;
                case 1:
                    buySignal.SignalTime = tSignalInfo.Height;
                    buySignal.SignalRate = tSignalInfo.Rate;
                    break;
                case 2:
                    buySignal.SignalTime = tSignalInfo.Width;
                    buySignal.SignalRate = tSignalInfo.Rate;
                    buySignal.Reserved1 = 2;
                    break;

            }




            buySignal.StatusLength = tSignalInfo.Status;
            // Pads the label to at least 20 characters; longer labels keep their full length.
            buySignal.Status = new string(tSignalInfo.Label).PadRight(20).ToCharArray();
            buySignal.StopLoss = tSignalInfo.Right;
            buySignal.EntryStopLoss = tSignalInfo.Bottom;

            // Each entry holds the timestamp, the exchange byte shown as a character, code,
            // action, rate, bType and the status label of the group's series.
            File.AppendAllText(logFilePath, DateTime.Now.ToString("yyMMdd-hh:mm:ss") + "  " + (char)buySignal.Exch + "  " + buySignal.Code + "  " + buySignal.Action + "  " + buySignal.SignalRate + "  " + bType + "  " + GetStatusLabel(Groups[idx].Series));
            // A label that trims to exactly "UPDATE" makes AlertSymbolBox the template source;
            // every other label uses AlertThresholdBox.
            if (new string(tSignalInfo.Label).Trim() == "UPDATE") IsLoading2 = true; else IsLoading2 = false;
            if (IsLoading2)
            {
                // tokens is a shared field, so it is cleared before each refill to drop the
                // previous call's template.
                tokens.Clear();
                tokens.AddRange(AlertSymbolBox.Text.Split(':'));
            }
            else
            {
                tokens.Clear();
                tokens.AddRange(AlertThresholdBox.Text.Split(':'));
            }
            // Every message begins with the untrimmed label and a comma, before any template
            // output.
            outputBuffer += new string(tSignalInfo.Label) + ",";


            // Tokens containing '&' are placeholders: the first character is stripped and the rest
            // matched by name. Other tokens are copied literally with a trailing comma. Example:
            // template "Alert:&Code:&RateTh" with label "BUY" and rate 1.5 gives
            // "BUY,Alert,<code>,1.5,". Unknown names add nothing.
            for (int kdx = 0; kdx < tokens.Count; kdx++)
            {
                if (tokens[kdx].ToString().Contains("&"))
                {
                    currentToken = tokens[kdx].ToString();
                    currentToken = currentToken.Remove(0, 1);
                    switch (currentToken)
                    {
                        case "Exchange":
                            outputBuffer += buySignal.Exch.ToString() + ",";
                            break;
                        case "Code":
                            outputBuffer += buySignal.Code.ToString() + ",";
                            break;
                        case "Name":
                            outputBuffer += Groups[idx].Trades[jdx].strategyName.ToString() + ",";
                            break;
                        case "Symbol":
                            // Symbol writes the numeric Kind, not the B/S action.
                            outputBuffer += tSignalInfo.Kind.ToString() + ",";
                            break;
                        case "TimeTh":
                            outputBuffer += buySignal.SignalTime.ToString() + ",";
                            break;
                        case "RateTh":
                            outputBuffer += buySignal.SignalRate.ToString() + ",";
                            break;
                        case "TimeEf":
                            outputBuffer += buySignal.SignalTime.ToString() + ",";
                            break;
                        case "RateEf":
                            outputBuffer += buySignal.SignalRate.ToString() + ",";
                            break;
                        case "Status":
                            outputBuffer += new string(buySignal.Status) + ",";
                            break;
                        case "StopLoss":
                            outputBuffer += buySignal.StopLoss.ToString() + ",";
                            break;
                        case "EntryStopLoss":
                            // This placeholder writes the close notice for series 63, 64 or 65,
                            // with no trailing comma. For every other series it writes nothing.
                            if (Groups[idx].Series == 63) outputBuffer += "\xAnother directly close!";
                            if (Groups[idx].Series == 64) outputBuffer += "\xDirectly close for reverse!";
                            if (Groups[idx].Series == 65) outputBuffer += "\xForce exit!";
                            break;
                        default:
                            break;

                    }
                }
                else
                {
                    outputBuffer += tokens[kdx].ToString() + ",";
                }
            }
            // The comment uses the same series rule and stays empty for other series.
            string strComment;
            strComment = "";
            if (Groups[idx].Series == 63) strComment = "\xAnother directly close!";
            if (Groups[idx].Series == 64) strComment = "\xDirectly close for reverse!";
            if (Groups[idx].Series == 65) strComment = "\xForce exit!";

            // Both consumers receive the same message and comment, catalog first and then email.
            DownloadCatalog(outputBuffer, strComment);

            SendReportEmail(outputBuffer, strComment);

            // outputBuffer is a field, so clearing it here makes the next signal start from an
            // empty message.
            outputBuffer = "";


        }

       

        private void OnExportClick(object sender, EventArgs e)
        {
            AlertExportDialog.Filter = "Excel file|*.csv";
            AlertExportDialog.FilterIndex = 0;
            AlertExportDialog.RestoreDirectory = true;
            AlertExportDialog.FileName = "";
            if (AlertExportDialog.ShowDialog() == DialogResult.OK)
            {
                writedgvtocsv(AlertGrid, AlertExportDialog.FileName);
            }

        }
        /// <summary>
        /// Writes a header line of column header texts, then one line per row. The newline comes
        /// before each row after the first, so the file has no trailing newline. An empty grid
        /// creates no file, and any exception is logged rather than raised.
        /// </summary>
        public void writedgvtocsv(DataGridView gridIn, string outputFile)
        {
            try
            {
                if (gridIn.RowCount > 0)
                {
                    string line = "";
                    DataGridViewRow row = new DataGridViewRow();
                    System.IO.StreamWriter myFile = new System.IO.StreamWriter(outputFile);
                    for (int i = 0; i <= gridIn.Columns.Count - 1; i++)
                    {
                        if (i > 0)
                        {
                            myFile.Write(",");
                        }
                        myFile.Write(gridIn.Columns[i].HeaderText);
                    }
                    myFile.WriteLine();
                    for (int j = 0; j <= gridIn.Rows.Count - 1; j++)
                    {
                        if (j > 0)
                        {
                            myFile.WriteLine();
                        }
                        row = gridIn.Rows[j];
                        for (int k = 0; k <= gridIn.Columns.Count - 1; k++)
                        {
                            if (k > 0)
                            {
                                myFile.Write(",");
                            }
                            // Null cells become empty fields, so every row keeps the same number
                            // of columns.
                            if (row.Cells[k].Value == null)
                                line = "";
                            else
                                line = row.Cells[k].Value.ToString();

                            // Commas become spaces and newlines are removed so each value stays
                            // one CSV field; for example "1,234" is written as "1 234".
                            line = line.Replace(',', ' ');
                            line = line.Replace(System.Environment.NewLine, "");
                            myFile.Write(line);

                        }

                    }
                    myFile.Close();

                }
            }
            catch (Exception eee)
            {
                ErrorLogger.LogError(eee);
            }
        }

        private void OnImportClick(object sender, EventArgs e)
        {
            try
            {
                AlertImportDialog.Filter = "Excel file|*.csv";
                AlertImportDialog.FilterIndex = 0;
                AlertImportDialog.RestoreDirectory = true;
                AlertImportDialog.FileName = "";
                if (AlertImportDialog.ShowDialog() == DialogResult.OK)
                {
                    // Lines are read last to first and each is inserted at row 0, so the grid ends
                    // up in file order. Any line containing "Exchange" or "Code" is skipped as a
                    // header. If a line has fewer fields than the grid has columns, the exception
                    // is logged and the rows loaded so far remain.
                    string[] strAllCon = File.ReadAllLines(AlertImportDialog.FileName);
                    AlertGrid.Rows.Clear();
                    for (int k = strAllCon.Length - 1; k >= 0; k--)
                    {
                        if (strAllCon[k].Contains("Exchange") || strAllCon[k].Contains("Code")) continue;
                        AlertGrid.Rows.Insert(0, new DataGridViewRow());

                        string[] strTempCon = strAllCon[k].Split(',');

                        for (int i = 0; i < AlertGrid.Columns.Count; i++)
                        {
                            AlertGrid[i, 0].Value = strTempCon[i];
                        }
                    }

                }
            }
            catch (Exception eee)
            {
                ErrorLogger.LogError(eee);
            }
        }

        private void OnRemoveRowClick(object sender, EventArgs e)
        {
            // Removes the row holding the current cell; the guard stops the call on an empty grid.
            if (AlertGrid.Rows.Count <= 0) return;
            AlertGrid.Rows.RemoveAt(AlertGrid.CurrentCell.RowIndex);
        }

        private void OnAddRowClick(object sender, EventArgs e)
        {
            //insert at first line
            AlertGrid.Rows.Insert(0, new DataGridViewRow());
            // Columns 0–2 start as empty text and 3–7 as false, so the grid needs at least eight
            // columns.
            AlertGrid[0, 0].Value = "";
            AlertGrid[1, 0].Value = "";
            AlertGrid[2, 0].Value = "";
            AlertGrid[3, 0].Value = false;
            AlertGrid[4, 0].Value = false;
            AlertGrid[5, 0].Value = false;
            AlertGrid[6, 0].Value = false;
            AlertGrid[7, 0].Value = false;

        }



        private void OnModeChanged(object sender, EventArgs e)
        {
            // AlertOffOption makes AlertSymbolBox editable and AlertOnOption makes
            // AlertThresholdBox editable; the other box is disabled.
            if (AlertOffOption.Checked)
            {
                AlertSymbolBox.Enabled = true;
                AlertThresholdBox.Enabled = false;

            }
            if (AlertOnOption.Checked)
            {
                AlertSymbolBox.Enabled = false;
                AlertThresholdBox.Enabled = true;

            }
        }

        private void OnParseTokensClick(object sender, EventArgs e)
        {

            // Splits the active box on spaces and colons and drops empty pieces, so "&Code: &Name"
            // yields "&Code" and "&Name". ParsedRecords is never cleared here, so each click
            // appends again. With neither option checked, Symbols keeps its previous value.
            if (AlertOffOption.Checked)
            {
                Symbols = AlertSymbolBox.Text.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            }
            if (AlertOnOption.Checked)
            {
                Symbols = AlertThresholdBox.Text.Split(new char[] { ' ', ':' }, StringSplitOptions.RemoveEmptyEntries);
            }
            foreach (string strTemp1 in Symbols)
            {
                ParsedRecords.Add(strTemp1.Trim());
            }

        }


        /// <summary>
        /// Adds the selected list item to the active template box, with a ':' separator only when
        /// the box already has text. For example, "&amp;Code" plus "&amp;Name" becomes
        /// "&amp;Code:&amp;Name". The sound checkbox is cleared on every click.
        /// </summary>
        private void OnAppendSelectedClick(object sender, EventArgs e)
        {
            AlertSoundCheck.Checked = false;
            if (AlertOffOption.Checked)
            {
                if (AlertSymbolBox.Text != "")
                {
                    AlertSymbolBox.Text = AlertSymbolBox.Text + ":" + AlertList.SelectedItem.ToString();
                }
                else
                {
                    AlertSymbolBox.Text = AlertSymbolBox.Text + "" + AlertList.SelectedItem.ToString();
                }
                
            }
            if (AlertOnOption.Checked)
            {
                if (AlertThresholdBox.Text != "")
                {
                    AlertThresholdBox.Text = AlertThresholdBox.Text + ":" + AlertList.SelectedItem.ToString();
                }
                else
                {
                    AlertThresholdBox.Text = AlertThresholdBox.Text + "" + AlertList.SelectedItem.ToString();
                }
                
            }

        }
    }
}
