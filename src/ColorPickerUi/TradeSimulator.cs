using System;
using System.Linq;

namespace ColorPickerUi
{
    internal partial class TradeSimulator
    {
        private static float Threshold;
        private static Predicate<float> UpperFilter;
        private static Predicate<float> LowerFilter;

        public TradeSimulator()
        {
        }
        static string PresetLabel1 = EmbeddedStringTable.ReadString(9562);
        static string PresetLabel2 = EmbeddedStringTable.ReadString(9632);
        static string PresetLabel3 = EmbeddedStringTable.ReadString(9583);
        static string PresetLabel4 = EmbeddedStringTable.ReadString(14465);
        static string PresetLabel5 = EmbeddedStringTable.ReadString(9604);
        static string PresetLabel6 = EmbeddedStringTable.ReadString(9613);
        static string PresetLabel7 = EmbeddedStringTable.ReadString(9685);
        static string PresetLabel8 = EmbeddedStringTable.ReadString(9651);
        static string PresetLabel9 = EmbeddedStringTable.ReadString(9668);
        static string PresetLabel10 = EmbeddedStringTable.ReadString(19551);
        static string PresetLabel11 = EmbeddedStringTable.ReadString(14476);
        public static DateTime Epoch = new DateTime(1980, 1, 1, 0, 0, 0);

        /// <summary>
        /// 计算通道指标
        /// </summary>
        /// <param name="high">最高价数组</param>
        /// <param name="low">最低价数组</param>
        /// <param name="close">收盘价数组</param>
        /// <returns>计算结果</returns>
        internal static float[][] ComputeSwingChannels(float[] high, float[] low, float[] close)

        {

            float Slim = 2,Llim = 1,Total = 1.75f;
            int NN1 = 10;
            int RWBdkday = -1;
            int RWBkkday = -1;
            int RWBexday = -1;

            int RWBRdkday=-1;

            bool Ibkn = false;
            bool Ibln = false;
            bool Ibkh = false;
            bool Ibln1 = false;
            bool Ibkn1 = false;
            bool Ibln2 = false;

            float RWBhigh = 0, RWBlow1 = 0, RWByptzdf = 0;
            float[] Tarry = InterpolateLevels(Slim, high, low);
            float[] Trlow = null, Trhigh = null;
            float[] Tdrry = ComputeSmoothedAverage(NN1, high, low, close);
            if (Tdrry == null)
                return new float[4][] { new float[high.Length], new float[high.Length], new float[high.Length], new float[high.Length] };
            Trhigh = ComputeAdaptiveBands(Tdrry, Total, high, low, close);
            Trlow = InterpolateLevels(Llim, high, low);
            float[][] RWBkny = new float[4][];
            RWBkny[0] = new float[Trhigh.Length];
            RWBkny[1] = new float[Trhigh.Length];
            RWBkny[2] = new float[Trhigh.Length];
            RWBkny[3] = new float[Trhigh.Length];
            //计算指标
            for (int j = 0; j < Trhigh.Length; j++)
            {
                if (low[j] == Tarry[j])
                {

                    RWBexday = j;

                    Ibkn = true;
                }

                if (high[j] == Tarry[j])
                {
                    RWBkkday = j;

                    Ibln = true;
                }

                if (Ibkn && !Ibkh)

                    if (close[j] > high[RWBexday])

                        Ibkh = true;

                if (Ibln && !Ibln1)
                    if (close[j] < low[RWBkkday])
                        Ibln1 = true;



                if (Ibkn && Ibkh)
                {
                    if (close[j - 1] < Trhigh[j - 1] && close[j] > Trhigh[j])
                    {
                        RWBdkday = j;

                        RWBkny[1][j] = close[j];

                        RWBhigh = low[RWBexday];

                        Ibkn1 = true;
                        Ibln = false;
                        Ibln1 = false;
                        Ibkn = false;
                        Ibkh = false;

                        continue;
                    }
                }

                if (Ibln && Ibln1)
                {
                    if (close[j - 1] > Trhigh[j - 1] && close[j] < Trhigh[j])
                    {
                        RWBRdkday = j;

                        RWBkny[0][j] = close[j];

                        RWBlow1 = high[RWBkkday];

                        Ibln2 = true;

                        Ibln = false;
                        Ibln1 = false;
                        Ibkn1 = false;
                        Ibkn = false;
                        Ibkh = false;
                        continue;
                    }
                }

                if (Ibkn1)
                {
                    RWBkny[3][j] = (close[j] - close[RWBdkday]) / close[j] * 100;

                    RWByptzdf += (close[j] - close[RWBdkday]) / close[j] * 100;

                    if (RWBhigh >= low[j])
                    {
                        Ibkn1 = false;
                        RWBkny[3][j] = (close[j] - close[RWBdkday]) / close[j] * 100;

                        RWByptzdf += (close[j] - close[RWBdkday]) / close[j] * 100;
                    }
                    else
                    {
                        if (RWBhigh < low[RWBexday]) RWBhigh = low[RWBexday];

                        if (Trlow[j] == low[j]) RWBhigh = low[j];
                        RWBkny[2][j] = RWBhigh;

                    }
                }
                else if (Ibln2)
                {
                    RWBkny[3][j] = (close[RWBRdkday] - close[j]) / close[j] * 100;

                    RWByptzdf += (close[RWBRdkday] - close[j]) / close[j] * 100;

                    if (RWBlow1 <= high[j])
                    {

                        Ibln2 = false;
                        RWBkny[3][j] = (close[RWBRdkday] - close[j]) / close[j] * 100;

                        RWByptzdf += (close[RWBRdkday] - close[j]) / close[j] * 100;

                    }
                    else
                    {
                        if (RWBlow1 > high[RWBkkday]) RWBlow1 = high[RWBkkday];

                        if (Trlow[j] == high[j]) RWBlow1 = high[j];

                        RWBkny[2][j] = RWBlow1;


                    }

                }
                else if (!Ibkn1 && !Ibln2) { if (j > 0) RWBkny[3][j] = 0; }
            }

            return RWBkny;
        }
        /// <summary>
        /// 合并支撑点与阻力点
        /// </summary> 
        private static float[] InterpolateLevels(float n, float[] high, float[] low)
        {

            try
            {
                float clod;
                float[][] CloseData = FindLocalExtrema(n, high, low);


                for (int i = high.Length - 1; i >= 0; i--)
                {
                    clod = CloseData[1][i];
                    if (clod != 0)
                    { CloseData[0][i] = clod; }
                }


                return CloseData[0];
            }
            catch (Exception)
            {
                return null;

            }
        }

