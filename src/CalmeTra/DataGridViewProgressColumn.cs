using System.Drawing;
using System.Windows.Forms;
using ColorPickerUi;

namespace CalmeTra
{
	internal class DataGridViewProgressColumn : DataGridViewImageColumn
	{
		public DataGridViewProgressColumn()
		{
			CellTemplate = new ProgressBarCell();
		}

		public Color ProgressBarColor
		{
			get
			{
				return ((ProgressBarCell)CellTemplate).BarColor;
			}
			set
			{
				((ProgressBarCell)CellTemplate).BarColor = value;
				if (DataGridView == null)
					return;
				for (int i = 0; i < DataGridView.RowCount; i++)
				{
					ProgressBarCell cell = DataGridView.Rows.SharedRow(i).Cells[Index] as ProgressBarCell;
					if (cell != null)
						cell.SetBarColor(i, value);
				}
				DataGridView.InvalidateColumn(Index);
			}
		}
	}
}
