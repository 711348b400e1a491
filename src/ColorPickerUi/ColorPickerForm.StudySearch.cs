/*
 * Filters study names by the text in the name box and fills the results grid with the matches.
 * Pressing Return in the search treats the current result cell as clicked, then switches to the
 * second tab.
 */
using System;
using System.Windows.Forms;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        private void SearchStudies(object sender, EventArgs e)
        {
            try
            {
                // Spaces become underscores and Cyrillic "к" becomes Latin "k" to match enum
                // member spelling; the grid text reverses both.
                string prefix = NameTextBox.Text.ToString().Replace(' ', '_').Replace("к", "k");
                CalmeTra.TNewStudiesCategories category;
                bool results = Enum.TryParse(prefix, out category);
                // If the text parses as a category name, the grid is left unchanged.
                if (!results)
                {
                    int i = 0;
                    StudyCount = Enum.GetNames(typeof(CalmeTra.TNewStudies)).Length;
                    // Resetting to one row drops old results; each match fills the last row and
                    // appends another, so an empty row always trails.
                    ResultsGrid.RowCount = 1;
                    foreach (CalmeTra.TNewStudies pos in Enum.GetValues(typeof(CalmeTra.TNewStudies)) )
                    {
                        if (pos == CalmeTra.TNewStudies.None)
                        {
                            continue;
                        }
                        else if (IsStudySupported(pos))
                        {
                            continue;
                        }

                        // Matching ignores case, and an empty prefix matches every remaining
                        // study.
                        bool enable = pos.ToString().StartsWith(prefix, true, System.Globalization.CultureInfo.CurrentCulture);
                        if (enable)
                        {
                            ResultsGrid[0, i].Value = pos.ToString().Replace('_', ' ').Replace("k", "к");
                            ResultsGrid.RowCount += 1;
                            i++;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged instead of reaching the event caller.
                ErrorLogger.LogError(exc);
            }
        }
        private void OnSearchKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.Handled = true;
                int columnIndex = ResultsGrid.CurrentCell.ColumnIndex;
                int currentRow = ResultsGrid.CurrentCell.RowIndex;
                DataGridViewCellEventArgs cellArgs = new DataGridViewCellEventArgs(columnIndex, currentRow);
                HandleStudyCellClick(sender, cellArgs);
                MainTabs.SelectedTab = MainTabs.TabPages[1];
            }
        }
        public bool IsInRestrictedRange(int value)
        {
            // Both bounds are exclusive: 28001 and 29999 return true, 28000 and 30000 return
            // false.
            if (value > 28000 && value < 30000) return true; else return false;
        }
    }
}
