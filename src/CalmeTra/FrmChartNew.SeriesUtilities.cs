/*
 * Computes per-bar indicator values from input float arrays and parameters held in Series[index],
 * writing them into Indicators[index].Styles[styleIndex...].Widths, which serves here as a per-bar
 * value array. Every loop is bounded by FNextRHSBarTick + 1, and the two marker methods are also
 * bounded by LastVisibleRecord, so that bound must not exceed the input or output array lengths.
 * Most methods allocate a fresh Widths array. MarkBandCrossings, the two forward-fill methods and
 * ComputeRunningMinimum write into arrays the caller must already have allocated. The three
 * pivot-based methods need FindPivots to return at least two arrays, and they change nothing when
 * FNextRHSBarTick is below 3.
 */
using System;
using System.Web;
using System.Drawing.Imaging;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Security.Cryptography;
using nsoftware.IPWorks;
using System.Linq;
namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Flags, with 1, bars where second[i-1] is a local peak between first[i-2] and first[i],
		/// and bars where first[i-1] is a local trough between second[i-2] and second[i]. All other
		/// bars stay 0. Scanning starts at i = 2 because two earlier bars are read.
		/// </summary>
		void MarkTurningPoints(int index, int styleIndex, float[] first, float[] second)
		{
			int limit = System.Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
			Indicators[index].Styles[styleIndex].Widths = new float[first.Length];
			Indicators[index].Styles[styleIndex + 1].Widths = new float[first.Length];
			int i = 2;
			while (i < limit)
			{
				if (first[i] < second[i - 1] && second[i - 1] > first[i - 2])
					Indicators[index].Styles[styleIndex].Widths[i] = 1f;
				if (second[i] > first[i - 1] && first[i - 1] < second[i - 2])
					Indicators[index].Styles[styleIndex + 1].Widths[i] = 1f;
				i++;
			}
		}
		/// <summary>
		/// Writes into existing Widths arrays, so both styles must already be allocated to at least
		/// limit. Index 0 of the second style is never cleared here.
		/// </summary>
		void MarkBandCrossings(float[][] bands, float[] values, int index, int styleIndex)
		{
			int limit = System.Math.Min(FNextRHSBarTick + 1, LastVisibleRecord);
			Indicators[index].Styles[styleIndex].Widths[0] = 0f;
			int i = 1;
			while (i < limit)
			{
				Indicators[index].Styles[styleIndex].Widths[i] = 0f;
				Indicators[index].Styles[styleIndex + 1].Widths[i] = 0f;
				// A crossing flags the bar where the sign flips. For example, bands[0] going 5→3
				// while values go 4→4 sets the first style to 1 at that bar.
				if (bands[0][i - 1] > values[i - 1] && bands[0][i] < values[i])
					Indicators[index].Styles[styleIndex].Widths[i] = 1f;
				if (bands[1][i - 1] < values[i - 1] && bands[1][i] > values[i])
					Indicators[index].Styles[styleIndex + 1].Widths[i] = 1f;
				i++;
			}
		}
		void ComputePowerSeries(int index, int styleIndex, float[] source)
		{
			int limit = FNextRHSBarTick + 1;
			// Integer division truncates the exponent: Param1 5 and Period 2 give 2. A Period of 0
			// throws DivideByZeroException.
			int exponent = Series[index].Variant243F.Param1 / Series[index].Variant243F.Period;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 0; i < limit; i++)
				Indicators[index].Styles[styleIndex].Widths[i] = (float)System.Math.Pow((double)source[i], (double)exponent);
		}
		/// <summary>
		/// Bars beyond limit keep 0 rather than source minus SecondValue. The same holds for the
		/// scale, divide and offset variants below.
		/// </summary>
		void SubtractBaseline(int index, int styleIndex, float[] source)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 0; i < limit; i++)
				Indicators[index].Styles[styleIndex].Widths[i] = source[i] - Series[index].Variant243B.SecondValue;
		}
		void ScaleSeries(int index, int styleIndex, float[] source)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 0; i < limit; i++)
				Indicators[index].Styles[styleIndex].Widths[i] = source[i] * Series[index].Variant243B.SecondValue;
		}
		void DivideSeries(int index, int styleIndex, float[] source)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 0; i < limit; i++)
				Indicators[index].Styles[styleIndex].Widths[i] = source[i] / Series[index].Variant243B.SecondValue;
		}
		void OffsetSeries(int index, int styleIndex, float[] source)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			for (int i = 0; i < limit; i++)
				Indicators[index].Styles[styleIndex].Widths[i] = source[i] + Series[index].Variant243B.SecondValue;
		}
		/// <summary>
		/// The streak counts consecutive bars where the value dropped from the previous bar, and
		/// any non-drop resets it. With Period 2 and source 5,4,3, the streak reaches 2 at i = 2,
		/// so Widths[2] = 3.
		/// </summary>
		void ComputeRisingStreak(int index, int styleIndex, float[] source)
		{
			int streak = 0;
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			Indicators[index].Styles[styleIndex].Widths[0] = 0f;
			for (int i = 1; i < limit; i++)
			{
				if (source[i - 1] > source[i])
				{
					streak++;
				}
				else
					streak = 0;
				// Bars whose streak is still below Period keep the 0 from allocation. If Period is
				// 0 or less, every bar from 1 is copied.
				if (Series[index].Variant243F.Period <= streak)
				{
					Indicators[index].Styles[styleIndex].Widths[i] = source[i];
				}
			}
		}
		void ComputeFallingStreak(int index, int styleIndex, float[] source)
		{
			int streak = 0;
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[source.Length];
			Indicators[index].Styles[styleIndex].Widths[0] = 0f;
			for (int i = 1; i < limit; i++)
			{
				// This mirrors ComputeRisingStreak, but the streak counts consecutive increases
				// instead.
				if (source[i - 1] < source[i])
				{
					streak++;
				}
				else
					streak = 0;
				if (Series[index].Variant243F.Period <= streak)
				{
					Indicators[index].Styles[styleIndex].Widths[i] = source[i];
				}
			}
		}

		void MergeMaxSeries(int index, int styleIndex, float[][] sources)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[Bars.Length];
			for (int i = 0; i < limit; i++)
				for (int j = 0; j < Series[index].Variant243F.Param1; j++)
					if (Indicators[index].Styles[styleIndex].Widths[i] > sources[j][i] || Indicators[index].Styles[styleIndex].Widths[i] == 0)
						Indicators[index].Styles[styleIndex].Widths[i] = sources[j][i];
		}
		void MergeMinSeries(int index, int styleIndex, float[][] sources)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[Bars.Length];
			for (int i = 0; i < limit; i++)
				for (int j = 0; j < Series[index].Variant243F.Param1; j++)
					if (Indicators[index].Styles[styleIndex].Widths[i] < sources[j][i])
						Indicators[index].Styles[styleIndex].Widths[i] = sources[j][i];
		}
		void CopyPriceSeries(int index, int styleIndex)
		{
			int limit = FNextRHSBarTick + 1;
			Indicators[index].Styles[styleIndex].Widths = new float[Bars.Length];
			Indicators[index].Styles[styleIndex + 1].Widths = new float[Bars.Length];
			Indicators[index].Styles[styleIndex + 2].Widths = new float[Bars.Length];
			Indicators[index].Styles[styleIndex + 3].Widths = new float[Bars.Length];
			Indicators[index].Styles[styleIndex + 4].Widths = new float[Bars.Length];
			Indicators[index].Styles[styleIndex + 5].Widths = new float[Bars.Length];
			// Each bar gets the six constant levels. If Variant243G.Period is 0 or less, the inner
			// loop never runs and all six arrays stay zero.
			for (int i = 0; i < limit; i++)
				for (int j = 0; j < Series[index].Variant243G.Period; j++)
				{
					Indicators[index].Styles[styleIndex].Widths[i] = Series[index].Variant243G.Level1;
					Indicators[index].Styles[styleIndex + 1].Widths[i] = Series[index].Variant243G.Level2;
					Indicators[index].Styles[styleIndex + 2].Widths[i] = Series[index].Variant243G.Level3;
					Indicators[index].Styles[styleIndex + 3].Widths[i] = Series[index].Variant243G.Level4;
					Indicators[index].Styles[styleIndex + 4].Widths[i] = Series[index].Variant243G.Level5;
					Indicators[index].Styles[styleIndex + 5].Widths[i] = Series[index].Variant243G.Level6;
				}
		}
		void ForwardFillFirstSeries(int index, int styleIndex, float[] first, float[] second)
		{
			int limit = FNextRHSBarTick + 1;
			if (FNextRHSBarTick >= 3)
			{
				// FindPivots receives Level1 as a parameter. pivots[0] supplies the values carried
				// forward here.
				float[][] pivots = FindPivots(index, styleIndex, Series[index].Variant243G.Level1, first, second);
				for (int i = 1; i < limit; i++)
				{
					// The output lags by one bar: bar i takes the pivot found at i-1, or repeats
					// bar i-1 when none was found there. Widths[0] is left as the caller set it.
					if (pivots[0][i - 1] == 0)
						Indicators[index].Styles[styleIndex].Widths[i] = Indicators[index].Styles[styleIndex].Widths[i - 1];
					else
						Indicators[index].Styles[styleIndex].Widths[i] = pivots[0][i - 1];
				}
			}
		}
		void ForwardFillSecondSeries(int index, int styleIndex, float[] first, float[] second)
		{
			int limit = FNextRHSBarTick + 1;
			if (FNextRHSBarTick >= 3)
			{
				// This is the same one-bar-lagged fill as ForwardFillFirstSeries, but it reads
				// pivots[1].
				float[][] pivots = FindPivots(index, styleIndex, Series[index].Variant243G.Level1, first, second);
				for (int i = 1; i < limit; i++)
				{
					if (pivots[1][i - 1] == 0)
						Indicators[index].Styles[styleIndex].Widths[i] = Indicators[index].Styles[styleIndex].Widths[i - 1];
					else
						Indicators[index].Styles[styleIndex].Widths[i] = pivots[1][i - 1];
				}
			}
		}
		void ComputeRunningMinimum(int index, int styleIndex, float[] first, float[] second)
		{
			int limit = FNextRHSBarTick + 1;
			if (FNextRHSBarTick >= 3)
			{
				float[][] pivots = FindPivots(index, styleIndex, Series[index].Variant243G.Level1, first, second);
				float current = 0f;
				// Only entries that set a new, lower nonzero low are kept, and the rest are zeroed
				// in place. For example, 5,0,3,4,2 becomes 5,0,3,0,2.
				for (int i = 0; i < limit; i++)
				{
					if (current > pivots[0][i] && pivots[0][i] != 0 || current == 0)
					{
						current = pivots[0][i];
					}
					else
						pivots[0][i] = 0f;
				}
				// Nonzero entries of pivots[1] then overwrite the same positions in pivots[0].
				// Since each position is written independently, the backward order does not change
				// the result.
				for (int j = FNextRHSBarTick; j >= 0; j--)
				{
					float value = pivots[1][j];
					if (value != 0)
						pivots[0][j] = value;
				}
				// The whole pivots[0] array is copied, including bars past limit. This means
				// Widths must be at least as long as the array FindPivots returned.
				Array.Copy(pivots[0], Indicators[index].Styles[styleIndex].Widths, pivots[0].Length);
			}
		}
	}
}
