/*
 * Records mouse clicks as anchor points of the chart object at series[selectedIndex], turning x
 * into a visible bar's Id via XToVisibleIndex and y into a price via ConvertToPrice. Each object
 * kind is built over successive calls: a first call fills Bid (or Start) and stamps Port, Number
 * and Flag1; a second fills Offer; a third, where present, fills BidDeep and derives OfferDeep.
 * The finishing call clears its pending flag, autoScale and CursorSnapEnabled, restores the
 * default cursor and sets selectedIndex to -1. selectedIndex must therefore point at a valid slot
 * for every call until the finishing one.
 */
using System;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// First anchor of RightSpread; it converts y with the passed count, but the later
		/// RightSpread calls use the series' stored Count.
		/// </summary>
		private void AppendPoint(int x, int y, int count)
		{
			series[selectedIndex].RightSpread.Bid.Price = ConvertToPrice(y, count);
			series[selectedIndex].RightSpread.Bid.BarId = Bars[XToVisibleIndex(x)].Id;
			// Levels goes up by one per placed anchor, so it reaches 3 once FinishSeriesUpdate has
			// run.
			series[selectedIndex].RightSpread.Levels = series[selectedIndex].RightSpread.Levels + 1;
			series[selectedIndex].IsClosed = true;
			// Port stores the slot index the object was drawn into.
			series[selectedIndex].Port = (ushort)selectedIndex;
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
			autoScale = true;
		}

		private void AppendSecondaryPoint(int x, int y)
		{
			series[selectedIndex].RightSpread.Offer.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].RightSpread.Offer.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].RightSpread.Levels = series[selectedIndex].RightSpread.Levels + 1;
		}

		/// <summary>
		/// Third RightSpread click; OfferDeep is never clicked but is mirrored from the other three
		/// anchors.
		/// </summary>
		private void FinishSeriesUpdate(int x, int y)
		{
			series[selectedIndex].RightSpread.BidDeep.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].RightSpread.BidDeep.Price = ConvertToPrice(y, series[selectedIndex].Count);
			int a = PriceToY(series[selectedIndex].RightSpread.Bid.Price, series[selectedIndex].Count);
			int b = PriceToY(series[selectedIndex].RightSpread.Offer.Price, series[selectedIndex].Count);
			int c = PriceToY(series[selectedIndex].RightSpread.BidDeep.Price, series[selectedIndex].Count);
			// Applies the Bid-to-BidDeep bar distance to Offer, working on bar indices rather than
			// Ids: Bid at index 10, BidDeep at 7 and Offer at 20 give 20 - (10 - 7) = 17.
			int deepIndex = FindBarIndex2(series[selectedIndex].RightSpread.Offer.BarId) - (FindBarIndex2(series[selectedIndex].RightSpread.Bid.BarId) - FindBarIndex2(series[selectedIndex].RightSpread.BidDeep.BarId));
			// Clamps into 0..Bars.Length-1 so a mirrored point past either end of the bars lands
			// on the first or last bar.
			deepIndex = Math.Max(0, Math.Min(deepIndex, Bars.Length - 1));
			series[selectedIndex].RightSpread.OfferDeep.BarId = Bars[deepIndex].Id;
			// Mirrors in pixel space, not price: Bid at y=100, BidDeep at 130 and Offer at 60 give
			// 60 - (100 - 130) = 90, which is then turned back into a price.
			series[selectedIndex].RightSpread.OfferDeep.Price = ConvertToPrice(b - (a - c), series[selectedIndex].Count);
			series[selectedIndex].RightSpread.Levels = series[selectedIndex].RightSpread.Levels + 1;
			selectedIndex = -1;
			configurePending = false;
			autoScale = false;
			CursorSnapEnabled = false;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// LeftSpread counterpart of AppendPoint, using the same stamping and Levels counting.
		/// </summary>
		private void AppendAuxPoint(int x, int y, int count)
		{
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
			series[selectedIndex].LeftSpread.Bid.Price = ConvertToPrice(y, count);
			series[selectedIndex].LeftSpread.Bid.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].LeftSpread.Levels = series[selectedIndex].LeftSpread.Levels + 1;
			series[selectedIndex].Port = (ushort)selectedIndex;
			autoScale = true;
			series[selectedIndex].IsClosed = true;
		}

		private void IncrementAuxCount(int x, int y)
		{
			series[selectedIndex].LeftSpread.Offer.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].LeftSpread.Offer.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].LeftSpread.Levels = series[selectedIndex].LeftSpread.Levels + 1;
		}

		/// <summary>
		/// Ends LeftSpread after three anchors; unlike FinishSeriesUpdate it derives no fourth
		/// point.
		/// </summary>
		private void FinishAuxUpdate(int x, int y)
		{
			series[selectedIndex].LeftSpread.BidDeep.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].LeftSpread.BidDeep.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].LeftSpread.Levels = series[selectedIndex].LeftSpread.Levels + 1;
			addPending = false;
			selectedIndex = -1;
			autoScale = false;
			CursorSnapEnabled = false;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Extra.State tracks progress: 1 after this call, 2 after MarkSeriesUpdated, 4 after
		/// CommitSeriesUpdate.
		/// </summary>
		private void BeginSeriesUpdate(int x, int y, int count)
		{
			series[selectedIndex].Count = count;
			series[selectedIndex].Extra.State = 1;
			series[selectedIndex].Extra.Bid.Price = ConvertToPrice(y, count);
			series[selectedIndex].Extra.Bid.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].Port = (ushort)selectedIndex;
			autoScale = true;
			series[selectedIndex].IsClosed = true;
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
		}

		private void MarkSeriesUpdated(int x, int y)
		{
			series[selectedIndex].Extra.Offer.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].Extra.Offer.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].Extra.State = 2;
		}

		private void CommitSeriesUpdate(int x, int y)
		{
			series[selectedIndex].Extra.BidDeep.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].Extra.BidDeep.BarId = Bars[XToVisibleIndex(x)].Id;
			// OfferDeep = BidDeep + (Offer - Bid) directly in price: Bid 1.10, Offer 1.20 and
			// BidDeep 1.05 give 1.15.
			series[selectedIndex].Extra.OfferDeep.Price = System.Convert.ToSingle(series[selectedIndex].Extra.BidDeep.Price + (series[selectedIndex].Extra.Offer.Price - series[selectedIndex].Extra.Bid.Price));
			// Same shift on raw bar Ids: Ids 100, 110 and 95 give 105, with no clamping against
			// Bars.
			series[selectedIndex].Extra.OfferDeep.BarId = System.Convert.ToInt32(series[selectedIndex].Extra.BidDeep.BarId + (series[selectedIndex].Extra.Offer.BarId - series[selectedIndex].Extra.Bid.BarId));
			autoScale = false;
			exportPending = false;
			CursorSnapEnabled = false;
			// Runs while selectedIndex still names this series, before State becomes 4 and the
			// index is cleared.
			ApplyRowLayout();
			series[selectedIndex].Extra.State = 4;
			selectedIndex = -1;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Two-click object: this sets Alt.Bid, and FinishOverlayUpdate sets Alt.Offer and ends
		/// placement.
		/// </summary>
		private void AppendOverlayPoint(int x, int y, int count)
		{
			series[selectedIndex].Alt.Bid.Price = ConvertToPrice(y, count);
			series[selectedIndex].Alt.Bid.BarId = Bars[XToVisibleIndex(x)].Id;
			autoScale = true;
			series[selectedIndex].IsClosed = true;
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
			series[selectedIndex].Port = (ushort)selectedIndex;
		}

		private void FinishOverlayUpdate(int x, int y)
		{
			series[selectedIndex].Alt.Offer.Price = ConvertToPrice(y, series[selectedIndex].Count);
			series[selectedIndex].Alt.Offer.BarId = Bars[XToVisibleIndex(x)].Id;
			ApplyRowLayout();
			hasMarkers = false;
			CursorSnapEnabled = false;
			autoScale = false;
			selectedIndex = -1;
			this.Cursor = Cursors.Default;
		}

		/// <summary>
		/// Only Pair.Start is set here, and StartLabelPoint writes exactly the same fields; neither
		/// finishes placement.
		/// </summary>
		private void StartMarkerPoint(int x, int y, int count)
		{
			series[selectedIndex].Count = count;
			series[selectedIndex].Port = (ushort)selectedIndex;
			series[selectedIndex].Pair.Start.Price = ConvertToPrice(y, count);
			series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
			autoScale = true;
		}

		private void StartLabelPoint(int x, int y, int count)
		{
			series[selectedIndex].Count = count;
			series[selectedIndex].Port = (ushort)selectedIndex;
			series[selectedIndex].Pair.Start.Price = ConvertToPrice(y, count);
			series[selectedIndex].Pair.Start.BarId = Bars[XToVisibleIndex(x)].Id;
			series[selectedIndex].Number = FCode;
			series[selectedIndex].Flag1 = (byte)FChartPeriod;
			autoScale = true;
		}
	}
}
