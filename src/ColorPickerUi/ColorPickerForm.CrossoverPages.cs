/*
 * Fills the form's shared controls for five layouts: three step pages, a result page and a message
 * page, each picked by calling one of these methods with the captions, texts, list positions and
 * two colors to show. Every layout writes into the same controls under this.Controls, so each call
 * overwrites what the previous one set. Only ShowResult hides controls; the other four only switch
 * controls on. Lists are refilled through FillStudyList before their SelectedIndex is set, and the
 * color combo box is rebuilt with two named entries on each call. The step methods and ShowMessage
 * pass the two byte codes to PopulateEnumList, and all five pass optionIndex to CheckRadioByIndex.
 */
using System.Drawing;
using System.Windows.Forms;
using TestColorPicker;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm : Form
    {
        /// <summary>
        /// Shows the first step page with four captions, two text boxes (FirstTextBox,
        /// SecondTextBox) and two lists (FirstIndex, SecondIndex), both lists built with 0 as the
        /// second argument and the caller's listKind.
        /// </summary>
        internal void ShowFirstStep(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, string firstText, string fourthCaption, string secondText, byte firstCode, byte secondCode, int optionIndex, Color firstColor, Color secondColor, int listKind)
        {
            // Both lists are rebuilt before their SelectedIndex is assigned further down, so
            // firstIndex and secondIndex refer to the freshly built items.
            FillStudyList(this.Controls.FirstIndex, 0, listKind);
            FillStudyList(this.Controls.SecondIndex, 0, listKind);
            // Visibility is only switched on here and nothing is hidden, so a control left visible
            // by an earlier page stays visible.
            this.Controls.FirstCaptionLabel.Visible = true;
            this.Controls.SecondCaptionLabel.Visible = true;
            this.Controls.ThirdCaptionLabel.Visible = true;
            this.Controls.FourthCaptionLabel.Visible = true;
            this.Controls.FirstCaptionLabel.Text = firstCaption;
            this.Controls.SecondCaptionLabel.Text = secondCaption;
            this.Controls.ThirdCaptionLabel.Text = thirdCaption;
            this.Controls.FourthCaptionLabel.Text = fourthCaption;
            this.Controls.FirstTextBox.Visible = true;
            this.Controls.SecondTextBox.Visible = true;
            this.Controls.FirstTextBox.Text = firstText;
            this.Controls.SecondTextBox.Text = secondText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            // Clearing first keeps repeated calls from piling up entries; inserting at 0 and then
            // 1 puts firstColor first and secondColor second, each labelled by a string read from
            // EmbeddedStringTable.
            this.Controls.ColorComboBox.Items.Clear();
            this.Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            // Selecting entry 0 makes firstColor the initial choice.
            this.Controls.ColorComboBox.SelectedIndex = 0;
            // Runs after the lists and colors are in place, so it is the last step that fills
            // content before the option group is set.
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Shows the second step page: it adds FooterLabel and a third list, FourthIndex, and uses
        /// ThirdTextBox where the first step uses SecondTextBox.
        /// </summary>
        internal void ShowSecondStep(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, string firstText, string fourthCaption, int fourthIndex, string footerCaption, string thirdText, byte firstCode, byte secondCode, int optionIndex, Color firstColor, Color secondColor, int listKind)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listKind);
            // SecondIndex and FourthIndex are built with 7 as the second argument while FirstIndex
            // gets 0, so secondIndex and fourthIndex must match the lists built with 7.
            FillStudyList(this.Controls.SecondIndex, 7, listKind);
            FillStudyList(this.Controls.FourthIndex, 7, listKind);
            this.Controls.FirstCaptionLabel.Visible = true;
            this.Controls.SecondCaptionLabel.Visible = true;
            this.Controls.ThirdCaptionLabel.Visible = true;
            this.Controls.FourthCaptionLabel.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.FirstCaptionLabel.Text = firstCaption;
            this.Controls.SecondCaptionLabel.Text = secondCaption;
            this.Controls.ThirdCaptionLabel.Text = thirdCaption;
            this.Controls.FourthCaptionLabel.Text = fourthCaption;
            this.Controls.FooterLabel.Text = footerCaption;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FourthIndex.Visible = true;
            this.Controls.FirstTextBox.Visible = true;
            this.Controls.ThirdTextBox.Visible = true;
            // Each SelectedIndex here is set after the matching FillStudyList call above, which is
            // the order the indices depend on.
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.FirstTextBox.Text = firstText;
            this.Controls.FourthIndex.SelectedIndex = fourthIndex;
            this.Controls.ThirdTextBox.Text = thirdText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.ColorComboBox.Items.Clear();
            this.Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorComboBox.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Shows the third step page, which combines the first two: three text boxes, FooterLabel
        /// and two lists, and it also shows ValueTextBox, whose text is not set here and keeps
        /// whatever it held before.
        /// </summary>
        internal void ShowThirdStep(string firstCaption, int firstIndex, string secondCaption, int secondIndex, string thirdCaption, string firstText, string fourthCaption, string secondText, string footerCaption, string thirdText, byte firstCode, byte secondCode, int optionIndex, Color firstColor, Color secondColor, int listKind)
        {
            FillStudyList(this.Controls.FirstIndex, 0, listKind);
            FillStudyList(this.Controls.SecondIndex, 7, listKind);
            this.Controls.FirstCaptionLabel.Visible = true;
            this.Controls.SecondCaptionLabel.Visible = true;
            this.Controls.ThirdCaptionLabel.Visible = true;
            this.Controls.FourthCaptionLabel.Visible = true;
            this.Controls.FooterLabel.Visible = true;
            this.Controls.FirstCaptionLabel.Text = firstCaption;
            this.Controls.SecondCaptionLabel.Text = secondCaption;
            this.Controls.ThirdCaptionLabel.Text = thirdCaption;
            this.Controls.FourthCaptionLabel.Text = fourthCaption;
            this.Controls.FooterLabel.Text = footerCaption;
            // ValueTextBox is made visible on this page but only gets its text in ShowResult.
            this.Controls.ValueTextBox.Visible = true;
            this.Controls.FirstTextBox.Visible = true;
            this.Controls.SecondTextBox.Visible = true;
            this.Controls.ThirdTextBox.Visible = true;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = true;
            this.Controls.FirstTextBox.Text = firstText;
            this.Controls.SecondTextBox.Text = secondText;
            this.Controls.ThirdTextBox.Text = thirdText;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.FirstIndex.SelectedIndex = firstIndex;
            this.Controls.SecondIndex.SelectedIndex = secondIndex;
            this.Controls.ColorComboBox.Items.Clear();
            this.Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorComboBox.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Shows the result page with fixed captions read from EmbeddedStringTable instead of
        /// caller-supplied ones, one list, ValueTextBox and FirstTextBox. Unlike the other methods
        /// it hides every other label, text box, list and auxiliary control explicitly, so the
        /// visible set is the same whichever page came before.
        /// </summary>
        internal void ShowResult(int selectedIndex, string value, string text, int optionIndex, Color firstColor, Color secondColor, int listKind)
        {
            // Only FirstIndex is rebuilt; SecondIndex and ThirdIndex are hidden below instead of
            // refilled.
            FillStudyList(this.Controls.FirstIndex, 0, listKind);
            this.Controls.FirstCaptionLabel.Text = EmbeddedStringTable.ReadString(44160);
            this.Controls.SecondCaptionLabel.Text = EmbeddedStringTable.ReadString(44590);
            this.Controls.ThirdCaptionLabel.Text = EmbeddedStringTable.ReadString(44607);
            this.Controls.FirstCaptionLabel.Visible = true;
            this.Controls.SecondCaptionLabel.Visible = true;
            this.Controls.ThirdCaptionLabel.Visible = true;
            this.Controls.FourthCaptionLabel.Visible = false;
            this.Controls.FooterLabel.Visible = false;
            this.Controls.HeaderLabel.Visible = false;
            this.Controls.MessageLabel.Visible = false;
            this.Controls.ValueTextBox.Visible = true;
            this.Controls.FirstTextBox.Visible = true;
            this.Controls.SecondTextBox.Visible = false;
            this.Controls.ThirdTextBox.Visible = false;
            this.Controls.ExtraInput.Visible = false;
            this.Controls.FirstIndex.Visible = true;
            this.Controls.SecondIndex.Visible = false;
            this.Controls.ThirdIndex.Visible = false;
            // selectedIndex is applied to the list FillStudyList just rebuilt with 0 as its second
            // argument.
            this.Controls.FirstIndex.SelectedIndex = selectedIndex;
            // value and text are dereferenced by ToString, so a null argument throws
            // NullReferenceException before the color list is rebuilt.
            this.Controls.ValueTextBox.Text = value.ToString();
            this.Controls.FirstTextBox.Text = text.ToString();
            this.Controls.ColorComboBox.Items.Clear();
            this.Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorComboBox.SelectedIndex = 0;
            // No other method here touches the four auxiliary controls, so after this page they
            // stay hidden until other code shows them.
            this.Controls.FirstAuxControl.Visible = false;
            this.Controls.SecondAuxControl.Visible = false;
            this.Controls.ThirdAuxControl.Visible = false;
            this.Controls.FourthAuxControl.Visible = false;
            // This page does not call PopulateEnumList, so whatever that method filled on an
            // earlier page is left as it was.
            CheckRadioByIndex(this.Controls.OptionGroup, optionIndex);
        }

        /// <summary>
        /// Shows a title in FirstCaptionLabel and the message text in MessageLabel, then rebuilds
        /// the colors and passes on the codes and option index like the step pages. No list is
        /// refilled and nothing is hidden, so fields from a previous page remain visible.
        /// </summary>
        internal void ShowMessage(string title, string message, byte firstCode, byte secondCode, int optionIndex, Color firstColor, Color secondColor, int listKind)
        {
            this.Controls.FirstCaptionLabel.Text = title;
            this.Controls.FirstCaptionLabel.Visible = true;
            this.Controls.MessageLabel.Text = message;
            this.Controls.MessageLabel.Visible = true;
            // Rebuilt the same way as on the other pages, so entry 0 is firstColor and entry 1 is
            // secondColor.
            this.Controls.ColorComboBox.Items.Clear();
            this.Controls.ColorComboBox.Items.Insert(0, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43762), firstColor));
            this.Controls.ColorComboBox.Items.Insert(1, new ColorPicker.ColorInfo(EmbeddedStringTable.ReadString(43779), secondColor));
            this.Controls.ColorComboBox.SelectedIndex = 0;
            this.PopulateEnumList(firstCode, secondCode);
            CheckRadioByIndex(this.Controls.OptionGroup, optionIndex);
        }
    }
}
