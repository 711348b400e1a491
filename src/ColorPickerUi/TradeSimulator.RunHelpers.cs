/*
 * Builds float series from price arrays: a copy of the typical prices, a copy of a source kept
 * only where a value stays above a threshold for long enough, and a series shifted forward from
 * its first matching element. Unset positions stay zero.
 */
using System.Linq;
using System;
using System.Collections.Generic;

namespace ColorPickerUi
{
    internal partial class TradeSimulator
    {
        internal static float[] CopyResult(float[] highs,
            float[] lows, float[] closes)
        {
            // The loop below copies each typical price into a new array of the same length.
            float[] typicalPrices = ComputeTypicalPrice(highs,
           lows, closes);

            float[] result;
            float value = 0.0f;
            result = new float[typicalPrices.Length];
            for (int index = 0; index < typicalPrices.Length; index++)
            {
                value = typicalPrices[index];

                result[index] = value;
            }
            return result;
        }

        internal static float[] FillShortRuns(float threshold, int minRunLength,
            float[] values, float[] source)
        {
            float[] result;

            // Starting at -1 means a run that begins at index 0 counts from 0, while a later run
            // counts from 1.
            int runLength = -1;

            int count = values.Length;

            result = new float[values.Length];
            // The array above is allocated even when null is returned here.
            if (minRunLength == 0)
                return null;

            for (int index = 0; index < count; index++)
            {
                result[index] = 0.0f;
                if (values[index] > threshold)
                    runLength++;
                else
                    runLength = 0;
                // Example: with minRunLength 2 and values above the threshold at indices 0 to 2,
                // the counts are 0, 1 and 2, so only index 2 takes source.
                if (minRunLength <= runLength)
                {
                    result[index] = source[index];
                }
            }

            return result;
        }

        internal static float[] ShiftFromFirstPositive(int shift, float[] values)
        {
            int firstIndex = -1;
            int count = values.Length;
            float[] result = null;


            List<float> list = values.ToList();
            // LowerFilter is shared static state and is set to "positive" only when unset. If no
            // element matches, copying starts at index 0.
            if (LowerFilter == null)
            {
                LowerFilter = v => v > 0;
            }
            firstIndex = list.FindIndex(LowerFilter);

            if (firstIndex < 0)
                firstIndex = 0;
            result = new float[values.Length];

            try
            {
                // Example: with shift 2 and values [0,3,4,5], copying starts at index 1, giving
                // [0,0,0,3]. Targets past the end are dropped.
                for (int index = firstIndex; index < count; index++)
                {
                    if (index + shift < count)
                        result[index + shift] = values[index];
                }
                return result;
            }
            catch (Exception e)
            {
                ErrorLogger.LogError(e);
                return null;
            }
        }

    }

}
