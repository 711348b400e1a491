namespace ColorPickerUi
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using CalmeTra;

    // The parameter page of the study dialog (tab 1 of ColorPickerForm): caption labels, the input combos,
    // value boxes, colour combo, plot-style combo and the output-pane radio group.
    class PickerControls : System.Windows.Forms.UserControl
    {
        public System.Windows.Forms.Label Label1;
        public System.Windows.Forms.Label Label2;
        public System.Windows.Forms.Label Label3;
        public System.Windows.Forms.Label Label4;
        public System.Windows.Forms.Label Label5;
        public System.Windows.Forms.Label Label6;
        public System.Windows.Forms.Label Label7;
        public System.Windows.Forms.Label Label8;
        public System.Windows.Forms.Label Label9;
        public System.Windows.Forms.Label Label10;
        public System.Windows.Forms.Label Label11;
        public System.Windows.Forms.Label Label12;
        public System.Windows.Forms.ComboBox FirstIndex;
        public System.Windows.Forms.ComboBox SecondIndex;
        public System.Windows.Forms.ComboBox ThirdIndex;
        public System.Windows.Forms.ComboBox FourthIndex;
        public System.Windows.Forms.ComboBox FifthComboIndex;
        public System.Windows.Forms.ComboBox AlignSelector;
        public System.Windows.Forms.ComboBox BarSpacing;
        public System.Windows.Forms.ComboBox ChoiceEight;
        public System.Windows.Forms.ComboBox ChoiceNine;
        public System.Windows.Forms.ComboBox ChoiceTen;
        public System.Windows.Forms.ComboBox ActionSelector;
        public System.Windows.Forms.ComboBox ColorIndex;
        public System.Windows.Forms.ComboBox ChannelIndex;
        public System.Windows.Forms.ComboBox NinthIndex;
        public System.Windows.Forms.TextBox ValueBox1;
        public System.Windows.Forms.TextBox ValueBox2;
        public System.Windows.Forms.TextBox ValueBox3;
        public System.Windows.Forms.TextBox ValueBox4;
        public System.Windows.Forms.TextBox ValueBox5;
        public System.Windows.Forms.TextBox ValueBox6;
        public System.Windows.Forms.TextBox ValueBox7;
        public System.Windows.Forms.TextBox ValueBox8;
        public System.Windows.Forms.TextBox ValueBox9;
        public System.Windows.Forms.TextBox ValueBox10;
        public System.Windows.Forms.TextBox ValueBox11;
        public System.Windows.Forms.TextBox ValueBox12;
        public TestColorPicker.ColorPicker ColorCombo;
        public System.Windows.Forms.ComboBox EnumComboBox;
        public System.Windows.Forms.ComboBox comboSeriesWidth;
        public System.Windows.Forms.GroupBox OptionGroup;
        public System.Windows.Forms.DateTimePicker DateIndex;
        public System.Windows.Forms.DateTimePicker txtDateTo;
        public System.Windows.Forms.CheckBox ckAbsoluteRange;
        public System.Windows.Forms.ListBox EntryList;
        public System.Windows.Forms.Panel OptionalPanel;
        public System.Windows.Forms.Panel LevelPanel;
        public System.Windows.Forms.Label LevelLabel1;
        public System.Windows.Forms.Label LevelLabel2;
        public System.Windows.Forms.TextBox LevelBox1;
        public System.Windows.Forms.TextBox LevelBox2;
        public System.Windows.Forms.TextBox PathTextBox;
        public System.Windows.Forms.TextBox SecretTextBox;
        public System.Windows.Forms.Label SecretLabel;
        private System.Windows.Forms.RadioButton PaneRadio0;
        private System.Windows.Forms.RadioButton PaneRadio1;
        private System.Windows.Forms.RadioButton PaneRadio2;
        private System.Windows.Forms.RadioButton PaneRadio3;
        private System.Windows.Forms.RadioButton PaneRadio4;
        private FrmChartNew chartForm;
        private ColorPickerForm colorPicker;
        private System.ComponentModel.IContainer components = null;

        public PickerControls()
        {
            InitializeComponent();
        }

        public PickerControls(FrmChartNew chart, ColorPickerForm owner)
        {
            InitializeComponent();
            chartForm = chart;
            colorPicker = owner;
            this.BackColor = CalmeTra.Constants.MODULE_BACK_COLOR;
            this.ForeColor = CalmeTra.Constants.MODULE_FORE_COLOR;
        }

        // The dialog pieces name the same controls in several ways.
        public System.Windows.Forms.ComboBox ActionCombo { get { return ActionSelector; } }
        public System.Windows.Forms.ComboBox AlignCombo { get { return AlignSelector; } }
        public System.Windows.Forms.ComboBox BarSpacingInput { get { return BarSpacing; } }
        public System.Windows.Forms.ComboBox ChannelCombo { get { return ChannelIndex; } }
        public System.Windows.Forms.ComboBox ChoiceEightCombo { get { return ChoiceEight; } }
        public System.Windows.Forms.ComboBox ChoiceNineCombo { get { return ChoiceNine; } }
        public System.Windows.Forms.ComboBox ChoiceTenCombo { get { return ChoiceTen; } }
        public TestColorPicker.ColorPicker BorderColorCombo { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker ColorComboBox { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker ColorList { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker ColorPickerCombo { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker ColorSelector { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker cboStudyColor1x { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker cmbReadingColor { get { return ColorCombo; } }
        public TestColorPicker.ColorPicker comboBoxColorPickerAlpha { get { return ColorCombo; } }
        public System.Windows.Forms.ComboBox ColorIndexCombo { get { return ColorIndex; } }
        public System.Windows.Forms.DateTimePicker DatePicker { get { return DateIndex; } }
        public System.Windows.Forms.DateTimePicker StartDatePicker { get { return DateIndex; } }
        public System.Windows.Forms.ComboBox cboParameter1x { get { return EnumComboBox; } }
        public System.Windows.Forms.ComboBox FifthCombo { get { return FifthComboIndex; } }
        public System.Windows.Forms.ComboBox SecondModeCombo { get { return FifthComboIndex; } }
        public System.Windows.Forms.ComboBox FirstCombo { get { return FirstIndex; } }
        public System.Windows.Forms.ComboBox FirstTypeCombo { get { return FirstIndex; } }
        public System.Windows.Forms.ComboBox cmbReadingRangeStart { get { return FirstIndex; } }
        public System.Windows.Forms.ComboBox FourthCombo { get { return FourthIndex; } }
        public System.Windows.Forms.ComboBox LowerChoiceCombo { get { return FourthIndex; } }
        public System.Windows.Forms.ComboBox cmbReadingPrecision { get { return FourthIndex; } }
        public System.Windows.Forms.Label CaptionLabel { get { return Label1; } }
        public System.Windows.Forms.TextBox CaptionTextBox { get { return ValueBox2; } }
        public System.Windows.Forms.Label FirstCaption { get { return Label1; } }
        public System.Windows.Forms.Label FirstCaptionLabel { get { return Label1; } }
        public System.Windows.Forms.Label FirstExtraCaption { get { return Label1; } }
        public System.Windows.Forms.Label FirstFieldLabel { get { return Label2; } }
        public System.Windows.Forms.Label FirstLabel { get { return Label1; } }
        public System.Windows.Forms.Label PrimaryLabelTop { get { return Label1; } }
        public System.Windows.Forms.Label MeasureLabelG { get { return Label8; } }
        public System.Windows.Forms.Label TenthLabel { get { return Label8; } }
        public System.Windows.Forms.Label ExtraLabelA { get { return Label9; } }
        public System.Windows.Forms.Label FooterLabel { get { return Label11; } }
        public System.Windows.Forms.Label ExtraLabelB { get { return Label10; } }
        public System.Windows.Forms.Label HeaderLabel { get { return Label12; } }
        public System.Windows.Forms.Label PrimaryLabelHigh { get { return Label2; } }
        public System.Windows.Forms.Label SecondCaption { get { return Label2; } }
        public System.Windows.Forms.Label SecondCaptionLabel { get { return Label2; } }
        public System.Windows.Forms.Label SecondExtraCaption { get { return Label2; } }
        public System.Windows.Forms.Label SecondFieldLabel { get { return Label3; } }
        public System.Windows.Forms.Label SecondLabel { get { return Label2; } }
        public System.Windows.Forms.Label PrimaryLabelMid { get { return Label3; } }
        public System.Windows.Forms.Label ThirdCaption { get { return Label3; } }
        public System.Windows.Forms.Label ThirdCaptionLabel { get { return Label3; } }
        public System.Windows.Forms.Label ThirdFieldLabel { get { return Label4; } }
        public System.Windows.Forms.Label ThirdLabel { get { return Label3; } }
        public System.Windows.Forms.Panel ExtraOptionLabel { get { return LevelPanel; } }
        public System.Windows.Forms.Label FourthCaption { get { return Label4; } }
        public System.Windows.Forms.Label FourthCaptionLabel { get { return Label4; } }
        public System.Windows.Forms.Label FourthFieldLabel { get { return Label5; } }
        public System.Windows.Forms.Label FourthLabel { get { return Label4; } }
        public System.Windows.Forms.Label OptionLabel { get { return Label4; } }
        public System.Windows.Forms.Label PrimaryLabelLow { get { return Label4; } }
        public System.Windows.Forms.TextBox CaptionField { get { return ValueBox1; } }
        public System.Windows.Forms.Label ExtraLabel { get { return Label5; } }
        public System.Windows.Forms.Label FifthLabel { get { return Label5; } }
        public System.Windows.Forms.Label InfoLabel { get { return Label5; } }
        public System.Windows.Forms.Label LastLabel { get { return Label5; } }
        public System.Windows.Forms.TextBox MessageLabel { get { return ValueBox1; } }
        public System.Windows.Forms.Label NoteLabel { get { return Label5; } }
        public System.Windows.Forms.Label SecondaryLabelTop { get { return Label5; } }
        public System.Windows.Forms.Label TitleLabel { get { return Label9; } }
        public System.Windows.Forms.TextBox ColorLabel { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstDetailLabel { get { return ValueBox1; } }
        public System.Windows.Forms.Panel FirstExtraLabel { get { return LevelPanel; } }
        public System.Windows.Forms.TextBox FirstValueLabel { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox SecondaryLabelHigh { get { return ValueBox1; } }
        public System.Windows.Forms.Label SecondaryLabelSub { get { return Label6; } }
        public System.Windows.Forms.Label SixthCaption { get { return Label6; } }
        public System.Windows.Forms.Label SixthLabel { get { return Label6; } }
        public System.Windows.Forms.TextBox SecondDetailLabel { get { return ValueBox2; } }
        public System.Windows.Forms.Panel SecondExtraLabel { get { return OptionalPanel; } }
        public System.Windows.Forms.TextBox SecondValueLabel { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SecondaryLabelMid { get { return ValueBox5; } }
        public System.Windows.Forms.Label SeventhCaption { get { return Label7; } }
        public System.Windows.Forms.Label SeventhLabel { get { return Label5; } }
        public System.Windows.Forms.Label EighthLabel { get { return Label6; } }
        public System.Windows.Forms.TextBox SecondaryLabelLow { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox ThirdDetailLabel { get { return ValueBox3; } }
        public System.Windows.Forms.Label MeasureLabelC { get { return Label7; } }
        public System.Windows.Forms.Label NinthLabel { get { return Label7; } }
        public System.Windows.Forms.ComboBox NinthCombo { get { return NinthIndex; } }
        public System.Windows.Forms.GroupBox AlphaGroup { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox BorderStyleGroup { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox ModeGroup { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox OptionPanel { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox RadioGroup { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox RadioPanel { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox StudyList { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox StyleGroup { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox grpStudies { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox panelReadingStyle { get { return OptionGroup; } }
        public System.Windows.Forms.GroupBox textSizeGroup { get { return OptionGroup; } }
        public System.Windows.Forms.Panel BorderGroup { get { return OptionalPanel; } }
        public System.Windows.Forms.Panel ExtraOptionPanel { get { return OptionalPanel; } }
        public System.Windows.Forms.Panel FirstExtraPanel { get { return LevelPanel; } }
        public System.Windows.Forms.Panel FirstLevelPanel { get { return LevelPanel; } }
        public System.Windows.Forms.Panel GroupMeasures { get { return LevelPanel; } }
        public System.Windows.Forms.Panel OptionPanelA { get { return LevelPanel; } }
        public System.Windows.Forms.Panel OptionPanelB { get { return OptionalPanel; } }
        public System.Windows.Forms.Panel SecondExtraPanel { get { return OptionalPanel; } }
        public System.Windows.Forms.Panel SecondLevelPanel { get { return OptionalPanel; } }
        public System.Windows.Forms.ComboBox FirstModeCombo { get { return SecondIndex; } }
        public System.Windows.Forms.ComboBox SecondCombo { get { return SecondIndex; } }
        public System.Windows.Forms.ComboBox cmbReadingRangeStyleEnd { get { return SecondIndex; } }
        public System.Windows.Forms.ComboBox ThirdCombo { get { return ThirdIndex; } }
        public System.Windows.Forms.ComboBox UpperChoiceCombo { get { return ThirdIndex; } }
        public System.Windows.Forms.ComboBox cmbReadingSr { get { return ThirdIndex; } }
        public System.Windows.Forms.TextBox AltValueTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox CaptionBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox CommentBox { get { return ValueBox10; } }
        public System.Windows.Forms.TextBox CountTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox DateTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox DurationBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ExtraControl1 { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstExtraField { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox FirstExtraText { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox FirstExtraTextBox { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox FirstInputBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstTextBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox FirstTextField { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstValue { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstValueBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox HighlightWidthBox { get { return LevelBox2; } }
        public System.Windows.Forms.TextBox NumberBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox OptionTextA { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox ParameterTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox PrefixBox { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox PrimaryValueBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox PromptValueBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ValueText { get { return ValueBox1; } }
        public System.Windows.Forms.Label pdata0 { get { return Label1; } }
        public System.Windows.Forms.Label txtReadingPrecision { get { return Label3; } }
        public System.Windows.Forms.TextBox txtStartDate { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ExtraFieldG { get { return ValueBox11; } }
        public System.Windows.Forms.TextBox pdata9 { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox txtLayout { get { return ValueBox10; } }
        public System.Windows.Forms.TextBox ExtraFieldH { get { return ValueBox12; } }
        public System.Windows.Forms.Label pdata12 { get { return Label5; } }
        public System.Windows.Forms.TextBox ValueField { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox pdata11 { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox ExtraControl2 { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox ExtraTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstDetailBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FirstExtraBox { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox NormalWidthBox { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox NoteBox { get { return ValueBox9; } }
        public System.Windows.Forms.TextBox NoteTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox OptionTextB { get { return LevelBox2; } }
        public System.Windows.Forms.TextBox ParameterField { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SecondCaptionBox { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox SecondExtraField { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox SecondExtraText { get { return LevelBox2; } }
        public System.Windows.Forms.TextBox SecondExtraTextBox { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox SecondInputBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SecondTextBox { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox SecondTextField { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SecondValue { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SecondValueBox { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox SuffixBox { get { return LevelBox2; } }
        public System.Windows.Forms.TextBox pdata1 { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox txtEndDate { get { return ValueBox2; } }
        public System.Windows.Forms.Label txtReadingRangeStyleEnd { get { return Label2; } }
        public System.Windows.Forms.TextBox ParameterBox { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox SecondDetailBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SingleValueText { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ThirdExtraField { get { return ValueBox5; } }
        public System.Windows.Forms.TextBox ThirdInputBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ThirdText { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox ThirdTextBox { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox ThirdValue { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox ThirdValueBox { get { return ValueBox5; } }
        public System.Windows.Forms.Label pdata2 { get { return Label2; } }
        public System.Windows.Forms.Label txtReadingStartRange { get { return Label1; } }
        public System.Windows.Forms.TextBox txtSymbol { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox ExtraControl3 { get { return ValueBox4; } }
        public System.Windows.Forms.Label ExtraFieldA { get { return Label11; } }
        public System.Windows.Forms.TextBox FirstLevelTextBox { get { return LevelBox1; } }
        public System.Windows.Forms.TextBox FooterValueBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox FourthInputBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox FourthTextBox { get { return ValueBox5; } }
        public System.Windows.Forms.TextBox FourthValueBox { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox SecondExtraBox { get { return LevelBox2; } }
        public System.Windows.Forms.TextBox ValueTextBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox pdata17 { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox pdata3 { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox txtExchange { get { return ValueBox4; } }
        public System.Windows.Forms.Label txtReadingStyleName { get { return Label4; } }
        public System.Windows.Forms.TextBox ExtraControl4 { get { return ValueBox5; } }
        public System.Windows.Forms.Label ExtraFieldB { get { return Label12; } }
        public System.Windows.Forms.TextBox ExtraInput { get { return ValueBox5; } }
        public System.Windows.Forms.TextBox FifthField { get { return ValueBox5; } }
        public System.Windows.Forms.TextBox FifthInputBox { get { return ValueBox3; } }
        public System.Windows.Forms.TextBox FifthValueBox { get { return ValueBox7; } }
        public System.Windows.Forms.TextBox HintBox { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox SecondLevelTextBox { get { return LevelBox2; } }
        public System.Windows.Forms.Label pdata4 { get { return Label3; } }
        public System.Windows.Forms.TextBox txtFilter { get { return ValueBox5; } }
        public System.Windows.Forms.TextBox txtReadingRow { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox txtReadingTank { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox ExtraFieldC { get { return ValueBox7; } }
        public System.Windows.Forms.TextBox FirstAuxControl { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox SixthField { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox SixthInputBox { get { return ValueBox4; } }
        public System.Windows.Forms.TextBox SixthValueBox { get { return ValueBox8; } }
        public System.Windows.Forms.TextBox pdata5 { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox txtReadingMultiplier { get { return ValueBox1; } }
        public System.Windows.Forms.TextBox txtSort { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox ExtraFieldD { get { return ValueBox8; } }
        public System.Windows.Forms.TextBox FourthAuxControl { get { return ValueBox7; } }
        public System.Windows.Forms.TextBox HeaderValueBox { get { return ValueBox2; } }
        public System.Windows.Forms.TextBox SeventhInputBox { get { return ValueBox5; } }
        public System.Windows.Forms.Label pdata6 { get { return Label4; } }
        public System.Windows.Forms.TextBox txtGroup { get { return ValueBox7; } }
        public System.Windows.Forms.TextBox EighthInputBox { get { return ValueBox6; } }
        public System.Windows.Forms.TextBox ExtraFieldE { get { return ValueBox9; } }
        public System.Windows.Forms.TextBox SecondAuxControl { get { return ValueBox8; } }
        public System.Windows.Forms.Label pdata16 { get { return Label7; } }
        public System.Windows.Forms.TextBox pdata7 { get { return ValueBox8; } }
        public System.Windows.Forms.TextBox txtColorScheme { get { return ValueBox8; } }
        public System.Windows.Forms.TextBox ExtraFieldF { get { return ValueBox10; } }
        public System.Windows.Forms.TextBox ThirdAuxControl { get { return ValueBox9; } }
        public System.Windows.Forms.Label pdata14 { get { return Label6; } }
        public System.Windows.Forms.TextBox txtFont { get { return ValueBox9; } }
        public System.Windows.Forms.CheckBox OptionCheckBox { get { return ckAbsoluteRange; } }
        public System.Windows.Forms.ComboBox ModeCombo { get { return comboSeriesWidth; } }
        public System.Windows.Forms.ComboBox ModeSelector { get { return comboSeriesWidth; } }
        public System.Windows.Forms.DateTimePicker EndDatePicker { get { return txtDateTo; } }

        // The page builders pair a caption with a box by name and order. Each combo keeps its row; the value and date
        // boxes the page shows take, in box order (those the page gave a value first), the caption rows without a combo,
        // then the rows below the captions; last, below the captions, the two level panels (each a caption and its box).
        // Caption rows: First..Fourth, Footer, Header, then the others; a page that shows the title caption has it first,
        // its First..Third captions below it and its Fourth after the Header.
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            if (!Visible)
                return;
            Label[] captions = { Label1, Label2, Label3, Label4, Label11, Label12, Label5, Label6, Label7, Label8, Label9, Label10 };
            int[] titleRows = { 1, 2, 3, 6, 4, 5, 7, 8, 9, 10, 0, 11 };
            for (int i = 0; i < captions.Length; i++)
                captions[i].Top = 10 + 26 * (Label9.Visible ? titleRows[i] : i);
            Control[] combos = { FirstIndex, SecondIndex, ThirdIndex, FourthIndex, FifthComboIndex, AlignSelector, BarSpacing, ChoiceEight, ChoiceNine, ChoiceTen, ActionSelector, ColorIndex, ChannelIndex, NinthIndex };
            Control[] boxes = new Control[] { ValueBox1, ValueBox2, ValueBox3, ValueBox4, ValueBox5, ValueBox6, ValueBox7, ValueBox8, ValueBox9, ValueBox10, ValueBox11, ValueBox12, DateIndex, txtDateTo, LevelPanel, OptionalPanel }.OrderBy(b => b is Panel ? 2 : b is PageTextBox && !((PageTextBox)b).Filled ? 1 : 0).ToArray();
            int last = 0;
            foreach (Label caption in captions)
                if (caption.Visible)
                    last = Math.Max(last, caption.Top - 2);
            int next = 0;
            for (int top = 8; top < 8 + 26 * combos.Length; top += 26)
            {
                if (Array.Exists(combos, c => c.Visible && c.Top == top) || top <= last && !Array.Exists(captions, c => c.Visible && c.Top == top + 2))
                    continue;
                while (next < boxes.Length && !boxes[next].Visible)
                    next++;
                if (next < boxes.Length && (top > last || !(boxes[next] is Panel)))
                {
                    boxes[next].Location = new Point(boxes[next] is Panel ? 8 : 165, top);
                    next++;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.Label1 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.Label5 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.Label7 = new System.Windows.Forms.Label();
            this.Label8 = new System.Windows.Forms.Label();
            this.Label9 = new System.Windows.Forms.Label();
            this.Label10 = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label12 = new System.Windows.Forms.Label();
            this.FirstIndex = new System.Windows.Forms.ComboBox();
            this.SecondIndex = new System.Windows.Forms.ComboBox();
            this.ThirdIndex = new System.Windows.Forms.ComboBox();
            this.FourthIndex = new System.Windows.Forms.ComboBox();
            this.FifthComboIndex = new System.Windows.Forms.ComboBox();
            this.AlignSelector = new System.Windows.Forms.ComboBox();
            this.BarSpacing = new System.Windows.Forms.ComboBox();
            this.ChoiceEight = new System.Windows.Forms.ComboBox();
            this.ChoiceNine = new System.Windows.Forms.ComboBox();
            this.ChoiceTen = new System.Windows.Forms.ComboBox();
            this.ActionSelector = new System.Windows.Forms.ComboBox();
            this.ColorIndex = new System.Windows.Forms.ComboBox();
            this.ChannelIndex = new System.Windows.Forms.ComboBox();
            this.NinthIndex = new System.Windows.Forms.ComboBox();
            this.ValueBox1 = new PageTextBox();
            this.ValueBox2 = new PageTextBox();
            this.ValueBox3 = new PageTextBox();
            this.ValueBox4 = new PageTextBox();
            this.ValueBox5 = new PageTextBox();
            this.ValueBox6 = new PageTextBox();
            this.ValueBox7 = new PageTextBox();
            this.ValueBox8 = new PageTextBox();
            this.ValueBox9 = new PageTextBox();
            this.ValueBox10 = new PageTextBox();
            this.ValueBox11 = new PageTextBox();
            this.ValueBox12 = new PageTextBox();
            this.ColorCombo = new TestColorPicker.ColorPicker();
            this.EnumComboBox = new System.Windows.Forms.ComboBox();
            this.comboSeriesWidth = new System.Windows.Forms.ComboBox();
            this.OptionGroup = new System.Windows.Forms.GroupBox();
            this.DateIndex = new System.Windows.Forms.DateTimePicker();
            this.txtDateTo = new System.Windows.Forms.DateTimePicker();
            this.ckAbsoluteRange = new System.Windows.Forms.CheckBox();
            this.EntryList = new System.Windows.Forms.ListBox();
            this.OptionalPanel = new System.Windows.Forms.Panel();
            this.LevelPanel = new System.Windows.Forms.Panel();
            this.LevelLabel1 = new System.Windows.Forms.Label();
            this.LevelLabel2 = new System.Windows.Forms.Label();
            this.LevelBox1 = new System.Windows.Forms.TextBox();
            this.LevelBox2 = new System.Windows.Forms.TextBox();
            this.PathTextBox = new System.Windows.Forms.TextBox();
            this.SecretTextBox = new System.Windows.Forms.TextBox();
            this.SecretLabel = new System.Windows.Forms.Label();
            this.PaneRadio0 = new System.Windows.Forms.RadioButton();
            this.PaneRadio1 = new System.Windows.Forms.RadioButton();
            this.PaneRadio2 = new System.Windows.Forms.RadioButton();
            this.PaneRadio3 = new System.Windows.Forms.RadioButton();
            this.PaneRadio4 = new System.Windows.Forms.RadioButton();
            this.OptionGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.Visible = false;
            this.Label1.Location = new System.Drawing.Point(8, 10);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(150, 21);
            this.Label1.TabIndex = 0;
            // 
            // Label2
            // 
            this.Label2.Visible = false;
            this.Label2.Location = new System.Drawing.Point(8, 36);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(150, 21);
            this.Label2.TabIndex = 1;
            // 
            // Label3
            // 
            this.Label3.Visible = false;
            this.Label3.Location = new System.Drawing.Point(8, 62);
            this.Label3.Name = "Label3";
            this.Label3.Size = new System.Drawing.Size(150, 21);
            this.Label3.TabIndex = 2;
            // 
            // Label4
            // 
            this.Label4.Visible = false;
            this.Label4.Location = new System.Drawing.Point(8, 88);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(150, 21);
            this.Label4.TabIndex = 3;
            // 
            // Label5
            // 
            this.Label5.Visible = false;
            this.Label5.Location = new System.Drawing.Point(8, 114);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(150, 21);
            this.Label5.TabIndex = 4;
            // 
            // Label6
            // 
            this.Label6.Visible = false;
            this.Label6.Location = new System.Drawing.Point(8, 140);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(150, 21);
            this.Label6.TabIndex = 5;
            // 
            // Label7
            // 
            this.Label7.Visible = false;
            this.Label7.Location = new System.Drawing.Point(8, 166);
            this.Label7.Name = "Label7";
            this.Label7.Size = new System.Drawing.Size(150, 21);
            this.Label7.TabIndex = 6;
            // 
            // Label8
            // 
            this.Label8.Visible = false;
            this.Label8.Location = new System.Drawing.Point(8, 192);
            this.Label8.Name = "Label8";
            this.Label8.Size = new System.Drawing.Size(150, 21);
            this.Label8.TabIndex = 7;
            // 
            // Label9
            // 
            this.Label9.Visible = false;
            this.Label9.Location = new System.Drawing.Point(8, 218);
            this.Label9.Name = "Label9";
            this.Label9.Size = new System.Drawing.Size(150, 21);
            this.Label9.TabIndex = 8;
            // 
            // Label10
            // 
            this.Label10.Visible = false;
            this.Label10.Location = new System.Drawing.Point(8, 244);
            this.Label10.Name = "Label10";
            this.Label10.Size = new System.Drawing.Size(150, 21);
            this.Label10.TabIndex = 9;
            // 
            // Label11
            // 
            this.Label11.Visible = false;
            this.Label11.Location = new System.Drawing.Point(8, 270);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(150, 21);
            this.Label11.TabIndex = 10;
            // 
            // Label12
            // 
            this.Label12.Visible = false;
            this.Label12.Location = new System.Drawing.Point(8, 296);
            this.Label12.Name = "Label12";
            this.Label12.Size = new System.Drawing.Size(150, 21);
            this.Label12.TabIndex = 11;
            // 
            // FirstIndex
            // 
            this.FirstIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FirstIndex.Visible = false;
            this.FirstIndex.Location = new System.Drawing.Point(165, 8);
            this.FirstIndex.Name = "FirstIndex";
            this.FirstIndex.Size = new System.Drawing.Size(200, 21);
            this.FirstIndex.TabIndex = 12;
            // 
            // SecondIndex
            // 
            this.SecondIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SecondIndex.Visible = false;
            this.SecondIndex.Location = new System.Drawing.Point(165, 34);
            this.SecondIndex.Name = "SecondIndex";
            this.SecondIndex.Size = new System.Drawing.Size(200, 21);
            this.SecondIndex.TabIndex = 13;
            // 
            // ThirdIndex
            // 
            this.ThirdIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ThirdIndex.Visible = false;
            this.ThirdIndex.Location = new System.Drawing.Point(165, 60);
            this.ThirdIndex.Name = "ThirdIndex";
            this.ThirdIndex.Size = new System.Drawing.Size(200, 21);
            this.ThirdIndex.TabIndex = 14;
            // 
            // FourthIndex
            // 
            this.FourthIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FourthIndex.Visible = false;
            this.FourthIndex.Location = new System.Drawing.Point(165, 86);
            this.FourthIndex.Name = "FourthIndex";
            this.FourthIndex.Size = new System.Drawing.Size(200, 21);
            this.FourthIndex.TabIndex = 15;
            // 
            // FifthComboIndex
            // 
            this.FifthComboIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.FifthComboIndex.Visible = false;
            this.FifthComboIndex.Location = new System.Drawing.Point(165, 112);
            this.FifthComboIndex.Name = "FifthComboIndex";
            this.FifthComboIndex.Size = new System.Drawing.Size(200, 21);
            this.FifthComboIndex.TabIndex = 16;
            // 
            // AlignSelector
            // 
            this.AlignSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.AlignSelector.Visible = false;
            this.AlignSelector.Location = new System.Drawing.Point(165, 138);
            this.AlignSelector.Name = "AlignSelector";
            this.AlignSelector.Size = new System.Drawing.Size(200, 21);
            this.AlignSelector.TabIndex = 17;
            // 
            // BarSpacing
            // 
            this.BarSpacing.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.BarSpacing.Visible = false;
            this.BarSpacing.Location = new System.Drawing.Point(165, 164);
            this.BarSpacing.Name = "BarSpacing";
            this.BarSpacing.Size = new System.Drawing.Size(200, 21);
            this.BarSpacing.TabIndex = 18;
            // 
            // ChoiceEight
            // 
            this.ChoiceEight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChoiceEight.Visible = false;
            this.ChoiceEight.Location = new System.Drawing.Point(165, 190);
            this.ChoiceEight.Name = "ChoiceEight";
            this.ChoiceEight.Size = new System.Drawing.Size(200, 21);
            this.ChoiceEight.TabIndex = 19;
            // 
            // ChoiceNine
            // 
            this.ChoiceNine.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChoiceNine.Visible = false;
            this.ChoiceNine.Location = new System.Drawing.Point(165, 216);
            this.ChoiceNine.Name = "ChoiceNine";
            this.ChoiceNine.Size = new System.Drawing.Size(200, 21);
            this.ChoiceNine.TabIndex = 20;
            // 
            // ChoiceTen
            // 
            this.ChoiceTen.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChoiceTen.Visible = false;
            this.ChoiceTen.Location = new System.Drawing.Point(165, 242);
            this.ChoiceTen.Name = "ChoiceTen";
            this.ChoiceTen.Size = new System.Drawing.Size(200, 21);
            this.ChoiceTen.TabIndex = 21;
            // 
            // ActionSelector
            // 
            this.ActionSelector.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ActionSelector.Visible = false;
            this.ActionSelector.Location = new System.Drawing.Point(165, 268);
            this.ActionSelector.Name = "ActionSelector";
            this.ActionSelector.Size = new System.Drawing.Size(200, 21);
            this.ActionSelector.TabIndex = 22;
            // 
            // ColorIndex
            // 
            this.ColorIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ColorIndex.Visible = false;
            this.ColorIndex.Location = new System.Drawing.Point(165, 294);
            this.ColorIndex.Name = "ColorIndex";
            this.ColorIndex.Size = new System.Drawing.Size(200, 21);
            this.ColorIndex.TabIndex = 23;
            // 
            // ChannelIndex
            // 
            this.ChannelIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ChannelIndex.Visible = false;
            this.ChannelIndex.Location = new System.Drawing.Point(165, 320);
            this.ChannelIndex.Name = "ChannelIndex";
            this.ChannelIndex.Size = new System.Drawing.Size(200, 21);
            this.ChannelIndex.TabIndex = 24;
            // 
            // NinthIndex
            // 
            this.NinthIndex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NinthIndex.Visible = false;
            this.NinthIndex.Location = new System.Drawing.Point(165, 346);
            this.NinthIndex.Name = "NinthIndex";
            this.NinthIndex.Size = new System.Drawing.Size(200, 21);
            this.NinthIndex.TabIndex = 25;
            // 
            // ValueBox1
            // 
            this.ValueBox1.Visible = false;
            this.ValueBox1.Location = new System.Drawing.Point(375, 8);
            this.ValueBox1.Name = "ValueBox1";
            this.ValueBox1.Size = new System.Drawing.Size(90, 20);
            this.ValueBox1.TabIndex = 26;
            // 
            // ValueBox2
            // 
            this.ValueBox2.Visible = false;
            this.ValueBox2.Location = new System.Drawing.Point(375, 34);
            this.ValueBox2.Name = "ValueBox2";
            this.ValueBox2.Size = new System.Drawing.Size(90, 20);
            this.ValueBox2.TabIndex = 27;
            // 
            // ValueBox3
            // 
            this.ValueBox3.Visible = false;
            this.ValueBox3.Location = new System.Drawing.Point(375, 60);
            this.ValueBox3.Name = "ValueBox3";
            this.ValueBox3.Size = new System.Drawing.Size(90, 20);
            this.ValueBox3.TabIndex = 28;
            // 
            // ValueBox4
            // 
            this.ValueBox4.Visible = false;
            this.ValueBox4.Location = new System.Drawing.Point(375, 86);
            this.ValueBox4.Name = "ValueBox4";
            this.ValueBox4.Size = new System.Drawing.Size(90, 20);
            this.ValueBox4.TabIndex = 29;
            // 
            // ValueBox5
            // 
            this.ValueBox5.Visible = false;
            this.ValueBox5.Location = new System.Drawing.Point(375, 112);
            this.ValueBox5.Name = "ValueBox5";
            this.ValueBox5.Size = new System.Drawing.Size(90, 20);
            this.ValueBox5.TabIndex = 30;
            // 
            // ValueBox6
            // 
            this.ValueBox6.Visible = false;
            this.ValueBox6.Location = new System.Drawing.Point(375, 138);
            this.ValueBox6.Name = "ValueBox6";
            this.ValueBox6.Size = new System.Drawing.Size(90, 20);
            this.ValueBox6.TabIndex = 31;
            // 
            // ValueBox7
            // 
            this.ValueBox7.Visible = false;
            this.ValueBox7.Location = new System.Drawing.Point(375, 164);
            this.ValueBox7.Name = "ValueBox7";
            this.ValueBox7.Size = new System.Drawing.Size(90, 20);
            this.ValueBox7.TabIndex = 32;
            // 
            // ValueBox8
            // 
            this.ValueBox8.Visible = false;
            this.ValueBox8.Location = new System.Drawing.Point(375, 190);
            this.ValueBox8.Name = "ValueBox8";
            this.ValueBox8.Size = new System.Drawing.Size(90, 20);
            this.ValueBox8.TabIndex = 33;
            // 
            // ValueBox9
            // 
            this.ValueBox9.Visible = false;
            this.ValueBox9.Location = new System.Drawing.Point(375, 216);
            this.ValueBox9.Name = "ValueBox9";
            this.ValueBox9.Size = new System.Drawing.Size(90, 20);
            this.ValueBox9.TabIndex = 34;
            // 
            // ValueBox10
            // 
            this.ValueBox10.Visible = false;
            this.ValueBox10.Location = new System.Drawing.Point(375, 242);
            this.ValueBox10.Name = "ValueBox10";
            this.ValueBox10.Size = new System.Drawing.Size(90, 20);
            this.ValueBox10.TabIndex = 35;
            // 
            // ValueBox11
            // 
            this.ValueBox11.Visible = false;
            this.ValueBox11.Location = new System.Drawing.Point(375, 268);
            this.ValueBox11.Name = "ValueBox11";
            this.ValueBox11.Size = new System.Drawing.Size(90, 20);
            this.ValueBox11.TabIndex = 36;
            // 
            // ValueBox12
            // 
            this.ValueBox12.Visible = false;
            this.ValueBox12.Location = new System.Drawing.Point(375, 294);
            this.ValueBox12.Name = "ValueBox12";
            this.ValueBox12.Size = new System.Drawing.Size(90, 20);
            this.ValueBox12.TabIndex = 37;
            // 
            // ColorCombo
            // 
            this.ColorCombo.Location = new System.Drawing.Point(475, 8);
            this.ColorCombo.Name = "ColorCombo";
            this.ColorCombo.Size = new System.Drawing.Size(160, 21);
            this.ColorCombo.TabIndex = 38;
            // 
            // EnumComboBox
            // 
            this.EnumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.EnumComboBox.Location = new System.Drawing.Point(475, 34);
            this.EnumComboBox.Name = "EnumComboBox";
            this.EnumComboBox.Size = new System.Drawing.Size(160, 21);
            this.EnumComboBox.TabIndex = 39;
            // 
            // comboSeriesWidth
            // 
            this.comboSeriesWidth.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboSeriesWidth.Items.AddRange(new object[] { "1", "2", "3", "4", "5" });
            this.comboSeriesWidth.Location = new System.Drawing.Point(475, 60);
            this.comboSeriesWidth.Name = "comboSeriesWidth";
            this.comboSeriesWidth.Size = new System.Drawing.Size(60, 21);
            this.comboSeriesWidth.TabIndex = 40;
            // 
            // DateIndex
            // 
            this.DateIndex.Visible = false;
            this.DateIndex.Location = new System.Drawing.Point(475, 86);
            this.DateIndex.Name = "DateIndex";
            this.DateIndex.Size = new System.Drawing.Size(160, 20);
            this.DateIndex.TabIndex = 41;
            // 
            // txtDateTo
            // 
            this.txtDateTo.Visible = false;
            this.txtDateTo.Location = new System.Drawing.Point(475, 112);
            this.txtDateTo.Name = "txtDateTo";
            this.txtDateTo.Size = new System.Drawing.Size(160, 20);
            this.txtDateTo.TabIndex = 42;
            // 
            // ckAbsoluteRange
            // 
            this.ckAbsoluteRange.Text = "Absolute range";
            this.ckAbsoluteRange.Location = new System.Drawing.Point(475, 138);
            this.ckAbsoluteRange.Name = "ckAbsoluteRange";
            this.ckAbsoluteRange.Size = new System.Drawing.Size(160, 20);
            this.ckAbsoluteRange.TabIndex = 43;
            // 
            // EntryList
            // 
            this.EntryList.Visible = false;
            this.EntryList.Location = new System.Drawing.Point(475, 164);
            this.EntryList.Name = "EntryList";
            this.EntryList.Size = new System.Drawing.Size(160, 56);
            this.EntryList.TabIndex = 44;
            // 
            // PathTextBox
            // 
            this.PathTextBox.Visible = false;
            this.PathTextBox.Location = new System.Drawing.Point(475, 226);
            this.PathTextBox.Name = "PathTextBox";
            this.PathTextBox.Size = new System.Drawing.Size(160, 20);
            this.PathTextBox.TabIndex = 45;
            // 
            // SecretLabel
            // 
            this.SecretLabel.Visible = false;
            this.SecretLabel.Location = new System.Drawing.Point(475, 252);
            this.SecretLabel.Name = "SecretLabel";
            this.SecretLabel.Size = new System.Drawing.Size(160, 20);
            this.SecretLabel.TabIndex = 46;
            // 
            // SecretTextBox
            // 
            this.SecretTextBox.Visible = false;
            this.SecretTextBox.UseSystemPasswordChar = true;
            this.SecretTextBox.Location = new System.Drawing.Point(475, 272);
            this.SecretTextBox.Name = "SecretTextBox";
            this.SecretTextBox.Size = new System.Drawing.Size(160, 20);
            this.SecretTextBox.TabIndex = 47;
            // 
            // OptionalPanel
            // 
            this.OptionalPanel.Visible = false;
            this.OptionalPanel.Location = new System.Drawing.Point(8, 298);
            this.OptionalPanel.Name = "OptionalPanel";
            this.OptionalPanel.Size = new System.Drawing.Size(250, 23);
            this.OptionalPanel.TabIndex = 48;
            this.OptionalPanel.Controls.Add(this.LevelLabel2);
            this.OptionalPanel.Controls.Add(this.LevelBox2);
            // 
            // LevelPanel: the first of the two level boxes a page shows, with its caption (OptionalPanel: the second)
            // 
            this.LevelPanel.Visible = false;
            this.LevelPanel.Location = new System.Drawing.Point(8, 272);
            this.LevelPanel.Name = "LevelPanel";
            this.LevelPanel.Size = new System.Drawing.Size(250, 23);
            this.LevelPanel.TabIndex = 50;
            this.LevelPanel.Controls.Add(this.LevelLabel1);
            this.LevelPanel.Controls.Add(this.LevelBox1);
            this.LevelLabel1.Text = EmbeddedStringTable.ReadString(10898);
            this.LevelLabel1.Location = new System.Drawing.Point(0, 2);
            this.LevelLabel1.Size = new System.Drawing.Size(150, 21);
            this.LevelLabel2.Text = EmbeddedStringTable.ReadString(10913);
            this.LevelLabel2.Location = new System.Drawing.Point(0, 2);
            this.LevelLabel2.Size = new System.Drawing.Size(150, 21);
            this.LevelBox1.Location = new System.Drawing.Point(157, 0);
            this.LevelBox1.Name = "LevelBox1";
            this.LevelBox1.Size = new System.Drawing.Size(90, 20);
            this.LevelBox2.Location = new System.Drawing.Point(157, 0);
            this.LevelBox2.Name = "LevelBox2";
            this.LevelBox2.Size = new System.Drawing.Size(90, 20);
            this.OptionGroup.Controls.Add(this.PaneRadio0);
            this.OptionGroup.Controls.Add(this.PaneRadio1);
            this.OptionGroup.Controls.Add(this.PaneRadio2);
            this.OptionGroup.Controls.Add(this.PaneRadio3);
            this.OptionGroup.Controls.Add(this.PaneRadio4);
            // 
            // OptionGroup
            // 
            this.OptionGroup.Text = "Pane";
            this.OptionGroup.Location = new System.Drawing.Point(645, 8);
            this.OptionGroup.Name = "OptionGroup";
            this.OptionGroup.Size = new System.Drawing.Size(200, 160);
            this.OptionGroup.TabIndex = 49;
            // 
            // PaneRadio0
            // 
            this.PaneRadio0.AutoSize = false;
            this.PaneRadio0.Location = new System.Drawing.Point(8, 20);
            this.PaneRadio0.Name = "PaneRadio0";
            this.PaneRadio0.Size = new System.Drawing.Size(185, 21);
            this.PaneRadio0.TabIndex = 0;
            // 
            // PaneRadio1
            // 
            this.PaneRadio1.AutoSize = false;
            this.PaneRadio1.Location = new System.Drawing.Point(8, 46);
            this.PaneRadio1.Name = "PaneRadio1";
            this.PaneRadio1.Size = new System.Drawing.Size(185, 21);
            this.PaneRadio1.TabIndex = 1;
            // 
            // PaneRadio2
            // 
            this.PaneRadio2.AutoSize = false;
            this.PaneRadio2.Location = new System.Drawing.Point(8, 72);
            this.PaneRadio2.Name = "PaneRadio2";
            this.PaneRadio2.Size = new System.Drawing.Size(185, 21);
            this.PaneRadio2.TabIndex = 2;
            // 
            // PaneRadio3
            // 
            this.PaneRadio3.AutoSize = false;
            this.PaneRadio3.Location = new System.Drawing.Point(8, 98);
            this.PaneRadio3.Name = "PaneRadio3";
            this.PaneRadio3.Size = new System.Drawing.Size(185, 21);
            this.PaneRadio3.TabIndex = 3;
            // 
            // PaneRadio4
            // 
            this.PaneRadio4.AutoSize = false;
            this.PaneRadio4.Location = new System.Drawing.Point(8, 124);
            this.PaneRadio4.Name = "PaneRadio4";
            this.PaneRadio4.Size = new System.Drawing.Size(185, 21);
            this.PaneRadio4.TabIndex = 4;
            // 
            // PickerControls
            // 
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label5);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.Label7);
            this.Controls.Add(this.Label8);
            this.Controls.Add(this.Label9);
            this.Controls.Add(this.Label10);
            this.Controls.Add(this.Label11);
            this.Controls.Add(this.Label12);
            this.Controls.Add(this.FirstIndex);
            this.Controls.Add(this.SecondIndex);
            this.Controls.Add(this.ThirdIndex);
            this.Controls.Add(this.FourthIndex);
            this.Controls.Add(this.FifthComboIndex);
            this.Controls.Add(this.AlignSelector);
            this.Controls.Add(this.BarSpacing);
            this.Controls.Add(this.ChoiceEight);
            this.Controls.Add(this.ChoiceNine);
            this.Controls.Add(this.ChoiceTen);
            this.Controls.Add(this.ActionSelector);
            this.Controls.Add(this.ColorIndex);
            this.Controls.Add(this.ChannelIndex);
            this.Controls.Add(this.NinthIndex);
            this.Controls.Add(this.ValueBox1);
            this.Controls.Add(this.ValueBox2);
            this.Controls.Add(this.ValueBox3);
            this.Controls.Add(this.ValueBox4);
            this.Controls.Add(this.ValueBox5);
            this.Controls.Add(this.ValueBox6);
            this.Controls.Add(this.ValueBox7);
            this.Controls.Add(this.ValueBox8);
            this.Controls.Add(this.ValueBox9);
            this.Controls.Add(this.ValueBox10);
            this.Controls.Add(this.ValueBox11);
            this.Controls.Add(this.ValueBox12);
            this.Controls.Add(this.ColorCombo);
            this.Controls.Add(this.EnumComboBox);
            this.Controls.Add(this.comboSeriesWidth);
            this.Controls.Add(this.OptionGroup);
            this.Controls.Add(this.DateIndex);
            this.Controls.Add(this.txtDateTo);
            this.Controls.Add(this.ckAbsoluteRange);
            this.Controls.Add(this.EntryList);
            this.Controls.Add(this.OptionalPanel);
            this.Controls.Add(this.LevelPanel);
            this.Controls.Add(this.PathTextBox);
            this.Controls.Add(this.SecretTextBox);
            this.Controls.Add(this.SecretLabel);
            this.Name = "PickerControls";
            this.Size = new System.Drawing.Size(860, 330);
            this.OptionGroup.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }

    // A value box that keeps whether its page shows it, also while the parameter tab is not the selected one, and
    // whether the page gave it a value since it was last hidden.
    class PageTextBox : System.Windows.Forms.TextBox
    {
        public bool Shown;
        public bool Filled;

        public override string Text
        {
            get { return base.Text; }
            set { Filled = !string.IsNullOrEmpty(value); base.Text = value; }
        }

        protected override void SetVisibleCore(bool value)
        {
            Shown = value;
            Filled &= value;
            base.SetVisibleCore(value);
        }
    }
}
