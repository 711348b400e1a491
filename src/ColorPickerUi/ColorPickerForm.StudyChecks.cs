/*
 * Decides whether a chosen study passes this form's check, based on whether the chart's broadcast
 * converter is live and which study was chosen. It also checks whether a piece of text parses as a
 * float. The study check changes state: for the listed studies it sets IsLoaded, so calling it is
 * not a pure query.
 */
using System.Windows.Forms;

namespace ColorPickerUi
{
  internal partial class ColorPickerForm : Form
  {
    /// <summary>
    /// Returns false whenever the converter is not live. When it is live, returns true only for
    /// studies outside the listed cases.
    /// </summary>
    private bool IsStudySupported(CalmeTra.TNewStudies study)
    {
      bool flag;
      // This test comes first, so when the converter is not live IsLoaded is left unchanged, even
      // for a listed study.
      if (!this.chartForm.broadCastConverter.IsLive)
      {
        flag = false;
      }
      else
      {
        switch (study)
        {
          case CalmeTra.TNewStudies.Average_Adaptive:
          case CalmeTra.TNewStudies.Average:
          case CalmeTra.TNewStudies.Average_Chande_Vidya:
          case CalmeTra.TNewStudies.Two_Averages:
          case CalmeTra.TNewStudies.Three_Averages:
          case CalmeTra.TNewStudies.ATR_Band:
          case CalmeTra.TNewStudies.Average_Band:
          case CalmeTra.TNewStudies.Band_Bollinger:
          case CalmeTra.TNewStudies.High_Low_Band:
          case CalmeTra.TNewStudies.Keltner_Channel:
          case CalmeTra.TNewStudies.Avg_Directional_Movement:
          case CalmeTra.TNewStudies.Directional_Movement_Index_Rating:
          case CalmeTra.TNewStudies.Chande_Range_Action_Verification_Index:
          case CalmeTra.TNewStudies.Chande_Momentum_Oscillator:
          case CalmeTra.TNewStudies.Commodity_Channel_Index:
          case CalmeTra.TNewStudies.Q_Stick:
          case CalmeTra.TNewStudies.Rate_of_Change_Abs:
          case CalmeTra.TNewStudies.Rate_of_Change_Percent:
          case CalmeTra.TNewStudies.Trix:
          case CalmeTra.TNewStudies.William_PercentR:
          case CalmeTra.TNewStudies.Relative_Strength_Index:
          case CalmeTra.TNewStudies.Stochastics:
          case CalmeTra.TNewStudies.Relative_Momentum_Index:
          case CalmeTra.TNewStudies.Relative_Strength_Index_Cutler:
          case CalmeTra.TNewStudies.RSI_Up_Down_Average:
          case CalmeTra.TNewStudies.Directional_Trend_Index:
          case CalmeTra.TNewStudies.MACD_Histogram:
          case CalmeTra.TNewStudies.MACD:
          case CalmeTra.TNewStudies.Volume_Weighted_Average_Price:
          case CalmeTra.TNewStudies.Swing:
          case CalmeTra.TNewStudies.Parabolic_SAR:
          case CalmeTra.TNewStudies.Signal_Crossover:
          case CalmeTra.TNewStudies.Signal_Overbought_Sold:
          case CalmeTra.TNewStudies.Noise_Percent_Free_Rate:
          case CalmeTra.TNewStudies.ATR:
          case CalmeTra.TNewStudies.ATR_Percent:
          case CalmeTra.TNewStudies.Value_Traded:
          case CalmeTra.TNewStudies.On_Balance_Volume:
            flag = false;
            // This only ever sets IsLoaded to true, never back to false, and only on the live
            // path.
            this.IsLoaded = true;
            break;
          default:
            // Any other enum value takes this branch, including an integer cast to the enum that
            // has no named member.
            flag = true;
            break;
        }
      }
      return flag;
    }

    private static bool IsNumericText(string text)
    {
      float single1;
      // TryParse uses the current culture, so whether "1,5" or "1.5" is accepted depends on
      // locale; null or empty text gives false rather than throwing.
      return float.TryParse(text, out single1);
    }
  }
}
