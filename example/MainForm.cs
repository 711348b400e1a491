// The terminal's main window: creates the converter, sets its fields, loads masters, connects, and has one menu entry per host call.
using System;
using System.ComponentModel;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CalmeTra;
using WeifenLuo.WinFormsUI.Docking;

namespace CalmeTraHost
{
	public class MainForm : Form
	{
		private readonly BroadCastConverterObj bc = new BroadCastConverterObj();
		private readonly Ini.IniFile settings;
		private readonly string[] args;
		private readonly DockPanel dockPanel = new DockPanel();
		private PublishSignals publisher;
		private AwacsMessagePublish awacs;
		private LanmeNixSignalTracker signalTracker;
		private NetworkStream pointerLink;
		private readonly ListBox log = new ListBox();
		private readonly ComboBox exchBox = new ComboBox();
		private readonly TextBox codeBox = new TextBox();
		private readonly TextBox nameBox = new TextBox();
		private readonly ComboBox periodBox = new ComboBox();

		public MainForm(string[] args)
		{
			this.args = args;
			settings = new Ini.IniFile(Path.Combine(Application.StartupPath, "CalmeTraHost.ini"));
			Text = "CalmeTra host";
			Width = 1100;
			Height = 750;
			IsMdiContainer = true;
			dockPanel.Visible = false;
			log.Dock = DockStyle.Bottom;
			log.Height = 200;
			log.HorizontalScrollbar = true;
			foreach (string name in Enum.GetNames(typeof(TNewExchangesMO)))
			{
				exchBox.Items.Add(name);
			}
			exchBox.SelectedItem = "NSE";
			codeBox.Text = Setting("Code");
			nameBox.Text = Setting("Name");
			periodBox.Items.AddRange(new object[] { "I", "7", "D", "W", "M", "Q", "H", "Y" });
			periodBox.SelectedIndex = 2;
			FlowLayoutPanel scripBar = new FlowLayoutPanel();
			scripBar.Dock = DockStyle.Top;
			scripBar.Height = 30;
			scripBar.Controls.AddRange(new Control[] { Caption("Exchange"), exchBox, Caption("Code"), codeBox, Caption("Name"), nameBox, Caption("Period"), periodBox });
			MenuStrip menu = new MenuStrip();
			menu.Items.Add(Menu("&File", Item("Load masters", LoadMasters), Item("Connect", Connect),
				Item("Listen UDP", (s, e) => bc.UdpConnectToIQS(int.Parse(Setting("UdpPort")), DataOut, bc.IQSIP, IqsPort(), Login())),
				Item("Join multicast", (s, e) => bc.McastConnectToIQS(Setting("McastIP"), int.Parse(Setting("McastPort")), DataOut, bc.IQSIP, IqsPort(), Login())),
				Item("Connect in pointer mode", PointerConnect), Item("Exit", (s, e) => Close())));
			menu.Items.Add(Menu("&Chart", Item("Open chart (scrip search)", (s, e) => bc.ShowChartFor()),
				Item("Open chart for scrip", (s, e) => bc.GetChart(ExchChar(), Code(), nameBox.Text, periodBox.Text[0], -2)),
				Item("Bring chart to front", (s, e) => bc.GetChart()), Item("Focus chart", (s, e) => bc.GetFocus()),
				Item("Chart count", (s, e) => Log("Charts: " + bc.GetChartCount())),
				Item("Open charts info", (s, e) => Log("Open charts: " + string.Join(" ; ", bc.GetOpenChartsInfo()))),
				Item("Previous session", (s, e) => Log("Previous session: " + string.Join(" ; ", bc.GetPreviousSession().ToArray())))));
			menu.Items.Add(Menu("&Market", Item("Subscribe", (s, e) => bc.SendScripCodeToIQSIfSelective(Exch(), Code(), true)),
				Item("Unsubscribe", (s, e) => bc.SendScripCodeToIQSIfSelective(Exch(), Code(), false)),
				Item("Market summary (top)", (s, e) => bc.RequestForMarketSummary(Exch(), 'C', 0, 0)),
				Item("Market movement", (s, e) => bc.RequestForMarketMovement(Exch(), Code())),
				Item("Bid / offer", (s, e) => bc.RequestForBidOffer(Exch(), Code()))));
			menu.Items.Add(Menu("&Windows", Item("Strategy", (s, e) => new StrategyForm(bc).Show(dockPanel)),
				Item("Signal tracker", (s, e) => ShowChild(signalTracker = new LanmeNixSignalTracker(bc))),
				Item("Signal tracker CSV export", (s, e) => signalTracker.SaveAllGrids()),
				Item("Events tracker", (s, e) => new EventsTracker(bc).Show(dockPanel)),
				Item("Condition tracker", (s, e) => new Condition_Tracker(bc).Show(dockPanel)),
				Item("Publish signals", (s, e) => publisher.Show(dockPanel)),
				Item("Market movement", (s, e) => new MarketMovement(bc).Show(dockPanel)),
				Item("Spread watch", (s, e) => ShowChild(new SpreadWatch(bc))),
				Item("Chat", (s, e) => new FrmChatBox(bc).Show(dockPanel)),
				Item("AWACS messages", (s, e) => awacs.Show(dockPanel))));
			menu.Items.Add(Menu("&Groups", Item("Create / edit groups", CreateGroup), Item("Update groups", (s, e) => bc.UpdateGroups()),
				Item("Select group", (s, e) => { new frmGroupSelect(bc).ShowDialog(this); Log("Group: " + frmGroupSelect.FGrName + " " + frmGroupSelect.FGrCode); })));
			menu.Items.Add(Menu("&Tools", Item("Study-file utility", (s, e) => bc.LoadStudiesOnLoadingUtility()),
				Item("Calendar dates", (s, e) => bc.GetCalenderDates()), Item("Corporate actions", (s, e) => bc.UpdateCorpAct())));
			Controls.Add(log);
			Controls.Add(dockPanel);
			Controls.Add(scripBar);
			Controls.Add(menu);
			MainMenuStrip = menu;
			bc.IQSIP = Setting("IQSIP");
			bc.StratServerIP = Setting("StratServerIP");
			bc.StratServerPort1 = int.Parse(Setting("StratServerPort1"));
			bc.StratServerPort2 = int.Parse(Setting("StratServerPort2"));
			bc.MdiParent = this;
			bc.ChartIsMdi = false;
			bc.dockPanel = dockPanel;
			bc.MsgOut = MsgOut;
			Application.ThreadException += (s, e) => Log("Error: " + e.Exception);
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			if (Setting("Master") != "")
			{
				LoadMasters(this, e);
			}
			if (Setting("Connect") == "1")
			{
				BeginInvoke(new EventHandler(Connect), this, e);
			}
		}

