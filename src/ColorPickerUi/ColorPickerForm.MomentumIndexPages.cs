/*
 * Fills the form's shared label, list and border controls for several picker pages, and loads the
 * details panel onto the second tab. Each method turns on only the controls its page uses, sets
 * their captions and selected indices, and rebuilds the border colour list with a normal and a
 * highlight entry. Each then ends by checking a border-style radio button through
 * CheckRadioByIndex. No method here hides a control, so anything a previous page made visible
 * stays visible. Lists that FillStudyList fills are filled before their SelectedIndex is set,
 * because ComboBox throws ArgumentOutOfRangeException for an index outside -1 to the item count
 * minus one.
 */
using System.Drawing;
using st = System.Threading;
using System.Windows.Forms;
using dock = WeifenLuo.WinFormsUI.Docking;
using static TestColorPicker.ColorPicker;
using WeifenLuo.WinFormsUI.Docking;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows the page with captions, two option lists, the colour list and the border widths.
        /// </summary>
        internal void ShowPickerPage(string topText, int firstIndex, string highText, string secondaryHighText, string midText, string secondaryMidText, string lowText, int fourthIndex, string footerText, string secondaryLowText, byte enumFirst, byte enumSecond, int borderStyleIndex, Color normalColor, Color highlightColor, string normalWidth, string highlightWidth, int listMode)
        {
            // Both lists are filled before their indices are set below, with the same listMode;
            // the first list gets 0 and the fourth gets 7.
            FillStudyList( Controls.FirstCombo, 0, listMode);
            FillStudyList( Controls.FourthCombo, 7, listMode);
            Controls.PrimaryLabelTop.Visible = true;
            Controls.PrimaryLabelHigh.Visible = true;
            Controls.PrimaryLabelMid.Visible = true;
            Controls.PrimaryLabelLow.Visible = true;
            Controls.SecondaryLabelTop.Visible = true;
            Controls.PrimaryLabelTop.Text = topText;
            Controls.PrimaryLabelHigh.Text = highText;
            Controls.PrimaryLabelMid.Text = midText;
            Controls.PrimaryLabelLow.Text = lowText;
            Controls.SecondaryLabelTop.Text = footerText;
            Controls.SecondaryLabelHigh.Visible = true;
            Controls.SecondaryLabelMid.Visible = true;
            Controls.SecondaryLabelLow.Visible = true;
            Controls.SecondaryLabelHigh.Text = secondaryHighText;
            Controls.SecondaryLabelMid.Text = secondaryMidText;
            Controls.SecondaryLabelLow.Text = secondaryLowText;
            // firstIndex and fourthIndex must fit the lists just filled; -1 leaves nothing
            // selected.
            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.FourthCombo.Visible = true;
            Controls.FourthCombo.SelectedIndex = fourthIndex;
            // Clearing first keeps the list at exactly two entries however often a page is shown:
            // index 0 holds normalColor and index 1 holds highlightColor, each with its caption
            // from EmbeddedStringTable.
            Controls.BorderColorCombo.Items.Clear();
            Controls.BorderColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), normalColor));
            Controls.BorderColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), highlightColor));
            // Selecting 0 makes the normal colour the one shown after every page switch, whatever
            // was chosen before.
            Controls.BorderColorCombo.SelectedIndex = 0;
            PopulateEnumList( enumFirst, enumSecond);
            Controls.BorderGroup.Visible = true;
            Controls.GroupMeasures.Visible = true;
            // The widths arrive as strings and go into the text boxes as given, with no parsing or
            // check here.
            Controls.NormalWidthBox.Text = normalWidth;
            Controls.HighlightWidthBox.Text = highlightWidth;
            // The border style is set last, after the colour list and widths are in place.
            CheckRadioByIndex( Controls.BorderStyleGroup, borderStyleIndex);
        }

        /// <summary>
        /// Shows the page with a single caption and option list.
        /// </summary>
        internal void ShowSimplePage(string topText, int firstIndex, byte enumFirst, byte enumSecond, int borderStyleIndex, Color normalColor, Color highlightColor, int listMode)
        {
            // Only the first list and the top caption are used on this page; the other labels and
            // lists keep whatever visibility they already had.
            FillStudyList( Controls.FirstCombo, 0, listMode);
            Controls.PrimaryLabelTop.Visible = true;
            Controls.PrimaryLabelTop.Text = topText;
            Controls.FirstCombo.Visible = true;
            Controls.BorderColorCombo.Items.Clear();
            Controls.BorderColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), normalColor));
            Controls.BorderColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), highlightColor));
            Controls.BorderColorCombo.SelectedIndex = 0;
            // The index is set only after FillStudyList has filled the list, so firstIndex is
            // checked against the new items.
            Controls.FirstCombo.SelectedIndex = firstIndex;
            PopulateEnumList( enumFirst, enumSecond);
            CheckRadioByIndex( Controls.BorderStyleGroup, borderStyleIndex);
        }

        /// <summary>
        /// Shows the page with three option lists and an information text.
        /// </summary>
        private void ShowGradientPage(int firstIndex, int secondIndex, int thirdIndex, string infoText, int borderStyleIndex, Color normalColor, Color highlightColor, string normalWidth, string highlightWidth)
        {
            // The four captions come from EmbeddedStringTable rather than from parameters, so this
            // page always shows the same headings.
            Controls.PrimaryLabelTop.Text = EmbeddedStringTable.ReadString(43462);
            Controls.PrimaryLabelHigh.Text = EmbeddedStringTable.ReadString(44071);
            Controls.PrimaryLabelMid.Text = EmbeddedStringTable.ReadString(44096);
            Controls.PrimaryLabelLow.Text = EmbeddedStringTable.ReadString(10438);
            Controls.PrimaryLabelTop.Visible = true;
            Controls.PrimaryLabelHigh.Visible = true;
            Controls.PrimaryLabelMid.Visible = true;
            Controls.PrimaryLabelLow.Visible = true;
            Controls.InfoLabel.Visible = true;
            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.ThirdCombo.Visible = true;
            // None of the three lists is filled in this method, so their items must already be in
            // place; an index past the last item throws.
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.SecondCombo.SelectedIndex = secondIndex;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;
            Controls.InfoLabel.Text = infoText;
            // This builds the same two-entry colour list as the other pages and resets it to the
            // normal colour.
            Controls.BorderColorCombo.Items.Clear();
            Controls.BorderColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), normalColor));
            Controls.BorderColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), highlightColor));
            Controls.BorderColorCombo.SelectedIndex = 0;
            Controls.BorderGroup.Visible = true;
            Controls.GroupMeasures.Visible = true;
            // As on the picker page, the border group and width boxes are shown and the widths are
            // given to them as text.
            Controls.NormalWidthBox.Text = normalWidth;
            Controls.HighlightWidthBox.Text = highlightWidth;
            CheckRadioByIndex( Controls.BorderStyleGroup, borderStyleIndex);
        }

        /// <summary>
        /// Puts the details panel on the second tab and loads its lists and values.
        /// </summary>
        internal void LoadEffectValues(int primaryFirstIndex, int primarySubIndex, int primaryAltIndex, int primaryLowIndex, int primaryTopIndex, int primaryHighIndex, int primaryMidIndex, int secondaryFirstIndex, int secondaryBottomIndex, int secondarySubIndex, int secondaryLowIndex, int secondaryTopIndex, int secondaryMidIndex, int secondaryAltIndex, int measureBIndex, float measureHiddenB, float measureD, float measureC, float measureB, float measureHidden, float measureA, int measureAIndex, int optionBIndex, float optionB, int optionAIndex, float optionA, float optionC, float mode, byte enumFirst, byte enumSecond, int borderStyleIndex, Color normalColor, Color highlightColor, int listMode)
        {
            // Clearing the second tab first leaves Details as its only control; indexing
            // TabPages[1] needs at least two tab pages.
            MainTabs.TabPages[1].Controls.Clear();
            MainTabs.TabPages[1].Controls.Add(Details);
            // The four primary lists filled here get their indices just after; the Top, High and
            // Mid lists are not filled here, so their items must already exist.
            FillStudyList( Details.PrimaryComboFirst, 0, listMode);
            FillStudyList( Details.PrimaryComboSub, 0, listMode);
            FillStudyList( Details.PrimaryComboAlt, 0, listMode);
            FillStudyList( Details.PrimaryComboLow, 0, listMode);
            Details.PrimaryComboFirst.SelectedIndex = primaryFirstIndex;
            Details.PrimaryComboSub.SelectedIndex = primarySubIndex;
            Details.PrimaryComboAlt.SelectedIndex = primaryAltIndex;
            Details.PrimaryComboLow.SelectedIndex = primaryLowIndex;
            Details.PrimaryComboTop.SelectedIndex = primaryTopIndex;
            Details.PrimaryComboHigh.SelectedIndex = primaryHighIndex;
            Details.PrimaryComboMid.SelectedIndex = primaryMidIndex;
            // The secondary lists follow the same fill-then-select order, while Top, Mid and Alt
            // rely on items already present.
            FillStudyList( Details.SecondaryComboFirst, 0, listMode);
            FillStudyList( Details.SecondaryComboBottom, 0, listMode);
            FillStudyList( Details.SecondaryComboSub, 0, listMode);
            FillStudyList( Details.SecondaryComboLow, 0, listMode);
            Details.SecondaryComboFirst.SelectedIndex = secondaryFirstIndex;
            Details.SecondaryComboBottom.SelectedIndex = secondaryBottomIndex;
            Details.SecondaryComboSub.SelectedIndex = secondarySubIndex;
            Details.SecondaryComboLow.SelectedIndex = secondaryLowIndex;
            Details.SecondaryComboTop.SelectedIndex = secondaryTopIndex;
            Details.SecondaryComboMid.SelectedIndex = secondaryMidIndex;
            Details.SecondaryComboAlt.SelectedIndex = secondaryAltIndex;
            // MeasureComboB and MeasureComboA are not filled here either, so their items must
            // already be in place.
            Details.MeasureComboB.SelectedIndex = measureBIndex;
            // Each float is cast to decimal before it is assigned, so 2.5f becomes 2.5m. A NaN or
            // infinite value throws OverflowException in the cast, and a value outside the
            // control's Minimum and Maximum throws ArgumentOutOfRangeException.
            Details.MeasureUpDownHiddenB.Value = (decimal)measureHiddenB;
            Details.MeasureUpDownD.Value = (decimal)measureD;
            Details.MeasureUpDownC.Value = (decimal)measureC;
            Details.MeasureUpDownB.Value = (decimal)measureB;
            Details.MeasureUpDownHidden.Value = (decimal)measureHidden;
            Details.MeasureUpDownA.Value = (decimal)measureA;
            Details.MeasureComboA.SelectedIndex = measureAIndex;
            // Each option list is filled just before its index is set.
            FillStudyList( Details.OptionComboB, 0, listMode);
            Details.OptionComboB.SelectedIndex = optionBIndex;
            FillStudyList( Details.OptionComboA, 0, listMode);
            Details.OptionComboA.SelectedIndex = optionAIndex;
            Details.OptionUpDownB.Value = (decimal)optionB;
            Details.OptionUpDownA.Value = (decimal)optionA;
            Details.OptionUpDownC.Value = (decimal)optionC;
            Details.ModeUpDown.Value = (decimal)mode;
            // The enum list and the border colour and style controls belong to Controls, not
            // Details, so loading the details tab also refreshes the shared border settings.
            PopulateEnumList( enumFirst, enumSecond);
            Controls.BorderColorCombo.Items.Clear();
            Controls.BorderColorCombo.Items.Insert(0, new ColorInfo(EmbeddedStringTable.ReadString(43762), normalColor));
            Controls.BorderColorCombo.Items.Insert(1, new ColorInfo(EmbeddedStringTable.ReadString(43779), highlightColor));
            Controls.BorderColorCombo.SelectedIndex = 0;
            // No border group or width boxes are shown here; only the style radio button is
            // checked.
            CheckRadioByIndex( Controls.BorderStyleGroup, borderStyleIndex);
        }
    }
}
