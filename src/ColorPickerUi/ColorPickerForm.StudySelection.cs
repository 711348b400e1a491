using OptionalArgType = ColorPickerUi.PackedRecord;
using ResourceText = ColorPickerUi.EmbeddedStringTable;
namespace ColorPickerUi
{
    using System;
    using System.CodeDom.Compiler;
    using System.Drawing;
    using System.Windows.Forms;
    using CalmeTra;

    internal partial class ColorPickerForm : Form
    {
        private void HandleStudyCellClick(object sender, DataGridViewCellEventArgs args)
        {
            int a = -1;
            string b;
            TNewStudies c;
            bool d;
            bool e = ResultsGrid.CurrentRow != null && ResultsGrid.CurrentRow.Index >= 0;
            if (!e)
            {
            }
            else
            {
                b = ResultsGrid[0, ResultsGrid.CurrentRow.Index].Value.ToString().Replace(' ', '_').Replace(ResourceText.ReadString(375), ResourceText.ReadString(40800));
                d = Enum.TryParse<TNewStudies>(b, out c);
                bool w = Enum.TryParse<TNewStudies>(b, out StudyType);
                ResetControls();
                MainTabs.TabPages[1].Controls.Clear();
                MainTabs.TabPages[1].Controls.Add(Controls);
                e = d;
                if (!e)
                {
                    return;
                }
                FrmChartNew.CurrSelectedStudy = 0;
                TNewStudies f = c;
                switch (f)
                {
                    case TNewStudies.None:
                        break;

                    case TNewStudies.Average_Adaptive:
                    {
                        a = 0;
                        ShowDetailView(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), ResourceText.ReadString(16802), ResourceText.ReadString(16632), a, ResourceText.ReadString(10310), ResourceText.ReadString(10333), ResourceText.ReadString(10356), 0, 0, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(40820);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average:
                    {
                        a = 0;
                        ShowDetailedPage(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(16588), ResourceText.ReadString(10398), ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(40853);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_Chande_Vidya:
                    {
                        a = 0;
                        ShowSimplePage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), a, ResourceText.ReadString(10310), Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(40868);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_Triangular:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowBasicPage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.LimeGreen, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_Wilder_Smoothening:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowDualColorEntry(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.LimeGreen, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_Traded_Price:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        RefreshColorItems(a, 0, 0, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Two_Averages:
                    {
                        a = 0;
                        ShowEntryWithOptions(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(16588), 0, ResourceText.ReadString(40815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(40909);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Three_Averages:
                    {
                        a = 0;
                        ShowSecondPage(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(16588), 0, ResourceText.ReadString(40815), 0, ResourceText.ReadString(16632), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(40934);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Double_Exponential_Moving_Average:
                    {
                        a = 0;
                        ShowValuePrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10438), ResourceText.ReadString(40815), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(40963);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.ATR_Band:
                    {
                        a = 0;
                        ShowOptionalPrompt(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(10464), ResourceText.ReadString(16802), ResourceText.ReadString(10483), ResourceText.ReadString(10677), a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(41028);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_Band:
                    {
                        a = 0;
                        ShowTextPicker(ResourceText.ReadString(10379), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(10506), ResourceText.ReadString(16802), ResourceText.ReadString(10533), ResourceText.ReadString(10790), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41045);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Band_Bollinger:
                    {
                        StatusLabel.Text = ResourceText.ReadString(41070);
                        StudyKind = c;
                        a = 0;
                        ShowDetailPage(ResourceText.ReadString(10379), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(41099), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Band_Percentage:
                    {
                        StatusLabel.Text = ResourceText.ReadString(41112);
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowTwoFieldPrompt(ResourceText.ReadString(10379), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(41099), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.High_Low_Band:
                    {
                        a = 0;
                        ShowColorPrompt(3, 4, ResourceText.ReadString(16588), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41143);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Keltner_Channel:
                    {
                        a = 0;
                        ShowFourChoicePrompt(ResourceText.ReadString(10546), 1, ResourceText.ReadString(10569), 3, ResourceText.ReadString(10590), 4, ResourceText.ReadString(10609), 0, ResourceText.ReadString(10310), ResourceText.ReadString(40815), ResourceText.ReadString(10464), ResourceText.ReadString(16588), ResourceText.ReadString(10628), ResourceText.ReadString(16802), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41170);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Linear_Regression:
                    {
                        a = 0;
                        ShowMultiLinePage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10643), ResourceText.ReadString(41201), ResourceText.ReadString(10656), ResourceText.ReadString(16802), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41204);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Percent_Band:
                    {
                        a = 0;
                        ShowNotePage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(16588), a, ResourceText.ReadString(10310), Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41239);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Equal_To_Lines:
                    {
                        StudyKind = c;
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41264);
                        ShowRangePage(2, 1, 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Binary_Operations:
                    {
                        a = 0;
                        ShowFullSettings(ResourceText.ReadString(10680), 1, ResourceText.ReadString(10699), 3, ResourceText.ReadString(10722), ResourceText.ReadString(41293), ResourceText.ReadString(10735), 0, 1, 1, a, Color.White, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(41300);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Above_Line:
                    {
                        a = 0;
                        ShowColorPageOverload(ResourceText.ReadString(10748), 1, ResourceText.ReadString(10769), 2, ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10735), 0, 1, 1, a, Color.White, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(41335);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Above_Level:
                    {
                        a = 0;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowColorEntry(ResourceText.ReadString(10748), 1, ResourceText.ReadString(10722), ResourceText.ReadString(41293), ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10735), 0, 1, 1, a, Color.White, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Below_Level:
                    {
                        a = 0;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowStatusMessage(ResourceText.ReadString(10748), 1, ResourceText.ReadString(10722), ResourceText.ReadString(41293), ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10735), 0, 1, 1, a, Color.White, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Below_Line:
                    {
                        a = 0;
                        ShowColorPage(ResourceText.ReadString(10748), 1, ResourceText.ReadString(10769), 2, ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10735), 0, 1, 1, a, Color.White, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(41356);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cut_Level_Up:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowLabeledColorPicker(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10722), ResourceText.ReadString(41293), ResourceText.ReadString(10449), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cut_Level_Down:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowTextOnlyPicker(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10722), ResourceText.ReadString(41293), ResourceText.ReadString(10449), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cut_Line_Down:
                    {
                        StudyKind = c;
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41377);
                        ShowFullColorPicker(2, 1, ResourceText.ReadString(10677), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cut_Line_Up:
                    {
                        StudyKind = c;
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41404);
                        ShowAlphaPicker(2, 1, ResourceText.ReadString(10677), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Move_Up:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowLabeledPickerWithDefaults(ResourceText.ReadString(10417), 0, ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10449), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Move_Down:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowLabeledPicker(ResourceText.ReadString(10417), 0, ResourceText.ReadString(10438), ResourceText.ReadString(10677), ResourceText.ReadString(10449), 0, 1, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Days_High:
                    {
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41427);
                        StudyKind = c;
                        ShowTimeOnly(1, ResourceText.ReadString(41446), a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Days_Low:
                    {
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41427);
                        StudyKind = c;
                        ShowTimeOptions(1, ResourceText.ReadString(41446), a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Average_of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41463);
                        StudyKind = c;
                        ShowTwoColorPickerIndexed(1, 2, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Multiply_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41463);
                        StudyKind = c;
                        ShowColorPicker(1, 2, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cumm_Avg_Of_Line:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowPlainColorPicker(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Cumm_Sum_Of_Line:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowBasicPrompt(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Absolute:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowIndexedColorPicker(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Carry_Backward_Rate:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowSingleColorPickerIndexed(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Carry_Forward_Rate:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowSingleColorPicker(1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Diff_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowSpinnerPrompt(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Highest_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowTwoColorPickers(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Sum_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowGradientDialogCopy(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Lowest_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowGradientDialogWithOptional(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Ratio_Of_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowGradientDialogAlt(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Two_Lines:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowGradientDialog(1, 2, ResourceText.ReadString(10790), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Pcnt_Change_of_Line_Extended:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41496);
                        StudyKind = c;
                        ShowLabeledOptions(2, 0, 0, 0, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Subtraction:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowWarningPrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), a, ResourceText.ReadString(10628), Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Raise_To:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowResult(1, ResourceText.ReadString(10677), ResourceText.ReadString(10677), a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Multiple:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowNoticePrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), a, ResourceText.ReadString(10628), Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Division:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowInfoPrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), a, ResourceText.ReadString(10628), Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Addition:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowSimplePrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(40815), a, ResourceText.ReadString(10628), Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Composite_Line:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41553);
                        StudyKind = c;
                        ShowExtendedPrompt(ResourceText.ReadString(10818), 1, ResourceText.ReadString(10843), ResourceText.ReadString(10677), ResourceText.ReadString(10858), 1, ResourceText.ReadString(10883), ResourceText.ReadString(41582), a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Percentage_of_Line:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41587);
                        StudyKind = c;
                        ShowFullPrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Sum_of_Lines10:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41624);
                        StudyKind = c;
                        ShowIndexedLayoutCopy(1, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Level_Lines:
                    {
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41653);
                        StudyKind = c;
                        ShowTextLayout(ResourceText.ReadString(10898), ResourceText.ReadString(10790), ResourceText.ReadString(10913), ResourceText.ReadString(10790), ResourceText.ReadString(10928), ResourceText.ReadString(10790), ResourceText.ReadString(10943), ResourceText.ReadString(10790), ResourceText.ReadString(10958), ResourceText.ReadString(10790), ResourceText.ReadString(10973), ResourceText.ReadString(10790), a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Max_of_Lines10:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41676);
                        StudyKind = c;
                        ShowIndexedLayout(1, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Min_of_Lines10:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41705);
                        StudyKind = c;
                        ShowNumericOptions(1, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Line_Performance:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(41734);
                        StudyKind = c;
                        ShowSimpleMessage(ResourceText.ReadString(10287), 1, ResourceText.ReadString(10793), 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Shift_of_Line:
                    {
                        a = 0;
                        StatusLabel.Text = ResourceText.ReadString(41767);
                        StudyKind = c;
                        ShowDurationOptions(1, 0, a, Color.GreenYellow, Color.Red, -1, 0);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Highest:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowTextPrompt(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Lowest:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowColorDialogWithCheck(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Up_Count:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowColorDialog(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Down_Count:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowTextPageFour(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Prcnt_Up_Lowest:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowTextPageThree(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Range_Prcnt_Down_Highest:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowTextPageTwo(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Period_Percent_Range:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowTextPageOne(ResourceText.ReadString(41794), 1, ResourceText.ReadString(10438), ResourceText.ReadString(16588), ResourceText.ReadString(10449), 0, 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Summation_between_Dates:
                    {
                        StudyKind = c;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowScheduledMessage(ResourceText.ReadString(10287), 1, ResourceText.ReadString(10988), DateTime.Now.AddYears(-1), ResourceText.ReadString(11009), DateTime.Now, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Highest_between_Dates:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowDateRangeSecondaryPage(ResourceText.ReadString(10287), 1, ResourceText.ReadString(10988), DateTime.Now.AddYears(-1), ResourceText.ReadString(11009), DateTime.Now, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Lowest_between_Dates:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowDateRangePage(ResourceText.ReadString(10287), 1, ResourceText.ReadString(10988), DateTime.Now.AddYears(-1), ResourceText.ReadString(11009), DateTime.Now, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Directional_Movement_Index_Rating:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowColorChoices(3, 4, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Avg_Directional_Movement:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowColorPage(3, 4, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Chande_Range_Action_Verification_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowDetailDialog(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(16588), 0, ResourceText.ReadString(40815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41820);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Chande_Momentum_Oscillator:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowFirstPage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11026), ResourceText.ReadString(41897), ResourceText.ReadString(10609), 0, ResourceText.ReadString(10310), ResourceText.ReadString(16588), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(41293), ResourceText.ReadString(41902), -1);
                        StatusLabel.Text = ResourceText.ReadString(41911);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Commodity_Channel_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowPlainColorDialog(2, 3, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(41964);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Q_Stick:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowExtendedDialog(ResourceText.ReadString(11049), 1, ResourceText.ReadString(11072), 2, ResourceText.ReadString(11093), 0, ResourceText.ReadString(11118), ResourceText.ReadString(16588), ResourceText.ReadString(10609), 0, ResourceText.ReadString(10310), ResourceText.ReadString(16588), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(42011);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Rate_of_Change_Abs:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowSimplePicker(ResourceText.ReadString(10417), 1, ResourceText.ReadString(16588), 0, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Rate_of_Change_Percent:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowTitledColorDialog(ResourceText.ReadString(10417), 1, ResourceText.ReadString(16588), 0, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Trix:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowFourFieldPrompt(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11147), ResourceText.ReadString(41201), ResourceText.ReadString(11168), ResourceText.ReadString(42026), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(6781);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.William_PercentR:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(42031);
                        StudyKind = c;
                        ShowColorDialog(3, 4, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42052), ResourceText.ReadString(40815), -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Relative_Momentum_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StudyKind = c;
                        ShowPickerPage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11191), ResourceText.ReadString(42057), ResourceText.ReadString(11210), ResourceText.ReadString(41815), ResourceText.ReadString(10609), 0, ResourceText.ReadString(11229), ResourceText.ReadString(41201), 0, 1, a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42060), ResourceText.ReadString(16632), -1);
                        StatusLabel.Text = ResourceText.ReadString(6881);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Relative_Strength_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowLabeledPicker(ResourceText.ReadString(10417), 1, ResourceText.ReadString(41815), 0, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42060), ResourceText.ReadString(16632), -1);
                        StudyKind = c;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Relative_Strength_Index_Cutler:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowNotePicker(ResourceText.ReadString(10417), 1, ResourceText.ReadString(41815), 0, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42060), ResourceText.ReadString(16632), -1);
                        StudyKind = c;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.RSI_Up_Down_Average:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowSingleColorPicker(ResourceText.ReadString(10287), 1, ResourceText.ReadString(16588), a, ResourceText.ReadString(11248), Color.GreenYellow, Color.Red, -1);
                        StudyKind = c;
                        StatusLabel.Text = ResourceText.ReadString(42065);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Stochastics:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowColorSelection(ResourceText.ReadString(16568), ResourceText.ReadString(16550), 0, ResourceText.ReadString(16550), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42052), ResourceText.ReadString(40815), -1);
                        StatusLabel.Text = ResourceText.ReadString(42096);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Money_Flow_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowPrimaryView(3, 4, 1, 5, ResourceText.ReadString(40815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(42119);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Dynamic_Momentum_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = ResourceText.ReadString(42152);
                        StudyKind = c;
                        ShowSingleColorOption(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Directional_Trend_Index:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowMessageView(ResourceText.ReadString(42197), ResourceText.ReadString(41897), ResourceText.ReadString(42057), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42202), ResourceText.ReadString(42197), -1);
                        StatusLabel.Text = ResourceText.ReadString(42209);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.MACD:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowFullPicker(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(41201), 0, ResourceText.ReadString(42256), 1, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.MACD_Histogram:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowLabeledPicker(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(41201), 0, ResourceText.ReadString(42256), 1, ResourceText.ReadString(41201), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Aroon_Oscillator:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowColorPickerWithCaptions(3, 4, ResourceText.ReadString(40815), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42261), ResourceText.ReadString(42266), -1);
                        StatusLabel.Text = ResourceText.ReadString(42273);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Aroon:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ApplyThirdLayout(3, 2, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42261), ResourceText.ReadString(42266), -1);
                        StatusLabel.Text = ResourceText.ReadString(7081);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Super_Trend:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowColorPickerWithLabels(ResourceText.ReadString(10569), 3, ResourceText.ReadString(10590), 4, ResourceText.ReadString(10546), 1, ResourceText.ReadString(10643), ResourceText.ReadString(41201), ResourceText.ReadString(10656), ResourceText.ReadString(16802), ResourceText.ReadString(10790), 0, 0, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(7133);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Volume_Weighted_Average_Price:
                    {
                        a = 0;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        RefreshColorChoices(a, 0, 0, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Heikin_Ashi:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        RefreshColorList(a, 0, 0, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Another_Period_Data_Point:
                    {
                        a = 0;
                        ShowCompactMessage(ResourceText.ReadString(10748), 1, ResourceText.ReadString(11271), 2, ResourceText.ReadString(11294), ResourceText.ReadString(10790), 4, 0, a, Color.White, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(42306);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Super_Trend_Buy_Sell_Lines:
                    {
                        a = 0;
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowExtendedPage(ResourceText.ReadString(42357), 3, ResourceText.ReadString(42376), 4, ResourceText.ReadString(42393), 1, ResourceText.ReadString(10643), ResourceText.ReadString(41201), ResourceText.ReadString(11355), ResourceText.ReadString(16802), ResourceText.ReadString(11374), ResourceText.ReadString(10677), ResourceText.ReadString(42414), ResourceText.ReadString(10790), a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Ichimoku_Cloud:
                    {
                        a = 0;
                        RefreshRadioGroup(a, -1);
                        StatusLabel.Text = ResourceText.ReadString(42431);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Swing:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowColorPicker(3, 4, ResourceText.ReadString(16550), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Gann_Swing:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowPickerStandard(3, 4, ResourceText.ReadString(16550), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Swing_Gann:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowColorPickerSecond(3, 4, ResourceText.ReadString(16550), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Prev_Swing_Top:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowPickerAlternate(3, 4, ResourceText.ReadString(16550), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Prev_Swing_Bottom:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowPickerDefaults(3, 4, ResourceText.ReadString(16550), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Parabolic_SAR:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowShortResult(ResourceText.ReadString(10818), 3, ResourceText.ReadString(10858), 4, ResourceText.ReadString(11871), ResourceText.ReadString(42460), ResourceText.ReadString(11884), ResourceText.ReadString(42469), 0, 1, a, Color.White, Color.White, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Anding_of_Signals:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowFullSettings(0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 2, 0, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Oring_Signals:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowDetailedLayout(0, 0, 0, 0, 0, 0, 0, 0, 1, 1, 2, 0, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Signal_Crossover:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowExtendedColorOptions(1, 2, ResourceText.ReadString(10790), 2, 0, 0, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Not_Of_Signal:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowTripleColorOptions(1, 0, 2, 2, 0, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Signal_Last:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ApplyColorLayout(0, 0, 1, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Signal_Reentry:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42476);
                        StudyKind = c;
                        a = 0;
                        ShowExtendedOptions(ResourceText.ReadString(11412), 1, 1, ResourceText.ReadString(11437), 1, 1, ResourceText.ReadString(11458), 1, 1, ResourceText.ReadString(11485), 1, 1, ResourceText.ReadString(11508), 1, ResourceText.ReadString(11533), ResourceText.ReadString(42505), ResourceText.ReadString(11562), ResourceText.ReadString(10790), 1, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Signal_Overbought_Sold:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowBasicLayout(ResourceText.ReadString(10680), 1, ResourceText.ReadString(11587), ResourceText.ReadString(16632), ResourceText.ReadString(11608), 0, 6, ResourceText.ReadString(11623), ResourceText.ReadString(42060), ResourceText.ReadString(11646), 1, 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Signal_Bollinger_Fast:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42512);
                        StudyKind = c;
                        a = 0;
                        ShowResultDetails(ResourceText.ReadString(10379), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(41099), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Bollinger_Slow:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42555);
                        StudyKind = c;
                        a = 0;
                        ShowColorSwatch(ResourceText.ReadString(10379), 1, 0, ResourceText.ReadString(40815), ResourceText.ReadString(41099), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Island_Reversal:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42598);
                        StudyKind = c;
                        a = 0;
                        ReapplyColorPair(a, 2, 0, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Average_CrossOver:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42629);
                        StudyKind = c;
                        a = 0;
                        ShowEntryEditor(ResourceText.ReadString(10417), 1, 0, ResourceText.ReadString(16588), ResourceText.ReadString(11665), ResourceText.ReadString(10677), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_MACD_Crossing_Average:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42656);
                        StudyKind = c;
                        a = 0;
                        ApplySecondLayout(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11700), 0, ResourceText.ReadString(11723), ResourceText.ReadString(41201), ResourceText.ReadString(11750), 0, ResourceText.ReadString(11771), ResourceText.ReadString(42256), ResourceText.ReadString(11796), 0, ResourceText.ReadString(11823), ResourceText.ReadString(41201), ResourceText.ReadString(11854), ResourceText.ReadString(10677), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_MACD_Crossing_Zero:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42705);
                        StudyKind = c;
                        a = 0;
                        ShowSecondStep(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11700), 0, ResourceText.ReadString(11723), ResourceText.ReadString(41201), ResourceText.ReadString(11750), 0, ResourceText.ReadString(11771), ResourceText.ReadString(42256), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Two_Avg_Crossover:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42629);
                        StudyKind = c;
                        a = 0;
                        ShowThirdStep(ResourceText.ReadString(10417), 1, ResourceText.ReadString(12079), 0, ResourceText.ReadString(12104), ResourceText.ReadString(41201), ResourceText.ReadString(12133), ResourceText.ReadString(42256), ResourceText.ReadString(12162), ResourceText.ReadString(10790), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Key_Reveral:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42756);
                        StudyKind = c;
                        a = 0;
                        ApplyColorPair(a, 2, 1, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Key_Reveral_Major:
                    {
                        StatusLabel.Text = ResourceText.ReadString(42795);
                        StudyKind = c;
                        a = 0;
                        ShowMessage(ResourceText.ReadString(11905), ResourceText.ReadString(42846), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Parabolic_SAR:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowFirstStep(ResourceText.ReadString(10818), 3, ResourceText.ReadString(10858), 4, ResourceText.ReadString(11871), ResourceText.ReadString(42460), ResourceText.ReadString(11884), ResourceText.ReadString(42469), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Range_Breakout:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowTextAndNumericFields(ResourceText.ReadString(10287), 1, ResourceText.ReadString(11905), ResourceText.ReadString(40815), ResourceText.ReadString(10735), 0, 2, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StatusLabel.Text = ResourceText.ReadString(42849);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_RSI_Cutting_Avg:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowCompactPage(ResourceText.ReadString(10417), 1, ResourceText.ReadString(11248), ResourceText.ReadString(41815), ResourceText.ReadString(10310), 0, ResourceText.ReadString(11229), ResourceText.ReadString(41201), ResourceText.ReadString(11854), ResourceText.ReadString(10790), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(42892);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_RSI_Over_Bought_Sell:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowDetailedEntry(ResourceText.ReadString(10417), 1, ResourceText.ReadString(41815), ResourceText.ReadString(16632), ResourceText.ReadString(42060), a, ResourceText.ReadString(11210), ResourceText.ReadString(11587), ResourceText.ReadString(11623), 2, 1, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(42937);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_SuperTrend:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowColorResultWithSummary(ResourceText.ReadString(11920), 3, ResourceText.ReadString(11939), 4, ResourceText.ReadString(11956), 1, ResourceText.ReadString(11977), ResourceText.ReadString(41201), ResourceText.ReadString(12000), ResourceText.ReadString(16802), ResourceText.ReadString(11854), ResourceText.ReadString(10790), 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(42994);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Is_SuperTrend_Bearish:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowTextColorSet(ResourceText.ReadString(11920), 3, ResourceText.ReadString(11939), 4, ResourceText.ReadString(11956), 1, ResourceText.ReadString(11977), ResourceText.ReadString(41201), ResourceText.ReadString(12000), ResourceText.ReadString(16802), 1, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Is_SuperTrend_Bullish:
                    {
                        StudyKind = c;
                        a = 0;
                        ShowColorResult(ResourceText.ReadString(11920), 3, ResourceText.ReadString(11939), 4, ResourceText.ReadString(11956), 1, ResourceText.ReadString(11977), ResourceText.ReadString(41201), ResourceText.ReadString(12000), ResourceText.ReadString(16802), 1, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Saudagar_ATT:
                    {
                        StatusLabel.Text = ResourceText.ReadString(8370);
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ApplyDetailLayout(ResourceText.ReadString(11049), 3, ResourceText.ReadString(11309), 4, ResourceText.ReadString(43029), ResourceText.ReadString(16802), ResourceText.ReadString(11332), 1, ResourceText.ReadString(11905), ResourceText.ReadString(16588), ResourceText.ReadString(43056), ResourceText.ReadString(43079), ResourceText.ReadString(43088), 3, ResourceText.ReadString(43111), 4, ResourceText.ReadString(43134), ResourceText.ReadString(10677), 5, 0, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Runaway_Gap:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43163);
                        StudyKind = c;
                        a = 0;
                        ShowTwoColorChoices(3, 4, 2, 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Stoch_Crossing_Average:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43200);
                        StudyKind = c;
                        a = 0;
                        ShowFullDetailsForm(ResourceText.ReadString(10546), 1, ResourceText.ReadString(10569), 3, ResourceText.ReadString(10590), 4, ResourceText.ReadString(43259), 0, ResourceText.ReadString(43276), ResourceText.ReadString(16550), ResourceText.ReadString(43297), ResourceText.ReadString(16568), ResourceText.ReadString(43318), ResourceText.ReadString(16550), ResourceText.ReadString(43347), ResourceText.ReadString(10790), 2, 1, a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42052), ResourceText.ReadString(40815), -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Stoch_Over_Bought_Sell:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43360);
                        StudyKind = c;
                        a = 0;
                        ShowExtendedLayout(ResourceText.ReadString(10546), 1, ResourceText.ReadString(10569), 3, ResourceText.ReadString(10590), 4, ResourceText.ReadString(43259), 0, ResourceText.ReadString(43276), ResourceText.ReadString(16550), ResourceText.ReadString(43297), ResourceText.ReadString(16568), ResourceText.ReadString(43318), ResourceText.ReadString(16550), ResourceText.ReadString(43347), ResourceText.ReadString(10790), 2, 1, a, Color.GreenYellow, Color.Red, ResourceText.ReadString(42052), ResourceText.ReadString(40815), -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.Signal_Swing_Reversal:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43419);
                        StudyKind = c;
                        a = 0;
                        ShowSimplePage(ResourceText.ReadString(43462), 0, (byte) 2, (byte) 1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Active;
                        break;
                    }
                    case TNewStudies.RSquared:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowSecondaryView(1, 2, ResourceText.ReadString(16568), 0, 1, a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(43487);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Noise_Percent_Free_Rate:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowLabeledColorPair(ResourceText.ReadString(43504), 1, ResourceText.ReadString(42505), a, ResourceText.ReadString(43523), Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = ResourceText.ReadString(43538);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Last_Signal_To_Rate:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43573);
                        StudyKind = c;
                        a = 0;
                        ShowAdvancedMessage(ResourceText.ReadString(12183), 0, ResourceText.ReadString(10818), 1, ResourceText.ReadString(12208), ResourceText.ReadString(10790), ResourceText.ReadString(12219), 1, ResourceText.ReadString(12242), ResourceText.ReadString(10790), ResourceText.ReadString(10735), 1, 3, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Last_Two_Singals_To_Rate:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43612);
                        StudyKind = c;
                        a = 0;
                        ApplyPrimaryLayout(ResourceText.ReadString(12259), 0, ResourceText.ReadString(10818), 1, ResourceText.ReadString(12286), 1, ResourceText.ReadString(10858), 1, ResourceText.ReadString(12208), ResourceText.ReadString(10790), ResourceText.ReadString(12219), 1, ResourceText.ReadString(12242), ResourceText.ReadString(10790), ResourceText.ReadString(10735), 1, 3, 1, a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Highest_Rate_Bet_2_Signals:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowColorOptions(ResourceText.ReadString(12313), 1, 0, ResourceText.ReadString(12340), 1, 1, ResourceText.ReadString(12219), 1, 4, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Lowest_Rate_Bet_2_Signals:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowColorSet(ResourceText.ReadString(12313), 1, 0, ResourceText.ReadString(12340), 1, 1, ResourceText.ReadString(12219), 1, 4, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Volatility_Trail_StopLoss_in_Rs:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowAlternateLayout(ResourceText.ReadString(12313), 0, 1, ResourceText.ReadString(12340), 0, 0, ResourceText.ReadString(12367), 1, ResourceText.ReadString(43657), 1, ResourceText.ReadString(10628), ResourceText.ReadString(16802), 4, 1, a, Color.White, Color.White, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                    {
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        a = 0;
                        ShowFullOptions(ResourceText.ReadString(12313), 1, 0, ResourceText.ReadString(12340), 1, 1, ResourceText.ReadString(12367), 1, ResourceText.ReadString(12219), 1, ResourceText.ReadString(12423), 3, ResourceText.ReadString(12446), 4, ResourceText.ReadString(10628), ResourceText.ReadString(16802), 4, 1, a, Color.White, Color.White, -1, default(OptionalArgType));
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Strategy_Basic:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43680);
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        LoadSettingsPanel(6, 6, 1, 1, 1, 0, 0, 0, 0f, 1, 14f, 5f, 3f, 6f, 0f, 10f, 0, 5, 1, a, Color.LimeGreen, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Strategy_Pro:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43709);
                        StudyKind = c;
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        LoadEffectValues(0, 0, 0, 0, 1, 2, 0, 0, 0, 0, 0, 0, 2, 1, 1, 1f, 0f, 0f, 0f, 0f, 0f, 0, 1, 0f, 1, 0f, 0f, 0f, 5, 1, a, Color.LimeGreen, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.XavierTGS:
                    {
                        StatusLabel.Text = ResourceText.ReadString(43734);
                        StudyKind = c;
                        a = 0;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.ATR:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowAllOptions(3, 4, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.ATR_Percent:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowDateOptions(3, 4, 1, ResourceText.ReadString(41815), a, Color.GreenYellow, Color.Red, -1, default(OptionalArgType));
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Historical_Volatility:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        ShowSimpleColorPrompt(ResourceText.ReadString(43504), 1, ResourceText.ReadString(41815), a, ResourceText.ReadString(43755), Color.GreenYellow, Color.Red, -1);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.On_Balance_Volume:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        ReloadColorItems(a, 0, 0, Color.GreenYellow, Color.Red, -1);
                        StudyKind = c;
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                    case TNewStudies.Value_Traded:
                    {
                        a = GetLastRadioIndex(Controls.OptionGroup);
                        StatusLabel.Text = c.ToString().Replace('_', ' ');
                        StudyKind = c;
                        ShowColorPairPrompt(1, a, Color.GreenYellow, Color.Red, -1);
                        StudyFilterState = ActivationState.Inactive;
                        break;
                    }
                }
                chartForm.broadCastConverter.StudyTag = (int) c;
                e = !(a == -1);
                if (!e) CheckRadioByIndex(Controls.OptionGroup, 4);
            }
        }
    }
}