		private string Setting(string key)
		{
			foreach (string arg in args)
			{
				if (arg.StartsWith(key + "=", StringComparison.OrdinalIgnoreCase))
				{
					return arg.Substring(key.Length + 1);
				}
			}
			return settings.IniReadValue("Host", key);
		}

		private void LoadMasters(object sender, EventArgs e)
		{
			TNewErrors error;
			int[] counts = bc.UpdateMasters(Setting("Master"), Setting("Password"), out error);
			if (error == TNewErrors.None && publisher == null)
			{
				// The terminal builds these two with the masters, before login: they read the scrips and the login reply.
				publisher = new PublishSignals(bc);
				awacs = new AwacsMessagePublish(bc);
			}
			Log("Masters: " + error + (counts == null ? "" : ", scrips per exchange " + string.Join(",", Array.ConvertAll(counts, c => c.ToString()))));
		}

		// A new user group named from the Name box; the saved user groups (U1 up to the next free code) are listed before and after.
		private void CreateGroup(object sender, EventArgs e)
		{
			frmCreateGroupTrader form = new frmCreateGroupTrader(bc);
			form.GrType = 'U';
			form.GrCode = LogUserGroups();
			form.GrName = nameBox.Text;
			form.Action = Constants.ADD;
			form.LabelGroupName.Text = form.GrName;
			form.InitSG();
			form.ShowDialog(this);
			LogUserGroups();
		}

		private string LogUserGroups()
		{
			string next = bc.GrpMemGetNextGroup('U');
			for (int i = 1; "U" + i != next; i++)
			{
				Log("User group U" + i + ": " + string.Join(", ", Array.ConvertAll(bc.GrpMemShortlistMemberOnTypeCode('U', "U" + i), m => m.Exch + ":" + m.Code + " " + new string(m.Name, 0, m.NameLength))));
			}
			return next;
		}

		// The login record, for Connect, the datagram feeds and pointer mode.
		private IClientInfoToIQSRecord Login()
		{
			string user = Setting("User");
			IClientInfoToIQSRecord login = new IClientInfoToIQSRecord();
			login.Header.MsgType = 'Q';
			login.Header.MsgLen = (ushort)(Marshal.SizeOf(typeof(IClientInfoToIQSRecord)) - Marshal.SizeOf(typeof(THeaderRecord)));
			login.FEUserID = user.PadRight(15).ToCharArray();
			login.FEUserIDLength = (byte)user.Length;
			login.FEUserName = user.PadRight(30).ToCharArray();
			login.FEUserNameLength = (byte)user.Length;
			login.Version = "1.0.0.0".PadRight(10).ToCharArray();
			login.VersionLength = 7;
			login.GetAllBO = 30;
			login.AllScripsNseCash = 1;
			login.AllScripsNseDeriv = 1;
			login.AllScripsBseCash = 1;
			login.AllowTotalBuySellQty = 1;
			login.Junk = new byte[43];
			return login;
		}

		private int IqsPort()
		{
			return int.Parse(Setting("IQSPort"));
		}

