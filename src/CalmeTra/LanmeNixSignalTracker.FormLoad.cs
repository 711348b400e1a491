/*
 * Sets up and keeps the tracker form: on load it lays out offsets, loads saved settings, attaches
 * tooltips to its controls and starts a timer that refilters the three position grids on every
 * tick. The filter hides grid rows whose status column is not in activeStatuses while the
 * auto-trade box is checked, and shows all rows again once it is cleared. The resize handlers turn
 * each collapsible panel's height into a flag. Any settings change writes the whole control state
 * to an ini file in the history directory, grouped into several sections.
 */
using StringLookup = ColorPickerUi;
using System;
using System.Windows.Forms;

namespace CalmeTra
{
	public partial class LanmeNixSignalTracker
	{
		/// <summary>
		/// Handles the form's load event. Each step sits in one try block, so an exception from
		/// LoadSettings or any tooltip lookup skips the remaining steps and the timer start, and is
		/// only logged.
		/// </summary>
		private void OnFormLoad(object sender, EventArgs e)
		{
            try
            {
                // Integer division drops the remainder before 40 is added: a baseLayoutHeight of
                // 301 gives 100 + 40 = 140.
                layoutOffset = (baseLayoutHeight / 3) + 40;
                // Settings are loaded before the timer starts, so the first filter tick already
                // sees the restored state of autoTradeCheck.
                this.LoadSettings(StringLookup.EmbeddedStringTable.ReadString(56935));
                this.toolTip.SetToolTip(this.signalsTab, StringLookup.EmbeddedStringTable.ReadString(39362));
                this.toolTip.SetToolTip(this.positionalTab, StringLookup.EmbeddedStringTable.ReadString(28376));
                this.toolTip.SetToolTip(this.btnFirstSectionThree, StringLookup.EmbeddedStringTable.ReadString(56970));
                this.toolTip.SetToolTip(this.btnSecondSectionOne, StringLookup.EmbeddedStringTable.ReadString(57009));
                this.toolTip.SetToolTip(this.btnThirdSectionOne, StringLookup.EmbeddedStringTable.ReadString(57036));
                this.toolTip.SetToolTip(this.applyButton, StringLookup.EmbeddedStringTable.ReadString(57071));
                this.toolTip.SetToolTip(this.btnFourthSectionThree, StringLookup.EmbeddedStringTable.ReadString(57098));
                this.toolTip.SetToolTip(this.autoTradeCheck, StringLookup.EmbeddedStringTable.ReadString(57131));
                this.toolTip.SetToolTip(this.TickerLabel, StringLookup.EmbeddedStringTable.ReadString(57170));
                this.toolTip.SetToolTip(this.DetailToggle, StringLookup.EmbeddedStringTable.ReadString(57201));
                this.toolTip.SetToolTip(this.HistoryToggle, StringLookup.EmbeddedStringTable.ReadString(57246));
                this.toolTip.SetToolTip(this.ChartToggle, StringLookup.EmbeddedStringTable.ReadString(57279));
                this.toolTip.SetToolTip(this.LogToggle, StringLookup.EmbeddedStringTable.ReadString(57320));
                this.toolTip.SetToolTip(this.btnFourthSectionFour, StringLookup.EmbeddedStringTable.ReadString(57353));
                this.toolTip.SetToolTip(this.btnFirstSectionTwo, StringLookup.EmbeddedStringTable.ReadString(57392));
                this.toolTip.SetToolTip(this.btnThirdSectionThree, StringLookup.EmbeddedStringTable.ReadString(57437));
                this.toolTip.SetToolTip(this.btnSecondSectionThree, StringLookup.EmbeddedStringTable.ReadString(57478));
                this.toolTip.SetToolTip(this.btnFourthSectionFive, StringLookup.EmbeddedStringTable.ReadString(57511));
                this.toolTip.SetToolTip(this.btnReset, StringLookup.EmbeddedStringTable.ReadString(57550));
                this.toolTip.SetToolTip(this.ActionButton, StringLookup.EmbeddedStringTable.ReadString(57581));
                this.toolTip.SetToolTip(this.btnRefresh, StringLookup.EmbeddedStringTable.ReadString(57620));
                this.toolTip.SetToolTip(this.NotifyCheckBox, StringLookup.EmbeddedStringTable.ReadString(57653));
                this.toolTip.SetToolTip(this.SoundCheckBox, StringLookup.EmbeddedStringTable.ReadString(57682));
                this.toolTip.SetToolTip(this.RiskCheckBox, StringLookup.EmbeddedStringTable.ReadString(57733));
                this.toolTip.SetToolTip(this.chk_Long_Sig, StringLookup.EmbeddedStringTable.ReadString(57786));
                this.toolTip.SetToolTip(this.chk_Short_Sig, StringLookup.EmbeddedStringTable.ReadString(57817));
                this.toolTip.SetToolTip(this.chk_LimitRate, StringLookup.EmbeddedStringTable.ReadString(57850));
                // The checkbox and its numeric box read the same table entry, so both show the
                // same tooltip text.
                this.toolTip.SetToolTip(this.num_LimitRate, StringLookup.EmbeddedStringTable.ReadString(57850));
                // This table entry is also used as a key name in SaveSettings.
                this.toolTip.SetToolTip(this.chk_ShwQuantity, StringLookup.EmbeddedStringTable.ReadString(57879));
                this.toolTip.SetToolTip(this.QuantityGroup, StringLookup.EmbeddedStringTable.ReadString(57938));
                this.toolTip.SetToolTip(this.btnApply, StringLookup.EmbeddedStringTable.ReadString(25017));
                this.toolTip.SetToolTip(this.btnCancel, StringLookup.EmbeddedStringTable.ReadString(58007));
                // Started last, so filtering only begins once loading has succeeded; an earlier
                // exception leaves the timer stopped.
                this.filterTimer.Start();
            }
            catch (Exception ex)
            {
                StringLookup.ErrorLogger.LogError(ex);
            }
        }
		/// <summary>
		/// Timer tick handler; it logs any exception from the filter so that a failure does not
		/// escape the timer event.
		/// </summary>
		private void OnFilterTick(object sender, EventArgs e)
		{
            try
            {
                // A cell in column 10 whose Value is null makes ToString throw inside
                // ApplyPositionFilter; the exception ends up here and that tick's pass stops at
                // that row.
                this.ApplyPositionFilter();
            }
            catch (Exception ex)
            {
                StringLookup.ErrorLogger.LogError(ex);
            }
		}
		/// <summary>
		/// Reads column 10 of each row in the three grids as a status string. When auto-trade is
		/// checked, rows whose status is not in activeStatuses are hidden, and rows that are
		/// already hidden stay hidden. When it is unchecked, every row in all three grids is shown.
		/// Each tick repeats the whole pass, so rows added between ticks are filtered on the next
		/// tick.
		/// </summary>
		internal void ApplyPositionFilter()
		{
            if (this.autoTradeCheck.Checked)
            {
                // Indexing as [column, row] means every grid must have at least 11 columns, or the
                // indexer throws.
                for (int i = 0; i < this.dgv_Positional.Rows.Count; i++)
                {
                    if (!this.activeStatuses.Contains(this.dgv_Positional[10, i].Value.ToString()))
                    {
                        this.dgv_Positional.Rows[i].Visible = false;
                    }
                }
                for (int i = 0; i < this.dgvSecondary.Rows.Count; i++)
                {
                    if (!this.activeStatuses.Contains(this.dgvSecondary[10, i].Value.ToString()))
                    {
                        this.dgvSecondary.Rows[i].Visible = false;
                    }
                }
                for (int i = 0; i < this.dgvArchive.Rows.Count; i++)
                {
                    if (!this.activeStatuses.Contains(this.dgvArchive[10, i].Value.ToString()))
                    {
                        this.dgvArchive.Rows[i].Visible = false;
                    }
                }
            }
            // The checkbox is read a second time rather than with else, so the second branch sees
            // the value as it is now.
            if (!this.autoTradeCheck.Checked)
            {
                for (int i = 0; i < this.dgv_Positional.Rows.Count; i++)
                {
                    this.dgv_Positional.Rows[i].Visible = true;
                }
                for (int i = 0; i < this.dgvSecondary.Rows.Count; i++)
                {
                    this.dgvSecondary.Rows[i].Visible = true;
                }
                for (int i = 0; i < this.dgvArchive.Rows.Count; i++)
                {
                    this.dgvArchive.Rows[i].Visible = true;
                }
            }
		}
		/// <summary>
		/// Sets detailCollapsed to true when DetailPanel has a nonzero height and to false when the
		/// height is exactly 0.
		/// </summary>
		private void OnFirstSectionResize(object sender, EventArgs e)
		{
			try
			{
                if (this.DetailPanel.Height == 0)
                {
                    this.detailCollapsed = false;
                }
                else
                {
                    this.detailCollapsed = true;
                }
			}
			catch (Exception ex)
			{
            StringLookup.ErrorLogger.LogError(ex);
			}
		}
		/// <summary>
		/// historyCollapsed becomes true whenever HistoryPanel has a positive height; a height of 0
		/// sets it to false.
		/// </summary>
		private void OnSecondSectionResize(object sender, EventArgs e)
		{
			try
			{
                if (this.HistoryPanel.Height > 0)
                {
                    this.historyCollapsed = true;
                }
                else
                {
                    this.historyCollapsed = false;
                }
			}
			catch (Exception ex)
			{
            StringLookup.ErrorLogger.LogError(ex);
			}
		}
		/// <summary>
		/// chartCollapsed follows the same test on ChartPanel's height: positive gives true, zero
		/// gives false.
		/// </summary>
		private void OnThirdSectionResize(object sender, EventArgs e)
		{
			try
			{
                if (ChartPanel.Height > 0)
                {
                    this.chartCollapsed = true;
                }
                else
                {
                    this.chartCollapsed = false;
                }
			}
			catch (Exception ex)
			{
            StringLookup.ErrorLogger.LogError(ex);
			}
		}
		/// <summary>
		/// fourthSectionOpen is true while LogPanel has a positive height and false at zero.
		/// </summary>
		private void OnFourthSectionResize(object sender, EventArgs e)
		{
			try
			{
                if (this.LogPanel.Height > 0)
                {
                    this.fourthSectionOpen = true;
                }
                else
                {
                    this.fourthSectionOpen = false;
                }
			}
			catch (Exception ex)
			{
            StringLookup.ErrorLogger.LogError(ex);
			}
		}
		/// <summary>
		/// A shared change handler; each change rewrites every key, not just the one for the
		/// control that changed.
		/// </summary>
		private void OnSettingsChanged(object sender, EventArgs e)
		{
			this.SaveSettings();
		}
		/// <summary>
		/// Writes the whole state of the form into one ini file: checkbox states as "True" or
		/// "False", numeric values through decimal.ToString, radio-button groups as small integer
		/// codes, and each panel's height and visibility.
		/// </summary>
		private void SaveSettings()
		{
            try
            {
                // The directory and the file name are joined by plain concatenation, so any path
                // separator has to come from one of those two strings.
                Ini.IniFile iniFile = new Ini.IniFile(BroadCastConverterObj.HistoryDirectory + StringLookup.EmbeddedStringTable.ReadString(58034));
                // num is reused for the three radio-group codes below; each group sets it on every
                // path before it is written.
                int num = 0;
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58110), this.autoTradeCheck.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58147), this.NotifyCheckBox.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58192), this.SoundCheckBox.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58223), this.RiskCheckBox.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(57879), this.chk_ShwQuantity.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58280), this.chk_LimitRate.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58079), StringLookup.EmbeddedStringTable.ReadString(58389), this.num_LimitRate.Value.ToString());
                // The mode is written as 0 when rdModeOne is checked and 1 in every other case.
                bool isChecked = this.rdModeOne.Checked;
                if (isChecked)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58416), StringLookup.EmbeddedStringTable.ReadString(58451), num.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58416), StringLookup.EmbeddedStringTable.ReadString(58476), this.chk_Long_Sig.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58416), StringLookup.EmbeddedStringTable.ReadString(58505), this.chk_Short_Sig.Checked.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58416), StringLookup.EmbeddedStringTable.ReadString(58536), this.chk_Lomg_Short.Checked.ToString());
                // Order type code: market gives 0, limit gives 1, and any other state, including
                // no selection, gives 2.
                isChecked = this.marketRadio.Checked;
                if (isChecked)
                {
                    num = 0;
                }
                else if (this.limitRadio.Checked)
                {
                    num = 1;
                }
                else
                {
                    num = 2;
                }
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58587), StringLookup.EmbeddedStringTable.ReadString(58638), num.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58587), StringLookup.EmbeddedStringTable.ReadString(58665), this.investAmountUpDown.Value.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58587), StringLookup.EmbeddedStringTable.ReadString(58690), this.numStopLoss.Value.ToString());
                // The quantity codes do not follow control order: rdQtyonInvest gives 1,
                // rd_CurrentMonth gives 2, and anything else falls back to 0.
                isChecked = this.rdQtyonInvest.Checked;
                if (isChecked)
                {
                    num = 1;
                }
                else if (this.rd_CurrentMonth.Checked)
                {
                    num = 2;
                }
                else
                {
                    num = 0;
                }
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58727), StringLookup.EmbeddedStringTable.ReadString(58772), num.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58727), StringLookup.EmbeddedStringTable.ReadString(58789), this.numQtyonRisk.Value.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58727), StringLookup.EmbeddedStringTable.ReadString(58814), this.numQtyonInvest.Value.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58727), StringLookup.EmbeddedStringTable.ReadString(58843), this.numCurrentMonth.Value.ToString());
                // The current tab is saved so it can be restored after the panel values are read.
                int selectedIndex = this.mainTabs.SelectedIndex;
                // Switches to the first tab before reading the panels. WinForms Visible returns
                // false for a control whose parent page is not shown, so this makes the stored
                // visibility reflect the panels themselves if they are on that page.
                if (this.mainTabs.SelectedIndex != 0)
                {
                    this.mainTabs.SelectedIndex = 0;
                }
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58911), this.DetailPanel.Height.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58922), this.HistoryPanel.Height.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58935), this.ChartPanel.Height.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58950), this.LogPanel.Height.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58963), this.DetailPanel.Visible.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58980), this.HistoryPanel.Visible.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(58999), this.ChartPanel.Visible.ToString());
                iniFile.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(58874), StringLookup.EmbeddedStringTable.ReadString(59020), this.LogPanel.Visible.ToString());
                // Restores the tab the user had open. If a write above throws, this line is
                // skipped and the form is left on tab 0.
                this.mainTabs.SelectedIndex = selectedIndex;
            }
            catch
            {
            }

        }
    }
}
