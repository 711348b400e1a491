/*
 * Configures a shared set of form controls for one of two page layouts. ShowIndexedLayout and
 * ShowIndexedLayoutCopy run the same steps: they pass each of ten selectors through FillStudyList
 * with studyMode, show ten captions read from EmbeddedStringTable, set each selector's
 * SelectedIndex from its positional argument, rebuild ColorCombo with two named colors, and then
 * call PopulateEnumList and CheckRadioByIndex. ShowTextLayout instead shows six captions and six
 * value boxes with text supplied by the caller, then does the same color and radio steps. All
 * three write into the same Controls members, so a later call overwrites what an earlier one set,
 * and none of them sets anything to hidden.
 */
#pragma warning disable
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
namespace ColorPickerUi
{
using ColorInfo = TestColorPicker.ColorPicker.ColorInfo;
internal partial class ColorPickerForm : Form
{
        /// <summary>
        /// Pairs ten selector positions with ten captions. The int arguments are applied by
        /// position, so the first argument goes to FirstIndex and the tenth to ChoiceTen. The two
        /// bytes go to PopulateEnumList, radioIndex goes to CheckRadioByIndex, and the two colors
        /// become the two ColorCombo entries.
        /// </summary>
        internal void ShowIndexedLayout
            (
                int                     firstIndex
,                int                     secondIndex
,                int                     thirdIndex
,                int                     fourthIndex
,                int                     fifthIndex
,                int                     sixthIndex
,                int                     seventhIndex
,                int                     eighthIndex
,                int                     ninthIndex
,                int                     tenthIndex
,                byte                    firstEnumValue
,                byte                    secondEnumValue
,                int                     radioIndex
,                Color                   firstColor
,                Color                   secondColor
,                int                     studyMode
            )
        {
            // Each of the ten selectors goes through FillStudyList with the same 0 and studyMode
            // before its SelectedIndex is assigned further down. Whatever FillStudyList does to a
            // selector's contents is therefore in place before the index is applied. Moving these
            // calls after the SelectedIndex block would apply the indices to the selectors'
            // earlier contents.
            FillStudyList
                (
                    Controls.FirstIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.SecondIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ThirdIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.FourthIndex
,                    0
,                    studyMode
                );
            // From the fifth position on, the selector names do not follow the ordinal pattern.
            // The fifth argument belongs to FifthComboIndex, the sixth to AlignSelector, the
            // seventh to BarSpacing, and the eighth to tenth to ChoiceEight through ChoiceTen.
            FillStudyList
                (
                    Controls.FifthComboIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.AlignSelector
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.BarSpacing
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceEight
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceNine
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceTen
,                    0
,                    studyMode
                );
            // Only Visible = true is ever set here, so all ten captions end up shown whatever
            // state an earlier layout left them in. FooterLabel and HeaderLabel serve as the fifth
            // and sixth caption slots.
            Controls.FirstLabel. Visible = true;
            Controls.SecondLabel. Visible = true;
            Controls.ThirdLabel. Visible = true;
            Controls.FourthLabel. Visible = true;
            Controls.FooterLabel. Visible = true;
            Controls.HeaderLabel. Visible = true;
            Controls.SeventhLabel. Visible = true;
            Controls.EighthLabel. Visible = true;
            Controls.NinthLabel. Visible = true;
            Controls.TenthLabel. Visible = true;
            // Caption texts come from EmbeddedStringTable by fixed numeric keys, one per label, in
            // the same order as the selectors they sit beside.
            Controls.FirstLabel. Text = EmbeddedStringTable.ReadString( 43913 );
            Controls.SecondLabel. Text = EmbeddedStringTable.ReadString( 43926 );
            Controls.ThirdLabel. Text = EmbeddedStringTable.ReadString( 43939 );
            Controls.FourthLabel. Text = EmbeddedStringTable.ReadString( 43952 );
            Controls.FooterLabel. Text = EmbeddedStringTable.ReadString( 43965 );
            Controls.HeaderLabel. Text = EmbeddedStringTable.ReadString( 43978 );
            Controls.SeventhLabel. Text = EmbeddedStringTable.ReadString( 43991 );
            Controls.EighthLabel. Text = EmbeddedStringTable.ReadString( 44004 );
            Controls.NinthLabel. Text = EmbeddedStringTable.ReadString( 44433 );
            Controls.TenthLabel. Text = EmbeddedStringTable.ReadString( 44446 );
            Controls.FirstIndex. Visible = true;
            Controls.SecondIndex. Visible = true;
            Controls.ThirdIndex. Visible = true;
            Controls.FourthIndex. Visible = true;
            Controls.FifthComboIndex. Visible = true;
            Controls.AlignSelector. Visible = true;
            Controls.BarSpacing. Visible = true;
            Controls.ChoiceEight. Visible = true;
            Controls.ChoiceNine. Visible = true;
            Controls.ChoiceTen. Visible = true;
            // The indices are applied only after the FillStudyList calls above. For example, a
            // call whose sixth argument is 2 selects entry 2 of AlignSelector, not of a control
            // named for the sixth position.
            Controls.FirstIndex. SelectedIndex = firstIndex;
            Controls.SecondIndex. SelectedIndex = secondIndex;
            Controls.ThirdIndex. SelectedIndex = thirdIndex;
            Controls.FourthIndex. SelectedIndex = fourthIndex;
            Controls.FifthComboIndex. SelectedIndex = fifthIndex;
            Controls.AlignSelector. SelectedIndex = sixthIndex;
            Controls.BarSpacing. SelectedIndex = seventhIndex;
            Controls.ChoiceEight. SelectedIndex = eighthIndex;
            Controls.ChoiceNine. SelectedIndex = ninthIndex;
            Controls.ChoiceTen. SelectedIndex = tenthIndex;
            // Clearing first guarantees that the two inserts below leave exactly two entries, so
            // repeated calls do not pile up colors. It also gives Insert(0) a valid position.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(
                            0
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43762 )
,                    firstColor
                    )
                );
            // Inserting at 1 relies on the entry just inserted at 0. The list then holds
            // firstColor at 0 and secondColor at 1, each paired with a caption read from
            // EmbeddedStringTable.
            Controls.ColorCombo.Items.Insert(
                            1
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43779 )
,                    secondColor
                    )
                );
            // Selects the entry built from firstColor, so the combo always starts on the first of
            // the two colors.
            Controls.ColorCombo.SelectedIndex = 0;
            // The two byte values are passed through unchanged; this happens after the color list
            // is rebuilt and before the radio selection.
            PopulateEnumList
                (
                    firstEnumValue
,                    secondEnumValue
                );
            // The radio choice is applied last, through CheckRadioByIndex on RadioGroup with the
            // caller's index.
            CheckRadioByIndex
                (
                    Controls.RadioGroup
,                    radioIndex
                )
            ;
        }
        /// <summary>
        /// Shows six caption and value pairs from caller strings instead of indexed selectors. It
        /// calls neither FillStudyList nor PopulateEnumList, and it changes only six labels, so
        /// SeventhLabel through TenthLabel and the ten selectors keep whatever state a previous
        /// call gave them.
        /// </summary>
        internal void ShowTextLayout
            (
                string                  firstCaption
,                string                  firstValue
,                string                  secondCaption
,                string                  secondValue
,                string                  thirdCaption
,                string                  thirdValue
,                string                  fourthCaption
,                string                  fourthValue
,                string                  fifthCaption
,                string                  fifthValue
,                string                  sixthCaption
,                string                  sixthValue
,                int                     radioIndex
,                Color                   firstColor
,                Color                   secondColor
,                int                     studyMode
            )
        {
            // The same six label controls as the indexed layout are reused here, with FooterLabel
            // and HeaderLabel again in the fifth and sixth slots.
            Controls.FirstLabel. Visible = true;
            Controls.SecondLabel. Visible = true;
            Controls.ThirdLabel. Visible = true;
            Controls.FourthLabel. Visible = true;
            Controls.FooterLabel. Visible = true;
            Controls.HeaderLabel. Visible = true;
            // Captions are copied straight from the parameters, so no EmbeddedStringTable lookup
            // is made for these labels.
            Controls.FirstLabel. Text = firstCaption;
            Controls.SecondLabel. Text = secondCaption;
            Controls.ThirdLabel. Text = thirdCaption;
            Controls.FourthLabel. Text = fourthCaption;
            Controls.FooterLabel. Text = fifthCaption;
            Controls.HeaderLabel. Text = sixthCaption;
            // Each value box is paired by position with the caption of the same ordinal, so
            // fifthValue sits under FooterLabel's caption and sixthValue under HeaderLabel's.
            Controls.FirstValueBox. Visible = true;
            Controls.SecondValueBox. Visible = true;
            Controls.ThirdValueBox. Visible = true;
            Controls.FourthValueBox. Visible = true;
            Controls.FifthValueBox. Visible = true;
            Controls.SixthValueBox. Visible = true;
            Controls.FirstValueBox. Text = firstValue;
            Controls.SecondValueBox. Text = secondValue;
            Controls.ThirdValueBox. Text = thirdValue;
            Controls.FourthValueBox. Text = fourthValue;
            Controls.FifthValueBox. Text = fifthValue;
            Controls.SixthValueBox. Text = sixthValue;
            // Rebuilds the color list exactly as the indexed layout does, so the same two
            // EmbeddedStringTable captions label firstColor and secondColor whichever layout was
            // shown last.
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(
                            0
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43762 )
,                    firstColor
                    )
                );
            Controls.ColorCombo.Items.Insert(
                            1
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43779 )
,                    secondColor
                    )
                );
            Controls.ColorCombo.SelectedIndex = 0;
            // As in the indexed layout, the radio selection is the final step.
            CheckRadioByIndex
                (
                    Controls.RadioGroup
,                    radioIndex
                )
            ;
        }
        /// <summary>
        /// Runs the same sequence as ShowIndexedLayout with the same parameters: FillStudyList on
        /// all ten selectors, ten captions from the same table keys, positional indices, the
        /// two-entry color list, PopulateEnumList, and the radio index.
        /// </summary>
        internal void ShowIndexedLayoutCopy
            (
                int                     firstIndex
,                int                     secondIndex
,                int                     thirdIndex
,                int                     fourthIndex
,                int                     fifthIndex
,                int                     sixthIndex
,                int                     seventhIndex
,                int                     eighthIndex
,                int                     ninthIndex
,                int                     tenthIndex
,                byte                    firstEnumValue
,                byte                    secondEnumValue
,                int                     radioIndex
,                Color                   firstColor
,                Color                   secondColor
,                int                     studyMode
            )
        {
            // Here too every selector is passed to FillStudyList before any SelectedIndex
            // assignment below, keeping the same order as ShowIndexedLayout.
            FillStudyList
                (
                    Controls.FirstIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.SecondIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ThirdIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.FourthIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.FifthComboIndex
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.AlignSelector
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.BarSpacing
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceEight
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceNine
,                    0
,                    studyMode
                );
            FillStudyList
                (
                    Controls.ChoiceTen
,                    0
,                    studyMode
                );
            Controls.FirstLabel. Visible = true;
            Controls.SecondLabel. Visible = true;
            Controls.ThirdLabel. Visible = true;
            Controls.FourthLabel. Visible = true;
            Controls.FooterLabel. Visible = true;
            Controls.HeaderLabel. Visible = true;
            Controls.SeventhLabel. Visible = true;
            Controls.EighthLabel. Visible = true;
            Controls.NinthLabel. Visible = true;
            Controls.TenthLabel. Visible = true;
            Controls.FirstLabel. Text = EmbeddedStringTable.ReadString( 43913 );
            Controls.SecondLabel. Text = EmbeddedStringTable.ReadString( 43926 );
            Controls.ThirdLabel. Text = EmbeddedStringTable.ReadString( 43939 );
            Controls.FourthLabel. Text = EmbeddedStringTable.ReadString( 43952 );
            Controls.FooterLabel. Text = EmbeddedStringTable.ReadString( 43965 );
            Controls.HeaderLabel. Text = EmbeddedStringTable.ReadString( 43978 );
            Controls.SeventhLabel. Text = EmbeddedStringTable.ReadString( 43991 );
            Controls.EighthLabel. Text = EmbeddedStringTable.ReadString( 44004 );
            Controls.NinthLabel. Text = EmbeddedStringTable.ReadString( 44433 );
            Controls.TenthLabel. Text = EmbeddedStringTable.ReadString( 44446 );
            Controls.FirstIndex. Visible = true;
            Controls.SecondIndex. Visible = true;
            Controls.ThirdIndex. Visible = true;
            Controls.FourthIndex. Visible = true;
            Controls.FifthComboIndex. Visible = true;
            Controls.AlignSelector. Visible = true;
            Controls.BarSpacing. Visible = true;
            Controls.ChoiceEight. Visible = true;
            Controls.ChoiceNine. Visible = true;
            Controls.ChoiceTen. Visible = true;
            // These assignments use the same position-to-control mapping as ShowIndexedLayout: the
            // fifth index goes to FifthComboIndex, the sixth to AlignSelector, and the seventh to
            // BarSpacing.
            Controls.FirstIndex. SelectedIndex = firstIndex;
            Controls.SecondIndex. SelectedIndex = secondIndex;
            Controls.ThirdIndex. SelectedIndex = thirdIndex;
            Controls.FourthIndex. SelectedIndex = fourthIndex;
            Controls.FifthComboIndex. SelectedIndex = fifthIndex;
            Controls.AlignSelector. SelectedIndex = sixthIndex;
            Controls.BarSpacing. SelectedIndex = seventhIndex;
            Controls.ChoiceEight. SelectedIndex = eighthIndex;
            Controls.ChoiceNine. SelectedIndex = ninthIndex;
            Controls.ChoiceTen. SelectedIndex = tenthIndex;
            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(
                            0
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43762 )
,                    firstColor
                    )
                );
            Controls.ColorCombo.Items.Insert(
                            1
,                    new ColorInfo(
                    EmbeddedStringTable.ReadString( 43779 )
,                    secondColor
                    )
                );
            Controls.ColorCombo.SelectedIndex = 0;
            PopulateEnumList
                (
                    firstEnumValue
,                    secondEnumValue
                );
            // This ends the sequence, so the radio group reflects radioIndex after all list,
            // caption and color updates have run.
            CheckRadioByIndex
                (
                    Controls.RadioGroup
,                    radioIndex
                )
            ;
        }
}
}
