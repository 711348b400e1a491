/*
 * Builds per-bar float series for chart bands and indicator pairs from the price arrays
 * (highPrices, lowPrices, closePrices, openValues) and the Widths arrays of Indicators styles.
 * ComputeBandStatistics combines the standard deviations of two datasets with a range of their
 * simple moving averages into a correlation-like band, written into one indicator style's Widths.
 * ReadBarValues reads one bar's value from two indicators and turns each positive reading into 1.
 * The selector methods map small integer codes to arrays: low codes name a price array, and larger
 * codes name Indicators[code - 4]. Most of them return existing arrays by reference, so callers
 * share storage with the fields and with Indicators.
 */
using System;
using System.Linq;
using System.Net.Mail;
using System.Collections.Generic;
using System.Windows.Forms;

using ColorPickerUi;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Replaces Indicators[pTintVar].Styles[pTintCount].Widths and uses it as scratch space.
		/// Each ComputeStandardDeviation or CalculateSMA result is read back from Widths, so each
		/// copy must come straight after its own call, before the next call overwrites it.
		/// Series[pTintVar].Variant243D.Minimum is both the warm-up length and the number of SMA
		/// periods, which run from 1 through Minimum.
		/// </summary>
		private void ComputeBandStatistics(int pTintVar, int pTintCount, float[] pFloatDataset1, float[] pFloatDataset2)
		{
			// Nothing is computed until the last bar index reaches the period; in that case the
			// target Widths keep their earlier contents.
			if (FNextRHSBarTick < Series[pTintVar].Variant243D.Minimum) return;
			// Number of bars to process, 0 through FNextRHSBarTick inclusive; for FNextRHSBarTick
			// = 10 this is 11.
			int l_intNextRHSbarTick = FNextRHSBarTick + 1;
			int l_intSMAVar = 0;
			float[][] l_FloatPositiveMA = new float[Series[pTintVar].Variant243D.Minimum][];
			float[][] l_FloatNegativeMA = new float[Series[pTintVar].Variant243D.Minimum][];

			Indicators[pTintVar].Styles[pTintCount].Widths = new float[Bars.Length];
			float[] l_FloatADX = new float[Bars.Length];
			float[] l_FloatSDI = new float[Bars.Length];

			ComputeStandardDeviation(pTintVar, pTintCount, pFloatDataset1, Series[pTintVar].Variant243D.Minimum, 'S');
			// l_FloatADX now holds the deviation of the first dataset, and l_FloatSDI below holds
			// that of the second.
			Array.Copy(Indicators[pTintVar].Styles[pTintCount].Widths, l_FloatADX, l_FloatADX.Length);

			ComputeStandardDeviation(pTintVar, pTintCount, pFloatDataset2, Series[pTintVar].Variant243D.Minimum, 'S');
			Array.Copy(Indicators[pTintVar].Styles[pTintCount].Widths, l_FloatSDI, l_FloatSDI.Length);

			// One pair of SMA rows per period: with Minimum = 3, the rows use SMA periods 1, 2 and
			// 3.
			for (int counter = 1; counter <= Series[pTintVar].Variant243D.Minimum; counter++)
			{
				l_FloatPositiveMA[counter - 1] = new float[Bars.Length];
				l_FloatNegativeMA[counter - 1] = new float[Bars.Length];

				CalculateSMA(pTintVar, pTintCount, counter, l_intSMAVar, pFloatDataset1);
				Array.Copy(Indicators[pTintVar].Styles[pTintCount].Widths, l_FloatPositiveMA[counter - 1], l_FloatPositiveMA[counter - 1].Length);

				CalculateSMA(pTintVar, pTintCount, counter, l_intSMAVar, pFloatDataset2);
				Array.Copy(Indicators[pTintVar].Styles[pTintCount].Widths, l_FloatNegativeMA[counter - 1], l_FloatPositiveMA[counter - 1].Length);

				//Subtract the moving averages and multiply the deviations of both datasets.
				for (int innerVar = 0; innerVar < l_intNextRHSbarTick; innerVar++)
				{
					// After these steps, row counter - 1 of l_FloatPositiveMA holds the product of
					// both deviations from their SMA at that bar, while the negative row keeps
					// only the second dataset's deviation.
					l_FloatPositiveMA[counter - 1][innerVar] = pFloatDataset1[innerVar] - l_FloatPositiveMA[counter - 1][innerVar];
					l_FloatNegativeMA[counter - 1][innerVar] = pFloatDataset2[innerVar] - l_FloatNegativeMA[counter - 1][innerVar];
					l_FloatPositiveMA[counter - 1][innerVar] = l_FloatPositiveMA[counter - 1][innerVar] * l_FloatNegativeMA[counter - 1][innerVar];
				}
			} //counter

			List<float> l_ListDenomarrator = l_FloatSDI.ToList();

			// Output starts at the first bar where the second dataset's deviation is non-zero. If
			// every deviation is zero the method stops, leaving Widths as the last CalculateSMA
			// call wrote it.
			int indexOfIntendedValue = l_ListDenomarrator.FindIndex(v => v != 0f);
			if (indexOfIntendedValue < 0) return;

			int innerCounter = indexOfIntendedValue;

			for (innerCounter = indexOfIntendedValue; innerCounter < l_intNextRHSbarTick; innerCounter++)
			{
				// l_FloatADX becomes the product of both standard deviations, which is the divisor
				// under the square root below.
				l_FloatADX[innerCounter] *= l_FloatSDI[innerCounter];
				Indicators[pTintVar].Styles[pTintCount].Widths[innerCounter] = 0f;

				// Sums the cross products over all Minimum SMA periods at this bar. With Minimum =
				// 3 and FNextRHSBarTick = 10, three products are summed, divided by 12, then
				// divided by the deviation product before the root; a negative ratio gives NaN
				// from Math.Sqrt.
				for (l_intSMAVar = 0; l_intSMAVar < Series[pTintVar].Variant243D.Minimum; l_intSMAVar++)
					Indicators[pTintVar].Styles[pTintCount].Widths[innerCounter] += l_FloatPositiveMA[l_intSMAVar][innerCounter];

				//Divide them by the denominator.
				Indicators[pTintVar].Styles[pTintCount].Widths[innerCounter] /= (l_intNextRHSbarTick + 1);

				//Take the square root of the ratio.
				Indicators[pTintVar].Styles[pTintCount].Widths[innerCounter] = (float)Math.Sqrt(Indicators[pTintVar].Styles[pTintCount].Widths[innerCounter] / l_FloatADX[innerCounter]);
			}
		}
		/// <summary>
		/// Maps a dataset code to a price array: 1 or 5 high, 2 or 6 low, 3 or 7 close, 4 or 8
		/// open. Any other code returns a new zero-filled array of Bars.Length. A matched code
		/// returns the field array itself, so writes into the result change that field.
		/// </summary>
		private float[] SelectBand(byte pIntVariableDataset)
		{
			float[] localDeclAVGDataset = new float[Bars.Length];
			switch (pIntVariableDataset)
			{
				case 1:
				case 5: localDeclAVGDataset = highPrices; break;
				case 2:
				case 6: localDeclAVGDataset = lowPrices; break;
				case 3:
				case 7: localDeclAVGDataset = closePrices; break;
				case 4:
				case 8: localDeclAVGDataset = openValues; break;
			}
			return localDeclAVGDataset;
		}

		/// <summary>
		/// Same mapping and same by-reference result as SelectBand, including the zero-filled array
		/// for unmatched codes.
		/// </summary>
		private float[] SelectBandCopy(byte pIntVariableDataset)
		{
			float[] localDeclAVGDataset = new float[Bars.Length];
			switch (pIntVariableDataset)
			{
				case 1:
				case 5: localDeclAVGDataset = highPrices; break;
				case 2:
				case 6: localDeclAVGDataset = lowPrices; break;
				case 3:
				case 7: localDeclAVGDataset = closePrices; break;
				case 4:
				case 8: localDeclAVGDataset = openValues; break;
			}
			return localDeclAVGDataset;
		}
		/// <summary>
		/// Reads the value at bar pTintVariableType from Indicators[pTintVar - 4] into
		/// pFloatDataset1 and from Indicators[pTintCount - 4] into pFloatDataset2. A one-style
		/// indicator uses style pTintTmp. A two-style indicator picks its style from xIntEndIndex:
		/// 1 gives style 1, 2 gives style 0, and 0 defers to the byte type argument. Any other
		/// Count, index or byte value leaves the output at 0.
		/// </summary>
		private void ReadBarValues(int xIntEndIndex, int pTintVar,
											byte pByteThreadVarType, int pTintCount,
											byte pByteDatasetVarType, int pTintVariableType, int pTintTmp,
											out float pFloatDataset1, out float pFloatDataset2)
		{

			// Both outputs start at zero so they are assigned even when a read throws and the
			// exception is only logged.
			pFloatDataset1 = 0.0f; pFloatDataset2 = 0.0f;
			try
			{
				if (Indicators[pTintVar - 4].Count == 1)
				{
					pFloatDataset1 = Indicators[pTintVar - 4].Styles[pTintTmp].Widths[pTintVariableType];
				}
				else if (Indicators[pTintVar - 4].Count == 2)
				{
					if (xIntEndIndex == 0)
					{
						switch (pByteThreadVarType)
						{
							case 0:
								pFloatDataset1 = Indicators[pTintVar - 4].Styles[0].Widths[pTintVariableType];
								break;
							case 1:
								pFloatDataset1 = Indicators[pTintVar - 4].Styles[1].Widths[pTintVariableType];
								break;
						}
					}
					else if (xIntEndIndex == 1)
						pFloatDataset1 = Indicators[pTintVar - 4].Styles[1].Widths[pTintVariableType];
					else if (xIntEndIndex == 2)
						pFloatDataset1 = Indicators[pTintVar - 4].Styles[0].Widths[pTintVariableType];
				}

				if (Indicators[pTintCount - 4].Count == 1)
				{
					pFloatDataset2 = Indicators[pTintCount - 4].Styles[pTintTmp].Widths[pTintVariableType];
				}
				else if (Indicators[pTintCount - 4].Count == 2)
				{
					if (xIntEndIndex == 0)
					{
						switch (pByteDatasetVarType)
						{
							case 0:
								pFloatDataset2 = Indicators[pTintCount - 4].Styles[0].Widths[pTintVariableType];
								break;
							case 1:
								pFloatDataset2 = Indicators[pTintCount - 4].Styles[1].Widths[pTintVariableType];
								break;
						}
					}
					else if (xIntEndIndex == 1)
						pFloatDataset2 = Indicators[pTintCount - 4].Styles[1].Widths[pTintVariableType];
					else if (xIntEndIndex == 2)
						pFloatDataset2 = Indicators[pTintCount - 4].Styles[0].Widths[pTintVariableType];
				}

				// Each positive reading becomes 1 and any other keeps its raw value, so reading
				// 2.5 and -0.3 yields 1 and -0.3.
				if (pFloatDataset1 > 0.0 && pFloatDataset2 > 0.0)
				{
					pFloatDataset1 = pFloatDataset2 = 1.0f;
				}
				else if (pFloatDataset1 > 0.0) pFloatDataset1 = 1.0f;
				else if (pFloatDataset2 > 0.0) pFloatDataset2 = 1.0f;
			}
			catch (Exception e)
			{
				ErrorLogger.LogError(e);
			}
		}

		/// <summary>
		/// Returns the Widths arrays of Indicators[pTIntType1 - 4] and Indicators[pTIntType2 - 4]
		/// as a pair, or null when both codes are below 4. When both codes name the same indicator,
		/// the first slot takes style pTintCount and the second takes style pTintVar.
		/// </summary>
		private float[][] GetPairedSeries(int pTIntType1, int pTIntType2, int pTintVar, int pTintCount)
		{
			float[][] l_StringArray = new float[2][];

			l_StringArray[0] = new float[Bars.Length];
			l_StringArray[1] = new float[Bars.Length];

			if (pTIntType1 - 4 < 0 && pTIntType2 - 4 < 0) return null;
			if (pTIntType2 == pTIntType1)
			{
				l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[pTintCount].Widths;
				l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[pTintVar].Widths;
				return l_StringArray;
			}
			else
			{
				// For two different indicators the style index is flipped rather than used
				// directly. A value of 0 selects style 1 when the indicator has at least two
				// styles, and any other value selects style 0.
				if (Indicators[pTIntType1 - 4].Styles.Length >= 2 && pTintVar == 0) pTintVar = 1;
				else pTintVar = 0;

				l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[pTintVar].Widths;
				if (Indicators[pTIntType2 - 4].Styles.Length >= 2 && pTintCount == 0) pTintCount = 1;
				else pTintCount = 0;
				l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[pTintCount].Widths;
				return l_StringArray;
			}
		}

		/// <summary>
		/// Like GetPairedSeries, but uses pTintVar and pTintCount as given. The one exception is a
		/// request for style 1 of a second indicator with fewer than two styles, which falls back
		/// to style 0.
		/// </summary>
		private float[][] GetPairedSeriesVariant(int pTIntType1, int pTIntType2, int pTintVar, int pTintCount)
		{
			float[][] l_StringArray = new float[2][];
			l_StringArray[0] = new float[Bars.Length];
			l_StringArray[1] = new float[Bars.Length];
			if (pTIntType1 - 4 < 0 && pTIntType2 - 4 < 0) return null;
			l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[pTintVar].Widths;
			if (Indicators[pTIntType2 - 4].Styles.Length < 2 && pTintCount == 1) pTintCount = 0;
			l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[pTintCount].Widths;
			return l_StringArray;
		}

		/// <summary>
		/// Has no check on the codes. When the second indicator has fewer than two styles, slot 1
		/// stays the zero-filled array of Bars.Length made above.
		/// </summary>
		private float[][] GetPairedSeriesFallback(int pTIntType1, int pTIntType2, int pTintVar, int pTintCount)
		{
			float[][] l_StringArray = new float[2][];
			l_StringArray[0] = new float[Bars.Length];
			l_StringArray[1] = new float[Bars.Length];
			l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[pTintVar].Widths;
			if (Indicators[pTIntType2 - 4].Styles.Length < 2) return l_StringArray;
			l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[pTintCount].Widths;
			return l_StringArray;
		}

		/// <summary>
		/// Resolves ten codes, including pTintVar and pTintCount, each into its own slot by one
		/// table. -1, 0 and 5 give null, 1 close, 2 open, 3 high, 4 low, and any other code gives
		/// the first style of Indicators[code - 4], so 7 reads Indicators[3].
		/// </summary>
		private float[][] BuildBarSeries(int pTIntType1, int pTIntType2,
															  int pTintVar, int pTintCount,
															  int pTIntDataset1Expr, int pTIntDataset2Expr,
															  int pTIntDataset1NinA, int pTIntDataset2NinA,
															  int pTIntDataset1RocA, int pTIntDataset2RocA, SensorSample[] bars)
		{
			float[][] l_StringArray = new float[10][];
			int[] types = { pTIntType1, pTIntType2, pTintVar,
							pTintCount, pTIntDataset1Expr,
							pTIntDataset2Expr, pTIntDataset1NinA,
							pTIntDataset2NinA, pTIntDataset1RocA, pTIntDataset2RocA };
			for (int counter = 0; counter < 10; counter++)
			{
				try
				{
					// If the indicator lookup for a code throws, the exception is swallowed and
					// the slot keeps this zero-filled array of bars.Length.
					l_StringArray[counter] = new float[bars.Length];
					switch (types[counter])
					{
						case -1: case 0: case 5: l_StringArray[counter] = null; break;
						case 1: l_StringArray[counter] = closePrices; break;
						case 2: l_StringArray[counter] = openValues; break;
						case 3: l_StringArray[counter] = highPrices; break;
						case 4: l_StringArray[counter] = lowPrices; break;
						default: l_StringArray[counter] = Indicators[types[counter] - 4].Styles[0].Widths; break;
					}
				}
				catch (Exception) { }
			}
			return l_StringArray;
		}
		/// <summary>
		/// Two-code form of the table above, except that 5 is not null here and reads
		/// Indicators[1]. Lookups are not guarded, so a bad index throws to the caller.
		/// </summary>
		private float[][] BuildBarSeries(int pTIntType1, int pTIntType2,
										  SensorSample[] bars)
		{
			float[][] l_StringArray = new float[2][];
			l_StringArray[0] = new float[bars.Length];
			l_StringArray[1] = new float[bars.Length];
			switch (pTIntType1)
			{
				case -1:
				case 0: l_StringArray[0] = null; break;
				case 1: l_StringArray[0] = closePrices; break;
				case 2: l_StringArray[0] = openValues; break;
				case 3: l_StringArray[0] = highPrices; break;
				case 4: l_StringArray[0] = lowPrices; break;
				default: l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[0].Widths; break;
			}
			switch (pTIntType2)
			{
				case -1:
				case 0: l_StringArray[1] = null; break;
				case 1: l_StringArray[1] = closePrices; break;
				case 2: l_StringArray[1] = openValues; break;
				case 3: l_StringArray[1] = highPrices; break;
				case 4: l_StringArray[1] = lowPrices; break;
				default: l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[0].Widths; break;
			}
			return l_StringArray;
		}
		/// <summary>
		/// Uses its own code table: 0 high, 1 low, 2 close, and any other code gives the first
		/// style of Indicators[code - 4], so 6 reads Indicators[2]. It has no null case and no
		/// open-price case.
		/// </summary>
		private float[][] GetCrossSeries(int pTIntType1, int pTIntType2,
										  SensorSample[] bars)
		{
			float[][] l_StringArray = new float[2][];
			l_StringArray[0] = new float[bars.Length];
			l_StringArray[1] = new float[bars.Length];
			switch (pTIntType1)
			{
				case 0: l_StringArray[0] = highPrices; break;
				case 1: l_StringArray[0] = lowPrices; break;
				case 2: l_StringArray[0] = closePrices; break;
				default:
					l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[0].Widths;
					break;
			}
			switch (pTIntType2)
			{
				case 0: l_StringArray[1] = highPrices; break;
				case 1: l_StringArray[1] = lowPrices; break;
				case 2: l_StringArray[1] = closePrices; break;
				default:
					l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[0].Widths;
					break;
			}
			return l_StringArray;
		}
		/// <summary>
		/// Same table as the two-code BuildBarSeries, but an indicator code also picks its style.
		/// The first series uses style 0 for a one-style indicator and style pTintVar otherwise,
		/// and the second always uses style pTintCount.
		/// </summary>
		private float[][] BuildBarSeries(int pTIntType1, int pTIntType2,
										  int pTintVar, int pTintCount, SensorSample[] bars)
		{
			float[][] l_StringArray = new float[2][];
			l_StringArray[0] = new float[bars.Length];
			l_StringArray[1] = new float[bars.Length];
			switch (pTIntType1)
			{
				case -1:
				case 0: l_StringArray[0] = null; break;
				case 1: l_StringArray[0] = closePrices; break;
				case 2: l_StringArray[0] = openValues; break;
				case 3: l_StringArray[0] = highPrices; break;
				case 4: l_StringArray[0] = lowPrices; break;
				default:
					if (Indicators[pTIntType1 - 4].Count == 1)
						l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[0].Widths;
					else
						l_StringArray[0] = Indicators[pTIntType1 - 4].Styles[pTintVar].Widths;
					break;
			}
			switch (pTIntType2)
			{
				case -1:
				case 0: l_StringArray[1] = null; break;
				case 1: l_StringArray[1] = closePrices; break;
				case 2: l_StringArray[1] = openValues; break;
				case 3: l_StringArray[1] = highPrices; break;
				case 4: l_StringArray[1] = lowPrices; break;
				default: l_StringArray[1] = Indicators[pTIntType2 - 4].Styles[pTintCount].Widths; break;
			}
			return l_StringArray;
		}
	}
}