        /// <summary>
        /// 求支撑点与阻力点
        /// </summary>
        private static float[][] FindLocalExtrema(float threshold, float[] high, float[] low)
        {

            try
            {
                float val = 0, upval = 0, hival = 0, misv = 0, ssrz = 0, xsrz = 0;
                int j = 0, i1 = 0, ok = 0;
                bool IsOk = false;
                float[][] LCWB = new float[2][];
                LCWB[0] = new float[high.Length];
                LCWB[1] = new float[high.Length];

                for (int i = 3; i < high.Length; i++)
                {
                    val = low[i];

                    for (i1 = i - 1; i1 > (i - 3); i1--)
                    { val = Math.Min(val, low[i1]); }

                    if (val == misv) val = 0;
                    if (LCWB[1][ok] < high[i] && LCWB[1][ok] != 0 && IsOk)
                    {
                        val = 1;
                        LCWB[1][i - 1] = 0;
                    }

                    if (Math.Abs(100 - (low[i] * 100) / val) < threshold && 100 - (low[i] * 100) / val <= 0) { val = 0; }
                    else
                    {
                        IsOk = true;
                        for (i1 = 1; i1 < 3; i1++)
                        {
                            if (Math.Abs(LCWB[1][i - i1]) > 0 && LCWB[1][i - i1] < high[i])
                                LCWB[1][i - i1] = 0;

                        }
                    }
                    if (val != 0)
                    {
                        LCWB[1][i] = high[i];
                        xsrz = high[i];
                        ok = i;
                        misv = val;
                    }
                    upval = high[i];
                    for (i1 = i - 1; i1 > (i - 3); i1--)
                    { upval = Math.Max(upval, high[i1]); }

                    if (upval == hival) upval = 0;
                    if (LCWB[0][j] > low[i] && LCWB[0][j] != 0 && !IsOk)
                    {
                        upval = 1;
                        LCWB[0][i - 1] = 0;
                    }

                    if (Math.Abs(100 - (high[i] * 100) / upval) < threshold && 100 - (high[i] * 100) / upval >= 0) { upval = 0; }
                    else
                    {
                        IsOk = false;
                        for (i1 = 1; i1 < 3; i1++)
                        {
                            if (Math.Abs(LCWB[0][i - i1]) > 0 && LCWB[0][i - i1] > low[i])
                                LCWB[0][i - i1] = 0;

                        }
                    }
                    if (upval != 0)
                    {
                        LCWB[0][i] = low[i];
                        ssrz = low[i];
                        j = i;
                        hival = upval;

                    }
                }
                hival = -1;
                ok = 0;
                j = 0;
                misv = -1;

                for (i1 = 0; i1 < high.Length; i1++)
                {
                    upval = LCWB[1][i1];
                    xsrz = LCWB[0][i1];
                    if (xsrz == 0 && upval == 0) continue;

                    if (upval != 0)
                    {
                        if (hival > 0)
                        {
                            if (hival < upval) LCWB[1][ok] = 0;
                            else LCWB[1][i1] = 0;
                        }
                        if (hival < upval || hival < 0) { hival = upval; ok = i1; }
                        misv = -1;
                    }

                    if (xsrz != 0)
                    {
                        if (misv > 0)
                        {
                            if (misv > xsrz) LCWB[0][j] = 0;
                            else LCWB[0][i1] = 0;
                        }
                        if (xsrz < misv || misv < 0) { misv = xsrz; j = i1; }
                        hival = -1;
                    }
                }



                return LCWB;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// 计算超越趋势线
        /// </summary>
        private static float[] ComputeAdaptiveBands(float[] atr, float factor, float[] high, float[] low, float[] close)
        {
            float kp = 0, kq = 0;

            int k = 0;

            for (int i = 0; i < atr.Length; i++)
            {

                if (i < 1) { k = 1; kp = high[i]; kq = low[i]; }
                else if (k == 1)
                {
                    if (close[i] > kq)
                    {
                        if (atr[i].ToString() == EmbeddedStringTable.ReadString(10234))
                            atr[i] = 0;



                        kq = Math.Max(kq, (high[i] + low[i]) / 2 - atr[i] * factor);
                        atr[i] = kq;
                    }
                    else
                    {
                        if (atr[i].ToString() == EmbeddedStringTable.ReadString(10234))
                            atr[i] = 0;
                        kp = (high[i] + low[i]) / 2 + atr[i] * factor;
                        atr[i] = kp;
                        k = -1;
                    }
                }
                else
                {
                    if (close[i] < kp)
                    {
                        if (atr[i].ToString() == EmbeddedStringTable.ReadString(10234))
                            atr[i] = 0;
                        kp = Math.Min(kp, (high[i] + low[i]) / 2 + atr[i] * factor);
                        atr[i] = kp;
                    }
                    else
                    {
                        if (atr[i].ToString() == EmbeddedStringTable.ReadString(10234))
                            atr[i] = 0;

                        kq = (high[i] + low[i]) / 2 - atr[i] * factor;
                        atr[i] = kq;

                        k = 1;
                    }
                }
            }
            return atr;
        }
        private static float[] ComputeSmoothedAverage(int period, float[] high, float[] low, float[] close)
        {
            float[] TR, ATR;
            int n, i;

            if (high.Length < period) return null;

            n = high.Length;
            TR = ComputeTrueRange(high, low, close);


            ATR = ComputeSimpleMovingAverage(period, 0, TR);
            for (i = period; i < n; i++)
            {

                ATR[i] = (ATR[i - 1] * (period - 1) + TR[i]) / period;
            }
            return ATR;
        }

        private static float[] ComputeTrueRange(float[] high, float[] low, float[] close)
        {
            //求TR(最大波动值)
            float subResult1, subResult2, subResult3;

            float[] fResult = new float[high.Length];

            int n = high.Length;
            fResult[0] = high[0] - low[0];
            for (int i = 1; i < n; i++)
            {
                subResult1 = high[i] - low[i];
                subResult2 = Math.Abs(high[i] - close[i - 1]);

                subResult3 = Math.Abs(low[i] - close[i - 1]);
                fResult[i] = Math.Max(Math.Max(subResult1, subResult2), subResult3);

            }
            return fResult;
        }

        private static float[] ComputeSimpleMovingAverage(int period, int shift, float[] data)
        {
            float ino = 0;
            float[] result;


            int n, j, i;
            if (data.Length < period) return null;
            n = data.Length;
            j = 0;
            if (shift < 0) j = shift;
            else j = 0;

            result = new float[data.Length];

            try
            {
                for (i = 0; i < n; i++)
                {
                    if (i + shift >= n) break;
                    //判断 M移动均线天数
                    if (i < period - 1 - j)
                    {
                        result[i] = 0;
                    }
                    else
                    {
                        //从i - N个位置开始累加
                        for (int k = 0; k < period; k++)
                        {
                            //偏移计算
                            ino = ino + data[i - k];
                        }
                        //ino就是从i - N到I之间数据平均后得到的移动均线结果，写到数组中
                        ino = ino / period;
                        result[i + shift] = ino;
                        // 重置ino的结果
                        ino = 0;
                    }
                }
                return result;


            }
            catch (Exception)
            {
                return null;
            }

        }
        /// <summary>
        /// 通道库函数
        /// </summary>
        internal static float[][] ComputeVolatilityBands(byte averageType, int period, int atrPeriod, float multiplier, float[] high, float[] low, float[] close, float[] source)
        {


            int i;
            int n = Math.Min(high.Length, source.Length);

            float[] middle = new float[close.Length];
            float[] atr = new float[close.Length];
            float[] calcul = new float[close.Length];
            float[][] result = new float[2][];
            result[0] = new float[close.Length];
            result[1] = new float[close.Length];

            //计算移动平均线的值
            middle = ComputeMovingAverage(period, averageType, 0, source);

            //计算TR tr = pre close-low,high-low,high-pre close的最大值
            calcul = SmoothedDifferenceAverage(atrPeriod, high, low, close);
            if (middle == null || calcul == null) return result;

            //计算平均TR值
            atr = ComputeMovingAverage(1, averageType, 0, calcul);

            for (i = 0; i < n; i++)
            {
                //防止下标越界
                if (i >= (atrPeriod) - 1)
                {

                    if (middle[i] - multiplier * atr[i] >= 0)
                    {
                        result[0][i] = middle[i] + multiplier * atr[i];
                        result[1][i] = middle[i] - multiplier * atr[i];
                    }
                    else { result[0][i] = 0; result[1][i] = 0; }
                }
            }


            return result;
        }

        /// <summary>
        /// 求平均值的方法
        /// </summary>
        /// <param name="period">n周期</param>
        /// <param name="high">最高存储</param>
        /// <param name="low">最低存储</param>
        /// <param name="close">收盘价存储</param>
        /// <returns></returns>
        internal static float[] ComputePercentOfAverage(int period, float[] high, float[] low, float[] close)
        {
            int n = high.Length;
            float[] subResult1, subResult2;

            if (high.Length < period) return null;
            subResult1 = new float[high.Length];
            subResult2 = new float[high.Length];


            subResult1 = SmoothedDifferenceAverage(period, high, low, close);
            subResult2 = ComputeMovingAverage(period, 0, close);

            for (int j = 0; j < n; j++)
            {
                subResult2[j] = subResult1[j] / subResult2[j] * 100;
            }
            return subResult2;

        }

        internal static float[] ComputeMovingAverage(int period, int shift, float[] data)
        {

            float ino = 0;

            float[] result;

            if (data.Length <= 0) return null;

            result = new float[data.Length];
            for (int j = 0; j < period; j++) ino += data[j];

            result[period - 1] = ino / period;
            for (int i = period; i < data.Length; i++)
            {
                result[i] = result[i - 1] + data[i] / period - data[i - period] / period;
            }

            if (shift != 0)
            {
                float[] res = ShiftSeries(result, shift);
            }
            return result;

        }


        /// <summary>
        /// 右侧交易选股
        /// </summary>
        /// <param name="queryTime">查询的时间（自1980年1月1日起算的秒数）</param>
        /// <param name="prices">价格数据</param>
        /// <param name="times">价格对应的时间（自1980年1月1日起算的秒数）</param>
        /// <param name="days">日期（自1980年1月1日起算的天数）</param>
        /// <returns></returns>
        internal static float[] FilterBySessionTime(int queryTime, float[] prices, int[] times, int[] days)
        {

            System.TimeSpan todaysec, londaysec;
            System.DateTime tod = new System.DateTime(1980, 1, 1, 0, 0, 0);
            todaysec = tod.AddSeconds(queryTime).TimeOfDay;  //求得Time类型的时间(不包括年 月 日)
            float[] result = new float[prices.Length];
            float ip;
            for (int i = 0; i < days.Length; i++)
            {
                ip = 0;

                for (int j = 0; j < prices.Length; j++)
                {
                    if (times[j] / 86400 != days[i]) continue;
                    if (ip <= 0 || ip < prices[j])
                    {
                        londaysec = tod.AddSeconds(times[j]).TimeOfDay;
                        ip = prices[j];
                        if (londaysec < todaysec)
                            result[j] = ip;
                    }
                }
            }
            return result;
        }
    }
}
