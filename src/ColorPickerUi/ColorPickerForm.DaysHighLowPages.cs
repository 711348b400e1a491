/*
 * Partial methods of ColorPickerForm that each set up one layout of the form's shared controls for
 * a caller. Each method follows the same path: its list controls go to FillStudyList, captions
 * come from the arguments or from EmbeddedStringTable, and FindMatchingItemIndex turns each passed
 * value plus a fallback into a SelectedIndex. Next, ColorList is rebuilt with two ColorInfo
 * entries, and CheckRadioByIndex sets OptionGroup last. None of these methods sets any control's
 * Visible to false; each only switches on the controls it uses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ColorPickerUi;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Widest layout: all eight selectors, seven captioned labels, the color list and the enum
        /// list. fifthValue, alignValue, actionValue and colorValue have no caption of their own.
        /// enumKind and enumMode go to PopulateEnumList unchanged.
        /// </summary>
        internal void ShowFullOptions(
            string firstCaption, int firstValue, 
            int actionValue, string secondCaption, int secondValue, 
            int colorValue, string thirdCaption, int thirdValue, 
            string fourthCaption, int fourthValue, string footerText, 
            int fifthValue, string headerText, int alignValue, 
            string noteText, 
            string colorCaption, 
            byte enumKind, byte enumMode,
            int optionIndex,
            Color firstColor, Color secondColor, int listFilter, 
            PackedRecord defaults = default(PackedRecord))
        {
            // The lists are filled before any lookup below so that FindMatchingItemIndex and the
            // SelectedIndex setters see the filled items. The middle argument is 0 for six
            // selectors and 5 for ActionSelector and ColorIndex. listFilter is passed unchanged to
            // all eight.
            FillStudyList(Controls.FirstIndex, 0, listFilter);
            FillStudyList(Controls.SecondIndex, 0, listFilter);
            FillStudyList(Controls.ThirdIndex, 0, listFilter);
            FillStudyList(Controls.FourthIndex, 0, listFilter);
            FillStudyList(Controls.FifthComboIndex, 0, listFilter);
            FillStudyList(Controls.AlignSelector, 0, listFilter);
            FillStudyList(Controls.ActionSelector, 5, listFilter);
            FillStudyList(Controls.ColorIndex, 5, listFilter);

            // Visibility and text are independent, so setting labels visible before giving them
            // text shows nothing stale once the method returns.
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;
            Controls.HeaderLabel.Visible = true;
            Controls.NoteLabel.Visible = true;

            Controls.FirstLabel.Text = firstCaption;
            Controls.SecondLabel.Text = secondCaption;
            Controls.ThirdLabel.Text = thirdCaption;
            Controls.FourthLabel.Text = fourthCaption;
            Controls.FooterLabel.Text = footerText;
            Controls.HeaderLabel.Text = headerText;
            Controls.NoteLabel.Text = noteText;

            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;
            Controls.FourthIndex.Visible = true;
            Controls.FifthComboIndex.Visible = true;
            Controls.AlignSelector.Visible = true;
            Controls.ActionSelector.Visible = true;
            Controls.ColorIndex.Visible = true;

            // Each lookup gets the caller's value, the matching field of defaults.Header108 as a
            // fallback, and the control itself. The returned int is assigned directly as
            // SelectedIndex, so it has to be a valid position in the items FillStudyList just
            // loaded.
            Controls.ActionSelector.SelectedIndex = 
                FindMatchingItemIndex(actionValue, 
                defaults.Header108.ActionSelector, 
                Controls.ActionSelector);

            Controls.ColorIndex.SelectedIndex = 
                FindMatchingItemIndex(colorValue, 
                defaults.Header108.ColorIndex, 
                Controls.ColorIndex);

            Controls.FirstIndex.SelectedIndex =
                FindMatchingItemIndex(firstValue, 
                defaults.Header108.FirstIndex, 
                Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex = 
                FindMatchingItemIndex(secondValue, 
                defaults.Header108.SecondIndex, 
                Controls.SecondIndex);
            Controls.ThirdIndex.SelectedIndex = 
                FindMatchingItemIndex(thirdValue, 
                defaults.Header108.ThirdIndex, 
                Controls.ThirdIndex);
            Controls.FourthIndex.SelectedIndex = 
                FindMatchingItemIndex(fourthValue, 
                defaults.Header108.FourthIndex, 
                Controls.FourthIndex);
            Controls.FifthComboIndex.SelectedIndex = 
                FindMatchingItemIndex(fifthValue, 
                defaults.Header108.FifthComboIndex, 
                Controls.FifthComboIndex);
            Controls.AlignSelector.SelectedIndex = 
                FindMatchingItemIndex(alignValue, 
                defaults.Header108.AlignSelector, 
                Controls.AlignSelector);

            Controls.ColorLabel.Visible = true;
            Controls.ColorLabel.Text = colorCaption;
            // Clearing first keeps the list at exactly two items across repeated calls. Inserting
            // at 1 only works because the item at 0 was inserted just before it, and selecting 0
            // needs at least one item. Every method here builds the same pair from the same two
            // string-table ids, paired with firstColor and secondColor.
            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            // The two byte arguments pass straight through here; the time methods instead pass
            // fixed pairs.
            PopulateEnumList(enumKind, enumMode);

            // The radio choice is applied after all lists are set up.
            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Time layout: one selector plus a time picker with spin buttons. The caption ids and
        /// steps match ShowTimeOnly; the only difference is the second PopulateEnumList argument, 2
        /// here against 0 there.
        /// </summary>
        internal void ShowTimeOptions(
            int firstValue, string timeText, 
            int optionIndex,
            Color firstColor, Color secondColor, int listFilter, 
            PackedRecord defaults = default(PackedRecord))
        {
            FillStudyList(Controls.FirstIndex, 0, listFilter);

            Controls.FirstLabel.Text =   
                EmbeddedStringTable.ReadString(43800);
            Controls.SecondLabel.Text =
                EmbeddedStringTable.ReadString(43821);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;

            Controls.FirstIndex.SelectedIndex =
                FindMatchingItemIndex(firstValue, 
                defaults.Header108.FirstIndex, 
                Controls.FirstIndex);

            // Format is set before Value so the new value is shown as a time; ShowUpDown replaces
            // the calendar drop-down with spin buttons.
            Controls.DateIndex.Format = DateTimePickerFormat.Time;
            // Convert.ToDateTime parses with the current culture and throws FormatException on
            // text it can't read. A time-only string such as "14:30" parses to today's date at
            // 14:30. That date stays in Value even though the Time format hides it.
            Controls.DateIndex.Value = 
                System.Convert.ToDateTime(timeText);
            Controls.DateIndex.ShowUpDown = true;

            Controls.FirstIndex.Visible = true;
            Controls.DateIndex.Visible = true;

            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            PopulateEnumList(1, 2);

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Same steps as ShowTimeOptions; only the enum list setup differs.
        /// </summary>
        internal void ShowTimeOnly(
            int firstValue, string timeText,
            int optionIndex,
            Color firstColor, Color secondColor, int listFilter,
            PackedRecord defaults = default(PackedRecord))
        {
            FillStudyList(Controls.FirstIndex, 0, listFilter);

            Controls.FirstLabel.Text =
                EmbeddedStringTable.ReadString(43800);
            Controls.SecondLabel.Text =
                EmbeddedStringTable.ReadString(43821);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;

            Controls.FirstIndex.SelectedIndex =
                FindMatchingItemIndex(firstValue,
                defaults.Header108.FirstIndex,
                Controls.FirstIndex);

            // Format is set before Value so the new value is shown as a time; ShowUpDown gives
            // spin buttons instead of the calendar drop-down.
            Controls.DateIndex.Format = DateTimePickerFormat.Time;
            // Parsed with the current culture; a string with only a time takes today's date, and
            // unreadable text throws FormatException.
            Controls.DateIndex.Value =
                System.Convert.ToDateTime(timeText);
            Controls.DateIndex.ShowUpDown = true;

            Controls.FirstIndex.Visible = true;
            Controls.DateIndex.Visible = true;

            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;
            // PopulateEnumList receives 1 and 0, compared with 1 and 2 in ShowTimeOptions.
            PopulateEnumList(1, 0);

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Unlike its siblings, this method takes the fallback for FirstIndex as a plain int,
        /// defaultFirstIndex, instead of a PackedRecord. It never calls PopulateEnumList, so the
        /// enum list keeps whatever an earlier call put there.
        /// </summary>
        internal void ShowDurationOptions(
            int firstValue, int duration,
            int optionIndex,
            Color firstColor, Color secondColor, int listFilter,
            int defaultFirstIndex)
        {
            FillStudyList(Controls.FirstIndex, 0, listFilter);

            Controls.FirstLabel.Text =
                EmbeddedStringTable.ReadString(43800);
            Controls.SecondLabel.Text =
                EmbeddedStringTable.ReadString(43842);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;

            // The fallback comes straight from defaultFirstIndex rather than from
            // defaults.Header108.
            Controls.FirstIndex.SelectedIndex =
                FindMatchingItemIndex(firstValue,
                defaultFirstIndex,
                Controls.FirstIndex);


            // The number becomes text with the current culture, e.g. 90 gives "90". This method
            // does no range checks on it.
            Controls.DurationBox.Text = duration.ToString();

            Controls.FirstIndex.Visible = true;
            Controls.DurationBox.Visible = true;

            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorList.SelectedIndex = 0;

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Date layout: three selectors, a free-text date box and four captions. FourthLabel is
        /// shown and captioned though no fourth selector is filled or shown. Like
        /// ShowDurationOptions, it never calls PopulateEnumList.
        /// </summary>
        internal void ShowDateOptions(
            int firstValue, int secondValue,
            int thirdValue,
            string dateText,
            int optionIndex,
            Color firstColor, Color secondColor, int listFilter,
            PackedRecord defaults = default(PackedRecord))
        {
            // Only the three selectors used here are filled, before their lookups further down.
            FillStudyList(Controls.FirstIndex, 0, listFilter);
            FillStudyList(Controls.SecondIndex, 0, listFilter);
            FillStudyList(Controls.ThirdIndex, 0, listFilter);

            Controls.FirstLabel.Text =
                EmbeddedStringTable.ReadString(43861);
            Controls.SecondLabel.Text =
                EmbeddedStringTable.ReadString(43874);
            Controls.ThirdLabel.Text =
                EmbeddedStringTable.ReadString(43887);
            Controls.FourthLabel.Text =
                EmbeddedStringTable.ReadString(43900);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.DateTextBox.Visible = true;

            Controls.FirstIndex.Visible = true;
            Controls.SecondIndex.Visible = true;
            Controls.ThirdIndex.Visible = true;

            Controls.FirstIndex.SelectedIndex =
                FindMatchingItemIndex(firstValue,
                defaults.Header108.FirstIndex,
                Controls.FirstIndex);
            Controls.SecondIndex.SelectedIndex =
                FindMatchingItemIndex(secondValue,
                defaults.Header108.SecondIndex,
                Controls.SecondIndex);
            Controls.ThirdIndex.SelectedIndex =
                FindMatchingItemIndex(thirdValue,
                defaults.Header108.ThirdIndex,
                Controls.ThirdIndex);
            // dateText is shown as given, without parsing, unlike timeText in the time layouts.
            Controls.DateTextBox.Text = dateText;

            Controls.ColorList.Items.Clear();
            Controls.ColorList.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorList.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(
                EmbeddedStringTable.ReadString(43779), secondColor));
            // ColorList gets the same two-entry rebuild as the other layouts, and the first entry
            // is preselected.
            Controls.ColorList.SelectedIndex = 0;

            CheckRadioByIndex(Controls.OptionGroup, optionIndex);
        }
    }
}
