/*
 * Computes per-bar signal markers for one security's indicator sub-chart and stores them as 0/1
 * flags in the Widths arrays of two neighbouring styles, SubChartRowIndex and SubChartRowIndex +
 * 1. Each Mark method compares prices with one or two indicator series bar by bar and writes 1
 * where its condition holds. Several first call CalculateMACD, CalculateMACD1 or
 * CalculateMovingAverage and read the result back from Styles[SubChartRowIndex].Widths, so they
 * copy it out before that same array is overwritten with markers. Most loops stop at the smaller
 * of FNextRHSBarTick + 1 and LastVisibleRecord; MarkPivotPoints runs to the end of ChartValues.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		private void MarkMacdHistogramCrossings( int SecurityIndex, int SubChartRowIndex, float[] FilledPrices )
		{
			// Markers are only computed once the right-hand bar is past the longest of the fast,
			// slow and signal periods.
			if( ( FNextRHSBarTick >= Math.Max( Math.Max( Series[SecurityIndex].Variant243A.FastPeriod, Series[SecurityIndex].Variant243A.SlowPeriod ), Series[SecurityIndex].Variant243A.SignalPeriod ) ) )
			{
				int LastRow = Math.Min( FNextRHSBarTick + 1, LastVisibleRecord );
				float[] TempPrices = new float[FilledPrices.Length];
				Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths = new float[FilledPrices.Length];
				// The computed series is read from Styles[SubChartRowIndex].Widths, so it is
				// copied to TempPrices before the loop clears that array and reuses it for
				// markers.
				CalculateMACD1( SecurityIndex, SubChartRowIndex, FilledPrices );
				Array.Copy( Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths, TempPrices, TempPrices.Length );
				for( int i = 1; i < LastRow; i++ )
				{
					Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 0;
					Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 0;
					// Only strict sign changes count: -1 to 2 marks row + 1, but -1 to 0 to 2
					// marks nothing because zero is neither side.
					if( ( TempPrices[i - 1] < 0 ) && ( TempPrices[i] > 0 ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;
					if( ( TempPrices[i - 1] > 0 ) && ( TempPrices[i] < 0 ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;
				}
			}
		}

		private void MarkPivotPoints( int SecurityIndex, int SubChartRowIndex, float[] FilledPrices, float[] ChartValues, float[] SubChartValues )
		{
			if( FNextRHSBarTick < Series[SecurityIndex].Variant243B.FirstValue )
				return;				
			
			// k starts at FirstValue so each bar has a full look-back window of FirstValue earlier
			// bars; k - 1 is read, so FirstValue needs to be at least 1.
			int LastMAVol = Series[SecurityIndex].Variant243B.FirstValue;
			
			Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths = new float[FilledPrices.Length];
			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths = new float[FilledPrices.Length];
			
			for( int k = LastMAVol; k < ChartValues.Length; k++ )
			{
				float TempMinVol = 0;
				float TempMaxVol = 0;
				for( int i = k - Series[SecurityIndex].Variant243B.FirstValue; i < k; i++ )
				{
					// Despite its name, TempMinVol ends as the highest ChartValues value in the
					// window, starting from 0, so a window of all negative values leaves it at 0.
					if( TempMinVol < ChartValues[i] )
						TempMinVol = ChartValues[i];
					// TempMaxVol ends as the lowest SubChartValues value in the window; 0 means
					// not yet set, so a zero in the window is replaced by the next value.
					if( ( TempMaxVol > SubChartValues[i] ) || ( TempMaxVol == 0 ) )
						TempMaxVol = SubChartValues[i];
				}
				
				// Example with FirstValue 3: window ChartValues [2, 5, 3], ChartValues[k] 6 and
				// price 10 to 9 marks row SubChartRowIndex at k.
				if( ( TempMinVol < ChartValues[k] ) && ( FilledPrices[k - 1] > FilledPrices[k] ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[k] = 1;
				
				if( ( TempMaxVol > SubChartValues[k] ) && ( FilledPrices[k - 1] < FilledPrices[k] ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[k] = 1;
			}
		}

		private void MarkPivotCrossings(int SecurityIndex,int SubChartRowIndex,float[] FilledPrices,float[] ChartValues,float[] SubChartValues)
		{
			// Both marker rows are freshly allocated, so bars not marked stay 0 and no clearing is
			// needed in the loop.
			Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths = new float[FilledPrices.Length];
			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths = new float[FilledPrices.Length];

			int LastRow = Math.Min( FNextRHSBarTick + 1, LastVisibleRecord );

			for( int i = 1; i < LastRow; i++ )
			{
				// Marks divergence: the chart series rose while the price fell, or the sub-chart
				// series fell while the price rose.
				if( ( ChartValues[i-1] < ChartValues[i] ) && ( FilledPrices[i-1] > FilledPrices[i] ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;
				if( ( SubChartValues[i-1] > SubChartValues[i] ) && ( FilledPrices[i-1] < FilledPrices[i] ) )
						Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;
			}
		}

		private void MarkLineCrossings( float[][] Lines, float[] FilledPrices, int SecurityIndex, int SubChartRowIndex )
		{
			// Nothing is allocated here, so both Widths arrays must already hold at least LastRow
			// entries, and Lines needs two series of that length.
			int LastRow = Math.Min(FNextRHSBarTick + 1,LastVisibleRecord);

			Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[0] = 0;
			for( int i = 1; i < LastRow; i++ )
			{
				Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 0;
				Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 0;

				// Lines[0] moving from below the price to above it marks row SubChartRowIndex;
				// Lines[1] moving from above to below marks row + 1.
				if( ( Lines[0][i - 1] < FilledPrices[i - 1] ) && ( Lines[0][i] > FilledPrices[i] ) )
					Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;

				if( ( Lines[1][i - 1] > FilledPrices[i - 1] ) && ( Lines[1][i] < FilledPrices[i] ) )
					Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;
			}
		}

		private void MarkMacdPercentMoves(int SecurityIndex,int SubChartRowIndex,float[] FilledPrices)
		{
			if( (FNextRHSBarTick < Math.Max(Math.Max(Series[SecurityIndex].Variant243A.FastPeriod,Series[SecurityIndex].Variant243A.SlowPeriod),Series[SecurityIndex].Variant243A.SignalPeriod)) )
				return;			
			
			int LastRow = Math.Min(FNextRHSBarTick + 1,LastVisibleRecord);
			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths = new float[FilledPrices.Length];
			float[] Values = new float[FilledPrices.Length];
			float[] TempValues = new float[FilledPrices.Length];

			CalculateMACD( SecurityIndex, SubChartRowIndex, FilledPrices );
			Array.Copy( Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths, Values, Values.Length );
			// Smooths the MACD values with the signal period and MA type; the smoothed line again
			// comes back in Styles[SubChartRowIndex].Widths and is copied to TempValues.
			CalculateMovingAverage(SecurityIndex, SubChartRowIndex, Series[SecurityIndex].Variant243A.SignalPeriod, Series[SecurityIndex].Variant243A.MaType, 0, Values );
			Array.Copy( Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths, TempValues, TempValues.Length );

			for( int i = 1; i < LastRow; i++ )
			{
				Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 0;
				Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 0;

				// Percent price change from the previous bar, for example 100 to 103 gives 3. A
				// previous price of 0 gives an infinite or NaN float here, never an exception.
				float Change = (FilledPrices[i] - FilledPrices[i - 1]) * 100 / FilledPrices[i - 1];

				// When both lines are equal on both bars, both crossing tests pass, and the price
				// change alone decides which row is marked.
				if( (Values[i - 1] <= TempValues[i - 1]) && (Values[i] >= TempValues[i]))
					if(Change >= Series[SecurityIndex].Variant243A.APerChange)
						Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;

				if( (Values[i - 1] >= TempValues[i - 1]) && (Values[i] <= TempValues[i]))
					if(Change <= -Series[SecurityIndex].Variant243A.APerChange)
						Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;
			}
		}

		private void MarkSmoothedSeries( int SecurityIndex, int SubChartRowIndex, float[] FilledPrices )
		{
			if( FNextRHSBarTick < Series[SecurityIndex].Variant243A.SignalPeriod )
				return;

			float[] Values = new float[FilledPrices.Length];
			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths = new float[FilledPrices.Length];
			CalculateMovingAverage( SecurityIndex, SubChartRowIndex, Series[SecurityIndex].Variant243A.SignalPeriod, Series[SecurityIndex].Variant243A.MaType, 0, FilledPrices );
			// The average is copied out before MarkTrendReversals clears
			// Styles[SubChartRowIndex].Widths and reuses it for markers.
			Array.Copy(Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths,Values,Values.Length);
			
			MarkTrendReversals(FilledPrices,Values,SecurityIndex,SubChartRowIndex);
		}

		private void MarkTrendReversals( float[] FilledPrices, float[] VolumeValues, int SecurityIndex, int SubChartRowIndex )
		{
			int LastRow = Math.Min(FNextRHSBarTick + 1,LastVisibleRecord);
			float Change = 0;
			float MovingAverageValue = 0;
			// At most one wait is active at a time: each new crossing sets its own flag and clears
			// the other.
			bool WaitingForCrossOver = false;
			bool WaitingForMovingAverageCross = false;

			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[0] = 0;
			Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[0] = 0;
			
			for ( int i = 1; i < LastRow; i++ )
			{
				Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 0;
				Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 0;
				
				// the price has crossed above the average and both exist
				if((FilledPrices[i - 1] < VolumeValues[i - 1] && FilledPrices[i] > VolumeValues[i]) && (FilledPrices[i] != 0 && VolumeValues[i] != 0 && FilledPrices[i - 1] != 0 && VolumeValues[i - 1] != 0))
				{
					// After an upward cross the average at the crossing bar becomes the reference
					// level that later prices are measured against.
					MovingAverageValue = VolumeValues[i];
					WaitingForCrossOver = true;
					WaitingForMovingAverageCross = false;
				}
				// the price has crossed below the average and both exist
				if((FilledPrices[i - 1] > VolumeValues[i - 1] && FilledPrices[i] < VolumeValues[i]) && (FilledPrices[i] != 0 && VolumeValues[i] != 0 && FilledPrices[i - 1] != 0 && VolumeValues[i - 1] != 0))
				{
					// After a downward cross the reference is the price at the crossing bar, and
					// the average is measured against it.
					MovingAverageValue = FilledPrices[i];
					WaitingForMovingAverageCross = true;
					WaitingForCrossOver = false;
				}
				// Before any crossing the reference is 0, giving -100, but no flag is set then, so
				// nothing is marked.
				Change = ((MovingAverageValue -FilledPrices[i]) / FilledPrices[i])*100;

				// if change in price is greater then percentage change input and waitingforcrossover is true...
				if((Math.Abs(Change) >= Series[SecurityIndex].Variant243A.APerChange || Series[SecurityIndex].Variant243A.APerChange == 0) && WaitingForCrossOver == true)
				{
					Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;
					WaitingForCrossOver = false;
				}
				// This test is signed, not absolute: reference price 95 and later average 90 give
				// about 5.56, which passes 5 and marks row SubChartRowIndex.
				Change = ((MovingAverageValue - VolumeValues[i])/VolumeValues[i])*100;
				if((Change >= Series[SecurityIndex].Variant243A.APerChange || Series[SecurityIndex].Variant243A.APerChange == 0) && WaitingForMovingAverageCross == true)
				{
					Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;
					WaitingForMovingAverageCross = false;
				}
			}
		}

		/// <summary>
		/// Same reference-and-wait logic as MarkTrendReversals, except the threshold comes from
		/// Variant243G.Multiplier instead of APerChange.
		/// </summary>
		private void MarkTrendReversalsByPercent( float[] FilledPrices, float[] VolumeValues, int SecurityIndex, int SubChartRowIndex )
		{
			int LastRow = Math.Min(FNextRHSBarTick + 1,LastVisibleRecord);
			float Change = 0;
			float MovingAverageValue = 0;
			bool WaitingForCrossOver = false;
			bool WaitingForMovingAverageCross = false;

			Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[0] = 0;
			Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[0] = 0;
			
			for ( int i = 1; i < LastRow; i++ )
			{
				Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 0;
				Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 0;
				
				// the price has crossed above the average and both exist
				if((FilledPrices[i - 1] < VolumeValues[i - 1] && FilledPrices[i] > VolumeValues[i]) && (FilledPrices[i] != 0 && VolumeValues[i] != 0 && FilledPrices[i - 1] != 0 && VolumeValues[i - 1] != 0))
				{
					MovingAverageValue = VolumeValues[i];
					WaitingForCrossOver = true;
					WaitingForMovingAverageCross = false;
				}
				// the price has crossed below the average and both exist
				if((FilledPrices[i - 1] > VolumeValues[i - 1] && FilledPrices[i] < VolumeValues[i]) && (FilledPrices[i] != 0 && VolumeValues[i] != 0 && FilledPrices[i - 1] != 0 && VolumeValues[i - 1] != 0))
				{
					MovingAverageValue = FilledPrices[i];
					WaitingForMovingAverageCross = true;
					WaitingForCrossOver = false;
				}
				Change = ((MovingAverageValue -FilledPrices[i]) / FilledPrices[i])*100;

				// if change in price is greater then percentage change input and waitingforcrossover is true...
				if((Math.Abs(Change) >= Series[SecurityIndex].Variant243G.Multiplier || Series[SecurityIndex].Variant243G.Multiplier == 0) && WaitingForCrossOver == true)
				{
					Indicators[SecurityIndex].Styles[SubChartRowIndex + 1].Widths[i] = 1;
					WaitingForCrossOver = false;
				}
				Change = ((MovingAverageValue - VolumeValues[i])/VolumeValues[i])*100;
				if((Change >= Series[SecurityIndex].Variant243G.Multiplier || Series[SecurityIndex].Variant243G.Multiplier == 0) && WaitingForMovingAverageCross == true)
				{
					Indicators[SecurityIndex].Styles[SubChartRowIndex].Widths[i] = 1;
					WaitingForMovingAverageCross = false;
				}
			}
		}
	}
}
