/*
 * Restores the form's trading, order, quantity and panel-layout controls from an INI profile
 * stored under the history directory, and resets them to defaults on request. LoadSettings builds
 * the profile path from the history directory, two table strings and the profile name, then reads
 * each key and applies it to a control in a fixed order. If the requested profile is missing or
 * any read fails, it retries with the profile named by table string 56935; if that one is the
 * profile that failed, it calls ResetDefaults instead. ShowStatusMessage resets the controls,
 * saves them, and shows a notice on AlertLabel.
 */
using AppResources = ColorPickerUi;
#region

using System;
using System.IO;
using System.Windows.Forms;
using Ini;

#endregion

// ReSharper disable once CheckNamespace
namespace CalmeTra
{
    public partial class LanmeNixSignalTracker : Form
    {
        /// <summary>
        /// Applies one stored profile to the form controls. A missing file or a parse failure falls
        /// back to the profile named by table string 56935. The recursion is at most one level
        /// deep, because that retry runs with that name, and a second failure then goes to
        /// ResetDefaults.
        /// </summary>
        private void LoadSettings(string profileName)
        {
            try
            {
                // The path is the history directory, table string 18352, the profile name and
                // table string 18355. The same concatenation is rebuilt at each later file check
                // and when the file is opened.
                var flag = File.Exists(BroadCastConverterObj.HistoryDirectory + AppResources.EmbeddedStringTable.ReadString(18352) + profileName + AppResources.EmbeddedStringTable.ReadString(18355));
                if (!flag)
                {
                    // A missing non-default profile redirects to the default profile. A missing
                    // default profile resets the controls.
                    flag = (profileName != AppResources.EmbeddedStringTable.ReadString(56935));
                    if (flag)
                    {
                        profileName = AppResources.EmbeddedStringTable.ReadString(56935);
                        // If the default profile is also absent, the method returns without
                        // touching any control, so the form keeps its current values.
                        flag = File.Exists(BroadCastConverterObj.HistoryDirectory + AppResources.EmbeddedStringTable.ReadString(18352) + profileName + AppResources.EmbeddedStringTable.ReadString(18355));
                        if (!flag)
                            return;
                    }
                    else
                    {
                        ResetDefaults();
                        return;
                    }
                }

                // From here profileName names an existing file, either the one requested or the
                // default.
                var ini =
                    new IniFile(BroadCastConverterObj.HistoryDirectory + AppResources.EmbeddedStringTable.ReadString(18352) +
                                profileName + AppResources.EmbeddedStringTable.ReadString(18355));

                // These locals are reused for every key. Each boolean read is copied into flag
                // before the branch that sets the control.
                var value = false;
                var num = 0;


                // Convert.ToBoolean accepts only "True" or "False" in any case, plus null, which
                // gives false. Any other text throws FormatException, jumps to the catch and
                // leaves the remaining controls unread.
                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58110)));

