/*
 * Loads caller values into the shared controls of ColorPickerForm for several picker layouts,
 * reaching each control through Controls and each fixed label text through
 * ResourceText.ReadString. Every entry point follows the same path. FillStudyList first prepares
 * its combo boxes with studyOption. Labels then get their text and are made visible, text boxes
 * and combo selections take the arguments, and ColorCombo is rebuilt with exactly two ColorInfo
 * entries for the two colors. The four ShowPicker methods then pass the two byte values to
 * PopulateEnumList, and every method ends with CheckRadioByIndex on RadioGroup. No method here
 * sets Visible to false, so controls shown by an earlier call stay shown.
 */
using ResourceText = ColorPickerUi.EmbeddedStringTable;
namespace ColorPickerUi
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;
  using static TestColorPicker.ColorPicker;
  using WeifenLuo.WinFormsUI.Docking;

  partial class ColorPickerForm : Form
  {
    /// <summary>
    /// Shows the two-combo layout with one text box. ShowPickerAlternate, ShowPickerPreset and
    /// ShowPickerStandard run exactly the same steps with the same resource ids, so a change made
    /// here does not reach those three. firstIndex and secondIndex must lie from -1 to the combo's
    /// item count minus one, because a ComboBox throws ArgumentOutOfRangeException for any other
    /// SelectedIndex.
    /// </summary>
    internal void ShowPickerDefaults
      (
      int firstIndex,
      int secondIndex,
      String text,
      Byte firstEnumValue,
      Byte secondEnumValue, Int32 radioIndex,
      Color firstColor,
      Color secondColor,
      Int32 studyOption
      )
    {
      // Both combos go through FillStudyList, with 0 as the second argument, before any
      // SelectedIndex is assigned below, so each index is checked against the list as it stands
      // after this call.
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.SecondCombo, 0,
        studyOption
        );

      // Only Visible = true is written here, so the three labels remain visible after the call.
      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      // The label texts come from fixed ids in ResourceText, the same three ids the other
      // ShowPicker methods use.
      Controls.CaptionLabel.
        Text = ResourceText.ReadString(10818);

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(10858);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(44040);

      // The text argument goes straight into FirstTextBox, and a null text shows as an empty box.
      Controls.FirstTextBox.
        Visible = true;

      Controls.FirstTextBox.
        Text = text;

      Controls.FirstCombo.
        Visible = true;

      Controls.SecondCombo.
        Visible = true;

      // Setting SelectedIndex raises SelectedIndexChanged, so any handler on these combos runs
      // before ColorCombo and RadioGroup are updated by this call.
      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      Controls.SecondCombo.
        SelectedIndex = secondIndex;

      // Clearing first keeps ColorCombo at exactly two entries however often the method is called,
      // and it drops the selection to -1 until it is set again below.
      Controls.ColorCombo.
        Items.Clear();

      // Index 0 holds firstColor with the text read from id 43762, and index 1 holds secondColor
      // with the text from id 43779.
      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      // Insert at 1 succeeds only because index 0 was filled just above; on the empty list it
      // would throw ArgumentOutOfRangeException.
      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      // Selecting index 0 makes firstColor the entry shown each time the layout opens.
      Controls.ColorCombo.
        SelectedIndex = 0;

      // The two byte arguments are passed on unchanged; only the four ShowPicker methods make this
      // call, the two labeled layouts below do not.
      PopulateEnumList
        (
        firstEnumValue, secondEnumValue
        );

      // Runs last, after every label, text box and combo has its value.
      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }

    /// <summary>
    /// Same steps, labels and ids as ShowPickerDefaults, so equal arguments leave the form in the
    /// same state whichever of the two is called.
    /// </summary>
    internal void ShowPickerAlternate
      (
      int firstIndex,
      int secondIndex,
      String text,
      Byte firstEnumValue,
      Byte secondEnumValue, Int32 radioIndex,
      Color firstColor,
      Color secondColor,
      Int32 studyOption
      )
    {
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.SecondCombo, 0,
        studyOption
        );

      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      Controls.CaptionLabel.
        Text = ResourceText.ReadString(10818);

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(10858);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(44040);

      Controls.FirstTextBox.
        Visible = true;

      Controls.FirstTextBox.
        Text = text;

      Controls.FirstCombo.
        Visible = true;

      Controls.SecondCombo.
        Visible = true;

      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      Controls.SecondCombo.
        SelectedIndex = secondIndex;

      Controls.ColorCombo.
        Items.Clear();

      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      Controls.ColorCombo.
        SelectedIndex = 0;

      PopulateEnumList
        (
        firstEnumValue, secondEnumValue
        );

      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }

    /// <summary>
    /// Identical in body to ShowPickerDefaults, including the ColorCombo rebuild and the final
    /// PopulateEnumList and CheckRadioByIndex calls.
    /// </summary>
    internal void ShowPickerPreset
      (
      int firstIndex,
      int secondIndex,
      String text,
      Byte firstEnumValue,
      Byte secondEnumValue, Int32 radioIndex,
      Color firstColor,
      Color secondColor,
      Int32 studyOption
      )
    {
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.SecondCombo, 0,
        studyOption
        );

      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      Controls.CaptionLabel.
        Text = ResourceText.ReadString(10818);

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(10858);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(44040);

      Controls.FirstTextBox.
        Visible = true;

      Controls.FirstTextBox.
        Text = text;

      Controls.FirstCombo.
        Visible = true;

      Controls.SecondCombo.
        Visible = true;

      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      Controls.SecondCombo.
        SelectedIndex = secondIndex;

      Controls.ColorCombo.
        Items.Clear();

      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      Controls.ColorCombo.
        SelectedIndex = 0;

      PopulateEnumList
        (
        firstEnumValue, secondEnumValue
        );

      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }

    /// <summary>
    /// Shares its body with the other three ShowPicker methods; a change to one layout needs the
    /// same edit in the others if they are to stay alike.
    /// </summary>
    internal void ShowPickerStandard
      (
      int firstIndex,
      int secondIndex,
      String text,
      Byte firstEnumValue,
      Byte secondEnumValue, Int32 radioIndex,
      Color firstColor,
      Color secondColor,
      Int32 studyOption
      )
    {
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.SecondCombo, 0,
        studyOption
        );

      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      Controls.CaptionLabel.
        Text = ResourceText.ReadString(10818);

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(10858);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(44040);

      Controls.FirstTextBox.
        Visible = true;

      Controls.FirstTextBox.
        Text = text;

      Controls.FirstCombo.
        Visible = true;

      Controls.SecondCombo.
        Visible = true;

      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      Controls.SecondCombo.
        SelectedIndex = secondIndex;

      Controls.ColorCombo.
        Items.Clear();

      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      Controls.ColorCombo.
        SelectedIndex = 0;

      PopulateEnumList
        (
        firstEnumValue, secondEnumValue
        );

      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }

    /// <summary>
    /// Shows a layout with four combos filled by FillStudyList plus ColorCombo, three text boxes
    /// and seven labels. The caption comes from captionText instead of ResourceText, and
    /// PopulateEnumList is not called. Every index argument has the same -1 to item-count-minus-one
    /// range as in the other layouts.
    /// </summary>
    internal void ShowLabeledPicker
      (
      String captionText,
      int firstIndex,
      int secondIndex,
      String firstText,
      int fourthIndex,
      String secondText,
      int alignIndex,
      String thirdText,
      int radioIndex,
      Color firstColor,
      Color secondColor,
      Int32 studyOption
      )
    {
      // FirstCombo gets 0 as the second argument, while SecondCombo, FourthCombo and AlignCombo
      // get 7.
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.SecondCombo, 7,
        studyOption
        );

      FillStudyList
        (
        Controls.FourthCombo, 7,
        studyOption
        );

      FillStudyList
        (
        Controls.AlignCombo, 7,
        studyOption
        );

      Controls.CaptionLabel.
        Text = captionText;

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(11700);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(11723);

      Controls.ThirdFieldLabel.
        Text = ResourceText.ReadString(11750);

      Controls.FooterLabel.
        Text = ResourceText.ReadString(11771);

      // HeaderLabel and FourthFieldLabel reuse ids 10609 and 10310, which ShowNotePicker puts on
      // its SecondFieldLabel and ThirdFieldLabel.
      Controls.HeaderLabel.
        Text = ResourceText.ReadString(10609);

      Controls.FourthFieldLabel.
        Text = ResourceText.ReadString(10310);

      // Shows seven labels, three text boxes and three combos here. FirstCombo is shown further
      // down, just before its index is set, and ColorCombo's visibility is not touched.
      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      Controls.ThirdFieldLabel.
        Visible = true;

      Controls.FooterLabel.
        Visible = true;

      Controls.HeaderLabel.
        Visible = true;

      Controls.FourthFieldLabel.
        Visible = true;

      Controls.FirstTextBox.
        Visible = true;

      Controls.SecondTextBox.
        Visible = true;

      Controls.ThirdTextBox.
        Visible = true;

      Controls.SecondCombo.
        Visible = true;

      Controls.FourthCombo.
        Visible = true;

      Controls.AlignCombo.
        Visible = true;

      // Values are written in argument order, alternating a combo index with a text box text:
      // secondIndex, firstText, fourthIndex, secondText, alignIndex, thirdText.
      Controls.SecondCombo.
        SelectedIndex = secondIndex;

      Controls.FirstTextBox.
        Text = firstText;

      Controls.FourthCombo.
        SelectedIndex = fourthIndex;

      Controls.SecondTextBox.
        Text = secondText;

      Controls.AlignCombo.
        SelectedIndex = alignIndex;

      Controls.ThirdTextBox.
        Text = thirdText;

      // FirstCombo was filled at the top, so its index is checked against that list even though
      // the combo is only made visible now.
      Controls.FirstCombo.
        Visible = true;

      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      // Same two-entry rebuild as in the ShowPicker methods: firstColor at 0 (id 43762),
      // secondColor at 1 (id 43779), with 0 selected.
      Controls.ColorCombo.
        Items.Clear();

      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      Controls.ColorCombo.
        SelectedIndex = 0;

      // radioIndex goes straight to CheckRadioByIndex as the final step.
      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }

    /// <summary>
    /// Shows a layout with a note box, a caption box and two extra text fields. captionText fills
    /// CaptionLabel, and firstIndex and thirdIndex select entries in FirstCombo and ThirdCombo.
    /// </summary>
    internal void ShowNotePicker
      (
      String captionText,
      int firstIndex,
      String note,
      int thirdIndex,
      String caption2,
      Int32 radioIndex,
      Color firstColor,
      Color secondColor,
      String firstExtraText,
      String secondExtraText,
      Int32 studyOption
      )
    {
      // As in ShowLabeledPicker, FirstCombo is filled with 0 and the other combo, here ThirdCombo,
      // with 7.
      FillStudyList
        (
        Controls.FirstCombo, 0,
        studyOption
        );

      FillStudyList
        (
        Controls.ThirdCombo, 7,
        studyOption
        );

      Controls.CaptionLabel.
        Text = captionText;

      Controls.FirstFieldLabel.
        Text = ResourceText.ReadString(11248);

      Controls.SecondFieldLabel.
        Text = ResourceText.ReadString(10609);

      Controls.ThirdFieldLabel.
        Text = ResourceText.ReadString(10310);

      Controls.CaptionLabel.
        Visible = true;

      Controls.FirstFieldLabel.
        Visible = true;

      Controls.SecondFieldLabel.
        Visible = true;

      Controls.ThirdFieldLabel.
        Visible = true;

      Controls.FirstCombo.
        Visible = true;

      Controls.ThirdCombo.
        Visible = true;

      Controls.NoteTextBox.
        Visible = true;

      Controls.CaptionTextBox.
        Visible = true;

      // Both combos were filled at the top, so these indices are checked against those lists, and
      // out-of-range values throw as in the other layouts.
      Controls.FirstCombo.
        SelectedIndex = firstIndex;

      Controls.NoteTextBox.
        Text = note;

      Controls.ThirdCombo.
        SelectedIndex = thirdIndex;

      Controls.CaptionTextBox.
        Text = caption2;

      // ColorCombo is rebuilt with the same two entries and firstColor selected.
      Controls.ColorCombo.
        Items.Clear();

      Controls.ColorCombo.Items.
        Insert
        (
        0,
        new ColorInfo
          (
          ResourceText.ReadString
            (43762),
          firstColor
          )
        );

      Controls.ColorCombo.Items.
        Insert
        (
        1,
        new ColorInfo
          (
          ResourceText.ReadString
            (43779),
          secondColor
          )
        );

      Controls.ColorCombo.
        SelectedIndex = 0;

      // Only the two captions are made visible here; FirstExtraTextBox and SecondExtraTextBox
      // receive their text, but this method does not set their Visible property.
      Controls.FirstExtraCaption.
        Visible = true;

      Controls.SecondExtraCaption.
        Visible = true;

      Controls.FirstExtraTextBox.
        Text = firstExtraText;

      Controls.SecondExtraTextBox.
        Text = secondExtraText;

      // Ends like every other layout, setting RadioGroup from radioIndex after all other fields.
      CheckRadioByIndex
        (
        Controls.RadioGroup, radioIndex
        );
    }
  }
}
