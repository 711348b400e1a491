/*
 * Runs a bar-by-bar simulation of long and short trades over price series and returns seven
 * parallel float columns plus an array of trade records. It first works out which signal sets were
 * supplied. Where a chosen signal row index is above 1, that index is replaced by 0 and row 0 is
 * rewritten so every nonzero value becomes 1. It then derives an inclusive bar window from the
 * settings and walks it once. On each bar it applies skip rules and re-entry tracking, then a long
 * pass and a short pass. Each pass may close the opposite position, open a new one, or manage and
 * exit an open one. All state between bars lives in local flags and prices declared at the top.
 * Any exception inside the loop is logged, and the columns filled so far are returned.
 */
using System;

namespace ColorPickerUi
{
 internal partial class TradeSimulator
 {
  /// <summary>
  /// Returns columns indexed by exitColumn through trailColumn, each as long as referencePrices[0].
  /// Row 0 of referencePrices prices entries, re-entry peaks and lock or trail bases. Row 1 prices
  /// signal and time exits. triggerHighs and triggerLows decide stop, target, lock and trail hits,
  /// and they mark open profit. Signal arrays may be modified in place by the normalization pass.
  /// Trades receives one LongRecord per entry, and a record is updated again on each later bar
  /// while its position is open.
  /// </summary>
  internal static float[][] SimulateTrades2(float[][] longEntrySignals,
   float[][] longConfirmSignals, float[][] longExitSignals, float[][] shortEntrySignals,
   float[][] shortConfirmSignals, float[][] shortExitSignals, float[][] stopLines,
   float[][] referencePrices, float[] triggerHighs, float[] triggerLows,
   float[] closes, float[] highs, float[] lows,
   int[] times, LegacyQuoteRecord settings, char period,
   int longEntryIndex, int longConfirmIndex, int longExitIndex,
   int shortEntryIndex, int shortConfirmIndex, int shortExitIndex,
   out LongRecord[] trades)
  {
   // POINT GENERATION FUNCTION
   int exitColumn, entryColumn, stopColumn, targetColumn, equityColumn, sizeColumn, trailColumn;
   // Inclusive window of bar indexes visited by the main loop. Both are derived from closes.Length
   // and the settings further down.
   int firstBar, lastBar;
   int i, bar;
   // Bar whose reference price is the running extreme since the last long or short signal. The
   // re-entry checks read the price at lastLongBar or lastShortBar and compare it with the current
   // bar.
   int longPeakBar = -1;
   int shortPeakBar = -1;
   // Bar of the latest long or short signal or peak. A value of -1 turns off re-entry tracking for
   // that side, and the exit blocks reset it to -1.
   int lastLongBar = -1;
   int lastShortBar = -1;
   // Index of the newest trade record. It stays -1 until the first entry and is raised by one on
   // each entry, just before the array grows.
   int tradeIndex = -1;
   // Each no* flag is true when the matching signal set or stop line row is absent. Every later
   // read of that set is skipped when its flag is true.
   bool noLongEntry;
   bool noLongExit;
   bool noLongConfirm;
   bool noLongStop;
   bool noShortEntry;
   bool noShortExit;
   bool noShortConfirm;
   bool noShortStop;
   // longActive means a long signal is pending or held. longEntered means a long position has been
   // opened for it. Together they separate the entry branch from the management branch.
   bool longActive = false;
   bool longEntered = false;
   // Exit triggers raised while a position is managed. They are consumed by the exit blocks
   // further down in the same bar, in a fixed order.
   bool longExitSignal = false;
   bool trailArmed = false;
   bool stopHit = false;
   bool longStopLineHit = false;
   // lockHit is raised when price crosses the lock level, and it moves the stop on the following
   // bar. lockActive records that the move happened, which unlocks the stop line and trail when
   // Qualifier is 1.
   bool lockHit = false;
   bool lockActive = false;
   // True from an entry until the first managed bar on which lock and trail fire together. In that
   // case the trail is cancelled so the lock takes effect alone.
   bool longJustEntered = false;
   bool shortJustEntered = false;
   bool targetHit = false;
   bool longStopLineEnabled = false;
   bool trailEnabled = false;
   bool timeExit = false;
   bool shortActive = false;
   bool shortEntered = false;
   bool shortExitSignal = false;
   bool shortStopLineHit = false;
   bool shortStopLineEnabled = false;
   // Set by the re-entry peak checks so the entry branch fires on this bar even without a new
   // signal or confirm value.
   bool longReentry = false;
   bool shortReentry = false;
   // Routing flags record that a signal was suppressed because of the opposite side. With Venue
   // set to 1, a suppressed signal is restored once that side is flat.
   bool shortRouted = false;
   bool longRouted = false;
   // When set at the end of a bar, the loop processes the same bar again.
   bool repeatBar = false;
   bool longRouteReset = false;
   bool shortRouteReset = false;
   int entryBar = -1;
   int exitBar = -1;
   int positionSize = 0;
   // Number of consecutive entries made while the running realized P&L was negative. It is
   // compared with settings.Reference to stop trading when Flag3 is 1.
   int losingStreak = 0;
   // Bars a position has been managed. Reaching settings.Sequence raises a time exit.
   int barsHeld = 0;
   float stopPrice = 0;
   float trailLevel = 0;
   float targetPrice = 0;
   float lockLevel = 0;
   // Capital used as the denominator of pnlPercent and the base for commission. It is set at each
   // entry.
   float capital = 0;
   float entryPrice = 0;
   float tradePnl = 0;
   // Running realized P&L after commissions. It is updated only in the dollar equity mode, when
   // Exchange is not 1.
   float totalPnl = 0;
   float pnlPercent = 0;
   float slippage = 0;
   float commission = 0;
   float longPeak, shortPeak;
   float barHigh, barLow;
   // Starts empty and grows by one element on each entry through Array.Resize.
   trades = new LongRecord[0];
   float lockDistance = 0;
   float lockStop = 0;
   bool shortPosition = false;
   bool longPosition = false;
   // Holds a table string that the exit blocks set to mark how the last position ended. The Route
   // checks compare it with the value written when the opposite side was closed by a signal.
   string trendState = "";
   // Ratcheted stop line level for the open position. Zero means it has not been set since the
   // last exit.
   float stopLineLevel = 0;
   // Mark that a signal for one side arrived while the other side was in a position. Routing is
   // kept only while the matching flag is true.
   bool longSignalWhileShort = false;
   bool shortSignalWhileLong = false;
   // The seven output columns. Their positions are fixed by the column index variables assigned
   // below.
   float[][] result = new float[7][];
   bool fixLongEntry = false;
   bool fixLongConfirm = false;
   bool fixLongExit = false;
   bool fixShortEntry = false;
   bool fixShortConfirm = false;
   bool fixShortExit = false;
   DateTime barDate, barTime, cutoffTime;
   // A signal set counts as absent when the outer array or its first row is null. When a set is
   // present and its index is above 1, the index is forced to 0 and that row is queued for
   // normalization below.
   if (longEntrySignals == null || longEntrySignals[0] == null)
    noLongEntry = true;
   else
   {
    noLongEntry = false;
    if (longEntryIndex > 1)
    {
     longEntryIndex = 0;
     fixLongEntry = true;
    }
   }
   if (longConfirmSignals == null || longConfirmSignals[0] == null)
    noLongConfirm = true;
   else
   {
    noLongConfirm = false;
    if (longConfirmIndex > 1)
    {
     longConfirmIndex = 0;
     fixLongConfirm = true;
    }
   }
   if (longExitSignals == null || longExitSignals[0] == null)
    noLongExit = true;
   else
   {
    noLongExit = false;
    if (longExitIndex > 1)
    {
     longExitIndex = 0;
     fixLongExit = true;
    }
   }
   // stopLines itself must not be null. Row 0 is the long stop line and row 1 is the short stop
   // line, and each is optional on its own.
   if (stopLines[0] == null)
    noLongStop = true;
   else
    noLongStop = false;
   if (shortEntrySignals == null || shortEntrySignals[0] == null)
    noShortEntry = true;
   else
   {
    noShortEntry = false;
    if (shortEntryIndex > 1)
    {
     shortEntryIndex = 0;
     fixShortEntry = true;
    }
   }
   if (shortConfirmSignals == null || shortConfirmSignals[0] == null)
    noShortConfirm = true;
   else
   {
    noShortConfirm = false;
    if (shortConfirmIndex > 1)
    {
     shortConfirmIndex = 0;
     fixShortConfirm = true;
    }
   }
   if (shortExitSignals == null || shortExitSignals[0] == null)
    noShortExit = true;
   else
   {
    noShortExit = false;
    if (shortExitIndex > 1)
    {
     shortExitIndex = 0;
     fixShortExit = true;
    }
   }
   if (stopLines[1] == null)
    noShortStop = true;
   else
    noShortStop = false;
   // Converts every nonzero value in each queued row to 1f, because all later tests compare with
   // 1f exactly. For example, 0.4 and -3 both become 1 and 0 stays 0. The caller's arrays are
   // changed in place, and each row must be at least closes.Length long.
   for (i = 0; i < closes.Length; i++)
   {
    if (fixLongEntry)
    {
     if (longEntrySignals[longEntryIndex][i] != 0f)
      longEntrySignals[longEntryIndex][i] = 1f;
    }
    if (fixLongConfirm)
    {
     if (longConfirmSignals[longConfirmIndex][i] != 0f)
      longConfirmSignals[longConfirmIndex][i] = 1f;
    }
    if (fixLongExit)
    {
     if (longExitSignals[longExitIndex][i] != 0f)
      longExitSignals[longExitIndex][i] = 1f;
    }
    if (fixShortEntry)
    {
     if (shortEntrySignals[shortEntryIndex][i] != 0f)
      shortEntrySignals[shortEntryIndex][i] = 1f;
    }
    if (fixShortConfirm)
    {
     if (shortConfirmSignals[shortConfirmIndex][i] != 0f)
      shortConfirmSignals[shortConfirmIndex][i] = 1f;
    }
    if (fixShortExit)
    {
     if (shortExitSignals[shortExitIndex][i] != 0f)
      shortExitSignals[shortExitIndex][i] = 1f;
    }
   }
   // Fixed column order of the returned arrays. Entry, stop, target and size are written at the
   // entry bar, equity at every processed bar, and trail at each bar a position is managed.
   exitColumn = 0;
   entryColumn = 1;
   stopColumn = 2;
   targetColumn = 3;
   equityColumn = 4;
   sizeColumn = 5;
   trailColumn = 6;
   // Every column is sized from referencePrices[0], not from closes. Columns for bars outside the
   // window stay 0.
   result[exitColumn] = new float[referencePrices[0].Length];
   result[entryColumn] = new float[referencePrices[0].Length];
   result[stopColumn] = new float[referencePrices[0].Length];
   result[targetColumn] = new float[referencePrices[0].Length];
   result[equityColumn] = new float[referencePrices[0].Length];
   result[sizeColumn] = new float[referencePrices[0].Length];
   result[trailColumn] = new float[referencePrices[0].Length];
   // Example: with 500 closes and OfferQty -450, the first bar is 51. If the sum is negative, it
   // is raised to 1 so that the bar - 1 lookups further down stay in range.
   firstBar = closes.Length + settings.OfferQty + 1;
   // Example: with 500 closes and Timestamp 0, the last bar is 499, the final index. Timestamp 10
   // ends the window ten bars earlier, at 489.
   lastBar = Math.Abs(closes.Length - settings.Timestamp - 1);
   if (firstBar < 0)
    firstBar = 1;
   // These early returns give all-zero columns and an empty trades array when the window cannot
   // fit inside referencePrices[0].
   if (lastBar < 0)
    return result;
   if (firstBar > referencePrices[0].Length)
    return result;
   if (lastBar > referencePrices[0].Length)
    return result;
   // An exception anywhere in the loop, such as an index past an array end when entryBar or
   // exitBar is pushed forward, ends the simulation. The columns and records built up to that
   // point are still returned.
   try
   {
    // Inclusive loop. The bar-- at the end can make one bar run twice when repeatBar is set.
    for (bar = firstBar; bar <= lastBar; bar++)
    {
     // A bar with a non-positive high, low or close is skipped before any state changes. Its
     // equity cell stays 0.
     if (highs[bar] <= 0 || lows[bar] <= 0 || closes[bar] <= 0)
      continue;
     // When a stop line row is present, a zero value on this bar also skips the whole bar for both
     // sides.
     if (noLongStop == false)
      if (stopLines[0][bar] == 0)
       continue;
     if (noShortStop == false)
      if (stopLines[1][bar] == 0)
       continue;
     // Re-entry tracking when Bucket is 1. The peak is re-read each bar from the price at
     // lastLongBar. A new reference price above it by more than Tolerance moves the anchor to this
     // bar. Lane 1 treats Tolerance as an absolute amount, and other values treat it as a percent
     // of the peak.
     if (settings.Bucket == 1 && longExitSignal == false && lastLongBar >= 0)
     {
      longPeak = referencePrices[0][lastLongBar];
      longPeakBar = lastLongBar;
      if (settings.Lane == 1)
      {
       // Example with Lane 1: peak 100 and Tolerance 2 need a price above 102. A zero peak is
       // always accepted.
       if (referencePrices[0][bar] > longPeak + settings.Tolerance || longPeak == 0f)
       {
        longPeakBar = bar;
        longPeak = referencePrices[0][longPeakBar];
        lastLongBar = longPeakBar;
        // A new high only reopens the long when neither side holds a position. longReentry makes
        // the entry branch skip the confirm check.
        if ((longPosition || shortPosition) == false)
        {
         longActive = true;
         longReentry = true;
        }
       }
      }
      else
      {
       // Percent form. Peak 50 with Tolerance 2 needs a price above 50 + 2 * 50 / 100 = 51.
       if (referencePrices[0][bar] > longPeak + settings.Tolerance * longPeak / 100f || longPeak == 0f)
       {
        longPeakBar = bar;
        longPeak = referencePrices[0][longPeakBar];
        lastLongBar = longPeakBar;
        if ((longPosition || shortPosition) == false)
        {
         longActive = true;
         longReentry = true;
        }
       }
      }
     }
     // Mirror for shorts: a new low beyond Tolerance below the anchored price moves the anchor.
     // Unlike the long side, there is no acceptance of a zero peak.
     if (settings.Bucket == 1 && shortExitSignal == false && lastShortBar >= 0)
     {
      shortPeak = referencePrices[0][lastShortBar];
      shortPeakBar = lastShortBar;
      if (settings.Lane == 1)
      {
       if (referencePrices[0][bar] < shortPeak - settings.Tolerance)
       {
        shortPeakBar = bar;
        shortPeak = referencePrices[0][shortPeakBar];
        lastShortBar = shortPeakBar;
        if ((longPosition || shortPosition) == false)
        {
         shortActive = true;
         shortReentry = true;
        }
       }
      }
      else
      {
       // Percent form. Peak 50 with Tolerance 2 needs a price below 49.
       if (referencePrices[0][bar] < shortPeak - settings.Tolerance * shortPeak / 100f)
       {
        shortPeakBar = bar;
        shortPeak = referencePrices[0][shortPeakBar];
        lastShortBar = shortPeakBar;
        if ((longPosition || shortPosition) == false)
        {
         shortActive = true;
         shortReentry = true;
        }
       }
      }
     }
     // When IsAuction is 1, bars that fall on a Saturday are skipped. Calendar periods (D, W, Q,
     // M, H, Y) store times as OLE Automation dates. All other periods store seconds added to
     // Epoch.
     if (settings.IsAuction == 1)
     {
      bool calendarPeriod;
      switch (period)
      {
       case 'D':
       case 'W':
       case 'Q':
       case 'M':
       case 'H':
       case 'Y':
        calendarPeriod = true;
        break;
       default:
        calendarPeriod = false;
        break;
      }
      if (calendarPeriod)
       barDate = DateTime.FromOADate(times[bar]);
      else
       barDate = Epoch.AddSeconds(times[bar]);
      if (barDate.DayOfWeek == DayOfWeek.Saturday)
       continue;
     }
     // Once losingStreak equals Reference, every remaining bar is skipped. The streak only changes
     // at entries, which lie past this check, so it can no longer move.
     if (settings.Flag3 == 1 && losingStreak == settings.Reference)
     {
      continue;
     }
     // Long pass: record a long signal, apply routing, close an open short, then either enter or
     // manage the long and run its exits.
     if (noLongEntry == false)
     {
      // A long signal also becomes the new anchor for the re-entry peak tracking above.
      if (longEntrySignals[longEntryIndex][bar] == 1f)
      {
       longActive = true;
       lastLongBar = bar;
      }
      if (longPosition == true && longActive == true)
      {
       shortSignalWhileLong = false;
      }
      if (shortPosition == true && longActive == true)
      {
       longSignalWhileShort = true;
      }
      // With Route 1, a long signal on the same bar as the latest exit is suppressed and marked as
      // routed. The route reset flags then decide which anchor the next exit clears.
      if (exitBar > -1 && settings.Route == 1)
      {
       if (longActive == true && exitBar == bar)
       {
        longActive = false;
        longRouted = true;
        longRouteReset = true;
        shortRouteReset = false;
       }
      }
      // With Route 1, a long is also suppressed while a short is open. It is suppressed too when
      // flat if the last exit wrote the same trendState value that a signal-closed short writes.
      if ((longActive == true && shortPosition == true && settings.Route == 1) ||
      (longActive == true && shortPosition == false && trendState == EmbeddedStringTable.ReadString(9562) && settings.Route == 1))
      {
       longActive = false;
       longRouted = true;
       longRouteReset = true;
       shortRouteReset = false;
      }
      // Routing is kept only while longSignalWhileShort is true. That flag is set when a long
      // signal meets an open short and cleared when a short signal meets an open short.
      if (longSignalWhileShort == false)
      {
       longRouted = false;
      }
      // With Venue 1, a routed long is revived as soon as no short is open.
      if (shortPosition == false && settings.Venue == 1 && longRouted == true)
      {
       longActive = true;
       longRouted = false;
      }
      // A pending long with an open short closes the short at the row 1 reference price when the
      // short exit signal fires on this bar.
      if (noShortExit == false)
      {
       if (longActive == true && shortPosition == true)
       {
        if (shortExitSignals[shortExitIndex][bar] == 1f)
        {
         exitBar = bar;
         result[exitColumn][exitBar] = referencePrices[1][exitBar];
         // Short profit is size times entry minus exit. Example: 100 shares from 50 to 48 give
         // 200.
         tradePnl = positionSize * (entryPrice - referencePrices[1][exitBar]);
         pnlPercent = tradePnl / capital * 100f;
         // Exchange 1 reports percent of capital minus Limit and leaves totalPnl unchanged.
         // Otherwise equity is realized dollars after commission, and the result is also stored in
         // totalPnl.
         if (settings.Exchange == 1)
         {
          result[equityColumn][bar] = pnlPercent - settings.Limit;
         }
         else
         {
          result[equityColumn][bar] = tradePnl + totalPnl - commission;
          totalPnl = tradePnl + totalPnl - commission;
         }
         // Closes the record. When this bar has no trail value, Right falls back to the previous
         // bar's trail.
         trades[tradeIndex].Height = times[bar];
         trades[tradeIndex].Rate = closes[bar];
         trades[tradeIndex].Label = PresetLabel1.ToCharArray();
         trades[tradeIndex].Status = (byte)PresetLabel1.Length;
         trades[tradeIndex].Revision = bar;
         trades[tradeIndex].Right = result[trailColumn][bar];
         if (trades[tradeIndex].Right == 0)
          trades[tradeIndex].Right = result[trailColumn][bar - 1];
         barHigh = highs[bar];
         barLow = lows[bar];
         // Left and Top hold the highest high and lowest low seen during the trade.
         if (trades[tradeIndex].Left < barHigh)
         {
          trades[tradeIndex].Left = highs[bar];
         }
         if (trades[tradeIndex].Top > barLow)
         {
          trades[tradeIndex].Top = lows[bar];
         }
         // Clears the short's state so the long entry below can proceed on this same bar.
         targetPrice = 0;
         stopLineLevel = 0;
         shortPosition = false;
         trendState = EmbeddedStringTable.ReadString(9562);
         shortActive = false;
         shortEntered = false;
         targetHit = false;
         lockActive = false;
         lockHit = false;
         stopHit = false;
         trailArmed = false;
         timeExit = false;
         barsHeld = 0;
         lastShortBar = -1;
         lockDistance = 0;
        }
       }
      }
      // Reached with a short still open only when the exit signal above did not close it. The
      // pending long then closes the short at the row 1 reference price anyway.
      if (longActive == true && shortPosition == true)
      {
       exitBar = bar;
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       tradePnl = positionSize * (entryPrice - referencePrices[1][exitBar]);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel1.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel1.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       if (trades[tradeIndex].Right == 0)
        trades[tradeIndex].Right = result[trailColumn][bar - 1];
       barHigh = highs[bar];
       barLow = lows[bar];
       if (trades[tradeIndex].Left < barHigh)
       {
        trades[tradeIndex].Left = highs[bar];
       }
       if (trades[tradeIndex].Top > barLow)
       {
        trades[tradeIndex].Top = lows[bar];
       }
       targetPrice = 0;
       stopLineLevel = 0;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9562);
       shortActive = false;
       shortEntered = false;
       targetHit = false;
       lockActive = false;
       lockHit = false;
       stopHit = false;
       trailArmed = false;
       timeExit = false;
       barsHeld = 0;
       lockDistance = 0;
       lastShortBar = -1;
      }
      // Enters when a pending long is not yet in a position and the confirm row is absent or
      // equals 1 on this bar. Entry also happens when re-entry was requested, whatever the confirm
      // row says.
      if ((longActive == true && longEntered == false && (noLongConfirm || longConfirmSignals[longConfirmIndex][bar] == 1f)) ||
      longReentry == true)
      {
       longReentry = false;
       longJustEntered = true;
       // With IsClosing 0, the entry is refused when the trigger low is already below the long
       // stop line. The pending flag is dropped and the bar ends with equity at realized P&L minus
       // commission.
       if (noLongStop == false)
       {
        if (settings.IsClosing == 0)
        {
         if (triggerLows[bar] < stopLines[0][bar])
         {
          result[equityColumn][bar] = totalPnl - commission;
          longActive = false;
          continue;
         }
        }
       }
       // With IsHidden 1 on period '7' and no position open, entries at or before the time of day
       // of Retries are refused. Both times are converted from seconds since Epoch, so only their
       // time-of-day parts are compared. Equity carries over from the previous bar.
       if ((settings.IsHidden == 1) && (period == '7'))
       {
        if ((shortPosition || longPosition) == false)
        {
         barTime = Epoch.AddSeconds(times[bar]);
         cutoffTime = Epoch.AddSeconds(settings.Retries);
         if (barTime.TimeOfDay <= cutoffTime.TimeOfDay)
         {
          result[equityColumn][bar] = result[equityColumn][bar - 1];
          longActive = false;
          continue;
         }
        }
       }
       // With IsIceberg 1 on period '7' and no position open, entries at or after the time of day
       // of Latency are refused.
       if ((settings.IsIceberg == 1) && (period == '7'))
       {
        if ((shortPosition || longPosition) == false)
        {
         barTime = Epoch.AddSeconds(times[bar]);
         cutoffTime = Epoch.AddSeconds(settings.Latency);
         if (barTime.TimeOfDay >= cutoffTime.TimeOfDay)
         {
          result[equityColumn][bar] = result[equityColumn][bar - 1];
          longActive = false;
          continue;
         }
        }
       }
       // Prices, stop, target, size and trail are taken at bar + Count, so Count delays the fill.
       // Some trade record fields still use the signal bar.
       longEntered = true;
       longPosition = true;
       entryBar = bar + settings.Count;
       // With IsMarket 1, the fill is the reference price plus Price percent slippage, capped at
       // that bar's high. Example: 100 with Price 0.5 gives 100.5, but a high of 100.3 caps it at
       // 100.3. Otherwise the close is used.
       if (settings.IsMarket == 1)
       {
        entryPrice = referencePrices[0][entryBar];
        slippage = entryPrice * settings.Price / 100f;
        entryPrice += slippage;
        if (entryPrice > highs[entryBar])
         entryPrice = highs[entryBar];
       }
       else
        entryPrice = closes[entryBar];
       // Code 0 treats High, Open and StopPrice as absolute amounts, and other values treat them
       // as percents of entry. Example: entry 100, High 2, StopPrice 0.5 gives a stop of 98.5
       // either way. Entry 50 in percent mode gives 50 - 1 + 0.25 = 49.25.
       if (settings.Code == 0)
       {
        if (settings.High != 0)
        {
         stopPrice = entryPrice - settings.High + settings.StopPrice;
        }
        if (settings.Open != 0)
        {
         targetPrice = entryPrice + settings.Open;
        }
       }
       else
       {
        if (settings.High != 0)
        {
         stopPrice = entryPrice - settings.High * entryPrice / 100f + settings.StopPrice * entryPrice / 100f;
        }
        if (settings.Open != 0)
        {
         targetPrice = entryPrice + settings.Open * entryPrice / 100f;
        }
       }
       // Capital is BidRate, plus realized P&L when Flag2 is 1. Commission is Limit percent of
       // capital. Example: 10000 and 0.1 give 10.
       capital = settings.BidRate;
       if (settings.Flag2 == 1)
       {
        capital += totalPnl;
       }
       Threshold = settings.BidRate;
       commission = capital * settings.Limit / 100f;
       // Level 1 sizes by risk: OrderId is divided by the stop distance, truncated, then rounded
       // down to a multiple of BidQty. Example: OrderId 500 and High 2 give 250, and a BidQty of
       // 100 reduces that to 200.
       if (settings.Level == 1)
       {
        if (settings.Code == 0)
        {
         positionSize = Convert.ToInt32(Math.Truncate(settings.OrderId /
         settings.High));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
        else
        {
         positionSize = Convert.ToInt32(Math.Truncate(settings.OrderId /
         (settings.High * entryPrice / 100f)));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
       }
       else
       {
        // Flag1 1 uses the fixed size Version. Otherwise capital is divided by entry price.
        // Example: 10000 / 98 = 102.04, which truncates to 102, and a BidQty of 10 reduces it to
        // 100.
        if (settings.Flag1 == 1)
        {
         positionSize = settings.Version;
        }
        else
        {
         positionSize = Convert.ToInt32(Math.Truncate(capital / entryPrice));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
       }
       // The entry bar's equity shows realized P&L minus the new trade's commission.
       result[entryColumn][entryBar] = entryPrice;
       result[stopColumn][entryBar] = stopPrice;
       result[targetColumn][entryBar] = targetPrice;
       result[sizeColumn][entryBar] = positionSize;
       result[equityColumn][entryBar] = totalPnl - commission;
       // The streak is judged from cumulative realized P&L at each entry, not from the last trade
       // alone.
       if (totalPnl < 0)
        losingStreak++;
       else
        losingStreak = 0;
       // Appends a record. Sequence is 1-based and Kind 0 marks a long.
       tradeIndex++;
       Array.Resize(ref trades, tradeIndex + 1);
       trades[tradeIndex].Sequence = tradeIndex + 1;
       trades[tradeIndex].Kind = 0;
       trades[tradeIndex].Ticks = positionSize;
       trades[tradeIndex].Scale = entryPrice;
       trades[tradeIndex].Width = times[bar];
       trades[tradeIndex].Left = highs[bar];
       trades[tradeIndex].Top = lows[bar];
       // The initial trail is the higher of stopPrice and the long stop line at the entry bar when
       // both are in use. Otherwise it is whichever of the two exists.
       if (noLongStop == false && settings.High != 0)
       {
        if (stopPrice > stopLines[0][entryBar])
        {
         result[trailColumn][entryBar] = stopPrice;
         trades[tradeIndex].Bottom = stopPrice;
         trades[tradeIndex].Right = stopPrice;
        }
        else
        {
         result[trailColumn][entryBar] = stopLines[0][entryBar];
         trades[tradeIndex].Bottom = stopLines[0][entryBar];
         trades[tradeIndex].Right = stopLines[0][entryBar];
        }
       }
       else
       {
        if (noLongStop == true)
        {
         result[trailColumn][entryBar] = stopPrice;
         trades[tradeIndex].Bottom = stopPrice;
         trades[tradeIndex].Right = stopPrice;
        }
        else
        {
         result[trailColumn][entryBar] = stopLines[0][entryBar];
         trades[tradeIndex].Bottom = stopLines[0][entryBar];
         trades[tradeIndex].Right = stopLines[0][entryBar];
        }
       }
       // With IsClosing 1, the trail is written at the signal bar as stopPrice, overriding the
       // choice above in the record.
       if (settings.IsClosing == 1)
       {
        result[trailColumn][bar] = stopPrice;
        trades[tradeIndex].Bottom = stopPrice;
        trades[tradeIndex].Right = stopPrice;
       }
       // Labelling the record PresetLabel11 marks it as open. The per-bar update further down
       // matches on this label. Status stores the label length used to rebuild the string.
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel11.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel11.Length;
       trades[tradeIndex].Version = bar;
       // Entering a long cancels any pending short. Continue ends the bar, so neither management
       // nor the short pass runs on an entry bar.
       shortActive = false;
       shortEntered = false;
       continue;
      }
      // Manages an open long. Triggers raised here feed the exit blocks that follow in the same
      // bar.
      if (longActive == true && longEntered == true)
      {
       // Applies a lock raised on an earlier bar. Example: lockStop 98, lockDistance 2 and Offer
       // 0.5 move the stop to 99.
       if (lockHit == true)
       {
        stopPrice = lockStop + lockDistance * settings.Offer;
        lockActive = true;
        lockHit = false;
       }
       // Applies a trail armed on an earlier bar. The stop becomes the trail high minus Close,
       // never lower than the previous bar's stop. Example: 105 with Close 1.5 gives 103.5.
       if (settings.Close != 0)
       {
        if (trailArmed == true)
        {
         if (settings.Code == 0)
         {
          stopPrice = trailLevel - settings.Close;
          if (stopPrice < result[stopColumn][bar - 1])
           stopPrice = result[stopColumn][bar - 1];
         }
         else
         {
          stopPrice = trailLevel - settings.Close * trailLevel / 100f;
          if (stopPrice < result[stopColumn][bar - 1])
           stopPrice = result[stopColumn][bar - 1];
         }
         trailArmed = false;
        }
       }
       // The target is hit when the trigger high reaches it. The exit price is chosen later, in
       // the target block.
       if (settings.Open != 0)
       {
        if (triggerHighs[bar] >= targetPrice)
        {
         exitBar = bar;
         targetHit = true;
        }
       }
       // The stop is hit when the trigger low reaches it. A zero trigger low is ignored.
       if (settings.High != 0)
       {
        if (triggerLows[bar] <= stopPrice && triggerLows[bar] != 0)
        {
         exitBar = bar;
         stopHit = true;
        }
       }
       // With Qualifier 1 and IsClosing 1, the stop line only becomes active after a lock has
       // moved the stop. Otherwise it is always active.
       if (settings.Qualifier == 1)
       {
        longStopLineEnabled = true;
        if (settings.IsClosing == 1)
        {
         longStopLineEnabled = false;
         if (lockActive == true)
          longStopLineEnabled = true;
        }
       }
       else
        longStopLineEnabled = true;
       // On first use, the level is the larger of this bar's and the previous bar's line value.
       // After that it only rises. Example: 95 then 94 gives 95, and a later 96 raises it to 96.
       if (longStopLineEnabled == true)
       {
        if (noLongStop == false)
        {
         if (stopLineLevel == 0)
         {
          if (stopLines[0][bar] < stopLines[0][bar - 1])
           stopLineLevel = stopLines[0][bar - 1];
          else
           stopLineLevel = stopLines[0][bar];
         }
         else
         {
          if (stopLineLevel < stopLines[0][bar])
           stopLineLevel = stopLines[0][bar];
         }
         if (triggerLows[bar] <= stopLineLevel && triggerLows[bar] != 0)
         {
          exitBar = bar;
          longStopLineHit = true;
         }
        }
       }
       // An exit signal sets the exit Quantity bars ahead. The row 1 price, slippage and low used
       // for the exit are read at that later bar.
       if (noLongExit == false)
       {
        if (longExitSignals[longExitIndex][bar] == 1f)
        {
         exitBar = bar + settings.Quantity;
         longExitSignal = true;
        }
       }
       // lockDistance is recomputed each bar from entry-bar values. With a stop line and IsClosing
       // 0, it is the smaller of the reference-to-line gap and the stop distance. Example: a gap
       // of 3 against High 2 gives 2.
       if (noLongStop == false && settings.High != 0)
       {
        if (settings.IsClosing == 0)
        {
         if (settings.Code == 0)
         {
          lockDistance = Math.Min(Math.Abs(referencePrices[0][entryBar] - stopLines[0][entryBar]),
          settings.High);
         }
         else
         {
          lockDistance = Math.Min(Math.Abs(referencePrices[0][entryBar] - stopLines[0][entryBar]),
          settings.High * referencePrices[0][entryBar] / 100f);
         }
        }
        else
        {
         if (settings.Code == 0)
         {
          lockDistance = settings.High;
         }
         else
         {
          lockDistance = settings.High * referencePrices[0][entryBar] / 100f;
         }
        }
       }
       else
       {
        if (noLongStop == true)
        {
         if (settings.Code == 0)
         {
          lockDistance = settings.High;
         }
         else
         {
          lockDistance = settings.High * referencePrices[0][entryBar] / 100f;
         }
        }
        else
        {
         lockDistance = referencePrices[0][entryBar] - stopLines[0][entryBar];
        }
       }
       // The lock level is the entry reference price plus lockDistance times Bid, rounded to 2
       // decimals. Example: 100 + 2 * 1.5 = 103. A trigger high above it queues the lock for the
       // next bar.
       if (settings.Qualifier == 1)
       {
        lockLevel = referencePrices[0][entryBar] + lockDistance * settings.Bid;
        lockLevel = (float)Math.Round(lockLevel, 2);
        if (triggerHighs[bar] > lockLevel)
        {
         lockHit = true;
         // lockStop is the base the lock adds to. It is the higher of the entry stop and the line
         // when both exist.
         if (noLongStop == false && settings.High != 0)
         {
          if (settings.IsClosing == 0)
          {
           lockStop = Math.Max(result[stopColumn][entryBar], stopLines[0][entryBar]);
          }
          else
          {
           lockStop = result[stopColumn][entryBar];
          }
         }
         else
         {
          if (noLongStop == true)
          {
           lockStop = result[stopColumn][entryBar];
          }
          else
          {
           lockStop = stopLines[0][entryBar];
          }
         }
        }
       }
       // With Qualifier 1 and IsOpening 1, trailing waits for an active lock.
       if (settings.Qualifier == 1)
       {
        trailEnabled = true;
        if (settings.IsOpening == 1)
        {
         trailEnabled = false;
         if (lockActive == true)
          trailEnabled = true;
        }
       }
       else
        trailEnabled = true;
       if (trailEnabled == true)
       {
        // The trail triggers once the trigger high reaches the entry reference price plus Low. The
        // trail level then becomes that high and is applied on the next bar. Example: 100 and Low
        // 3 arm at a high of 103 or more.
        if (settings.Low != 0)
        {
         if (settings.Code == 0)
          trailLevel = referencePrices[0][entryBar] + settings.Low;
         else
          trailLevel = referencePrices[0][entryBar] + settings.Low *
          referencePrices[0][entryBar] / 100f;
         trailLevel = (float)Math.Round(trailLevel, 2);
         if (triggerHighs[bar] >= trailLevel)
         {
          trailLevel = triggerHighs[bar];
          trailArmed = true;
         }
        }
       }
       // On the first managed bars, if lock and trail fire together, the trail is dropped so only
       // the lock moves the stop.
       if (longJustEntered)
       {
        if (lockHit == true && trailArmed == true)
        {
         lockHit = true;
         trailArmed = false;
         longJustEntered = false;
        }
       }
       // Open P&L is marked at the trigger low.
       tradePnl = positionSize * (triggerLows[bar] - entryPrice);
       pnlPercent = tradePnl / capital * 100f;
       // The stop shifts by StopPrice each bar and never drops below the previous bar's stop
       // column.
       stopPrice += settings.StopPrice;
       if (stopPrice < result[stopColumn][bar - 1])
        stopPrice = result[stopColumn][bar - 1];
       result[stopColumn][bar] = stopPrice;
       result[targetColumn][bar] = targetPrice;
       result[sizeColumn][bar] = positionSize;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
       }
       // Example: Sequence 5 raises a time exit on the fifth managed bar.
       barsHeld++;
       if (barsHeld >= settings.Sequence)
       {
        timeExit = true;
       }
       // The trail column is the higher of stop and stop line level when both are in use.
       if (noLongStop == false && settings.High != 0)
       {
        if (stopPrice > stopLineLevel)
         result[trailColumn][bar] = stopPrice;
        else
         result[trailColumn][bar] = stopLineLevel;
       }
       else
       {
        if (noLongStop == true)
        {
         result[trailColumn][bar] = stopPrice;
        }
        else
        {
         result[trailColumn][bar] = stopLineLevel;
        }
       }
       // With IsPostOnly 1 on period '7', an exit is set Quantity bars ahead once the bar's time
       // of day reaches that of Priority.
       if ((settings.IsPostOnly == 1) && (period == '7'))
       {
        barTime = Epoch.AddSeconds(times[bar]);
        cutoffTime = Epoch.AddSeconds(settings.Priority);
        if (barTime.TimeOfDay >= cutoffTime.TimeOfDay)
        {
         exitBar = bar + settings.Quantity;
         longExitSignal = true;
        }
       }
      }
      // While the newest record is still labelled open, its latest time, close, trail and bar are
      // refreshed each bar. A zero time or close falls back to the previous bar.
      if (bar <= referencePrices[0].Length)
      {
       if (tradeIndex != -1)
       {
        if (new string(trades[tradeIndex].Label, 0,
        trades[tradeIndex].Status) == PresetLabel11)
        {
         trades[tradeIndex].Height = times[bar];
         trades[tradeIndex].Rate = closes[bar];
         trades[tradeIndex].Right = result[trailColumn][bar];
         trades[tradeIndex].Revision = bar;
         if (times[bar] == 0)
          trades[tradeIndex].Height = times[bar - 1];
         if (closes[bar] == 0)
          trades[tradeIndex].Rate = closes[bar - 1];
        }
       }
      }
      // Exit blocks run in order: target, stop, stop line, signal, time. Each one clears the later
      // flags, so the first that fired decides the exit. With IsGtc 2, the target exit uses the
      // exit bar's close.
      if (targetHit)
      {
       if (settings.IsGtc == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (closes[exitBar] - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
        trades[tradeIndex].Right = result[trailColumn][bar];
       }
       else
       {
        // Otherwise the exit is at the target. Example: 200 shares from 100 to 104 give 800.
        result[exitColumn][exitBar] = targetPrice;
        tradePnl = positionSize * (targetPrice - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = targetPrice;
       }
       trades[tradeIndex].Label = PresetLabel3.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel3.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       longActive = false;
       longEntered = false;
       targetHit = false;
       lockActive = false;
       lockHit = false;
       stopHit = false;
       longStopLineHit = false;
       longExitSignal = false;
       trailArmed = false;
       shortActive = false;
       shortEntered = false;
       timeExit = false;
       barsHeld = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9583);
       lockDistance = 0;
       // A pending short route reset clears the long anchor. Otherwise the short anchor is
       // cleared.
       if (shortRouteReset)
       {
        lastLongBar = -1;
       }
       else
       {
        lastShortBar = -1;
       }
       shortRouteReset = false;
      }
      // Stop exit. IsDay 2 uses the exit bar's close, otherwise the stop price.
      if (stopHit)
      {
       if (settings.IsDay == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (closes[exitBar] - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
       }
       else
       {
        result[exitColumn][exitBar] = stopPrice;
        tradePnl = positionSize * (stopPrice - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = stopPrice;
       }
       // A trail that was armed when the stop hit gives the record PresetLabel4, with the trigger
       // high as its rate. Otherwise the record gets PresetLabel5.
       if (trailArmed)
       {
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = triggerHighs[bar];
        trades[tradeIndex].Label = PresetLabel4.ToCharArray();
        trades[tradeIndex].Status = (byte)PresetLabel4.Length;
       }
       else
       {
        trades[tradeIndex].Label = PresetLabel5.ToCharArray();
        trades[tradeIndex].Status = (byte)PresetLabel5.Length;
       }
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       longActive = false;
       longEntered = false;
       stopHit = false;
       longStopLineHit = false;
       longExitSignal = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       shortActive = false;
       shortEntered = false;
       timeExit = false;
       barsHeld = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9604);
       lockDistance = 0;
       if (shortRouteReset)
       {
        lastLongBar = -1;
       }
       else
       {
        lastShortBar = -1;
       }
       shortRouteReset = false;
      }
      // Stop line exit. IsDay 2 uses the close. Otherwise the column and rate use the line at
      // exitBar, and the P&L uses the line at the current bar.
      if (longStopLineHit)
      {
       if (settings.IsDay == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (closes[exitBar] - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
       }
       else
       {
        result[exitColumn][exitBar] = stopLines[0][exitBar];
        tradePnl = positionSize * (stopLines[0][bar] - entryPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = stopLines[0][exitBar];
       }
       trades[tradeIndex].Label = PresetLabel6.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel6.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       longActive = false;
       longEntered = false;
       longStopLineHit = false;
       longExitSignal = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       shortActive = false;
       shortEntered = false;
       timeExit = false;
       barsHeld = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9613);
       lockDistance = 0;
       if (shortRouteReset)
       {
        lastLongBar = -1;
       }
       else
       {
        lastShortBar = -1;
       }
       shortRouteReset = false;
      }
      // Signal exit at the row 1 price at exitBar minus Price percent slippage, floored at that
      // bar's low. Example: 100 with Price 0.5 gives 99.5, or 99.7 if the low is 99.7.
      if (longExitSignal)
      {
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       slippage = referencePrices[1][exitBar] * settings.Price / 100f;
       float longExitPrice = referencePrices[1][exitBar] - slippage;
       if (longExitPrice < lows[exitBar])
        longExitPrice = lows[exitBar];
       tradePnl = positionSize * (longExitPrice - entryPrice);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel2.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel2.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       longActive = false;
       longEntered = false;
       longExitSignal = false;
       longStopLineHit = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       shortActive = false;
       shortEntered = false;
       timeExit = false;
       barsHeld = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9632);
       lockDistance = 0;
       if (shortRouteReset)
       {
        lastLongBar = -1;
       }
       else
       {
        lastShortBar = -1;
       }
       shortRouteReset = false;
      }
      // Time exit on the current bar, priced like the signal exit. It always clears the short
      // anchor.
      if (timeExit)
      {
       exitBar = bar;
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       slippage = referencePrices[1][exitBar] * settings.Price / 100f;
       float longExitPrice = referencePrices[1][exitBar] - slippage;
       if (longExitPrice < lows[exitBar])
        longExitPrice = lows[exitBar];
       tradePnl = positionSize * (longExitPrice - entryPrice);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel9.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel9.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       longActive = false;
       longEntered = false;
       longExitSignal = false;
       longStopLineHit = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       shortActive = false;
       shortEntered = false;
       timeExit = false;
       barsHeld = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9668);
       lockDistance = 0;
       lastShortBar = -1;
      }
      // Widens the newest record's high and low even when no position is open.
      if (tradeIndex > -1)
      {
       barHigh = highs[bar];
       barLow = lows[bar];
       if (trades[tradeIndex].Left < barHigh)
       {
        trades[tradeIndex].Left = highs[bar];
       }
       if (trades[tradeIndex].Top > barLow)
       {
        trades[tradeIndex].Top = lows[bar];
       }
      }
     }
     // Short pass, the mirror of the long pass with directions reversed. It runs after the long
     // pass on the same bar unless the long pass ended the bar.
     if (noShortEntry == false)
     {
      if (shortEntrySignals[shortEntryIndex][bar] == 1f)
      {
       shortActive = true;
       lastShortBar = bar;
      }
      if (longPosition == true && shortActive == true)
      {
       shortSignalWhileLong = true;
      }
      if (shortPosition == true && shortActive == true)
      {
       longSignalWhileShort = false;
      }
      // With Route 1, a short signal on the latest exit bar is suppressed and routed.
      if (exitBar > -1 && settings.Route == 1)
      {
       if (shortActive == true && exitBar == bar)
       {
        shortActive = false;
        shortRouted = true;
        shortRouteReset = true;
        longRouteReset = false;
       }
      }
      // With Route 1, a short is suppressed while a long is open, or when flat after an exit that
      // wrote the long-signal-exit trendState.
      if ((shortActive == true && longPosition == true && settings.Route == 1) ||
      (shortActive == true && longPosition == false && trendState == EmbeddedStringTable.ReadString(9632) && settings.Route == 1))
      {
       shortActive = false;
       shortRouted = true;
       shortRouteReset = true;
       longRouteReset = false;
      }
      if (shortSignalWhileLong == false)
      {
       shortRouted = false;
      }
      // With Venue 1, a routed short is revived once no long is open.
      if (longPosition == false && settings.Venue == 1 && shortRouted == true)
      {
       shortActive = true;
       shortRouted = false;
      }
      // A pending short with an open long closes the long at the row 1 price when the long exit
      // signal fires.
      if (noLongExit == false)
      {
       if (shortActive == true && longPosition == true)
       {
        if (longExitSignals[longExitIndex][bar] == 1f)
        {
         exitBar = bar;
         result[exitColumn][exitBar] = referencePrices[1][exitBar];
         tradePnl = positionSize * (referencePrices[1][exitBar] - entryPrice);
         pnlPercent = tradePnl / capital * 100f;
         if (settings.Exchange == 1)
         {
          result[equityColumn][bar] = pnlPercent - settings.Limit;
         }
         else
         {
          result[equityColumn][bar] = tradePnl + totalPnl - commission;
          totalPnl = tradePnl + totalPnl - commission;
         }
         trades[tradeIndex].Height = times[bar];
         trades[tradeIndex].Rate = closes[bar];
         trades[tradeIndex].Label = PresetLabel2.ToCharArray();
         trades[tradeIndex].Status = (byte)PresetLabel2.Length;
         trades[tradeIndex].Revision = bar;
         trades[tradeIndex].Right = result[trailColumn][bar];
         if (trades[tradeIndex].Right == 0)
          trades[tradeIndex].Right = result[trailColumn][bar - 1];
         barHigh = highs[bar];
         barLow = lows[bar];
         if (trades[tradeIndex].Left < barHigh)
         {
          trades[tradeIndex].Left = highs[bar];
         }
         if (trades[tradeIndex].Top > barLow)
         {
          trades[tradeIndex].Top = lows[bar];
         }
         targetPrice = 0;
         stopLineLevel = 0;
         longPosition = false;
         longActive = false;
         longEntered = false;
         trendState = EmbeddedStringTable.ReadString(9632);
         targetHit = false;
         lockActive = false;
         lockHit = false;
         stopHit = false;
         trailArmed = false;
         lockDistance = 0;
         timeExit = false;
         lastLongBar = -1;
        }
       }
      }
      // Closes a long still open after the branch above, so the short can enter on this bar.
      if (shortActive == true && longPosition == true)
      {
       exitBar = bar;
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       tradePnl = positionSize * (referencePrices[1][exitBar] - entryPrice);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel2.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel2.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       if (trades[tradeIndex].Right == 0)
        trades[tradeIndex].Right = result[trailColumn][bar - 1];
       barHigh = highs[bar];
       barLow = lows[bar];
       if (trades[tradeIndex].Left < barHigh)
       {
        trades[tradeIndex].Left = highs[bar];
       }
       if (trades[tradeIndex].Top > barLow)
       {
        trades[tradeIndex].Top = lows[bar];
       }
       targetPrice = 0;
       stopLineLevel = 0;
       longPosition = false;
       trendState = EmbeddedStringTable.ReadString(9632);
       longActive = false;
       longEntered = false;
       targetHit = false;
       lockActive = false;
       lockHit = false;
       stopHit = false;
       trailArmed = false;
       lockDistance = 0;
       timeExit = false;
       lastLongBar = -1;
      }
      // Short entry on a signal with confirm or no confirm row, or on a short re-entry request.
      if ((shortActive == true && shortEntered == false && (noShortConfirm || shortConfirmSignals[shortConfirmIndex][bar] == 1f)) ||
      shortReentry == true)
      {
       shortReentry = false;
       shortJustEntered = true;
       if (noShortStop == false)
       {
        if (settings.IsClosing == 0)
        {
         // With IsClosing 0, the short is refused when the trigger high is already above the short
         // stop line.
         if (triggerHighs[bar] > stopLines[1][bar])
         {
          result[equityColumn][bar] = totalPnl - commission;
          shortActive = false;
          continue;
         }
        }
       }
       // Same time-of-day entry windows as the long side.
       if ((settings.IsHidden == 1) && (period == '7'))
       {
        if ((shortPosition || longPosition) == false)
        {
         barTime = Epoch.AddSeconds(times[bar]);
         cutoffTime = Epoch.AddSeconds(settings.Retries);
         if (barTime.TimeOfDay <= cutoffTime.TimeOfDay)
         {
          result[equityColumn][bar] = result[equityColumn][bar - 1];
          shortActive = false;
          continue;
         }
        }
       }
       if ((settings.IsIceberg == 1) && (period == '7'))
       {
        if ((shortPosition || longPosition) == false)
        {
         barTime = Epoch.AddSeconds(times[bar]);
         cutoffTime = Epoch.AddSeconds(settings.Latency);
         if (barTime.TimeOfDay >= cutoffTime.TimeOfDay)
         {
          result[equityColumn][bar] = result[equityColumn][bar - 1];
          shortActive = false;
          continue;
         }
        }
       }
       shortEntered = true;
       shortPosition = true;
       // The market fill is the reference price minus slippage, floored at the entry bar's low.
       entryBar = bar + settings.Count;
       if (settings.IsMarket == 1)
       {
        entryPrice = referencePrices[0][entryBar];
        slippage = entryPrice * settings.Price / 100f;
        entryPrice -= slippage;
        if (entryPrice < lows[entryBar])
         entryPrice = lows[entryBar];
       }
       else
        entryPrice = closes[entryBar];
       // Short stop is entry plus High plus StopPrice. Example: 100 + 2 + 0.5 = 102.5. Target is
       // entry minus Open.
       if (settings.Code == 0)
       {
        if (settings.High != 0)
        {
         stopPrice = entryPrice + settings.High + settings.StopPrice;
        }
        if (settings.Open != 0)
        {
         targetPrice = entryPrice - settings.Open;
        }
       }
       else
       {
        if (settings.High != 0)
        {
         stopPrice = entryPrice + settings.High * entryPrice / 100f + settings.StopPrice * entryPrice / 100f;
        }
        if (settings.Open != 0)
        {
         targetPrice = entryPrice - settings.Open * entryPrice / 100f;
        }
       }
       // Short capital comes from OfferRate, and risk sizing uses ExecId in place of OrderId.
       capital = settings.OfferRate;
       if (settings.Flag2 == 1)
       {
        capital += totalPnl;
       }
       commission = capital * settings.Limit / 100f;
       if (settings.Level == 1)
       {
        if (settings.Code == 0)
        {
         positionSize = Convert.ToInt32(Math.Truncate(settings.ExecId /
         settings.High));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
        else
        {
         positionSize = Convert.ToInt32(Math.Truncate(settings.ExecId /
         (settings.High * entryPrice / 100f)));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
       }
       else
       {
        if (settings.Flag1 == 1)
        {
         positionSize = settings.Version;
        }
        else
        {
         positionSize = Convert.ToInt32(Math.Truncate(capital / entryPrice));
         if (settings.BidQty != 1)
         {
          positionSize -= positionSize % settings.BidQty;
         }
        }
       }
       // Stop and target columns are written here only when High or Open is nonzero.
       result[entryColumn][entryBar] = entryPrice;
       if (settings.High != 0)
       {
        result[stopColumn][entryBar] = stopPrice;
       }
       if (settings.Open != 0)
       {
        result[targetColumn][entryBar] = targetPrice;
       }
       result[sizeColumn][entryBar] = positionSize;
       result[equityColumn][entryBar] = totalPnl - commission;
       if (totalPnl < 0)
        losingStreak++;
       else
        losingStreak = 0;
       // Appends a record with Kind 1.
       tradeIndex++;
       Array.Resize(ref trades, tradeIndex + 1);
       trades[tradeIndex].Sequence = tradeIndex + 1;
       trades[tradeIndex].Kind = 1;
       trades[tradeIndex].Ticks = positionSize;
       trades[tradeIndex].Scale = entryPrice;
       trades[tradeIndex].Width = times[bar];
       trades[tradeIndex].Left = highs[bar];
       trades[tradeIndex].Top = lows[bar];
       // Initial short trail is the lower of stopPrice and the short stop line, written at the
       // signal bar rather than at entryBar.
       if (noShortStop == false && settings.High != 0)
       {
        if (stopPrice < stopLines[1][entryBar])
        {
         result[trailColumn][bar] = stopPrice;
         trades[tradeIndex].Bottom = stopPrice;
         trades[tradeIndex].Right = stopPrice;
        }
        else
        {
         result[trailColumn][bar] = stopLines[1][entryBar];
         trades[tradeIndex].Bottom = stopLines[1][entryBar];
         trades[tradeIndex].Right = stopLines[1][entryBar];
        }
       }
       else
       {
        if (noShortStop == true)
        {
         result[trailColumn][bar] = stopPrice;
         trades[tradeIndex].Bottom = stopPrice;
         trades[tradeIndex].Right = stopPrice;
        }
        else
        {
         result[trailColumn][bar] = stopLines[1][entryBar];
         trades[tradeIndex].Bottom = stopLines[1][entryBar];
         trades[tradeIndex].Right = stopLines[1][entryBar];
        }
       }
       if (settings.IsClosing == 1)
       {
        result[trailColumn][bar] = stopPrice;
        trades[tradeIndex].Bottom = stopPrice;
        trades[tradeIndex].Right = stopPrice;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel11.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel11.Length;
       trades[tradeIndex].Version = bar;
       // A short entry cancels the pending long and clears longPosition, then ends the bar.
       longActive = false;
       longEntered = false;
       longPosition = false;
       continue;
      }
      if (shortActive == true && shortEntered == true)
      {
       // The lock moves the short stop down. Example: 102 minus 2 * 0.5 gives 101.
       if (lockHit == true)
       {
        stopPrice = lockStop - lockDistance * settings.Offer;
        lockActive = true;
        lockHit = false;
       }
       // The trail stop is the trail low plus Close, never above the previous bar's stop.
       if (settings.Close != 0)
       {
        if (trailArmed == true)
        {
         if (settings.Code == 0)
         {
          stopPrice = trailLevel + settings.Close;
          if (stopPrice > result[stopColumn][bar - 1])
           stopPrice = result[stopColumn][bar - 1];
         }
         else
         {
          stopPrice = trailLevel + settings.Close * trailLevel / 100f;
          if (stopPrice > result[stopColumn][bar - 1])
           stopPrice = result[stopColumn][bar - 1];
         }
         trailArmed = false;
        }
       }
       // Target is hit at a trigger low at or below it. The stop is hit at a trigger high at or
       // above it.
       if (settings.Open != 0)
       {
        if (triggerLows[bar] <= targetPrice)
        {
         exitBar = bar;
         targetHit = true;
        }
       }
       if (settings.High != 0)
       {
        if (triggerHighs[bar] >= stopPrice)
        {
         exitBar = bar;
         stopHit = true;
        }
       }
       if (settings.Qualifier == 1)
       {
        shortStopLineEnabled = true;
        if (settings.IsClosing == 1)
        {
         shortStopLineEnabled = false;
         if (lockActive == true)
          shortStopLineEnabled = true;
        }
       }
       else
        shortStopLineEnabled = true;
       // The short stop line level starts at the smaller of the current and previous line values
       // and only falls after that.
       if (shortStopLineEnabled == true)
       {
        if (noShortStop == false)
        {
         if (stopLineLevel == 0)
         {
          if (stopLines[1][bar] > stopLines[1][bar - 1])
           stopLineLevel = stopLines[1][bar - 1];
          else
           stopLineLevel = stopLines[1][bar];
         }
         else
         {
          if (stopLineLevel > stopLines[1][bar])
           stopLineLevel = stopLines[1][bar];
         }
         if (triggerHighs[bar] >= stopLineLevel)
         {
          exitBar = bar;
          shortStopLineHit = true;
         }
        }
       }
       if (noShortExit == false)
       {
        if (shortExitSignals[shortExitIndex][bar] == 1f)
        {
         exitBar = bar + settings.Quantity;
         shortExitSignal = true;
        }
       }
       // lockDistance mirrors the long rules, using the short stop line.
       if (noShortStop == false && settings.High != 0)
       {
        if (settings.IsClosing == 0)
        {
         if (settings.Code == 0)
         {
          lockDistance = Math.Min(Math.Abs(referencePrices[0][entryBar] - stopLines[1][entryBar]),
          settings.High);
         }
         else
         {
          lockDistance = Math.Min(Math.Abs(referencePrices[0][entryBar] - stopLines[1][entryBar]),
          settings.High * referencePrices[0][entryBar] / 100f);
         }
        }
        else
        {
         if (settings.Code == 0)
         {
          lockDistance = settings.High;
         }
         else
         {
          lockDistance = settings.High * referencePrices[0][entryBar] / 100f;
         }
        }
       }
       else
       {
        if (noShortStop == true)
        {
         if (settings.Code == 0)
         {
          lockDistance = settings.High;
         }
         else
         {
          lockDistance = settings.High * referencePrices[0][entryBar] / 100f;
         }
        }
        else
        {
         lockDistance = stopLines[1][entryBar] - referencePrices[0][entryBar];
        }
       }
       // The lock level is the reference price minus lockDistance times Bid, rounded to 2
       // decimals. A trigger low below it queues the lock, with lockStop the lower of entry stop
       // and line.
       if (settings.Qualifier == 1)
       {
        lockLevel = referencePrices[0][entryBar] - lockDistance * settings.Bid;
        lockLevel = (float)Math.Round(lockLevel, 2);
        if (triggerLows[bar] < lockLevel)
        {
         lockHit = true;
         if (noShortStop == false && settings.High != 0)
         {
          if (settings.IsClosing == 0)
          {
           lockStop = Math.Min(result[stopColumn][entryBar], stopLines[1][entryBar]);
          }
          else
          {
           lockStop = result[stopColumn][entryBar];
          }
         }
         else
         {
          if (noShortStop == true)
          {
           lockStop = result[stopColumn][entryBar];
          }
          else
          {
           lockStop = stopLines[1][entryBar];
          }
         }
        }
       }
       if (settings.Qualifier == 1)
       {
        trailEnabled = true;
        if (settings.IsOpening == 1)
        {
         trailEnabled = false;
         if (lockActive == true)
          trailEnabled = true;
        }
       }
       else
        trailEnabled = true;
       // The trail arms when the trigger low reaches the reference price minus Low. The trail
       // level becomes that low.
       if (trailEnabled == true)
       {
        if (settings.Low != 0)
        {
         if (settings.Code == 0)
          trailLevel = referencePrices[0][entryBar] - settings.Low;
         else
          trailLevel = referencePrices[0][entryBar] - settings.Low *
          referencePrices[0][entryBar] / 100f;
         trailLevel = (float)Math.Round(trailLevel, 2);
         if (triggerLows[bar] <= trailLevel)
         {
          trailLevel = triggerLows[bar];
          trailArmed = true;
         }
        }
       }
       if (shortJustEntered)
       {
        if (lockHit == true && trailArmed == true)
        {
         lockHit = true;
         trailArmed = false;
         shortJustEntered = false;
        }
       }
       // Open short P&L is marked at the trigger high. The stop shifts down by StopPrice and never
       // rises above the previous stop.
       tradePnl = positionSize * (entryPrice - triggerHighs[bar]);
       pnlPercent = tradePnl / capital * 100f;
       stopPrice -= settings.StopPrice;
       if (stopPrice > result[stopColumn][bar - 1])
        stopPrice = result[stopColumn][bar - 1];
       result[stopColumn][bar] = stopPrice;
       result[targetColumn][bar] = targetPrice;
       // Size is written negative to mark a short.
       result[sizeColumn][bar] = -positionSize;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
       }
       barsHeld++;
       if (barsHeld >= settings.Sequence)
       {
        timeExit = true;
       }
       // The trail column is the lower of stop and line level, or the stop while the line level is
       // still 0.
       if (noShortStop == false && settings.High != 0)
       {
        if (stopPrice < stopLineLevel || stopLineLevel == 0)
         result[trailColumn][bar] = stopPrice;
        else
         result[trailColumn][bar] = stopLineLevel;
       }
       else
       {
        if (noShortStop == true)
        {
         result[trailColumn][bar] = stopPrice;
        }
        else
        {
         result[trailColumn][bar] = stopLineLevel;
        }
       }
       if ((settings.IsPostOnly == 1) && (period == '7'))
       {
        barTime = Epoch.AddSeconds(times[bar]);
        cutoffTime = Epoch.AddSeconds(settings.Priority);
        if (barTime.TimeOfDay >= cutoffTime.TimeOfDay)
        {
         exitBar = bar + settings.Quantity;
         shortExitSignal = true;
        }
       }
      }
      if (bar <= referencePrices[0].Length)
      {
       if (tradeIndex != -1)
       {
        if (new string(trades[tradeIndex].Label, 0,
        trades[tradeIndex].Status) == PresetLabel11)
        {
         trades[tradeIndex].Height = times[bar];
         trades[tradeIndex].Rate = closes[bar];
         trades[tradeIndex].Right = result[trailColumn][bar];
         trades[tradeIndex].Revision = bar;
         if (times[bar] == 0)
          trades[tradeIndex].Height = times[bar - 1];
         if (closes[bar] == 0)
          trades[tradeIndex].Rate = closes[bar - 1];
        }
       }
      }
      // Short target exit. IsDay 2 uses the close, otherwise the target. Example: 100 shares from
      // 50 to 47 give 300.
      if (targetHit)
      {
       if (settings.IsDay == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (entryPrice - closes[exitBar]);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
       }
       else
       {
        result[exitColumn][exitBar] = targetPrice;
        tradePnl = positionSize * (entryPrice - targetPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = targetPrice;
       }
       trades[tradeIndex].Label = PresetLabel3.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel3.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       shortActive = false;
       shortEntered = false;
       targetHit = false;
       lockActive = false;
       lockHit = false;
       stopHit = false;
       shortStopLineHit = false;
       shortExitSignal = false;
       trailArmed = false;
       longActive = false;
       longEntered = false;
       timeExit = false;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9583);
       lockDistance = 0;
       if (longRouteReset)
       {
        lastShortBar = -1;
       }
       else
       {
        lastLongBar = -1;
       }
       longRouteReset = false;
       // With Venue 1 and a routed long waiting, the bar is queued to run again so the long can
       // enter on it.
       if ((shortPosition == false && settings.Venue == 1) && longRouted == true)
       {
        repeatBar = true;
       }
      }
      // Short stop exit. IsGtc 2 uses the close, otherwise the stop price.
      if (stopHit)
      {
       if (settings.IsGtc == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (entryPrice - closes[exitBar]);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
       }
       else
       {
        result[exitColumn][exitBar] = stopPrice;
        tradePnl = positionSize * (entryPrice - stopPrice);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = stopPrice;
       }
       if (trailArmed)
       {
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = triggerLows[bar];
        trades[tradeIndex].Label = PresetLabel4.ToCharArray();
        trades[tradeIndex].Status = (byte)PresetLabel4.Length;
       }
       else
       {
        trades[tradeIndex].Label = PresetLabel5.ToCharArray();
        trades[tradeIndex].Status = (byte)PresetLabel5.Length;
       }
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       targetHit = false;
       stopLineLevel = 0;
       stopHit = false;
       shortActive = false;
       shortEntered = false;
       shortStopLineHit = false;
       shortExitSignal = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       longActive = false;
       longEntered = false;
       timeExit = false;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9604);
       lockDistance = 0;
       if (longRouteReset)
       {
        lastShortBar = -1;
       }
       else
       {
        lastLongBar = -1;
       }
       longRouteReset = false;
       if ((shortPosition == false && settings.Venue == 1) && longRouted == true)
       {
        repeatBar = true;
       }
      }
      // Short stop line exit at the line value at exitBar, or at the close when IsGtc is 2.
      if (shortStopLineHit)
      {
       if (settings.IsGtc == 2)
       {
        result[exitColumn][exitBar] = closes[exitBar];
        tradePnl = positionSize * (entryPrice - closes[exitBar]);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = closes[exitBar];
       }
       else
       {
        result[exitColumn][exitBar] = stopLines[1][exitBar];
        tradePnl = positionSize * (entryPrice - stopLines[1][exitBar]);
        pnlPercent = tradePnl / capital * 100f;
        if (settings.Exchange == 1)
        {
         result[equityColumn][bar] = pnlPercent - settings.Limit;
        }
        else
        {
         result[equityColumn][bar] = tradePnl + totalPnl - commission;
         totalPnl = tradePnl + totalPnl - commission;
        }
        trades[tradeIndex].Height = times[bar];
        trades[tradeIndex].Rate = stopLines[1][exitBar];
       }
       trades[tradeIndex].Label = PresetLabel7.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel7.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       shortActive = false;
       shortEntered = false;
       shortStopLineHit = false;
       shortExitSignal = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       longActive = false;
       longEntered = false;
       timeExit = false;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9685);
       lockDistance = 0;
       if (longRouteReset)
       {
        lastShortBar = -1;
       }
       else
       {
        lastLongBar = -1;
       }
       longRouteReset = false;
       if ((shortPosition == false && settings.Venue == 1) && longRouted == true)
       {
        repeatBar = true;
       }
      }
      // Signal exit at the row 1 price plus slippage, capped at the exit bar's high.
      if (shortExitSignal)
      {
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       slippage = referencePrices[1][exitBar] * settings.Price / 100f;
       float shortExitPrice = referencePrices[1][exitBar] + slippage;
       if (shortExitPrice > highs[exitBar])
        shortExitPrice = highs[exitBar];
       tradePnl = positionSize * (entryPrice - shortExitPrice);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel1.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel1.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       shortActive = false;
       shortEntered = false;
       shortExitSignal = false;
       shortStopLineHit = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       longActive = false;
       longEntered = false;
       timeExit = false;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9562);
       lockDistance = 0;
       if (longRouteReset)
       {
        lastShortBar = -1;
       }
       else
       {
        lastLongBar = -1;
       }
       longRouteReset = false;
      }
      // Time exit on this bar, priced like the signal exit. It always clears the long anchor.
      if (timeExit)
      {
       exitBar = bar;
       result[exitColumn][exitBar] = referencePrices[1][exitBar];
       slippage = referencePrices[1][exitBar] * settings.Price / 100f;
       float shortExitPrice = referencePrices[1][exitBar] + slippage;
       if (shortExitPrice > highs[exitBar])
        shortExitPrice = highs[exitBar];
       tradePnl = positionSize * (entryPrice - shortExitPrice);
       pnlPercent = tradePnl / capital * 100f;
       if (settings.Exchange == 1)
       {
        result[equityColumn][bar] = pnlPercent - settings.Limit;
       }
       else
       {
        result[equityColumn][bar] = tradePnl + totalPnl - commission;
        totalPnl = tradePnl + totalPnl - commission;
       }
       trades[tradeIndex].Height = times[bar];
       trades[tradeIndex].Rate = closes[bar];
       trades[tradeIndex].Label = PresetLabel9.ToCharArray();
       trades[tradeIndex].Status = (byte)PresetLabel9.Length;
       trades[tradeIndex].Revision = bar;
       trades[tradeIndex].Right = result[trailColumn][bar];
       targetPrice = 0;
       stopLineLevel = 0;
       targetHit = false;
       stopHit = false;
       shortActive = false;
       shortEntered = false;
       shortExitSignal = false;
       shortStopLineHit = false;
       lockActive = false;
       lockHit = false;
       trailArmed = false;
       longActive = false;
       longEntered = false;
       timeExit = false;
       shortPosition = false;
       trendState = EmbeddedStringTable.ReadString(9668);
       lockDistance = 0;
       lastLongBar = -1;
      }
      if (tradeIndex > -1)
      {
       barHigh = highs[bar];
       barLow = lows[bar];
       if (trades[tradeIndex].Left < barHigh)
       {
        trades[tradeIndex].Left = highs[bar];
       }
       if (trades[tradeIndex].Top > barLow)
       {
        trades[tradeIndex].Top = lows[bar];
       }
      }
     }
     // When neither side is pending or held, equity is 0 in percent mode or realized P&L
     // otherwise.
     if ((longActive || shortActive) == false)
     {
      if (settings.Exchange == 1)
      {
       result[equityColumn][bar] = 0;
      }
      else
      {
       result[equityColumn][bar] = totalPnl;
      }
     }
     // Stepping back one makes the loop increment land on the same bar. repeatBar is cleared, so
     // each request repeats a bar only once.
     if (repeatBar)
     {
      bar--;
      repeatBar = false;
     }
    }
   }
   catch (Exception error)
   {
    ErrorLogger.LogError(error);
   }
   return result;
  }
 }
}
