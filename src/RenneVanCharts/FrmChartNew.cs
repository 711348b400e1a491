using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
namespace CalmeTra
{
    public partial class FrmChartNew : Form
    {
        private void CalculateVwap(int i, int j)
        {
            int num4;
            try
            {
                float[] numArray;
                long num = 0L;
                double num2 = 0.0;
                numArray = new float[this.Bars.Length];
                float[] numArray2 = new float[this.Bars.Length];

                var simpInd = this.Indicators[i].Results[j];
                simpInd.Indicator = new float[this.Bars.Length];
                int num3 = Math.Min(this.FNextRHSBarTick + 1, this.LastVisibleRecord);

                for (num4 = 0; num4 < num3; num4++)
                {
                    numArray[num4] = (((this.Bars[num4].High + this.Bars[num4].Low) + this.Bars[num4].Close) + this.Bars[num4].Close) / 4f * ((float)this.Bars[num4].Volume);
                }

                simpInd.Indicator[0] = (((this.Bars[0].High + this.Bars[0].Low) + this.Bars[0].Close) + this.Bars[0].Close) / 4f;
                num = this.Bars[0].Volume;
                num2 = numArray[0];

                for (num4 = 1; num4 < num3; num4++)
                {
                    if ((num4 + 1) == num3)
                    {
                        continue;
                    }

                    if (this.IsDifferentDay(this.Bars[num4 - 1].Timestamp, this.Bars[num4].Timestamp))
                    {
                        //averaging will be only for intraday, 24 hour will be different
                        num = this.Bars[num4].Volume;
                        num2 = numArray[num4];
                        simpInd.Indicator[num4] = ((float)num2) / ((float)num);
                    }
                    else
                    {
                        num += this.Bars[num4].Volume;
                        num2 += numArray[num4];
                        simpInd.Indicator[num4] = ((float)num2) / ((float)num);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private bool IsDifferentDay(int WorkingOri1, int WorkingOri2)
        {
            bool flag = false;

            int day1 = WorkingOri1 / 86400;
            int day2 = WorkingOri2 / 86400;

            if (day2 != day1)
            {
                flag = true;
            }

            return flag;
        }

        private void CalculateTypicalPrice(int p, int j)
        {
            int UpperBound;

            Indicators[p].Results[j].Indicator = new float[Bars.Length];
            UpperBound = Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);

            for (int i = 0; i < UpperBound; i++)
                Indicators[p].Results[j].Indicator[i] = (Bars[i].High + Bars[i].Low + Bars[i].Close + Bars[i].Close) / 4f;
        }

        private void CalculateRsi(int r, int b, float[] calcHigh, float[] calcLow, float[] calcClose, float[] calcPriceAppreciation)
        {
            float[] calcTypicalHLC = new float[FNextRHSBarTick + 1];
            float[] prosVolTypicalHCL = new float[FNextRHSBarTick + 1];
            float[] negVolTypicalHCL = new float[FNextRHSBarTick + 1];

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                if (i == 0)
                    continue;
                if (calcTypicalHLC[i] > calcTypicalHLC[i - 1])
                    prosVolTypicalHCL[i] = calcTypicalHLC[i] * calcPriceAppreciation[i];
                else
                    negVolTypicalHCL[i] = calcTypicalHLC[i] * calcPriceAppreciation[i];
            }

            CalculateSMA(r, b, this.Series[r].Inputs.Length, 0, prosVolTypicalHCL);
            float[] firstIndicatorResult = this.Indicators[r].Results[b].Indicator;

            CalculateSMA(r, b, this.Series[r].Inputs.Length, 0, negVolTypicalHCL);
            float[] secondIndicatorResult = this.Indicators[r].Results[b].Indicator;

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = firstIndicatorResult[i] / secondIndicatorResult[i];
                this.Indicators[r].Results[b].Indicator[i] = 100f - (100f / (1f + calcTypicalHLC[i]));
            }
        }

        private void CalculateMfi(int r, int b, float[] calcHigh, float[] calcLow, float[] calcClose, long[] calcVolume)
        {
            float[] calcTypicalHLC = new float[FNextRHSBarTick + 1];
            float[] posMoneyFlow = new float[FNextRHSBarTick + 1];
            float[] negMoneyFlow = new float[FNextRHSBarTick + 1];

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            for (int i = 1; i <= FNextRHSBarTick; i++)
            {
                if (calcTypicalHLC[i] > calcTypicalHLC[i - 1])
                    posMoneyFlow[i] = calcTypicalHLC[i] * calcVolume[i];
                else
                    negMoneyFlow[i] = calcTypicalHLC[i] * calcVolume[i];
            }

            CalculateSMA(r, b, this.Series[r].Inputs.Length, 0, posMoneyFlow);
            float[] positiveAverage = this.Indicators[r].Results[b].Indicator;

            CalculateSMA(r, b, this.Series[r].Inputs.Length, 0, negMoneyFlow);
            float[] negativeAverage = this.Indicators[r].Results[b].Indicator;

            for (int i = 0; i <= FNextRHSBarTick; i++)
            {
                calcTypicalHLC[i] = positiveAverage[i] / negativeAverage[i];
                this.Indicators[r].Results[b].Indicator[i] = 100f - (100f / (1f + calcTypicalHLC[i]));
                if (this.Indicators[r].Results[b].Indicator[i] == 0f)
                    this.Indicators[r].Results[b].Indicator[i] = float.NaN;
            }
        }

        private void CalculateCci(int p, int b, float[] calcHigh, float[] calcLow, float[] calcClose)
        {
            float deviationFactor = 0.015f / Series[p].Inputs.Period;

            if (FNextRHSBarTick < Series[p].Inputs.Period)
                return;

            int upperBound = FNextRHSBarTick + 1;
            float[] typicalPrices = new float[Bars.Length];

            for (int i = 0; i < upperBound; i++)
            {
                typicalPrices[i] = (calcHigh[i] + calcLow[i] + calcClose[i]) / 3f;
            }

            CalculateSMA(p, b, Series[p].Inputs.Period, 0, typicalPrices);

            float[] averages = new float[Bars.Length];
            Array.Copy(Indicators[p].Results[b].Indicator, averages, averages.Length);

            for (int i = Series[p].Inputs.Period - 1; i < upperBound; i++)
            {
                float deviationSum = 0f;

                for (int k = 0; k < Series[p].Inputs.Period; k++)
                {
                    deviationSum += Math.Abs(typicalPrices[i - k] - averages[i]);
                }

                Indicators[p].Results[b].Indicator[i] = (typicalPrices[i] - averages[i]) / (deviationSum * deviationFactor);
            }
        }

        private void CalculateParabolicSar(int p, int j, float prdDevMult)
        {
            float[] _TemporaryValues = new float[Indicators[p].Results[j].Indicator.Length];
            float DiffSum = 0f;
            float limStdDev = 0f;
            int TradePosition = 0;
            Array.Copy(Indicators[p].Results[j].Indicator, _TemporaryValues, _TemporaryValues.Length);

            for (int i = Series[p].Settings.StartBar - 2; i < _TemporaryValues.Length; i++)
            {
                if (i == Series[p].Settings.StartBar - 2)
                {
                    Indicators[p].Results[j].Indicator[i] = 0f;
                    TradePosition = 1;
                    DiffSum = Bars[i].High;
                    limStdDev = Bars[i].Low;
                    continue;
                }

                if (TradePosition == 1)
                {
                    if (Bars[i].Close > limStdDev)
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        limStdDev = Math.Max(limStdDev, (Bars[i].High + Bars[i].Low) / 2f - _TemporaryValues[i] * prdDevMult);
                        Indicators[p].Results[j].Indicator[i] = limStdDev;
                    }
                    else
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        DiffSum = (Bars[i].High + Bars[i].Low) / 2f + _TemporaryValues[i] * prdDevMult;
                        Indicators[p].Results[j].Indicator[i] = DiffSum;
                        TradePosition = -1;
                    }
                }
                else
                {
                    if (Bars[i].Close < DiffSum)
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        DiffSum = Math.Min(DiffSum, ((Bars[i].High + Bars[i].Low) / 2f) + _TemporaryValues[i] * prdDevMult);
                        Indicators[p].Results[j].Indicator[i] = DiffSum;
                    }
                    else
                    {
                        if (float.IsNaN(_TemporaryValues[i]))
                            _TemporaryValues[i] = 0;
                        limStdDev = (Bars[i].High + Bars[i].Low) / 2f - _TemporaryValues[i] * prdDevMult;
                        Indicators[p].Results[j].Indicator[i] = limStdDev;
                        TradePosition = 1;
                    }
                }
            }
        }

        private void CalculateAlignedSar(int p, int j, float prdDevMult, int originalIndex, float[] calcHigh, float[] calcLow, float[] calcClose)
        {
            float[] _TemporaryValues = new float[Indicators[p].Results[j].Indicator.Length];
            float DiffSum = 0f, limStdDev = 0f;
            int TradePosition = 0;
            _TemporaryValues = Indicators[p].Results[j].Indicator;

            try
            {
                List<float> myList = _TemporaryValues.ToList();
                int cutoffIndex = myList.FindIndex(delegate(float n)
                {
                    return (n == 0);
                });

                for (int i = 0; i < _TemporaryValues.Length; i++)
                {
                    if (_TemporaryValues[i] == 0d)
                    {
                        _TemporaryValues[i] = float.NaN;
                        continue;
                    }

                    if (i < 1)
                    {
                        TradePosition = 1;
                        DiffSum = calcHigh[i];
                        limStdDev = calcHigh[i];
                        continue;
                    }

                    if (TradePosition == 1)
                    {
                        if (calcClose[i] > limStdDev)
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            limStdDev = Math.Max(limStdDev, (calcHigh[i] + calcLow[i]) / 2f - _TemporaryValues[i] * prdDevMult);
                            Indicators[p].Results[j].Indicator[i] = Math.Abs(limStdDev);
                        }
                        else
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            DiffSum = (calcHigh[i] + calcLow[i]) / 2f + _TemporaryValues[i] * prdDevMult;
                            Indicators[p].Results[j].Indicator[i] = Math.Abs(DiffSum);
                            TradePosition = -1;
                        }
                    }
                    else
                    {
                        if (calcClose[i] < DiffSum)
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            DiffSum = Math.Min(DiffSum, (calcHigh[i] + calcLow[i]) / 2f + _TemporaryValues[i] * prdDevMult);
                            Indicators[p].Results[j].Indicator[i] = Math.Abs(DiffSum);
                        }
                        else
                        {
                            if (float.IsNaN(_TemporaryValues[i]))
                                _TemporaryValues[i] = 0;
                            limStdDev = (calcHigh[i] + calcLow[i]) / 2f - _TemporaryValues[i] * prdDevMult;
                            Indicators[p].Results[j].Indicator[i] = Math.Abs(limStdDev);
                            TradePosition = 1;
                        }
                    }
                }

                Indicators[p].Results[j].Indicator[cutoffIndex] = float.NaN;
                Indicators[p].Results[j].Indicator[cutoffIndex + 1] = float.NaN;

                ShiftSeries(p, j, originalIndex);
            }
            catch (Exception)
            {
            }
        }

        private void ShiftSeries(int p, int j, int originalIndex)
        {
            if (originalIndex < 0)
                Array.Copy(Indicators[p].Results[j].Indicator, Math.Abs(originalIndex), Indicators[p].Results[j].Indicator, 0, Indicators[p].Results[j].Indicator.Length + originalIndex);
            else
                Array.Copy(Indicators[p].Results[j].Indicator, 0, Indicators[p].Results[j].Indicator, originalIndex, Indicators[p].Results[j].Indicator.Length - originalIndex);

        }

        private void CopyClosesFrom(int p, int b, int startIndex)
        {
            int tempPosition = 0;
            Indicators[p].Results[b].Indicator = new float[Bars.Length];
            for (int i = startIndex; i < LastVisibleRecord; i++)
            {
                Indicators[p].Results[Indicators[p].SelectedResult].Indicator[tempPosition] = Bars[i].Close;
               tempPosition++;
            }
        }

    }
}
