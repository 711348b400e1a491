/*
 * Fills and reveals the shared controls of ColorPickerForm for four input layouts: a primary view
 * with four study lists, a secondary view with two lists and an enum choice, a message view with
 * three text fields and two level fields, and a detail view whose captions come from the caller.
 * Each view fills its study lists through FillStudyList before selecting in them, rebuilds the
 * two-entry color combo from the colors passed in, and ends by checking a radio button in
 * RadioPanel by index. The secondary and detail views also call PopulateEnumList, which maps a
 * chart type onto one of five enums chosen by studyKind. None of these methods sets any control's
 * Visible to false, so switching views here never hides controls an earlier view revealed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows the four-list layout: labels come from the embedded string table, the four lists
        /// get the caller's selections, and PrimaryValueBox gets valueText.
        /// </summary>
        internal void ShowPrimaryView(int firstIndex, int secondIndex, int thirdIndex, int fourthIndex, string valueText, int radioIndex, Color firstColor, Color secondColor, int studyListMode)
        {
            // The lists are filled before their SelectedIndex values are set below, so the passed
            // indexes refer to the items FillStudyList adds here.
            FillStudyList(Controls.FirstIndex, 0, studyListMode);
            FillStudyList(Controls.SecondIndex, 0, studyListMode);
            FillStudyList(Controls.ThirdIndex, 0, studyListMode);
            FillStudyList(Controls.FourthIndex, 0, studyListMode);
            // Each label's text is read from EmbeddedStringTable by a fixed id; the same ids recur
            // in the other views for the same roles.
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44071);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44096);
            Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(44658);
            Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(10438);
            // Visible is only ever set to true in this file, so a control shown by a previous view
            // stays shown.
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.PrimaryValueBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.FourthIndex.Visible = true;
            // These four indexes are applied as given, with no range check; they must fall within
            // the items FillStudyList put in each list.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.ThirdIndex.SelectedIndex = thirdIndex;
            Controls.FourthIndex.SelectedIndex = fourthIndex;
            Controls.PrimaryValueBox.Text = valueText;
            // Clearing first matters because the two entries are inserted at fixed positions 0 and
            // 1; without it, entries from an earlier call would remain after them.
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Index 0 selects the entry built from firstColor, so the first color is the default
            // choice.
            Controls.ColorComboBox.SelectedIndex = 0;
            // The radio choice is applied last, after every field and list has its value.
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Shows the two-list layout with a value in ThirdValueBox and an enum choice driven by
        /// studyKind and chartType.
        /// </summary>
        internal void ShowSecondaryView(int firstIndex, int secondIndex, string valueText, byte studyKind, byte chartType, int radioIndex, Color firstColor, Color secondColor, int studyListMode)
        {
            FillStudyList(Controls.FirstIndex, 0, studyListMode);
            FillStudyList(Controls.SecondIndex, 0, studyListMode);
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44160);
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44185);
            // ThirdLabel here gets the same string-table id that ShowPrimaryView puts on
            // FooterLabel, since in this layout the third row plays that role.
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10438);
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.ThirdValueBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.SecondIndex.SelectedIndex = secondIndex;
            Controls.ThirdValueBox.Text = valueText;
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;
            // The enum list is rebuilt after the color combo; it clears EnumComboBox itself, so
            // nothing from a previous view carries over.
            PopulateEnumList(studyKind, chartType);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Fills EnumComboBox with the member names of the enum chosen by studyKind (1 to 5) and
        /// selects the entry matching chartType by name; any other studyKind yields a single
        /// string-table item.
        /// </summary>
        internal void PopulateEnumList(byte studyKind, byte chartType)
        {
            Controls.EnumComboBox.Items.Clear();
            // Zero stands for no match; it stays zero when chartType is 0 or when the name lookup
            // below fails.
            byte selectedValue = 0;
            try
            {
                switch (studyKind)
                {
                    case 1:
                        {
                            if (chartType != 0)
                            {
                                // chartType is read as a CalmeTra.chartTypes1 value and turned
                                // into its member name, so the match to the target enum is by
                                // name, not by number.
                                var chartValue = Enum.ToObject(typeof(CalmeTra.chartTypes1), chartType);
                                var chartName = Convert.ToString(chartValue);
                                ConditionsType parsed;
                                // TryParse here is case-sensitive; if chartType has no named
                                // member in chartTypes1, its name is just its digits, and TryParse
                                // accepts numeric strings, so the number passes through unchanged.
                                var parsedOk = Enum.TryParse<ConditionsType>(chartName, out parsed);
                                if (parsedOk)
                                    selectedValue = (byte)parsed;
                            }
                            else
                                selectedValue = 0;
                            // Enum.GetValues returns members ordered by their underlying values,
                            // so the combo's item order follows the enum's numbering.
                            foreach (ConditionsType denomination in Enum.GetValues(typeof(ConditionsType)))
                            {
                                Controls.EnumComboBox.Items.Add(denomination.ToString());
                            }
                            // The selection assumes members are numbered from 1 with no gaps, so
                            // value n sits at index n - 1; for example, a parsed value of 3
                            // selects index 2, and no match (0) selects index 0.
                            if (selectedValue != 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue - 1;
                            if (selectedValue == 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue;
                            break;
                        }
                    // Same steps as case 1, with Signals as the target enum.
                    case 2:
                        {
                            if (chartType != 0)
                            {
                                var chartValue = Enum.ToObject(typeof(CalmeTra.chartTypes1), chartType);
                                var chartName = Convert.ToString(chartValue);
                                Signals parsed;
                                var parsedOk = Enum.TryParse<Signals>(chartName, out parsed);
                                if (parsedOk)
                                    selectedValue = (byte)parsed;
                            }
                            else
                                selectedValue = 0;
                            foreach (Signals denomination in Enum.GetValues(typeof(Signals)))
                            {
                                Controls.EnumComboBox.Items.Add(denomination.ToString());
                            }
                            if (selectedValue != 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue - 1;
                            if (selectedValue == 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue;
                            break;
                        }
                    // Same steps, with SignalRate as the target enum.
                    case 3:
                        {
                            if (chartType != 0)
                            {
                                var chartValue = Enum.ToObject(typeof(CalmeTra.chartTypes1), chartType);
                                var chartName = Convert.ToString(chartValue);
                                SignalRate parsed;
                                var parsedOk = Enum.TryParse<SignalRate>(chartName, out parsed);
                                if (parsedOk)
                                    selectedValue = (byte)parsed;
                            }
                            else
                                selectedValue = 0;
                            foreach (SignalRate denomination in Enum.GetValues(typeof(SignalRate)))
                            {
                                Controls.EnumComboBox.Items.Add(denomination.ToString());
                            }
                            if (selectedValue != 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue - 1;
                            if (selectedValue == 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue;
                            break;
                        }
                    // Same steps, with Highest as the target enum.
                    case 4:
                        {
                            if (chartType != 0)
                            {
                                var chartValue = Enum.ToObject(typeof(CalmeTra.chartTypes1), chartType);
                                var chartName = Convert.ToString(chartValue);
                                Highest parsed;
                                var parsedOk = Enum.TryParse<Highest>(chartName, out parsed);
                                if (parsedOk)
                                    selectedValue = (byte)parsed;
                            }
                            else
                                selectedValue = 0;
                            foreach (Highest denomination in Enum.GetValues(typeof(Highest)))
                            {
                                Controls.EnumComboBox.Items.Add(denomination.ToString());
                            }
                            if (selectedValue != 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue - 1;
                            if (selectedValue == 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue;
                            break;
                        }
                    // Same steps, with Strategy as the target enum.
                    case 5:
                        {
                            if (chartType != 0)
                            {
                                var chartValue = Enum.ToObject(typeof(CalmeTra.chartTypes1), chartType);
                                var chartName = Convert.ToString(chartValue);
                                Strategy parsed;
                                var parsedOk = Enum.TryParse<Strategy>(chartName, out parsed);
                                if (parsedOk)
                                    selectedValue = (byte)parsed;
                            }
                            else
                                selectedValue = 0;
                            foreach (Strategy denomination in Enum.GetValues(typeof(Strategy)))
                            {
                                Controls.EnumComboBox.Items.Add(denomination.ToString());
                            }
                            if (selectedValue != 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue - 1;
                            if (selectedValue == 0)
                                Controls.EnumComboBox.SelectedIndex = selectedValue;
                            break;
                        }
                    // Any studyKind outside 1 to 5, including 0, gives a single fixed entry so the
                    // combo never stays empty.
                    default:
                        {
                            Controls.EnumComboBox.Items.Add(EmbeddedStringTable.ReadString(44683));
                            Controls.EnumComboBox.SelectedIndex = 0;
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and not rethrown, so the combo may be left with its
                // items filled but no selection made.
                ErrorLogger.LogError(ex);
            }
        }

        /// <summary>
        /// Shows three text fields, two level fields and the color combo; unlike the other views it
        /// selects nothing in a study list.
        /// </summary>
        internal void ShowMessageView(string firstText, string secondText, string thirdText, int radioIndex, Color firstColor, Color secondColor, string fifthText, string sixthText, int studyListMode)
        {
            // Only SecondIndex is filled, and with -1 as the second argument where the other views
            // pass 0.
            FillStudyList(Controls.SecondIndex, -1, studyListMode);
            Controls.FirstLabel.Visible = true;
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(44692);
            Controls.SecondLabel.Visible = true;
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44715);
            Controls.ThirdLabel.Visible = true;
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44738);
            Controls.FirstValueBox.Visible = true;
            Controls.SecondValueBox.Visible = true;
            Controls.ThirdValueBox.Visible = true;
            Controls.FirstValueBox.Text = firstText;
            Controls.SecondValueBox.Text = secondText;
            Controls.ThirdValueBox.Text = thirdText;
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;
            // Both level panels are revealed so FirstLevelTextBox and SecondLevelTextBox, which
            // receive fifthText and sixthText, can be seen.
            Controls.FirstLevelPanel.Visible = true;
            Controls.SecondLevelPanel.Visible = true;
            Controls.FirstLevelTextBox.Text = fifthText;
            Controls.SecondLevelTextBox.Text = sixthText;
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }

        /// <summary>
        /// Shows one study list, three value boxes and an enum choice, with all four captions
        /// passed in by the caller rather than read from the string table.
        /// </summary>
        internal void ShowDetailView(string firstCaption, int firstIndex, string secondText, string thirdText, string fourthText, int radioIndex, string secondCaption, string thirdCaption, string fourthCaption, byte studyKind, byte chartType, Color firstColor, Color secondColor, int studyListMode)
        {
            FillStudyList(Controls.FirstIndex, 0, studyListMode);
            // The captions are applied as passed, so a null or empty caption simply leaves its
            // label blank.
            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;
            Controls.FourthLabel.Text = fourthCaption;
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.SecondValueBox.Visible = true;
            Controls.ThirdValueBox.Visible = true;
            Controls.FourthValueBox.Visible = true;
            Controls.FirstIndex.Visible = true;
            Controls.SecondValueBox.Text = secondText;
            Controls.ThirdValueBox.Text = thirdText;
            Controls.FourthValueBox.Text = fourthText;
            // The selection is set after FillStudyList has filled FirstIndex, so firstIndex must
            // point at one of those items.
            Controls.FirstIndex.SelectedIndex = firstIndex;
            Controls.ColorComboBox.Items.Clear();
            Controls.ColorComboBox.Items.Insert(0, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorComboBox.Items.Insert(1, new global::TestColorPicker.ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorComboBox.SelectedIndex = 0;
            // PopulateEnumList is called with the same studyKind and chartType rules as in
            // ShowSecondaryView.
            PopulateEnumList(studyKind, chartType);
            CheckRadioByIndex(Controls.RadioPanel, radioIndex);
        }
    }
}
