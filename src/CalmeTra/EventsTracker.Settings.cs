using StringLookup = ColorPickerUi;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using Ini;
using nsoftware.IPWorks;
using ICSharpCode.SharpZipLib.Zip;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
    public partial class EventsTracker : DockContent
    {
        private void SaveSettingsToIni(object sender, EventArgs e)
        {
            saveDialog.InitialDirectory = BroadCastConverterObj.ReportDirectory;
            saveDialog.Filter = StringLookup.EmbeddedStringTable.ReadString(48281);
            saveDialog.Title = StringLookup.EmbeddedStringTable.ReadString(25017);
            DialogResult result = saveDialog.ShowDialog();
            IniFile ini;

            if (result.Equals(DialogResult.OK))
            {
                ini = new IniFile(saveDialog.FileName);

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48345), titleCheckBox.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25069), alertLevel.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25080), groupCode);

                groupName = filterTextBox.Text;
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25091), groupName);
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48362), limitCheckBox.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48381), lowLimitTextBox.Text);
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48406), highLimitTextBox.Text);


                

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48431), CheckBoxAtHighOfDay.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48444), CheckBoxAtLowOfDay.Checked.ToString());

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48455), optionCheckBox08.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48472), optionCheckBox07.Checked.ToString());

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48487), openCheckBox.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48498), optionCheckBox13.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48513), optionCheckBox12.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48526), optionCheckBox11.Checked.ToString());

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48543), optionCheckBox10.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48558), optionCheckBox09.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48575), optionCheckBox02.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48586), optionCheckBox01.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48597), optionCheckBox06.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48616), optionCheckBox05.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48635), optionCheckBox04.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48656), optionCheckBox03.Checked.ToString());

                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48677), alertCheckBox04.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48692), alertCheckBox03.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48707), alertCheckBox01.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48724), alertCheckBox02.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48741), alertCheckBox07.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48758), alertCheckBox05.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48779), alertCheckBox06.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48800), detailCheckBox02.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48819), detailCheckBox01.Checked.ToString());
                ini.IniWriteValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48836), alertCheckBox08.Checked.ToString());



                DialogResult dialogResult = MessageBox.Show(StringLookup.EmbeddedStringTable.ReadString(25324), StringLookup.EmbeddedStringTable.ReadString(25389), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

        }

        private void BrowseAndLoadSettings(object sender, EventArgs e)
        {
            openFileDialog = new OpenFileDialog();
            openFileDialog.InitialDirectory = BroadCastConverterObj.ReportDirectory;
            openFileDialog.Filter = StringLookup.EmbeddedStringTable.ReadString(48281);
            openFileDialog.Title = StringLookup.EmbeddedStringTable.ReadString(25400);
            DialogResult result = openFileDialog.ShowDialog();
            if (result == DialogResult.OK)
                LoadSettings(openFileDialog.FileName);
        }

        private void ExportGridToCsv(object sender, EventArgs e)
        {
            List<string> list = new List<string>();
            DataTable table;
            if (grid.Rows.Count > 0)
            {
                table = new DataTable(StringLookup.EmbeddedStringTable.ReadString(48853));
                for (int i = 0; i < grid.Columns.Count; i++)
                {
                    try
                    {
                        DataColumn column = new DataColumn();
                        column.ColumnName = grid.Columns[i].Name;
                        column.DataType = typeof(String);
                        table.Columns.Add(column);
                    }
                    catch (Exception e2)
                    {
                        StringLookup.ErrorLogger.LogError(e2);
                    }
                }
                foreach (DataGridViewRow dataGridViewRow in grid.Rows)
                {
                    DataRow dr = table.NewRow();
                    string writeLine = "";

                    for (int i = 0; i < grid.Columns.Count; i++)
                    {
                        try
                        {
                            dr[i] = Convert.ToString(dataGridViewRow.Cells[i].Value);
                            writeLine = writeLine + dr[i].ToString() + StringLookup.EmbeddedStringTable.ReadString(330);
                        }
                        catch (Exception e3)
                        {
                            StringLookup.ErrorLogger.LogError(e3);
                            break;
                        }
                    }
                    list.Add(writeLine);
                }
                System.IO.File.WriteAllLines(StringLookup.EmbeddedStringTable.ReadString(48874), list);
                ExportGroupFile();
            }
        }

        private void LoadSettings(string loadFileName)
        {
            IniFile ini = new IniFile(openFileDialog.FileName);

            if (File.Exists(openFileDialog.FileName))
            {
                alertLevel = Convert.ToByte(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25069)));
                groupCode = ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25080));
                groupName = ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(25091));
                filterTextBox.Text = groupName;
                lowLimitTextBox.Text = ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48381));
                highLimitTextBox.Text = ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48406));
                groupMode = true;

                titleCheckBox.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48345)));
                limitCheckBox.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48362)));
                CheckBoxAtHighOfDay.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48431)));
                CheckBoxAtLowOfDay.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48444)));

                optionCheckBox08.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48455)));
                optionCheckBox07.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48472)));

                openCheckBox.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48487)));
                optionCheckBox13.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48498)));
                optionCheckBox12.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48513)));
                optionCheckBox11.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48526)));

                optionCheckBox10.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48543)));
                optionCheckBox09.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48558)));
                optionCheckBox02.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48575)));
                optionCheckBox01.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48586)));
                optionCheckBox06.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48597)));
                optionCheckBox05.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48616)));
                optionCheckBox04.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48635)));
                optionCheckBox03.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48656)));

                alertCheckBox04.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48677)));
                alertCheckBox03.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48692)));
                alertCheckBox01.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48707)));
                alertCheckBox02.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48724)));
                alertCheckBox07.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48741)));
                alertCheckBox05.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48758)));
                alertCheckBox06.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48779)));
                detailCheckBox02.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48800)));
                detailCheckBox01.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48819)));
                alertCheckBox08.Checked = Convert.ToBoolean(ini.IniReadValue(StringLookup.EmbeddedStringTable.ReadString(48318), StringLookup.EmbeddedStringTable.ReadString(48836)));


                LoadGroupScrips(Convert.ToChar(alertLevel), groupCode, true);

            }

        }

        internal bool IsExcludedScrip(IBcastCompleteRec brodCastIntellectCompleteRec)
        {
            if (brodCastIntellectCompleteRec.ExchChar == 'N')
            {
                if (brodCastIntellectCompleteRec.ScripCode >= 26000 && brodCastIntellectCompleteRec.ScripCode <= 26099)
                    return true;
            }

            if (brodCastIntellectCompleteRec.ExchChar == 'B')
            {
                if (brodCastIntellectCompleteRec.ScripCode >= 999901 && brodCastIntellectCompleteRec.ScripCode <= 999999)
                    return true;
            }
            return false;
        }
        
    }
}
