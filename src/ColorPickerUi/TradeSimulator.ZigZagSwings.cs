/*
 * Turns fast/slow indicator lines and price arrays into per-bar signal, level and band series. The
 * ZigZag variants return two 0/1 rows, row 1 for upward crossings of the fast line over the slow
 * one and row 0 for downward ones. ApplySignalOffset, ApplyFilteredSignalOffset and
 * BuildSignalDirections read that row layout. The remaining methods work directly on price, time
 * or day values.
 */
using System;
using System.Linq;
using nsoftware.IPWorks;
namespace ColorPickerUi {
	internal partial class TradeSimulator {
		/// <summary>
		/// A crossing whose four surrounding values are all nonzero stores a pivot and arms a
		/// pending flag, clearing the opposite flag. The mark lands on the first bar, from the
		/// crossing onward, where the distance from the pivot reaches thresholdPercent. For down
		/// marks, the slow line must sit that far below the pivot. Example: threshold 2, up cross
		/// with slow 100: fast 101 gives 0.99% and waits, then fast 98 gives 2.04% and marks row 1.
		/// </summary>
		internal static float [][] ZigZagSwings (  float[] fastLine,float[] slowLine,float thresholdPercent)
		{
			int count=fastLine.Length;
			float change=0;
			float pivot=0;
			bool downPending=false;
			bool upPending=false;
			int first=0;
			float[][] swings=new float[2][];
			swings[first]=new float[fastLine.Length];
			swings[first+1]=new float[slowLine.Length];
			swings[first+1][0]=0;
			swings[first][0]=0;
			for (int i=1;i<count;i++){swings[first+1][i]=0;
			swings[first][i]=0;if(fastLine[i-1]<slowLine[i-1]&&fastLine[i]>slowLine[i]&&(fastLine[i]!=0&&slowLine[i]!=0&&fastLine[i-1]!=0)&&slowLine[i-1]!=0){pivot=slowLine[i];upPending=true;downPending=false;}if(fastLine[i-1]>slowLine[i-1]&&fastLine[i]<slowLine[i]&&(fastLine[i]!=0&&slowLine[i]!=0&&fastLine[i-1]!=0)&&slowLine[i-1]!=0){pivot=fastLine[i];downPending=true;upPending=false;}change=(pivot-fastLine[i])/fastLine[i]*100.0f;if((Math.Abs(change)>=thresholdPercent||thresholdPercent==0)&&upPending){swings[first+1][i]=1;upPending=false;}change=(pivot-slowLine[i])/slowLine[i]*100.0f;if((change>=thresholdPercent||thresholdPercent==0)&&downPending){swings[first][i]=1;downPending=false;}}return(swings);
		}
		/// <summary>
		/// Same logic as ZigZagSwings, but it runs only over the shorter line's length, so later
		/// bars keep 0 in both rows.
		/// </summary>
		internal static float [][] ZigZagSwingsTruncated (  float[] fastLine,float[] slowLine,float thresholdPercent)
		{
			int count=Math.Min(fastLine.Length,slowLine.Length);
			float change=0;
			float pivot=0;
			bool downPending=false;
			bool upPending=false;
			int first=0;
			float[][] swings=new float[2][];
			swings[first]=new float[fastLine.Length];
			swings[first+1]=new float[slowLine.Length];
			swings[first+1][0]=0;
			swings[first][0]=0;
			for (int i=1;i<count;i++){swings[first+1][i]=0;
			swings[first][i]=0;if(fastLine[i-1]<slowLine[i-1]&&fastLine[i]>slowLine[i]&&(fastLine[i]!=0&&slowLine[i]!=0&&fastLine[i-1]!=0)&&slowLine[i-1]!=0){pivot=slowLine[i];upPending=true;downPending=false;}if(fastLine[i-1]>slowLine[i-1]&&fastLine[i]<slowLine[i]&&(fastLine[i]!=0&&slowLine[i]!=0&&fastLine[i-1]!=0)&&slowLine[i-1]!=0){pivot=fastLine[i];downPending=true;upPending=false;}change=(pivot-fastLine[i])/fastLine[i]*100.0f;if((Math.Abs(change)>=thresholdPercent||thresholdPercent==0)&&upPending){swings[first+1][i]=1;upPending=false;}change=(pivot-slowLine[i])/slowLine[i]*100.0f;if((change>=thresholdPercent||thresholdPercent==0)&&downPending){swings[first][i]=1;downPending=false;}}return(swings);
		}
		/// <summary>
		/// Marks only the crossing bar itself, when the gap there is at least thresholdPercent of
		/// the fast line (up) or the slow line (down). A zero among the four values leaves the bar
		/// unmarked. Example: fast 102 over slow 100 with threshold 1.5 gives 1.96%, so row 1 is
		/// set.
		/// </summary>
		internal static float [][] ZigZagSwingsAlternate (  float[] fastLine,float[] slowLine,float thresholdPercent)
		{
			int count=fastLine.Length;
			float change=0;
			int first=0;
			float[][] swings=new float[2][];
			swings[first]=new float[fastLine.Length];
			swings[first+1]=new float[slowLine.Length];
			swings[first+1][0]=0;
			swings[first][0]=0;
			float fastNow,slowNow,fastBefore,slowBefore;
			for (int i=1;i<count;i++){swings[first+1][i]=0;
			swings[first][i]=0;fastBefore=fastLine[i-1];slowBefore=slowLine[i-1];fastNow=fastLine[i];slowNow=slowLine[i];if(fastBefore==0){continue;}if(!(slowBefore==0)){if(fastNow==0){continue;}if(slowNow==0){continue;}if(fastBefore<slowBefore&&fastNow>slowNow){if(thresholdPercent==0){swings[first+1][i]=1;continue;}else{change=(slowNow-fastNow)/fastNow*100.0f;if(Math.Abs(change)>=thresholdPercent){swings[first+1][i]=1;continue;}else{continue;}}}if(fastBefore>slowBefore&&fastNow<slowNow){if(thresholdPercent==0){swings[first][i]=1;continue;}else{change=(fastNow-slowNow)/slowNow*100.0f;if(Math.Abs(change)>=thresholdPercent||thresholdPercent==0){swings[first][i]=1;continue;}else{continue;}}}continue;}}return(swings);
		}
		/// <summary>
		/// Returns null when values is shorter than period. The maximum of the period values ending
		/// at i goes to i+1 when mode is 0, otherwise to i. Slots without a full window stay 0, and
		/// an all-negative window yields 0. Example: period 3, [1,5,2,4], mode 1 gives 5 at indices
		/// 2 and 3.
		/// </summary>
		internal static float[] RollingMax (  int period,int mode,float[] values)
		{
			if (!(values.Length>=period)) return null;
			float highest=0;
			int j=0,offset=0;
			if (mode==0){offset=1;}else{offset=0;}
			float[] result=new float[values.Length+period];
			int i=period-1;
			for (;i<values.Length;i=i+1){highest=0;
			for (j=i-period+1;j<=i ;j++){if(values[j]>highest){highest=values[j];}}
			result[i+offset]=highest;}return(result);
		}
		/// <summary>
		/// Works like RollingMax, but 0 means nothing found yet, so a zero inside a window is
		/// replaced by the next value: [3,0,2] gives 2.
		/// </summary>
		internal static float[] RollingMin (  int period,int mode,float[] values)
		{
			if (!(values.Length>=period)) return null;
			float lowest=0;
			int j=0,offset=0;
			if (mode==0){offset=1;}else{offset=0;}
			float[] result=new float[values.Length+period];
			int i=period-1;
			for (;i<values.Length;i=i+1){lowest=0;
			for (j=i-period+1;j<=i ;j++){if(values[j]<lowest||lowest==0){lowest=values[j];}}
			result[i+offset]=lowest;}return(result);
		}
		/// <summary>
		/// Mode 0 follows row 1, mode 1 follows row 0, and mode 2 follows either. Once a chosen
		/// signal appears, the output never switches off. From then on, each bar i writes at
		/// i+shift the price at the latest signal bar plus shift, raised (direction 1) or lowered
		/// (direction 2) by percent. Example: shift 1, percent 2, signal at bar 3, prices[4] 50
		/// gives 51 from index 4 on. Entries still 0 when the loop reaches them become NaN.
		/// </summary>
		internal static float[] ApplySignalOffset (  ushort signalMode,float[][] signals,float[] prices,int shift,float percent,int direction)
		{
			if (signals==null) return null;
			bool active=false;
			int sourceIndex=0;
			int count=prices.Length;
			float offsetPercent=0;
			float[] result=new float[prices.Length+shift];
			if (direction==1){offsetPercent=percent;}if(direction==2){offsetPercent=-percent;}for (int i=0;i<count;i=i+1){if(signalMode==0){if(signals[1][i]!=0){active=true;sourceIndex=i+shift;}}else if(signalMode==1){if(signals[0][i]!=0){active=true;sourceIndex=i+shift;}}else if(signalMode==2){if(signals[1][i]!=0){active=true;sourceIndex=i+shift;}else if(signals[0][i]!=0){active=true;sourceIndex=i+shift;}}if(active){if(sourceIndex>=prices.Length){return(result);}result[i+shift]=prices[sourceIndex]+prices[sourceIndex]*(offsetPercent/100.0f);}if(result[i]==0){result[i]=float.NaN;}}return(result);
		}
		/// <summary>
		/// Adds exits, chosen by exitMode with the same row mapping. Exits are tested after
		/// entries, so an entry and an exit on one bar leave the output off, and unwritten bars
		/// become NaN.
		/// </summary>
		internal static float[] ApplyFilteredSignalOffset (  ushort entryMode,ushort exitMode,ushort direction,int shift,float percent,float[][] entrySignals,float[] prices,float[][] exitSignals)
		{
			if (!(entrySignals!=null&&exitSignals!=null)) return null;
			bool active=false;
			int sourceIndex=0;
			float offsetPercent=0;
			int count=entrySignals[0].Length;
			float[] result=new float[prices.Length+shift];
			if (direction==1){offsetPercent=percent;}if(direction==2){offsetPercent=-percent;}for (int i=0;i<count;i=i+1){if(entryMode==0){if(entrySignals[1][i]!=0){active=true;sourceIndex=i+shift;}}else if(entryMode==1){if(entrySignals[0][i]!=0){active=true;sourceIndex=i+shift;}}else if(entryMode==2){if(entrySignals[1][i]!=0){active=true;sourceIndex=i+shift;}else if(entrySignals[0][i]!=0){active=true;sourceIndex=i+shift;}}if(exitMode==0){if(exitSignals[1][i]!=0){active=false;}}else if(exitMode==1){if(exitSignals[0][i]!=0){active=false;}}else if(exitMode==2){if(exitSignals[1][i]!=0){active=false;}else if(exitSignals[0][i]!=0){active=false;}}if(active){if(sourceIndex>=prices.Length){return(result);}result[i+shift]=prices[sourceIndex]+prices[sourceIndex]*(offsetPercent/100.0f);}if(result[i]==0){result[i]=float.NaN;}}return(result);
		}
		/// <summary>
		/// Carries the latest signal's direction forward, starting at 0 before any signal. A row 0
		/// signal gives -1 only for upPeriod 1, 3 or a negative value. A row 1 signal gives 1 only
		/// for downPeriod 0 or 2, and it wins when both rows fire on one bar.
		/// </summary>
		internal static float[] BuildSignalDirections (  float[][] signals,int upPeriod,int downPeriod)
		{int direction=0;
			float[] directions=new float[signals[0].Length];
			int count=signals[0].Length;
			for (int i=0;i<count;i++){if(signals[0][i]!=0){if(upPeriod>=4){direction=1;}else if(upPeriod==0||upPeriod==2){direction=1;}else direction=-1;}if(signals[1][i]!=0){if(downPeriod>=4){direction=-1;}else if(downPeriod==0||downPeriod==2)direction=1;else direction=-1;}directions[i]=direction;}return(directions);
		}
		/// <summary>
		/// Days are whole multiples of 86400 seconds, so 86399 and 86400 fall on different days
		/// while 0 and 86399 do not.
		/// </summary>
		internal static bool IsDifferentDay (  int firstTime,int secondTime)
		{
			bool different=false;
			int firstDay=firstTime/86400;
			int secondDay=secondTime/86400;
			if (secondDay!=firstDay){different=true;}return(different);
		}
		/// <summary>
		/// Each value above 0 becomes 1 and other values pass through unchanged: (3,-2) gives
		/// (1,-2).
		/// </summary>
		internal static void NormalizeNonPositive (  float first,float second,out float firstResult, out float secondResult)
		{
			firstResult=first;
			secondResult=second;
			if (firstResult>0&&secondResult>0){firstResult = 1;
			secondResult = 1;}
			else if(firstResult>0)
				firstResult = 1;
			else if(secondResult>0)
				secondResult = 1;
		}
		/// <summary>
		/// Calendar periods read day as an OLE Automation date. Indices stay consecutive across
		/// years: month 12 of year Y gives 12Y+12 and month 1 of Y+1 gives 12Y+13. Quarters and
		/// halves are counted from 0, and unknown letters give 0.
		/// </summary>
		internal static int ToPeriodIndex (  ushort day,char period)
		{int index=0;
			DateTime date;
			if (period=='D') index=day;else if(period=='W') index=(int) day / 7;else if(period=='M') {date=DateTime.FromOADate( day);
			index=(int)(date.Year*12+date.Month);}else if(period=='Q') {date=DateTime.FromOADate( day);
			index=(int)(date.Year*4+(int)(Math.Truncate( (date.Month-1)/3.0f)));}else if(period=='H') {date=DateTime.FromOADate( day);
			index=(int)(date.Year*2+(int)(Math.Truncate( (date.Month-1)/6.0f)));}else if(period=='Y') {date=DateTime.FromOADate( day);
			index=date.Year;}return(index);
		}
		/// <summary>
		/// Builds two trailing stop lines around (high+low)/2, at distance smoothed*factor1 (row 0)
		/// and smoothed*factor2 (row 1). Exceptions inside the try are logged and return null,
		/// including the case where no smoothed value is positive and firstIndex is -1.
		/// </summary>
		internal static float [][] BuildChannelBands (  float factor1,float factor2,int shift,int smoothPeriod,float[] high,float[] low,float[] close)
		{int firstIndex;int trend=0;
			float[] smoothed;
			float upper1=0;
			float lower1=0;
			float upper2=0;
			float lower2=0;
			float[][] bands=new float[2][];
			bands[0]=new float[close.Length];
			bands[1]=new float[close.Length];
			smoothed=ComputeSmoothedPrice(smoothPeriod,high,low,close);try{firstIndex = smoothed.ToList().FindIndex(UpperFilter ??(UpperFilter=v=>v>0));
			// Bars with a zero smoothed value become NaN and keep 0 bands. A kept bar 0 seeds an
			// uptrend with the upper levels at its high and the lower levels at its low.
			for (int i=0;i<smoothed.Length;i=i+1){if(smoothed[i]==0){smoothed[i]=float.NaN;continue;}if(i<1){trend=1;upper1 = upper2 = high[i];
			// In an uptrend the lower levels only rise: high 11, low 9, smoothed 0.5 and factor1 2
			// give max(lower1, 9). A close at or under lower1 flips to a downtrend, so the factor1
			// line alone ends an uptrend.
			lower1 = lower2 = low[i];continue;}if(trend==1){if(close[i]>lower2){if(float.IsNaN( smoothed[i])) smoothed[i]=0;lower2 = Math.Max(lower2, (high[i] +
			low[i]) / 2 - smoothed[i] *
			factor2);bands[1][i] = Math.Abs(lower2);}else bands[1][i] = bands[1][i-1];if(close[i]>lower1){if(float.IsNaN( smoothed[i])) smoothed[i]=0;lower1 = Math.Max(lower1, (high[i] +
			low[i]) / 2 - smoothed[i] * factor1);bands[0][i] = Math.Abs(lower1);}else{if(float.IsNaN( smoothed[i])) smoothed[i]=0;upper1 = (high[i]
			+ low[i]) / 2 + smoothed[i] * factor1;bands[0][i] = Math.Abs(upper1);
			upper2 = (high[i]
			+ low[i]) / 2 + smoothed[i] * factor2;bands[1][i] = Math.Abs(upper2);
			// In a downtrend the upper levels only fall. A close at or above upper2 flips back, so
			// the factor2 line ends a downtrend.
			trend=-1;}}else{if(close[i]<upper1){if(float.IsNaN( smoothed[i])) smoothed[i]=0;upper1 = Math.Min(upper1, (high[i]
			+ low[i]) / 2 + smoothed[i] * factor1);bands[0][i] = Math.Abs(upper1);}else bands[0][i] = bands[0][i-1];if(close[i]<upper2){if(float.IsNaN( smoothed[i])) smoothed[i]=0;upper2 = Math.Min(upper2, (high[i]
			+ low[i]) / 2 + smoothed[i] *
			factor2);bands[1][i] = Math.Abs(upper2);}else{if(float.IsNaN( smoothed[i])) smoothed[i]=0;lower1 = (high[i]
			+ low[i]) / 2 - smoothed[i] * factor1;bands[0][i] = Math.Abs(lower1);
			lower2 = (high[i]
			+ low[i]) / 2 - smoothed[i] * factor2;bands[1][i] = Math.Abs(lower2);
			// The first two bars with a positive smoothed value are set to NaN. If firstIndex is
			// the last bar, the +1 index throws and null is returned.
			trend=1;}}}bands[0][firstIndex] = float.NaN;
			bands[0][firstIndex+1] = float.NaN;
			bands[1][firstIndex] = float.NaN;
			bands[1][firstIndex+1] = float.NaN;
			ShiftSeries(bands[0],shift );ShiftSeries(bands[1],shift );return(bands);
			}catch(Exception ex){ErrorLogger.LogError(ex); return null;}		}
		/// <summary>
		/// Each bar gets the ComputeSessionVwap value from the last bar before its day began, so a
		/// whole day holds one value. Bars on the first day get 0, as do bars with time 0, which
		/// also leave the tracked day unchanged.
		/// </summary>
		internal static float[] CarryOverDailyValues (  float[] high,float[] low,float[] close,long[] volume,int[] times)
		{
			int day,lastDay;
			float[] vwap=ComputeSessionVwap(high,low,close,volume,times);
			lastDay=0;
			float[] carried;
			float previous=0;
			carried=new float[vwap.Length];
			for (int i=0;i<vwap.Length;i++){if(times[i]==0){continue;}day=times[i]/86400;if(lastDay==0){previous=0;}else{if(lastDay!=day){previous=vwap[i-1];}}carried[i]=previous;lastDay=day;}return(carried);
		}
	}
}
