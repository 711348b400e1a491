/*
 * Fills the list in the chartAxisPainter dialog with one text line per chart series or study and
 * shows that dialog modally only when a line was added. It also builds cursors, saves the chart as
 * a picture and opens the options dialog. Each label comes from the Flag2 code of an entry, a
 * string from EmbeddedStringTable and, for series lines, the scrip name reached through Sample1
 * and Sample2. Cursors are made by writing bytes to a file, loading it and deleting the file. The
 * chart image is taken by recoloring the chart light, copying the form's screen area to a JPEG and
 * restoring the dark colors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CalmeTra;
using ColorPickerUi;
using System.Runtime.InteropServices;
using System.IO;
using System.ComponentModel.Design;


namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        /// <summary>
        /// Stores the colorDialog color in the selected series as three byte channels, then writes
        /// the embedded cursor bytes to a file so LoadCursorFromFile can read them.
        /// CursorSnapEnabled is set only when every step succeeds. An exception at any step goes to
        /// the empty catch, and steps done before it keep their effect.
        /// </summary>
        private void SetCursorFromResource()
        {
            try
            {
                series[selectedIndex].Status1 = colorDialog.Color.R;
                series[selectedIndex].Status2 = colorDialog.Color.G;
                series[selectedIndex].Status3 = colorDialog.Color.B;

                Stream mStream = new MemoryStream(Resources2.CursorFile);
                string sPath = EmbeddedStringTable.ReadString(3145);

                using (FileStream outStream = File.OpenWrite(sPath))
                {
                    //Create cursor from file
                    CopyStream(mStream, outStream);
                }
                // The using block has already written and closed the file, so the load sees the
                // complete bytes.
                IntPtr iptr = LoadCursorFromFile(sPath);
                this.Cursor = new Cursor(iptr);

                // The Cursor is already built from the loaded handle, so the file is no longer
                // needed.
                File.Delete(sPath);
                CursorSnapEnabled = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies in fixed chunks until Read returns 0, which marks the end of the input. For
        /// example, a 20000-byte input is copied as reads of 8192, 8192 and 3616 bytes.
        /// </summary>
        public static void CopyStream(Stream input, Stream output)
        {
            int bufferSize = 8192;
            byte[] buffer = new byte[bufferSize];
            int bytesRead;
            while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                // Only bytesRead bytes are written, so a short last read never copies leftover
                // bytes from the previous chunk.
                output.Write(buffer, 0, bytesRead);
            }
        }

        /// <summary>
        /// Saves the Icon to a uniquely named temporary file, builds the Cursor from the handle
        /// that LoadCursorFromFile returns, and then deletes the file.
        /// </summary>
        public static System.Windows.Forms.Cursor LoadCursorFromResource(Icon icono)
        {
            // A new Guid in the name keeps two calls from writing the same file.
            var tempFileName = Path.GetTempPath()
                             + Guid.NewGuid().ToString() + EmbeddedStringTable.ReadString(3162);
            using (var stream = File.Open(tempFileName, FileMode.Create))
            {
                icono.Save(stream);
            }
            var cursor = new System.Windows.Forms.Cursor(LoadCursorFromFile(tempFileName));
            File.Delete(tempFileName);
            return cursor;
        }

        /// <summary>
        /// Recolors the chart to a white background with black grid and text, draws it, captures
        /// the form to the chosen file, and then restores the black background with silver grid and
        /// text.
        /// </summary>
        private void SaveChartImage()
        {
            chartContextMenu.Hide();

            saveFileDialog1.DefaultExt = EmbeddedStringTable.ReadString(3171);

            saveFileDialog1.InitialDirectory = BroadCastConverterObj.ErrorDirectory;
            saveFileDialog1.Title = EmbeddedStringTable.ReadString(3178);

            saveFileDialog1.FileName = FName;
            saveFileDialog1.Filter = EmbeddedStringTable.ReadString(3213);
            saveFileDialog1.FilterIndex = 1;

            // Returning here leaves the colors untouched, because nothing has been recolored yet.
            if (saveFileDialog1.ShowDialog(this) == System.Windows.Forms.DialogResult.Cancel)
                return;

            ColorBackGround = Color.White;
            labelChartType.BackColor = ColorBackGround;

            labelChartType.ForeColor = Color.Black;

            // The label and form must repaint in the light colors before the screen is copied, or
            // the old colors would be captured.
            Refresh();

            gridPen.Color = Color.Black;
            textBrush.Color = Color.Black;

            Graphics g = chartPanel.CreateGraphics();
            DrawChart(g);

            chartPanel.Refresh();

            // CaptureFormToFile copies pixels from the screen, so the recolored chart has to be
            // visible at this point.
            CaptureFormToFile(saveFileDialog1.FileName);

            // Restores the dark scheme and draws again with the same Graphics object.
            ColorBackGround = Color.Black;

            gridPen.Color = Color.Silver;
            textBrush.Color = Color.Silver;

            labelChartType.BackColor = ColorBackGround;

            labelChartType.ForeColor = Color.Silver;

            DrawChart(g);

            chartPanel.Refresh();
            Refresh();
        }

        /// <summary>
        /// Lists every series whose IsReady is set, labelled by its index in series, not by its row
        /// in the list. Entries for which BuildSeriesDescription returns null are left out, so row
        /// numbers and labels can differ.
        /// </summary>
        private void FillSeriesList()
        {

            string s = null;

            chartAxisPainter.ElementList.Items.Clear();

            for (int i = 0; i < series.Length; i++)
            {
                if (!series[i].IsReady) continue;

                s = BuildSeriesDescription(i);
                if (s != null)
                    chartAxisPainter.ElementList.Items.Add(s);
            }

            if (chartAxisPainter.ElementList.Items.Count > 0)
                chartAxisPainter.ShowDialog(this);

        }

        /// <summary>
        /// Returns the index, the string table text for the Flag2 code and the scrip name. Code 'B'
        /// and any code not listed return null. For example, index 3 with Flag2 'C' gives "3", then
        /// the text for 'C', then the trimmed name.
        /// </summary>
        private string BuildSeriesDescription(int index)
        {

            string s = null;

            switch ((char)series[index].Flag2)
            {
                case 'A':
                    // TrimEnd with an empty array removes trailing white-space from the name built
                    // out of the char array.
                    s = index + EmbeddedStringTable.ReadString(3260) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'C':
                    s = index + EmbeddedStringTable.ReadString(3297) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'D':
                    s = index + EmbeddedStringTable.ReadString(3316) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'E':
                    s = index + EmbeddedStringTable.ReadString(3341) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'B':
                    break;

                case 'G':
                    s = index + EmbeddedStringTable.ReadString(3376) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'F':
                    s = index + EmbeddedStringTable.ReadString(3397) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'R':
                    s = index + EmbeddedStringTable.ReadString(3432) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'T':
                    //text
                    s = index + EmbeddedStringTable.ReadString(3471) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'S':
                    s = index + EmbeddedStringTable.ReadString(3494) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 's':
                    s = index + EmbeddedStringTable.ReadString(3535) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;

                case 'U':
                    // user defined
                    s = index + EmbeddedStringTable.ReadString(3562) + new string(Exchanges[series[index].Sample1].ScripRecords[series[index].Sample2].ScripName).TrimEnd(new Char[0]);
                    break;
            }
            return s;
        }


        /// <summary>
        /// The options dialog is modal, so ClearPanel runs only after the user closes it.
        /// </summary>
        private void ShowOptions()
        {
            optionsPanel.ShowDialog();

            ClearPanel();
        }

        /// <summary>
        /// Returns true after showing the string table message when SetCursorFromResource has
        /// finished successfully, and false otherwise.
        /// </summary>
        private bool HasLoadedCursor()
        {
            if (CursorSnapEnabled)

            {
                DialogResult dr = MessageBox.Show(EmbeddedStringTable.ReadString(3583));
                return true;
            }
            return false;

        }

        /// <summary>
        /// Copies the screen area under the form's Bounds, borders included, into a bitmap the size
        /// of the form and saves it as a JPEG.
        /// </summary>
        private void CaptureFormToFile(string sFilename)
        {

            Rectangle rect = this.Bounds;
            using (Bitmap bmp = new Bitmap(rect.Width, rect.Height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.CopyFromScreen(new Point(rect.Left, rect.Top), Point.Empty, rect.Size);
                }

                bmp.Save(sFilename, System.Drawing.Imaging.ImageFormat.Jpeg);
            }

        }

        /// <summary>
        /// Keeps only ready series whose Number equals FCode and whose Flag1 equals FChartPeriod,
        /// and numbers them by their order among these matches.
        /// </summary>
        private void FillMatchingStudies()
        {

            string s = null;

            chartAxisPainter.ElementList.Items.Clear();

            int iCount = 0;

            for (int i = 0; i < series.Length; i++)
            {
                if (!series[i].IsReady) continue;

                if (series[i].Number != FCode) continue;
                if (series[i].Flag1 != FChartPeriod) continue;

                s = BuildStudyDescription(i, iCount);
                // iCount advances even when the description is null. So if three matches have
                // Flag2 'A', 'B' and 'C', the list shows positions 0 and 2.
                iCount++;
                if (s != null)
                    chartAxisPainter.ElementList.Items.Add(s);
            }

            if (chartAxisPainter.ElementList.Items.Count > 0)
                chartAxisPainter.ShowDialog(this);

        }

        /// <summary>
        /// Labels a study by its position among matching series plus the string table text for its
        /// Flag2 code. The listed letters from 'B' to 'Q' and any unlisted code return null.
        /// </summary>
        private string BuildStudyDescription(int index, int position)
        {
            string s = null;

            switch ((char)series[index].Flag2)
            {
                case 'A':
                    s = position + EmbeddedStringTable.ReadString(3739);
                    break;

                case 'C':
                    s = position + EmbeddedStringTable.ReadString(3774);
                    break;

                case 'D':
                    s = position + EmbeddedStringTable.ReadString(3791);
                    break;

                case 'E':
                    s = position + EmbeddedStringTable.ReadString(3814);
                    break;

                case 'F':
                    s = position + EmbeddedStringTable.ReadString(3847);
                    break;

                case 'G':
                    s = position + EmbeddedStringTable.ReadString(3880);
                    break;

                case 'R':
                    s = position + EmbeddedStringTable.ReadString(3899);
                    break;

                case 'T':
                    s = position + EmbeddedStringTable.ReadString(3936);
                    break;

                case 'N':
                    s = position + EmbeddedStringTable.ReadString(3957);
                    break;

                case 'S':
                    s = position + EmbeddedStringTable.ReadString(3980);
                    break;

                case 's':
                    s = position + EmbeddedStringTable.ReadString(4019);
                    break;

                case 'U':
                    s = position + EmbeddedStringTable.ReadString(4044);
                    break;

                case 'B':
                case 'H':
                case 'I':
                case 'J':
                case 'K':
                case 'L':
                case 'M':
                case 'O':
                case 'P':
                case 'Q':
                    break;
            }
            return s;
        }

        /// <summary>
        /// When CurrElement equals string table entry 713, lists only built series whose Flag10 is
        /// set. Otherwise it lists every built series and checks the rows whose Flag10 is set. Each
        /// row is labelled with its index in Series and the text from MakeStudyDesc.
        /// </summary>
        private void FillStudyList()
        {
            string s = null;

            chartAxisPainter.ElementList.Items.Clear();


            if (CurrElement == EmbeddedStringTable.ReadString(713))
            {
                // Starting at 2 leaves the first two entries of Series out of this list.
                for (int i = 2; i < Series.Length; i++)
                {
                    if (!Series[i].Flag10) continue;

                    if (!Series[i].Flag14) continue; // not built
                    s = i + EmbeddedStringTable.ReadString(2308) + MakeStudyDesc(i);

                    if (s != null)
                    {
                        chartAxisPainter.ElementList.Items.Add(s);
                    }
                }
            }
            else
            {

                // p counts rows actually added, because SetItemChecked needs the row index and not
                // the index in Series. For example, if Series[1] is not built, Series[2] goes into
                // row 1.
                int p = 0;
                bool bIsChecked;

                for (int i = 0; i < Series.Length; i++)
                {
                    if (!Series[i].Flag14) continue; // not built

                    bIsChecked = Series[i].Flag10;

                    s = i + EmbeddedStringTable.ReadString(2308) + MakeStudyDesc(i);

                    if (s != null)
                    {
                        chartAxisPainter.ElementList.Items.Add(s);
                        chartAxisPainter.ElementList.SetItemChecked(p, bIsChecked);
                        p++;
                    }
                }
            }

            // s is assigned only when a series passes the filters, and joining strings never
            // yields null, so the dialog opens only if at least one row was added.
            if (s != null)
                chartAxisPainter.ShowDialog(this);

        }
    }
}