		private void Connect(object sender, EventArgs e)
		{
			bc.TcpConnectToIQS(bc.IQSIP, IqsPort(), Login(), DataOut);
			Log("Connecting to " + bc.IQSIP + ":" + IqsPort() + " as " + Setting("User"));
		}

		// Pointer mode: the terminal owns the IQS socket; the library's requests come out through MsgOut(IQS) and what the
		// socket reads is handed to IQSSoc_OnDataInPointer.
		private void PointerConnect(object sender, EventArgs e)
		{
			IClientInfoToIQSRecord login = Login();
			bc.WithPointer = true;
			bc.ConnectStategyserver(login);
			pointerLink = new TcpClient(bc.IQSIP, IqsPort()).GetStream();
			byte[] bytes = new byte[Marshal.SizeOf(login)];
			GCHandle pinned = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			Marshal.StructureToPtr(login, pinned.AddrOfPinnedObject(), false);
			pinned.Free();
			MsgOut(TNewMsgTypeOut.IQS, bytes);
			new Thread(ReadPointerLink) { IsBackground = true }.Start();
		}

		private void ReadPointerLink()
		{
			byte[] buffer = new byte[8192];
			int n;
			try
			{
				while ((n = pointerLink.Read(buffer, 0, buffer.Length)) > 0)
				{
					byte[] data = new byte[n];
					Array.Copy(buffer, data, n);
					BeginInvoke(new Action<byte[]>(bc.IQSSoc_OnDataInPointer), data);
				}
			}
			catch (IOException)
			{
			}
			Log("Pointer link closed");
		}

		private void DataOut(IBcastCompleteRec[] records, TNewErrors error)
		{
			if (records == null || records.Length == 0)
			{
				Log("DataOut: " + error);
				return;
			}
			foreach (IBcastCompleteRec rec in records)
			{
				Log(string.Format("DataOut: {0} {1} {2} LTP={3} LTQ={4} Qty={5} O={6} H={7} L={8} ATP={9} depth={10} {11}", rec.ExchChar, rec.ScripCode,
					rec.Time, rec.LTP, rec.LTQ, rec.CumQty, rec.Open, rec.High, rec.Low, rec.ATP, rec.BidOffer == null ? 0 : rec.BidOffer.Length, error));
				foreach (TMArketSummaryIQSRecord row in rec.MarketSummary ?? new TMArketSummaryIQSRecord[0])
				{
					Log(string.Format("  summary: {0} LTP={1} turnover={2} change={3}", row.ScCode, row.LTP, row.Turnover, row.PChg));
				}
				IBcastBidOfferRec[] levels = Array.FindAll(rec.BidOffer ?? new IBcastBidOfferRec[0], level => level.BidQty != 0 || level.OfferQty != 0);
				if (levels.Length > 0)
				{
					Log("  depth: " + string.Join(" | ", Array.ConvertAll(levels, level => string.Format("bid {0} ({1}) @ {2}, offer {3} ({4}) @ {5}",
						level.BidQty, level.BidOrder, level.BidRate, level.OfferQty, level.OfferOrder, level.OfferRate))));
				}
			}
		}

		private void MsgOut(TNewMsgTypeOut type, object message)
		{
			if (type == TNewMsgTypeOut.IQS && pointerLink != null)
			{
				byte[] bytes = (byte[])message;
				pointerLink.Write(bytes, 0, bytes.Length);
				Log("MsgOut: IQS '" + (char)bytes[0] + "' " + bytes.Length + " bytes written to the IQS socket");
				return;
			}
			Log("MsgOut: " + type + " " + message);
		}

		private void Log(string text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new Action<string>(Log), text);
				return;
			}
			log.Items.Add(DateTime.Now.ToString("HH:mm:ss ") + text);
			log.TopIndex = log.Items.Count - 1;
		}

		private void ShowChild(Form form)
		{
			form.MdiParent = this;
			form.Show();
		}

		private TNewExchangesMO Exch()
		{
			return (TNewExchangesMO)Enum.Parse(typeof(TNewExchangesMO), exchBox.Text);
		}

		private char ExchChar()
		{
			DescriptionAttribute[] description = (DescriptionAttribute[])typeof(TNewExchangesMO).GetField(exchBox.Text).GetCustomAttributes(typeof(DescriptionAttribute), false);
			return description[0].Description[0];
		}

		private int Code()
		{
			return int.Parse(codeBox.Text);
		}

		private static Label Caption(string text)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Margin = new Padding(6, 7, 0, 0);
			return label;
		}

		private static ToolStripMenuItem Menu(string text, params ToolStripItem[] items)
		{
			ToolStripMenuItem menu = new ToolStripMenuItem(text);
			menu.DropDownItems.AddRange(items);
			return menu;
		}

		private static ToolStripMenuItem Item(string text, EventHandler click)
		{
			return new ToolStripMenuItem(text, null, click);
		}
	}
}
