/*
 * Fills a shared set of "reading" controls on the form for several page layouts. Each Show method
 * fills the combo boxes it uses, sets their caption text boxes, marks them visible, selects combo
 * entries and rebuilds the color combo, then most check a radio button in panelReadingStyle. Every
 * visibility assignment here sets true, so a control shown by one call stays visible after a later
 * call that does not use it. Combo lists must be filled before their SelectedIndex is set, because
 * a WinForms ComboBox rejects an index at or beyond its item count. Selections come either
 * straight from caller indexes or from FindMatchingItemIndex with a Header108 field of
 * OptionValues.
 */
using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
using System;
using System.Runtime.InteropServices;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the fullest layout: three filled combos with captions, a style-name box and a row
        /// box, and a color combo holding one entry. OptionValues must carry usable Header108 data,
        /// since its fields are read for all three combo selections.
        /// </summary>
        internal void ShowFullSettings(string startRangeTitle, Int32 startRange, string endRangeTitle, Int32 endRange, string readingTemplate, string readingTemplateType, string readingStyleName, Int32 redingstyleID, Byte forColorArgb, Byte backColorArgb, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, Int32 streamDefaultVersion, [Optional] OptionalArgType OptionValues)
        {
            // Each combo is filled with a different second argument (0, 1, 2) but the same
            // streamDefaultVersion. The fills come first so the SelectedIndex assignments below
            // have items to index into.
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            FillStudyList(this.Controls.cmbReadingRangeStyleEnd, 1, streamDefaultVersion);
            FillStudyList(this.Controls.cmbReadingPrecision, 2, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Visible = true;
            this.Controls.cmbReadingRangeStart.Visible = true;
            this.Controls.txtReadingRangeStyleEnd.Visible = true;
            this.Controls.cmbReadingRangeStyleEnd.Visible = true;
            this.Controls.txtReadingPrecision.Visible = true;
            this.Controls.cmbReadingPrecision.Visible = true;
            this.Controls.txtReadingStyleName.Visible = true;
            this.Controls.txtReadingRow.Visible = true;
            this.Controls.txtReadingStyleName.Text = readingStyleName;
            this.Controls.txtReadingStartRange.Text = startRangeTitle;
            this.Controls.txtReadingRangeStyleEnd.Text = endRangeTitle;
            this.Controls.txtReadingPrecision.Text = readingTemplate;
            this.Controls.txtReadingRow.Text = readingTemplateType;
            // FindMatchingItemIndex takes the stored value, a Header108 field and the target
            // combo, and its result becomes the selection. The start combo uses FirstIndex, the
            // end combo SecondIndex and the precision combo FourthIndex, and the other methods
            // keep the same pairing.
            this.Controls.cmbReadingRangeStart.SelectedIndex = FindMatchingItemIndex(startRange, OptionValues.Header108.FirstIndex, this.Controls.cmbReadingRangeStart);
            this.Controls.cmbReadingRangeStyleEnd.SelectedIndex = FindMatchingItemIndex(endRange, OptionValues.Header108.SecondIndex, this.Controls.cmbReadingRangeStyleEnd);
            this.Controls.cmbReadingPrecision.SelectedIndex = FindMatchingItemIndex(redingstyleID, OptionValues.Header108.FourthIndex, this.Controls.cmbReadingPrecision);
            // Clearing first stops entries piling up when the page is shown again, and it makes
            // the Insert at position 0 valid on an empty list.
            this.Controls.cmbReadingColor.Items.Clear();
            // This layout offers one color entry, so index 0 is the only valid selection that
            // follows.
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            // Passes the two byte arguments on unchanged. This call appears here and in
            // ShowTwoColorChoices and ShowTextAndNumericFields, but not in the other methods.
            PopulateEnumList(forColorArgb, backColorArgb);
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }

        /// <summary>
        /// Sets the start and end combos from raw indexes instead of matched values, and it uses
        /// fixed resource captions. It changes no Visible flags, so it shows whatever earlier calls
        /// or the designer left visible.
        /// </summary>
        internal void ShowTwoColorChoices(Int32 startRange, Int32 srRange, Byte forColorArgb, Byte backColorArgb, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion)
        {
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            // Both combos are filled in the same mode 0, so startRange and srRange index into
            // lists built the same way.
            FillStudyList(this.Controls.cmbReadingRangeStyleEnd, 0, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Text = ResourceText.ReadString(44160);
            this.Controls.txtReadingRangeStyleEnd.Text = ResourceText.ReadString(44185);
            // Each index is passed straight to SelectedIndex, so it must be -1 (no selection) or
            // below the filled item count, or the combo throws.
            this.Controls.cmbReadingRangeStart.SelectedIndex = startRange;
            this.Controls.cmbReadingRangeStyleEnd.SelectedIndex = srRange;
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            // The second color entry goes to position 1, which is valid only because position 0
            // was just inserted. Swapping these two lines would make the first Insert fail on the
            // empty list.
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            PopulateEnumList(forColorArgb, backColorArgb);
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }

        /// <summary>
        /// Shows start, end and precision captions, the start and Sr combos, and a multiplier box.
        /// OptionValues is read for both combo selections.
        /// </summary>
        internal void ShowTextAndNumericFields(string startRangeTitle, Int32 startRange, string endRangeTitle, string multiplierText, string readingTemplate, Int32 srRange, Byte forColorArgb, Byte backColorArgb, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion, [Optional] OptionalArgType OptionValues)
        {
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            // The Sr combo is filled in mode 2 and matched against ThirdIndex, while the start
            // combo uses mode 0 and FirstIndex.
            FillStudyList(this.Controls.cmbReadingSr, 2, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Text = startRangeTitle;
            this.Controls.txtReadingRangeStyleEnd.Text = endRangeTitle;
            this.Controls.txtReadingPrecision.Text = readingTemplate;
            this.Controls.txtReadingStartRange.Visible = true;
            this.Controls.txtReadingRangeStyleEnd.Visible = true;
            this.Controls.txtReadingPrecision.Visible = true;
            this.Controls.cmbReadingRangeStart.Visible = true;
            this.Controls.cmbReadingRangeStart.SelectedIndex = FindMatchingItemIndex(startRange, OptionValues.Header108.FirstIndex, this.Controls.cmbReadingRangeStart);
            this.Controls.cmbReadingSr.Visible = true;
            this.Controls.cmbReadingSr.SelectedIndex = FindMatchingItemIndex(srRange, OptionValues.Header108.ThirdIndex, this.Controls.cmbReadingSr);
            this.Controls.txtReadingMultiplier.Visible = true;
            // The multiplier is shown as the caller's text, with no parsing or formatting.
            this.Controls.txtReadingMultiplier.Text = multiplierText.ToString();
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            PopulateEnumList(forColorArgb, backColorArgb);
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }

        /// <summary>
        /// Like ShowTextAndNumericFields, but captions come from fixed resource strings and the
        /// multiplier and tank values arrive as integers. It also shows the style-name and tank
        /// boxes and does not call PopulateEnumList.
        /// </summary>
        internal void ShowLabeledOptions(Int32 startRange, Int32 multiplier, Int32 srRange, Int32 tankValue, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion, [Optional] OptionalArgType OptionValues)
        {
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            FillStudyList(this.Controls.cmbReadingSr, 0, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Text = ResourceText.ReadString(44210);
            this.Controls.txtReadingPrecision.Text = ResourceText.ReadString(44235);
            this.Controls.txtReadingRangeStyleEnd.Text = ResourceText.ReadString(44624);
            this.Controls.txtReadingStyleName.Text = ResourceText.ReadString(44641);
            this.Controls.txtReadingStartRange.Visible = true;
            this.Controls.txtReadingRangeStyleEnd.Visible = true;
            this.Controls.txtReadingPrecision.Visible = true;
            this.Controls.txtReadingStyleName.Visible = true;
            this.Controls.txtReadingMultiplier.Visible = true;
            this.Controls.txtReadingTank.Visible = true;
            this.Controls.cmbReadingRangeStart.Visible = true;
            this.Controls.cmbReadingSr.Visible = true;
            this.Controls.cmbReadingRangeStart.SelectedIndex = FindMatchingItemIndex(startRange, OptionValues.Header108.FirstIndex, this.Controls.cmbReadingRangeStart);
            this.Controls.cmbReadingSr.SelectedIndex = FindMatchingItemIndex(srRange, OptionValues.Header108.ThirdIndex, this.Controls.cmbReadingSr);
            // The integers are shown as their decimal text, so a multiplier of 25 appears as "25"
            // and a tank value of -3 as "-3".
            this.Controls.txtReadingMultiplier.Text = multiplier.ToString();
            this.Controls.txtReadingTank.Text = tankValue.ToString();
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }

        /// <summary>
        /// The smallest layout. It shows one caption and the start combo, selects the entry by raw
        /// index, and offers two color entries.
        /// </summary>
        internal void ShowSingleColorOption(Int32 startIndex, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion)
        {
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Text = ResourceText.ReadString(43462);
            this.Controls.txtReadingStartRange.Visible = true;
            this.Controls.cmbReadingRangeStart.Visible = true;
            // startIndex goes straight to SelectedIndex, so it must fit the list filled by
            // FillStudyList in mode 0.
            this.Controls.cmbReadingRangeStart.SelectedIndex = startIndex;
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }

        /// <summary>
        /// Rebuilds only the two color entries and selects the first. It fills no other combo,
        /// changes no captions or visibility and checks no radio button, so the rest of the page
        /// keeps its current state.
        /// </summary>
        internal void RefillColorList(Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion)
        {
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
        }

        /// <summary>
        /// Shows three combos filled in mode 0, four resource captions and the tank box, and
        /// selects every combo by raw index without calling FindMatchingItemIndex.
        /// </summary>
        internal void ShowAllOptions(Int32 startIndex, Int32 endRange, Int32 srIndex, string tankText, Int32 styleOptionIndex, System.Drawing.Color selectedStyleForeColor, System.Drawing.Color alternateStyleForeColor, Int32 streamDefaultVersion)
        {
            FillStudyList(this.Controls.cmbReadingRangeStart, 0, streamDefaultVersion);
            FillStudyList(this.Controls.cmbReadingRangeStyleEnd, 0, streamDefaultVersion);
            FillStudyList(this.Controls.cmbReadingSr, 0, streamDefaultVersion);
            this.Controls.txtReadingStartRange.Text = ResourceText.ReadString(43462);
            this.Controls.txtReadingRangeStyleEnd.Text = ResourceText.ReadString(44071);
            this.Controls.txtReadingPrecision.Text = ResourceText.ReadString(44096);
            this.Controls.txtReadingStyleName.Text = ResourceText.ReadString(10438);
            this.Controls.txtReadingStartRange.Visible = true;
            this.Controls.txtReadingRangeStyleEnd.Visible = true;
            this.Controls.txtReadingPrecision.Visible = true;
            this.Controls.txtReadingStyleName.Visible = true;
            this.Controls.txtReadingTank.Visible = true;
            this.Controls.cmbReadingRangeStart.Visible = true;
            this.Controls.cmbReadingRangeStyleEnd.Visible = true;
            this.Controls.cmbReadingSr.Visible = true;
            // All three indexes are used as given. Each must lie between -1 and its combo's item
            // count minus one, and the three lists are built the same way.
            this.Controls.cmbReadingRangeStart.SelectedIndex = startIndex;
            this.Controls.cmbReadingRangeStyleEnd.SelectedIndex = endRange;
            this.Controls.cmbReadingSr.SelectedIndex = srIndex;
            // tankText is shown as given, unlike ShowLabeledOptions, which formats an integer.
            this.Controls.txtReadingTank.Text = tankText;
            this.Controls.cmbReadingColor.Items.Clear();
            this.Controls.cmbReadingColor.Items.Insert(0, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43762), selectedStyleForeColor));
            this.Controls.cmbReadingColor.Items.Insert(1, new TestColorPicker.ColorPicker.ColorInfo(ResourceText.ReadString(43779), alternateStyleForeColor));
            this.Controls.cmbReadingColor.SelectedIndex = 0;
            // Runs after the color combo is rebuilt and uses the same panelReadingStyle and index
            // rule as the other layouts.
            CheckRadioByIndex(this.Controls.panelReadingStyle, styleOptionIndex);
        }
    }
}
