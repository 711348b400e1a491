/*
 * Maps the form's current StudyKind value to a display label by choosing one integer key per
 * enumeration member and fetching the matching string from EmbeddedStringTable. GetStudyLabel is a
 * single switch that reads StudyKind once, makes at most one ReadString call, and returns that
 * string, or null when the value has no case. Nothing is written to the form, so the only shared
 * input is StudyKind, and the label reflects whatever that member holds when the call is made. A
 * study kind added to the enumeration gets a label only once a case for it is added here; until
 * then this method returns null for it.
 */
using System.Windows.Forms;
using nsoftware.IPWorks;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using CalmeTra;

namespace ColorPickerUi
{
    internal partial class ColorPickerForm:
        System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns the label for StudyKind. Callers must handle null, because there is no default
        /// branch: any StudyKind value without a matching case leaves res at its initial null, and
        /// so does a number cast into the enum that names no member. For example, with StudyKind
        /// equal to ATR the switch reaches the case that calls ReadString(8906) and returns what
        /// that call gives. A kind absent from the list returns null without calling ReadString at
        /// all.
        /// </summary>
        public string GetStudyLabel()
        {
            // Starts as null so the unmatched path has a defined result. Each case overwrites it
            // once and then breaks, so at most one assignment happens per call.
            string res = null;
            // StudyKind is evaluated a single time, before any label is compared, so the branch is
            // fixed by the value read here. The C# compiler rejects two case labels with the same
            // constant value, so each enumeration value maps to one key at most.
            switch (this.StudyKind)
            {
                #region Indicators
                // Every case has the same shape: a literal key passed to ReadString, the result
                // stored in res, then break. C# does not allow control to fall from one non-empty
                // case into the next, so a case cannot drop its break to share the following
                // case's key. The region markers around these cases only fold the editor view; all
                // of them belong to this one switch.
                case CalmeTra.TNewStudies.Average_Adaptive:
                    res = EmbeddedStringTable.ReadString(4087);
                    break;
                // Case labels are matched by value, not by position, so reordering these cases
                // would not change which label any study receives.
                case CalmeTra.TNewStudies.Average:
                    res = EmbeddedStringTable.ReadString(4119);
                    break;
                case CalmeTra.TNewStudies.Average_Chande_Vidya:
                    res = EmbeddedStringTable.ReadString(4135);
                    break;
                case CalmeTra.TNewStudies.Average_Triangular:
                    res = EmbeddedStringTable.ReadString(4159);
                    break;
                case CalmeTra.TNewStudies.Average_Wilder_Smoothening:
                    res = EmbeddedStringTable.ReadString(4179);
                    break;
                case CalmeTra.TNewStudies.Average_Traded_Price:
                    res = EmbeddedStringTable.ReadString(4199);
                    break;
                case CalmeTra.TNewStudies.Two_Averages:
                    res = EmbeddedStringTable.ReadString(4210);
                    break;
                case CalmeTra.TNewStudies.Three_Averages:
                    res = EmbeddedStringTable.ReadString(4242);
                    break;
                case CalmeTra.TNewStudies.Double_Exponential_Moving_Average:
                    res = EmbeddedStringTable.ReadString(4262);
                    break;
                // Keys are plain literals and none is computed from another, so changing the
                // number in one case affects only that study's label.
                case CalmeTra.TNewStudies.ATR_Band:
                    res = EmbeddedStringTable.ReadString(4282);
                    break;
                case CalmeTra.TNewStudies.Average_Band:
                    res = EmbeddedStringTable.ReadString(4314);
                    break;
                case CalmeTra.TNewStudies.Band_Bollinger:
                    res = EmbeddedStringTable.ReadString(4346);
                    break;
                case CalmeTra.TNewStudies.Band_Percentage:
                    res = EmbeddedStringTable.ReadString(4366);
                    break;
                case CalmeTra.TNewStudies.High_Low_Band:
                    res = EmbeddedStringTable.ReadString(4378);
                    break;
                case CalmeTra.TNewStudies.Keltner_Channel:
                    res = EmbeddedStringTable.ReadString(4390);
                    break;
                case CalmeTra.TNewStudies.Linear_Regression:
                    res = EmbeddedStringTable.ReadString(4426);
                    break;
                case CalmeTra.TNewStudies.Percent_Band:
                    res = EmbeddedStringTable.ReadString(4438);
                    break;
                // Days_High and Days_Low each have their own key (4946 and 4970), even though
                // their numbers sit well above those of the cases just before them. The lookup
                // does not depend on keys being in order.
                case CalmeTra.TNewStudies.Days_High:
                    res = EmbeddedStringTable.ReadString(4946);
                    break;
                case CalmeTra.TNewStudies.Days_Low:
                    res = EmbeddedStringTable.ReadString(4970);
                    break;

                // The key here does not continue the numeric run of the cases around it, and the
                // next case drops back to 4502. Each key is passed to ReadString exactly as
                // written, so the order of the numbers has no bearing on the result.
                case CalmeTra.TNewStudies.Equal_To_Lines:
                    res = EmbeddedStringTable.ReadString(45505);
                    break;
                case CalmeTra.TNewStudies.Binary_Operations:
                    res = EmbeddedStringTable.ReadString(4502);
                    break;
                // The Line and Level variants of Above, Below and Cut are separate enumeration
                // members with separate keys. For example, Above_Line reads 4530 and Above_Level
                // reads 4570, so changing one leaves the other unchanged.
                case CalmeTra.TNewStudies.Above_Line:
                    res = EmbeddedStringTable.ReadString(4530);
                    break;
                case CalmeTra.TNewStudies.Above_Level:
                    res = EmbeddedStringTable.ReadString(4570);
                    break;
                case CalmeTra.TNewStudies.Below_Line:
                    res = EmbeddedStringTable.ReadString(4614);
                    break;
                case CalmeTra.TNewStudies.Below_Level:
                    res = EmbeddedStringTable.ReadString(4654);
                    break;
                case CalmeTra.TNewStudies.Cut_Line_Up:
                    res = EmbeddedStringTable.ReadString(4698);
                    break;
                case CalmeTra.TNewStudies.Cut_Level_Up:
                    res = EmbeddedStringTable.ReadString(4738);
                    break;
                case CalmeTra.TNewStudies.Cut_Line_Down:
                    res = EmbeddedStringTable.ReadString(4782);
                    break;
                case CalmeTra.TNewStudies.Cut_Level_Down:
                    res = EmbeddedStringTable.ReadString(4830);
                    break;
                case CalmeTra.TNewStudies.Move_Up:
                    res = EmbeddedStringTable.ReadString(4882);
                    break;
                case CalmeTra.TNewStudies.Move_Down:
                    res = EmbeddedStringTable.ReadString(4910);
                    break;
                // The cases for combinations and arithmetic on lines follow. Each member again
                // gets a distinct key, so no two of these studies can end up sharing a string
                // through this method.
                case CalmeTra.TNewStudies.Average_of_Lines:
                    res = EmbeddedStringTable.ReadString(4990);
                    break;
                case CalmeTra.TNewStudies.Cumm_Avg_Of_Line:
                    res = EmbeddedStringTable.ReadString(5034);
                    break;
                case CalmeTra.TNewStudies.Cumm_Sum_Of_Line:
                    res = EmbeddedStringTable.ReadString(5090);
                    break;
                case CalmeTra.TNewStudies.Diff_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5146);
                    break;
                case CalmeTra.TNewStudies.Highest_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5182);
                    break;
                case CalmeTra.TNewStudies.Line_Absolute:
                    res = EmbeddedStringTable.ReadString(5218);
                    break;
                case CalmeTra.TNewStudies.Line_Addition:
                    res = EmbeddedStringTable.ReadString(5270);
                    break;
                case CalmeTra.TNewStudies.Line_Division:
                    res = EmbeddedStringTable.ReadString(5302);
                    break;
                case CalmeTra.TNewStudies.Line_Multiple:
                    res = EmbeddedStringTable.ReadString(5334);
                    break;
                case CalmeTra.TNewStudies.Line_Raise_To:
                    res = EmbeddedStringTable.ReadString(5366);
                    break;
                case CalmeTra.TNewStudies.Line_Subtraction:
                    res = EmbeddedStringTable.ReadString(5406);
                    break;
                case CalmeTra.TNewStudies.Lowest_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5438);
                    break;
                case CalmeTra.TNewStudies.Multiply_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5474);
                    break;
                case CalmeTra.TNewStudies.Pcnt_Change_of_Line_Extended:
                    res = EmbeddedStringTable.ReadString(5518);
                    break;
                case CalmeTra.TNewStudies.Ratio_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5576);
                    break;
                case CalmeTra.TNewStudies.Sum_Of_Lines:
                    res = EmbeddedStringTable.ReadString(5628);
                    break;
                case CalmeTra.TNewStudies.Carry_Forward_Rate:
                    res = EmbeddedStringTable.ReadString(5672);
                    break;
                case CalmeTra.TNewStudies.Carry_Backward_Rate:
                    res = EmbeddedStringTable.ReadString(5724);
                    break;
                case CalmeTra.TNewStudies.Line_Performance:
                    res = EmbeddedStringTable.ReadString(5780);
                    break;
                case CalmeTra.TNewStudies.Percentage_of_Line:
                    res = EmbeddedStringTable.ReadString(5844);
                    break;
                case CalmeTra.TNewStudies.Composite_Line:
                    res = EmbeddedStringTable.ReadString(5868);
                    break;
                case CalmeTra.TNewStudies.Two_Lines:
                    res = EmbeddedStringTable.ReadString(5885);
                    break;
                // Sum_of_Lines10 is a different member from Sum_Of_Lines and has a different key
                // (5921 against 5628). Editing either one changes only its own label.
                case CalmeTra.TNewStudies.Sum_of_Lines10:
                    res = EmbeddedStringTable.ReadString(5921);
                    break;
                case CalmeTra.TNewStudies.Level_Lines:
                    res = EmbeddedStringTable.ReadString(5957);
                    break;
                // Max_of_Lines10 and Min_of_Lines10 likewise have keys of their own (6001 and
                // 6033), separate from Highest_Of_Lines (5182) and Lowest_Of_Lines (5438).
                case CalmeTra.TNewStudies.Max_of_Lines10:
                    res = EmbeddedStringTable.ReadString(6001);
                    break;
                case CalmeTra.TNewStudies.Min_of_Lines10:
                    res = EmbeddedStringTable.ReadString(6033);
                    break;
                case CalmeTra.TNewStudies.Shift_of_Line:
                    res = EmbeddedStringTable.ReadString(6065);
                    break;
                case CalmeTra.TNewStudies.Range_Highest:
                    res = EmbeddedStringTable.ReadString(6113);
                    break;
                case CalmeTra.TNewStudies.Range_Lowest:
                    res = EmbeddedStringTable.ReadString(6169);
                    break;
                case CalmeTra.TNewStudies.Range_Up_Count:
                    res = EmbeddedStringTable.ReadString(6221);
                    break;
                case CalmeTra.TNewStudies.Range_Down_Count:
                    res = EmbeddedStringTable.ReadString(6273);
                    break;
                case CalmeTra.TNewStudies.Range_Prcnt_Up_Lowest:
                    res = EmbeddedStringTable.ReadString(6333);
                    break;
                case CalmeTra.TNewStudies.Range_Prcnt_Down_Highest:
                    res = EmbeddedStringTable.ReadString(6397);
                    break;
                case CalmeTra.TNewStudies.Period_Percent_Range:
                    res = EmbeddedStringTable.ReadString(6473);
                    break;
                // The three between-dates cases use keys 6541, 6569 and 6597. Like every other
                // case, each performs a single lookup and exits the switch.
                case CalmeTra.TNewStudies.Summation_between_Dates:
                    res = EmbeddedStringTable.ReadString(6541);
                    break;
                case CalmeTra.TNewStudies.Highest_between_Dates:
                    res = EmbeddedStringTable.ReadString(6569);
                    break;
                case CalmeTra.TNewStudies.Lowest_between_Dates:
                    res = EmbeddedStringTable.ReadString(6597);
                    break;
                case CalmeTra.TNewStudies.Avg_Directional_Movement:
                    res = EmbeddedStringTable.ReadString(6625);
                    break;
                case CalmeTra.TNewStudies.Directional_Movement_Index_Rating:
                    res = EmbeddedStringTable.ReadString(6641);
                    break;
                case CalmeTra.TNewStudies.Chande_Range_Action_Verification_Index:
                    res = EmbeddedStringTable.ReadString(6661);
                    break;
                case CalmeTra.TNewStudies.Chande_Momentum_Oscillator:
                    res = EmbeddedStringTable.ReadString(6681);
                    break;
                case CalmeTra.TNewStudies.Commodity_Channel_Index:
                    res = EmbeddedStringTable.ReadString(6697);
                    break;
                case CalmeTra.TNewStudies.Q_Stick:
                    res = EmbeddedStringTable.ReadString(6713);
                    break;
                case CalmeTra.TNewStudies.Rate_of_Change_Abs:
                    res = EmbeddedStringTable.ReadString(6741);
                    break;
                case CalmeTra.TNewStudies.Rate_of_Change_Percent:
                    res = EmbeddedStringTable.ReadString(6761);
                    break;
                case CalmeTra.TNewStudies.Trix:
                    res = EmbeddedStringTable.ReadString(6781);
                    break;
                case CalmeTra.TNewStudies.William_PercentR:
                    res = EmbeddedStringTable.ReadString(6801);
                    break;
                case CalmeTra.TNewStudies.Relative_Strength_Index:
                    res = EmbeddedStringTable.ReadString(6841);
                    break;
                case CalmeTra.TNewStudies.Stochastics:
                    res = EmbeddedStringTable.ReadString(6857);
                    break;
                case CalmeTra.TNewStudies.Relative_Momentum_Index:
                    res = EmbeddedStringTable.ReadString(6881);
                    break;
                case CalmeTra.TNewStudies.Relative_Strength_Index_Cutler:
                    res = EmbeddedStringTable.ReadString(6897);
                    break;
                case CalmeTra.TNewStudies.RSI_Up_Down_Average:
                    res = EmbeddedStringTable.ReadString(6937);
                    break;
                case CalmeTra.TNewStudies.Money_Flow_Index:
                    res = EmbeddedStringTable.ReadString(6989);
                    break;
                case CalmeTra.TNewStudies.Dynamic_Momentum_Index:
                    res = EmbeddedStringTable.ReadString(7005);
                    break;
                case CalmeTra.TNewStudies.Directional_Trend_Index:
                    res = EmbeddedStringTable.ReadString(7021);
                    break;
                case CalmeTra.TNewStudies.MACD_Histogram:
                    res = EmbeddedStringTable.ReadString(7037);
                    break;
                case CalmeTra.TNewStudies.MACD:
                    res = EmbeddedStringTable.ReadString(7061);
                    break;
                case CalmeTra.TNewStudies.Aroon:
                    res = EmbeddedStringTable.ReadString(7081);
                    break;
                case CalmeTra.TNewStudies.Aroon_Oscillator:
                    res = EmbeddedStringTable.ReadString(7105);
                    break;
                case CalmeTra.TNewStudies.Super_Trend:
                    res = EmbeddedStringTable.ReadString(7133);
                    break;
                case CalmeTra.TNewStudies.Heikin_Ashi:
                    res = EmbeddedStringTable.ReadString(7181);
                    break;
                case CalmeTra.TNewStudies.Volume_Weighted_Average_Price:
                    res = EmbeddedStringTable.ReadString(7204);
                    break;
                case CalmeTra.TNewStudies.Another_Period_Data_Point:
                    res = EmbeddedStringTable.ReadString(7213);
                    break;
                case CalmeTra.TNewStudies.Super_Trend_Buy_Sell_Lines:
                    res = EmbeddedStringTable.ReadString(7281);
                    break;
                case CalmeTra.TNewStudies.Ichimoku_Cloud:
                    res = EmbeddedStringTable.ReadString(7337);
                    break;
                case CalmeTra.TNewStudies.Swing:
                    res = EmbeddedStringTable.ReadString(7354);
                    break;
                // Gann_Swing and Swing_Gann are two distinct enumeration members with different
                // keys (7378 and 7418). Swapping their keys would swap the labels they show.
                case CalmeTra.TNewStudies.Gann_Swing:
                    res = EmbeddedStringTable.ReadString(7378);
                    break;
                case CalmeTra.TNewStudies.Swing_Gann:
                    res = EmbeddedStringTable.ReadString(7418);
                    break;
                case CalmeTra.TNewStudies.Prev_Swing_Top:
                    res = EmbeddedStringTable.ReadString(7458);
                    break;
                case CalmeTra.TNewStudies.Prev_Swing_Bottom:
                    res = EmbeddedStringTable.ReadString(7498);
                    break;
                case CalmeTra.TNewStudies.Parabolic_SAR:
                    res = EmbeddedStringTable.ReadString(7538);
                    break;
                case CalmeTra.TNewStudies.Anding_of_Signals:
                    res = EmbeddedStringTable.ReadString(7554);
                    break;
                case CalmeTra.TNewStudies.Oring_Signals:
                    res = EmbeddedStringTable.ReadString(7598);
                    break;
                // Not_Of_Signal reads key 7700 although it is listed before Signal_Crossover
                // (7632) and Signal_Last (7668). The position of a case never affects which key it
                // passes, so the difference between listing order and key order has no effect at
                // run time.
                case CalmeTra.TNewStudies.Not_Of_Signal:
                    res = EmbeddedStringTable.ReadString(7700);
                    break;
                case CalmeTra.TNewStudies.Signal_Crossover:
                    res = EmbeddedStringTable.ReadString(7632);
                    break;
                case CalmeTra.TNewStudies.Signal_Last:
                    res = EmbeddedStringTable.ReadString(7668);
                    break;
                case CalmeTra.TNewStudies.Signal_Reentry:
                    res = EmbeddedStringTable.ReadString(7744);
                    break;
                case CalmeTra.TNewStudies.Signal_Overbought_Sold:
                    res = EmbeddedStringTable.ReadString(7772);
                    break;
                case CalmeTra.TNewStudies.Signal_Bollinger_Fast:
                    res = EmbeddedStringTable.ReadString(7791);
                    break;
                case CalmeTra.TNewStudies.Signal_Bollinger_Slow:
                    res = EmbeddedStringTable.ReadString(7827);
                    break;
                case CalmeTra.TNewStudies.Island_Reversal:
                    res = EmbeddedStringTable.ReadString(7863);
                    break;
                case CalmeTra.TNewStudies.Average_CrossOver:
                    res = EmbeddedStringTable.ReadString(7882);
                    break;
                case CalmeTra.TNewStudies.Signal_MACD_Crossing_Average:
                    res = EmbeddedStringTable.ReadString(7918);
                    break;
                case CalmeTra.TNewStudies.Signal_MACD_Crossing_Zero:
                    res = EmbeddedStringTable.ReadString(7958);
                    break;
                // Signal_Key_Reveral and Signal_Key_Reveral_Major are matched by their exact
                // enumeration names, with keys 8014 and 8027. Their spelling is used as it stands
                // in the enumeration.
                case CalmeTra.TNewStudies.Signal_Key_Reveral:
                    res = EmbeddedStringTable.ReadString(8014);
                    break;
                case CalmeTra.TNewStudies.Signal_Key_Reveral_Major:
                    res = EmbeddedStringTable.ReadString(8027);
                    break;
                case CalmeTra.TNewStudies.Signal_Parabolic_SAR:
                    res = EmbeddedStringTable.ReadString(8075);
                    break;
                // This case reads 13122, outside the 8000s run of the surrounding signal cases.
                // The value goes to ReadString unchanged, like every other key.
                case CalmeTra.TNewStudies.Signal_Range_Breakout:
                    res = EmbeddedStringTable.ReadString(13122);
                    break;
                case CalmeTra.TNewStudies.Signal_RSI_Cutting_Avg:
                    res = EmbeddedStringTable.ReadString(8103);
                    break;
                case CalmeTra.TNewStudies.Signal_RSI_Over_Bought_Sell:
                    res = EmbeddedStringTable.ReadString(8143);
                    break;
                case CalmeTra.TNewStudies.Signal_SuperTrend:
                    res = EmbeddedStringTable.ReadString(8183);
                    break;
                // The bearish and bullish SuperTrend checks are separate members reading 8195 and
                // 8235, apart from Signal_SuperTrend at 8183.
                case CalmeTra.TNewStudies.Is_SuperTrend_Bearish:
                    res = EmbeddedStringTable.ReadString(8195);
                    break;
                case CalmeTra.TNewStudies.Is_SuperTrend_Bullish:
                    res = EmbeddedStringTable.ReadString(8235);
                    break;
                case CalmeTra.TNewStudies.Signal_Stoch_Crossing_Average:
                    res = EmbeddedStringTable.ReadString(8263);
                    break;
                case CalmeTra.TNewStudies.Signal_Stoch_Over_Bought_Sell:
                    res = EmbeddedStringTable.ReadString(8315);
                    break;
                case CalmeTra.TNewStudies.Signal_Runaway_Gap:
                    res = EmbeddedStringTable.ReadString(8351);
                    break;
                case CalmeTra.TNewStudies.Signal_Swing_Reversal:
                    res = EmbeddedStringTable.ReadString(8395);
                    break;
                case CalmeTra.TNewStudies.Signal_Two_Avg_Crossover:
                    res = EmbeddedStringTable.ReadString(8431);
                    break;
                case CalmeTra.TNewStudies.RSquared:
                    res = EmbeddedStringTable.ReadString(8483);
                    break;
                case CalmeTra.TNewStudies.Noise_Percent_Free_Rate:
                    res = EmbeddedStringTable.ReadString(8499);
                    break;
                // These two cases read 13186 and 13234, again outside the surrounding numeric run,
                // while the next two cases return to 8679 and 8739. Each case still performs
                // exactly one lookup.
                case CalmeTra.TNewStudies.Last_Signal_To_Rate:
                    res = EmbeddedStringTable.ReadString(13186);
                    break;
                case CalmeTra.TNewStudies.Last_Two_Singals_To_Rate:
                    res = EmbeddedStringTable.ReadString(13234);
                    break;
                case CalmeTra.TNewStudies.Highest_Rate_Bet_2_Signals:
                    res = EmbeddedStringTable.ReadString(8679);
                    break;
                case CalmeTra.TNewStudies.Lowest_Rate_Bet_2_Signals:
                    res = EmbeddedStringTable.ReadString(8739);
                    break;
                case CalmeTra.TNewStudies.Volatility_Trail_StopLoss_in_Rs:
                    res = EmbeddedStringTable.ReadString(8795);
                    break;
                case CalmeTra.TNewStudies.Volatility_Trail_Stoploss_in_Pcnt:
                    res = EmbeddedStringTable.ReadString(8819);
                    break;

                // The blank lines around the strategy cases are spacing only. Strategy_Basic
                // (8852) and Strategy_Pro (8881) are ordinary cases of the same switch and behave
                // like all the others.
                case CalmeTra.TNewStudies.Strategy_Basic:
                    res = EmbeddedStringTable.ReadString(8852);
                    break;

                case CalmeTra.TNewStudies.Strategy_Pro:
                    res = EmbeddedStringTable.ReadString(8881);
                    break;
                case CalmeTra.TNewStudies.ATR:
                    res = EmbeddedStringTable.ReadString(8906);
                    break;
                case CalmeTra.TNewStudies.ATR_Percent:
                    res = EmbeddedStringTable.ReadString(8922);
                    break;
                case CalmeTra.TNewStudies.Historical_Volatility:
                    res = EmbeddedStringTable.ReadString(8942);
                    break;
                case CalmeTra.TNewStudies.On_Balance_Volume:
                    res = EmbeddedStringTable.ReadString(8979);
                    break;
                // Value_Traded reads 8954, a smaller number than the 8979 used by
                // On_Balance_Volume just above it. Because case order is irrelevant, this is the
                // last case listed but not the highest key.
                case CalmeTra.TNewStudies.Value_Traded:
                    res = EmbeddedStringTable.ReadString(8954);
                    break;

                #endregion
            }
            // Returns the single looked-up string, or null if no case ran. The method does not
            // inspect the value ReadString produced, so whatever that call returned is passed to
            // the caller unchanged.
            return res;
        }
    }

}
