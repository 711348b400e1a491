/*
 * Copies five percentages from chartScale into the level settings of the selected series and
 * recomputes the price of each level point, choosing the record to update by the series' Flag2
 * character. For 'R' the prices fall from Alt.Bid by a share of the Alt Bid–Offer distance. For
 * 'E' they fall from Extra.BidDeep by a share of the Extra Bid–Offer distance. Any other Flag2
 * leaves the series unchanged. selectedIndex must be a valid index into series before
 * ApplyRowLayout runs.
 */
namespace CalmeTra
{
	// Namespace: CalmeTra
	using System.Windows.Forms;
	public partial class FrmChartNew : Form
	{
		private void ApplyRowLayout()
		{
			// The variable holds the negated test, so the first branch runs only when Flag2 is
			// 'R'.
			bool a = !(this.series[this.selectedIndex].Flag2 == 'R');
			if (!a)
			{
				// SecondValue feeds the first slot and FirstValue the second. The price lines
				// below repeat the same pairing, so each stored percentage matches the price
				// computed from it.
				this.series[this.selectedIndex].Alt.Open = this.chartScale.SecondValue;
				this.series[this.selectedIndex].Alt.High = this.chartScale.FirstValue;
				this.series[this.selectedIndex].Alt.Low = this.chartScale.ThirdValue;
				this.series[this.selectedIndex].Alt.Close = this.chartScale.FourthValue;
				this.series[this.selectedIndex].Alt.Average = this.chartScale.FifthValue;
				// The price is Bid minus a percentage of (Bid − Offer). With Bid 110, Offer 100
				// and SecondValue 38.2, the result is 110 − 10 × 0.382 = 106.18. A value of 0
				// yields Bid, 100 yields Offer, and values above 100 land beyond Offer.
				this.series[this.selectedIndex].Alt.Bid2.Price = this.series[this.selectedIndex].Alt.Bid.Price - (this.series[this.selectedIndex].Alt.Bid.Price - this.series[this.selectedIndex].Alt.Offer.Price) * this.chartScale.SecondValue / 100f;
				this.series[this.selectedIndex].Alt.Offer2.Price = this.series[this.selectedIndex].Alt.Bid.Price - (this.series[this.selectedIndex].Alt.Bid.Price - this.series[this.selectedIndex].Alt.Offer.Price) * this.chartScale.FirstValue / 100f;
				this.series[this.selectedIndex].Alt.Bid3.Price = this.series[this.selectedIndex].Alt.Bid.Price - (this.series[this.selectedIndex].Alt.Bid.Price - this.series[this.selectedIndex].Alt.Offer.Price) * this.chartScale.ThirdValue / 100f;
				this.series[this.selectedIndex].Alt.Offer3.Price = this.series[this.selectedIndex].Alt.Bid.Price - (this.series[this.selectedIndex].Alt.Bid.Price - this.series[this.selectedIndex].Alt.Offer.Price) * this.chartScale.FourthValue / 100f;
				this.series[this.selectedIndex].Alt.Bid4.Price = this.series[this.selectedIndex].Alt.Bid.Price - (this.series[this.selectedIndex].Alt.Bid.Price - this.series[this.selectedIndex].Alt.Offer.Price) * this.chartScale.FifthValue / 100f;
				// Every level point takes the Offer point's BarId, so all five levels are anchored
				// at the same bar as Offer.
				this.series[this.selectedIndex].Alt.Bid2.BarId = this.series[this.selectedIndex].Alt.Offer.BarId;
				this.series[this.selectedIndex].Alt.Offer2.BarId = this.series[this.selectedIndex].Alt.Offer.BarId;
				this.series[this.selectedIndex].Alt.Bid3.BarId = this.series[this.selectedIndex].Alt.Offer.BarId;
				this.series[this.selectedIndex].Alt.Offer3.BarId = this.series[this.selectedIndex].Alt.Offer.BarId;
				this.series[this.selectedIndex].Alt.Bid4.BarId = this.series[this.selectedIndex].Alt.Offer.BarId;
			}
			else
			{
				// This branch is reached only when Flag2 is not 'R', and the series is updated
				// only when Flag2 is 'E'.
				a = !(this.series[this.selectedIndex].Flag2 == 'E');
				if (!a)
				{
					this.series[this.selectedIndex].Extra.Level1Percent = this.chartScale.SecondValue;
					this.series[this.selectedIndex].Extra.Level2Percent = this.chartScale.FirstValue;
					this.series[this.selectedIndex].Extra.Level3Percent = this.chartScale.ThirdValue;
					this.series[this.selectedIndex].Extra.Level4Percent = this.chartScale.FourthValue;
					this.series[this.selectedIndex].Extra.Level5Percent = this.chartScale.FifthValue;
					// The starting price is BidDeep, but the distance still comes from Bid and
					// Offer. With BidDeep 120, Bid 110, Offer 100 and a value of 50, the result is
					// 120 − 10 × 0.5 = 115.
					this.series[this.selectedIndex].Extra.Level1Point.Price = this.series[this.selectedIndex].Extra.BidDeep.Price - (this.series[this.selectedIndex].Extra.Bid.Price - this.series[this.selectedIndex].Extra.Offer.Price) * this.chartScale.SecondValue / 100f;
					this.series[this.selectedIndex].Extra.Level2Point.Price = this.series[this.selectedIndex].Extra.BidDeep.Price - (this.series[this.selectedIndex].Extra.Bid.Price - this.series[this.selectedIndex].Extra.Offer.Price) * this.chartScale.FirstValue / 100f;
					this.series[this.selectedIndex].Extra.Level3Point.Price = this.series[this.selectedIndex].Extra.BidDeep.Price - (this.series[this.selectedIndex].Extra.Bid.Price - this.series[this.selectedIndex].Extra.Offer.Price) * this.chartScale.ThirdValue / 100f;
					this.series[this.selectedIndex].Extra.Level4Point.Price = this.series[this.selectedIndex].Extra.BidDeep.Price - (this.series[this.selectedIndex].Extra.Bid.Price - this.series[this.selectedIndex].Extra.Offer.Price) * this.chartScale.FourthValue / 100f;
					this.series[this.selectedIndex].Extra.Level5Point.Price = this.series[this.selectedIndex].Extra.BidDeep.Price - (this.series[this.selectedIndex].Extra.Bid.Price - this.series[this.selectedIndex].Extra.Offer.Price) * this.chartScale.FifthValue / 100f;
					this.series[this.selectedIndex].Extra.Level1Point.BarId = this.series[this.selectedIndex].Extra.Offer.BarId;
					this.series[this.selectedIndex].Extra.Level2Point.BarId = this.series[this.selectedIndex].Extra.Offer.BarId;
					this.series[this.selectedIndex].Extra.Level3Point.BarId = this.series[this.selectedIndex].Extra.Offer.BarId;
					this.series[this.selectedIndex].Extra.Level4Point.BarId = this.series[this.selectedIndex].Extra.Offer.BarId;
					this.series[this.selectedIndex].Extra.Level5Point.BarId = this.series[this.selectedIndex].Extra.Offer.BarId;
				}
			}
		}
		private void ToggleMaximized()
		{
			// Only Maximized switches back to Normal. Both Normal and Minimized become Maximized.
			if (base.WindowState == FormWindowState.Maximized)
			{
				this.WindowState = FormWindowState.Normal;
			}
			else
			{
				this.WindowState = FormWindowState.Maximized;
			}
		}
	}
}
