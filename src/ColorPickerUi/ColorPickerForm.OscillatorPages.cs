/*
 * Prepares the form's shared controls for one of five layouts before it is shown: each entry point
 * fills some combo lists, sets label texts, makes the controls that layout uses visible, loads the
 * caller's selections and texts, and offers two caller-supplied colors in the color combo. All
 * five methods write to the same `Controls` members, so they share state. They only ever set
 * `Visible` to true and never hide a control. Within each method, every list is filled before its
 * `SelectedIndex` is assigned, and the color combo is cleared before its two inserts.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using TestColorPicker;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Fills three combos with the same second argument, 0, and uses fixed string-table labels.
        /// It also shows the two extra labels and writes `firstExtra` and `secondExtra` into their
        /// boxes. Apart from that extra step, it matches `ShowPlainColorDialog`.
        /// </summary>
        internal void ShowColorDialog(int firstIndex, int secondIndex, int thirdIndex, string caption, int radioIndex, Color firstColor, Color secondColor, string firstExtra, string secondExtra, int listMode)
        {
            // Filling must come before the `SelectedIndex` assignments below, because a ComboBox
            // throws `ArgumentOutOfRangeException` when the index is at or past its item count.
            FillStudyList(Controls.FirstCombo, 0, listMode);
            FillStudyList(Controls.SecondCombo, 0, listMode);
            FillStudyList(Controls.ThirdCombo, 0, listMode);
            
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44071);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44096);
            Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(10438);
            
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;

            Controls.CaptionBox.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.ThirdCombo.Visible = true;

            // Each index is checked against the items `FillStudyList` just placed in that combo,
            // so `-1` clears the selection and any value at or beyond the count throws.
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.SecondCombo.SelectedIndex = secondIndex;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;

            Controls.CaptionBox.Text = caption;


            // Clearing first is what lets the inserts at positions 0 and 1 succeed and leaves
            // exactly two entries. A leftover item would shift the second color away from index 1.
            Controls.ColorCombo.Items.Clear();
            // Each entry pairs a string-table label with one of the caller's colors. `firstColor`
            // always sits at index 0 and `secondColor` at index 1.
            Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting index 0 makes `firstColor` the current entry whenever the layout opens.
            Controls.ColorCombo.SelectedIndex = 0;

            Controls.FirstExtraLabel.Visible = true;
            Controls.SecondExtraLabel.Visible = true;
            Controls.FirstExtraBox.Text = firstExtra;
            Controls.SecondExtraBox.Text = secondExtra;

            // The radio choice is applied last, after the lists and colors are in place, using the
            // caller's index into `RadioGroup`.
            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// The first label takes the caller's title, and the other three use fixed strings.
        /// `SecondCombo` is neither filled nor shown here. `HintBox` takes its place and receives
        /// the `hint` text.
        /// </summary>
        internal void ShowTitledColorDialog(string title, int firstIndex, string hint, int thirdIndex, string caption, int radioIndex, Color firstColor, Color secondColor, int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0, listMode);
            // `ThirdCombo` gets 7 as its second argument while `FirstCombo` gets 0, so the two
            // lists can differ. `thirdIndex` must fit the list built with 7.
            FillStudyList(Controls.ThirdCombo, 7, listMode);

            Controls.FirstLabel.Text = title;
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44294);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(10609);
            Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(10310);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.ThirdCombo.Visible = true;

            Controls.HintBox.Visible = true;
            Controls.CaptionBox.Visible = true;

            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;

            Controls.HintBox.Text = hint;
            Controls.CaptionBox.Text = caption;

            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Every label text comes from the caller, which makes this the only layout with no fixed
        /// label strings. It shows four combos plus the header, footer and both caption boxes.
        /// </summary>
        internal void ShowExtendedDialog(string firstLabel, int firstIndex, string secondLabel, int secondIndex, string thirdLabel, int thirdIndex, string fourthLabel, string caption, string footerLabel, int fifthIndex, string headerLabel, string secondCaption, int radioIndex, Color firstColor, Color secondColor, int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0, listMode);
            FillStudyList(Controls.SecondCombo, 0, listMode);
            // The first two combos are filled with 0 and the third and fifth with 7. `FifthCombo`
            // must be filled here before `fifthIndex` is assigned to it.
            FillStudyList(Controls.ThirdCombo, 7, listMode);
            FillStudyList(Controls.FifthCombo, 7, listMode);
            
            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            // `FooterLabel` and `HeaderLabel` are shown only in this layout and in
            // `ShowDetailDialog` (footer only). Earlier layouts leave them as they were.
            Controls.FooterLabel.Visible = true;
            Controls.HeaderLabel.Visible = true;
            
            Controls.FirstLabel.Text = firstLabel;
            Controls.SecondLabel.Text = secondLabel;
            Controls.ThirdLabel.Text = thirdLabel;
            Controls.FourthLabel.Text = fourthLabel;
            Controls.FooterLabel.Text = footerLabel;
            Controls.HeaderLabel.Text = headerLabel;

            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.SecondCombo.Visible = true;
            Controls.SecondCombo.SelectedIndex = secondIndex;
            Controls.ThirdCombo.Visible = true;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;
            Controls.FifthCombo.Visible = true;
            Controls.FifthCombo.SelectedIndex = fifthIndex;

            Controls.CaptionBox.Text = caption;
            // `SecondCaptionBox` is used by this layout alone. It holds `secondCaption` next to
            // the usual `caption`.
            Controls.SecondCaptionBox.Text = secondCaption;
            Controls.CaptionBox.Visible = true;
            Controls.SecondCaptionBox.Visible = true;

            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Performs the same steps as `ShowColorDialog` without the extra labels and extra boxes.
        /// Those controls keep whatever text and visibility they already had.
        /// </summary>
        internal void ShowPlainColorDialog(int firstIndex, int secondIndex, int thirdIndex, string caption, int radioIndex, Color firstColor, Color secondColor, int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0, listMode);
            FillStudyList(Controls.SecondCombo, 0, listMode);
            // All three combos use 0 as the second argument, so their indices all refer to the
            // same kind of list.
            FillStudyList(Controls.ThirdCombo, 0, listMode);
            
            Controls.FirstLabel.Text = EmbeddedStringTable.ReadString(43462);
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44071);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44096);
            Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(10438);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;

            Controls.CaptionBox.Visible = true;

            Controls.FirstCombo.Visible = true;
            Controls.SecondCombo.Visible = true;
            Controls.ThirdCombo.Visible = true;

            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.SecondCombo.SelectedIndex = secondIndex;
            Controls.ThirdCombo.SelectedIndex = thirdIndex;

            Controls.CaptionBox.Text = caption;


            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }

        /// <summary>
        /// Uses `FirstCombo`, `SecondCombo` and `FourthCombo`; `ThirdCombo` is not touched, though
        /// `ThirdLabel` gets text and is shown. The caller's two detail strings go into their own
        /// boxes, and the title replaces the first fixed label.
        /// </summary>
        internal void ShowDetailDialog(string title, int firstIndex, int secondIndex, string firstDetail, int fourthIndex, string secondDetail, int radioIndex, Color firstColor, Color secondColor, int listMode)
        {
            FillStudyList(Controls.FirstCombo, 0, listMode);
            // `SecondCombo` and `FourthCombo` are built with 7 and `FirstCombo` with 0.
            // `secondIndex` and `fourthIndex` must therefore fit the lists built with 7.
            FillStudyList(Controls.SecondCombo, 7, listMode);
            FillStudyList(Controls.FourthCombo, 7, listMode);

            Controls.FirstLabel.Text = title;
            Controls.SecondLabel.Text = EmbeddedStringTable.ReadString(44317);
            Controls.ThirdLabel.Text = EmbeddedStringTable.ReadString(44344);
            Controls.FourthLabel.Text = EmbeddedStringTable.ReadString(44375);
            // `FooterLabel` gets a fixed string here, whereas `ShowExtendedDialog` takes the
            // footer text from its caller.
            Controls.FooterLabel.Text = EmbeddedStringTable.ReadString(44402);

            Controls.FirstLabel.Visible = true;
            Controls.SecondLabel.Visible = true;
            Controls.ThirdLabel.Visible = true;
            Controls.FourthLabel.Visible = true;
            Controls.FooterLabel.Visible = true;

            Controls.SecondCombo.Visible = true;
            Controls.FourthCombo.Visible = true;
            Controls.FirstDetailBox.Visible = true;
            Controls.CaptionBox.Visible = true;
            Controls.SecondDetailBox.Visible = true;

            Controls.FirstDetailBox.Text = firstDetail;
            Controls.SecondDetailBox.Text = secondDetail;

            // `FirstCombo` is made visible only now, after the other controls. All three combos
            // were filled above, so the three index assignments that follow are valid for any
            // in-range index.
            Controls.FirstCombo.Visible = true;
            Controls.FirstCombo.SelectedIndex = firstIndex;
            Controls.SecondCombo.SelectedIndex = secondIndex;
            Controls.FourthCombo.SelectedIndex = fourthIndex;

            Controls.ColorCombo.Items.Clear();
            Controls.ColorCombo.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            Controls.ColorCombo.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            Controls.ColorCombo.SelectedIndex = 0;

            // As in the other layouts, the radio group is set last from `radioIndex`, after the
            // colors are loaded.
            CheckRadioByIndex(Controls.RadioGroup, radioIndex);
        }
    }
}
