using System;
using System.Drawing;
using System.Windows.Forms;
using CalmeTra;

namespace CalmeTra
{
	// ChartType values (byte) the chart keys set
	internal static class TChartTypes
	{
		public const byte LINE_HOURLY = 2;
		public const byte PRIMARY = 3;
		public const byte LINE = 4;
		public const byte OTHER_SUPERFILTER = 5;
	}

	internal enum chartTypes : byte
	{
		CandleStick = 2,
		OHLC = 3,
		LineChart = 4,
		Kagi = 5
	}

	internal struct ChartMarker
	{
		public string Signal;
		public int BarIndex;
		public float EntryPrice;
		public float StopPercent;
		public float StopPrice;
	}

	internal class TabbedHostForm : Form
	{
	}

	internal class FrmSaveToGroup : Form
	{
		private BroadCastConverterObj broadCastConverter;
		public FrmSaveToGroup(BroadCastConverterObj bc)
		{
			broadCastConverter = bc;
		}
	}

	// hardware ids allowed to open chart templates saved on another machine
	internal class frmARM : Form
	{
		internal struct ArmRecord
		{
			public char[] HardwareId;
			public byte HardwareIdLength;
		}
		internal ArmRecord[] records;
	}
}

namespace ColorPickerUi
{
	internal class ItemSelectionForm : Form
	{
		public ListBox ItemList;
		public string SelectedName = "";
		public int PendingUncheckIndex = -1;
		private Button okButton;
		private Button cancelButton;
		public ItemSelectionForm()
		{
			ItemList = new ListBox();
			okButton = new Button();
			cancelButton = new Button();
			Panel buttonPanel = new Panel();
			ItemList.BackColor = Color.Black;
			ItemList.ForeColor = Color.Silver;
			ItemList.Dock = DockStyle.Fill;
			okButton.Location = new Point(9, 6);
			okButton.Size = new Size(56, 23);
			okButton.Text = EmbeddedStringTable.ReadString(35);
			okButton.Click += new EventHandler(OkButton_Click);
			cancelButton.Location = new Point(78, 6);
			cancelButton.Size = new Size(52, 23);
			cancelButton.Text = EmbeddedStringTable.ReadString(2311);
			cancelButton.Click += new EventHandler(CancelButton_Click);
			buttonPanel.Controls.Add(okButton);
			buttonPanel.Controls.Add(cancelButton);
			buttonPanel.Dock = DockStyle.Bottom;
			buttonPanel.Height = 35;
			Controls.Add(ItemList);
			Controls.Add(buttonPanel);
			ClientSize = new Size(178, 186);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			StartPosition = FormStartPosition.CenterParent;
			BackColor = Constants.MODULE_BACK_COLOR;
			ForeColor = Constants.MODULE_FORE_COLOR;
		}
		private void OkButton_Click(object sender, EventArgs e)
		{
			if (ItemList.SelectedItem == null)
				return;
			SelectedName = ItemList.SelectedItem.ToString().Split('.')[0].Trim();
			ActiveControl = okButton;
			Hide();
		}
		private void CancelButton_Click(object sender, EventArgs e)
		{
			ActiveControl = cancelButton;
			Hide();
		}
	}

	// back-test trade list of the strategy study
	internal class ChartDataExportForm : Form
	{
		public DataGridView SecondaryGrid;
		private FrmChartNew chartForm;
		public ChartDataExportForm(FrmChartNew owner)
		{
			chartForm = owner;
			SecondaryGrid = new DataGridView();
			SecondaryGrid.Dock = DockStyle.Fill;
			SecondaryGrid.AllowUserToAddRows = false;
			SecondaryGrid.ReadOnly = true;
			SecondaryGrid.BackgroundColor = Color.Black;
			SecondaryGrid.DefaultCellStyle.BackColor = Color.Black;
			SecondaryGrid.DefaultCellStyle.ForeColor = Color.Silver;
			SecondaryGrid.ColumnCount = 24;
			// the columns FillGrid writes
			string[] headers = { "Strategy", "Trade No", "Type", "Qty", "Entry Time", "Entry Rate", "Exit Rate", "Exit Time", "Status", "P&L", "P&L %", "Net P&L", "Bars", "Max Gain", "Max Gain %", "Max Loss", "Max Loss %", "Brokerage", "File Time", "Stop Loss", "Stop Loss %", "Trail Stop", "P&L % - Stop %", "Avg. Gain/Stop %" };
			for (int i = 0; i < headers.Length; i++)
				SecondaryGrid.Columns[i].HeaderText = headers[i];
			Controls.Add(SecondaryGrid);
			ClientSize = new Size(900, 300);
			BackColor = Constants.MODULE_BACK_COLOR;
			ForeColor = Constants.MODULE_FORE_COLOR;
			FormClosing += (s, e) => { if (e.CloseReason == CloseReason.UserClosing) { e.Cancel = true; Hide(); } };
		}
	}
}