                flag = value;
                if (flag)
                {
                    autoTradeCheck.Checked = true;
                }
                else
                {
                    autoTradeCheck.Checked = false;
                }

                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58147)));

                flag = value;
                if (flag)
                {
                    NotifyCheckBox.Checked = true;
                }
                else
                {
                    NotifyCheckBox.Checked = false;
                }

                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58192)));

                flag = value;
                if (flag)
                {
                    SoundCheckBox.Checked = true;
                }
                else
                {
                    SoundCheckBox.Checked = false;
                }

                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58223)));

                flag = value;
                if (flag)
                {
                    RiskCheckBox.Checked = true;
                }
                else
                {
                    RiskCheckBox.Checked = false;
                }


                // Still under the section from table string 58079, like the previous four flags.
                // The next key is the limit-rate flag, followed by its numeric value.
                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(57879)));

                flag = value;
                if (flag)
                {
                    chk_ShwQuantity.Checked = true;
                }
                else
                {
                    chk_ShwQuantity.Checked = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58280)));

                flag = value;
                if (flag)
                {
                    chk_LimitRate.Checked = true;
                }
                else
                {
                    chk_LimitRate.Checked = false;
                }


                // Read with Convert.ToDecimal, so fractional values survive. Setting
                // NumericUpDown.Value outside its Minimum..Maximum throws
                // ArgumentOutOfRangeException, which is handled by the catch block like a parse
                // error.
                num_LimitRate.Value = Convert.ToDecimal(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58079),
                    AppResources.EmbeddedStringTable.ReadString(58389)));
                // The second section, from table string 58416, begins with a mode number, followed
                // by the three signal flags.
                num = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58416),
                    AppResources.EmbeddedStringTable.ReadString(59039)));


                // Only 0 selects rdModeOne. Any other integer, for example 1 or 7, selects
                // investModeRadio.
                flag = (num == 0);
                if (flag)
                {
                    rdModeOne.Checked = true;
                }
                else
                {
                    investModeRadio.Checked = true;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58416),
                    AppResources.EmbeddedStringTable.ReadString(58476)));

                flag = value;
                if (flag)
                {
                    chk_Long_Sig.Checked = true;
                }
                else
                {
                    chk_Long_Sig.Checked = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58416),
                    AppResources.EmbeddedStringTable.ReadString(58505)));

                flag = value;
                if (flag)
                {
                    chk_Short_Sig.Checked = true;
                }
                else
                {
                    chk_Short_Sig.Checked = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58416),
                    AppResources.EmbeddedStringTable.ReadString(58536)));

                flag = value;
                if (flag)
                {
                    chk_Lomg_Short.Checked = true;
                }
                else
                {
                    chk_Lomg_Short.Checked = false;
                }


                // The third section, from table string 58587, holds the order type, the invest
                // amount and the stop loss.
                num = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58587),
                    AppResources.EmbeddedStringTable.ReadString(58638)));

                // Order type mapping: 0 selects marketRadio, 1 selects limitRadio, and any other
                // value, for example 2 or -1, selects marketOrderRadio.
                flag = (num == 0);
                if (flag)
                {
                    marketRadio.Checked = true;
                }
                else
                {
                    flag = (num == 1);
                    if (flag)
                    {
                        limitRadio.Checked = true;
                    }
                    else
                    {
                        marketOrderRadio.Checked = true;
                    }
                }


                // Read as Int32, so a stored fractional value such as "10.5" throws
                // FormatException here, unlike num_LimitRate.
                investAmountUpDown.Value = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58587),
                    AppResources.EmbeddedStringTable.ReadString(58665)));

                numStopLoss.Value = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58587),
                    AppResources.EmbeddedStringTable.ReadString(58690)));


                // The fourth section, from table string 58727, chooses how quantity is derived,
                // then reads the three quantity inputs.
                num = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58727),
                    AppResources.EmbeddedStringTable.ReadString(58772)));

                flag = (num == 0);
                if (flag)
                {
                    rdQtyonRisk.Checked = true;
                }
                else
                {
                    flag = (num == 1);
                    if (flag)
                    {
                        rdQtyonInvest.Checked = true;
                    }
                    else
                    {
                        // Only 0, 1 and 2 are mapped. Any other value leaves all three radio
                        // buttons as they were before loading.
                        flag = (num == 2);
                        if (flag)
                        {
                            rd_CurrentMonth.Checked = true;
                        }
                    }
                }


                // All three quantity inputs are loaded whichever radio button was chosen above.
                numQtyonRisk.Value = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58727),
                    AppResources.EmbeddedStringTable.ReadString(58789)));

                numQtyonInvest.Value = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58727),
                    AppResources.EmbeddedStringTable.ReadString(58814)));

                numCurrentMonth.Value = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58727),
                    AppResources.EmbeddedStringTable.ReadString(58843)));


                // The fifth section, from table string 58874, holds panel visibility flags
                // followed by panel heights.
                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58963)));

                flag = value;
                if (flag)
                {
                    DetailPanel.Visible = true;
                }
                else
                {
                    DetailPanel.Visible = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58980)));

                flag = value;
                if (flag)
                {
                    HistoryPanel.Visible = true;
                }
                else
                {
                    HistoryPanel.Visible = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58999)));

                flag = value;
                if (flag)
                {
                    ChartPanel.Visible = true;
                }
                else
                {
                    ChartPanel.Visible = false;
                }


                value = Convert.ToBoolean(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(59020)));

                flag = value;
                if (flag)
                {
                    LogPanel.Visible = true;
                }
                else
                {
                    LogPanel.Visible = false;
                }


                // Heights are applied after visibility, including for panels just hidden, so a
                // hidden panel still keeps its stored height.
                DetailPanel.Height = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58911)));

                HistoryPanel.Height = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58922)));

                ChartPanel.Height = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58935)));

                LogPanel.Height = Convert.ToInt32(ini.IniReadValue(AppResources.EmbeddedStringTable.ReadString(58874),
                    AppResources.EmbeddedStringTable.ReadString(58950)));
            }
            catch
            {
                // Controls assigned before the failing read keep the values they just received.
                // Loading the default profile below overwrites every control it reaches.
                var flag = (profileName != AppResources.EmbeddedStringTable.ReadString(56935));
                if (flag)
                {
                    profileName = AppResources.EmbeddedStringTable.ReadString(56935);
                    flag = File.Exists(BroadCastConverterObj.HistoryDirectory + AppResources.EmbeddedStringTable.ReadString(18352) + profileName + AppResources.EmbeddedStringTable.ReadString(18355));
                    // The fallback runs only if the default file exists. Otherwise the controls
                    // stay partly loaded from the failed profile.
                    if (flag)
                        LoadSettings(profileName);
                }
                else
                {
                    // Reached when the default profile itself failed to parse, which ends the
                    // fallback chain.
                    ResetDefaults();
                }
            }
        }

        /// <summary>
        /// Event-handler signature, so it can be attached to a control event; sender and e are not
        /// used.
        /// </summary>
        private void ShowStatusMessage(object sender, EventArgs e)
        {
            // ResetDefaults runs first, so SaveSettings sees the control state produced by the
            // reset.
            ResetDefaults();
            SaveSettings();
            AlertLabel.Visible = true;
            // The notice text is table string 59062, shown only after the save call has returned.
            AlertLabel.Text = AppResources.EmbeddedStringTable.ReadString(59062);
        }
    }
}
