namespace CalmeTra
{
	// Namespace: CalmeTra
	using System.Windows.Forms;
	public partial class FrmChartNew : Form
	{
		private void ApplyRowLayout()
		{
			bool a = !(this.series[this.selectedIndex].Flag2 == 'R');
			if (!a)
			{
				this.series[this.selectedIndex].Alt.Level1Percent = this.chartScale.SecondValue;
				this.series[this.selectedIndex].Alt.Level2Percent = this.chartScale.FirstValue;
				this.series[this.selectedIndex].Alt.Level3Percent = this.chartScale.ThirdValue;
				this.series[this.selectedIndex].Alt.Level4Percent = this.chartScale.FourthValue;
				this.series[this.selectedIndex].Alt.Level5Percent = this.chartScale.FifthValue;
				this.series[this.selectedIndex].Alt.Level1Point.Value = this.series[this.selectedIndex].Alt.StartPoint.Value - (this.series[this.selectedIndex].Alt.StartPoint.Value - this.series[this.selectedIndex].Alt.EndPoint.Value) * this.chartScale.SecondValue / 100f;
				this.series[this.selectedIndex].Alt.Level2Point.Value = this.series[this.selectedIndex].Alt.StartPoint.Value - (this.series[this.selectedIndex].Alt.StartPoint.Value - this.series[this.selectedIndex].Alt.EndPoint.Value) * this.chartScale.FirstValue / 100f;
				this.series[this.selectedIndex].Alt.Level3Point.Value = this.series[this.selectedIndex].Alt.StartPoint.Value - (this.series[this.selectedIndex].Alt.StartPoint.Value - this.series[this.selectedIndex].Alt.EndPoint.Value) * this.chartScale.ThirdValue / 100f;
				this.series[this.selectedIndex].Alt.Level4Point.Value = this.series[this.selectedIndex].Alt.StartPoint.Value - (this.series[this.selectedIndex].Alt.StartPoint.Value - this.series[this.selectedIndex].Alt.EndPoint.Value) * this.chartScale.FourthValue / 100f;
				this.series[this.selectedIndex].Alt.Level5Point.Value = this.series[this.selectedIndex].Alt.StartPoint.Value - (this.series[this.selectedIndex].Alt.StartPoint.Value - this.series[this.selectedIndex].Alt.EndPoint.Value) * this.chartScale.FifthValue / 100f;
				this.series[this.selectedIndex].Alt.Level1Point.Position = this.series[this.selectedIndex].Alt.EndPoint.Position;
				this.series[this.selectedIndex].Alt.Level2Point.Position = this.series[this.selectedIndex].Alt.EndPoint.Position;
				this.series[this.selectedIndex].Alt.Level3Point.Position = this.series[this.selectedIndex].Alt.EndPoint.Position;
				this.series[this.selectedIndex].Alt.Level4Point.Position = this.series[this.selectedIndex].Alt.EndPoint.Position;
				this.series[this.selectedIndex].Alt.Level5Point.Position = this.series[this.selectedIndex].Alt.EndPoint.Position;
			}
			else
			{
				a = !(this.series[this.selectedIndex].Flag2 == 'E');
				if (!a)
				{
					this.series[this.selectedIndex].Extra.Level1Percent = this.chartScale.SecondValue;
					this.series[this.selectedIndex].Extra.Level2Percent = this.chartScale.FirstValue;
					this.series[this.selectedIndex].Extra.Level3Percent = this.chartScale.ThirdValue;
					this.series[this.selectedIndex].Extra.Level4Percent = this.chartScale.FourthValue;
					this.series[this.selectedIndex].Extra.Level5Percent = this.chartScale.FifthValue;
					this.series[this.selectedIndex].Extra.Level1Point.Value = this.series[this.selectedIndex].Extra.BasePoint.Value - (this.series[this.selectedIndex].Extra.StartPoint.Value - this.series[this.selectedIndex].Extra.EndPoint.Value) * this.chartScale.SecondValue / 100f;
					this.series[this.selectedIndex].Extra.Level2Point.Value = this.series[this.selectedIndex].Extra.BasePoint.Value - (this.series[this.selectedIndex].Extra.StartPoint.Value - this.series[this.selectedIndex].Extra.EndPoint.Value) * this.chartScale.FirstValue / 100f;
					this.series[this.selectedIndex].Extra.Level3Point.Value = this.series[this.selectedIndex].Extra.BasePoint.Value - (this.series[this.selectedIndex].Extra.StartPoint.Value - this.series[this.selectedIndex].Extra.EndPoint.Value) * this.chartScale.ThirdValue / 100f;
					this.series[this.selectedIndex].Extra.Level4Point.Value = this.series[this.selectedIndex].Extra.BasePoint.Value - (this.series[this.selectedIndex].Extra.StartPoint.Value - this.series[this.selectedIndex].Extra.EndPoint.Value) * this.chartScale.FourthValue / 100f;
					this.series[this.selectedIndex].Extra.Level5Point.Value = this.series[this.selectedIndex].Extra.BasePoint.Value - (this.series[this.selectedIndex].Extra.StartPoint.Value - this.series[this.selectedIndex].Extra.EndPoint.Value) * this.chartScale.FifthValue / 100f;
					this.series[this.selectedIndex].Extra.Level1Point.Position = this.series[this.selectedIndex].Extra.EndPoint.Position;
					this.series[this.selectedIndex].Extra.Level2Point.Position = this.series[this.selectedIndex].Extra.EndPoint.Position;
					this.series[this.selectedIndex].Extra.Level3Point.Position = this.series[this.selectedIndex].Extra.EndPoint.Position;
					this.series[this.selectedIndex].Extra.Level4Point.Position = this.series[this.selectedIndex].Extra.EndPoint.Position;
					this.series[this.selectedIndex].Extra.Level5Point.Position = this.series[this.selectedIndex].Extra.EndPoint.Position;
				}
			}
		}
		private void ToggleMaximized()
		{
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
