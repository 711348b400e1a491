/*
 * Declares the state of a Windows Forms chart window as fields of a partial class, with no
 * behaviour of its own apart from one native import. The fields fall into groups: mode and
 * pending-action flags, instrument and period codes, per-bar price, time and volume arrays, axis
 * and pixel scale values, context-menu items, and references to helper forms and data objects.
 * Fields without an initializer start at the language defaults (false, 0, null, or an empty
 * struct), so a new form starts with every flag cleared and every array and child form null. The
 * few initializers set the starting period code, bar size, tick count and element file name.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace CalmeTra
{
	public partial class FrmChartNew : Form
	{
		/// <summary>
		/// Binds the Win32 user32 function that loads a cursor from a cursor file path and returns
		/// its handle, or IntPtr.Zero if loading fails. No CharSet is given, so the path is
		/// marshaled as an ANSI string.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr LoadCursorFromFile(string filepath);

		public Label labelChartType;

		public Label label1;

		private OpenFileDialog openFileDialog;

		private ColorDialog colorDialog;

		public SaveFileDialog saveFileDialog1;

		/// <summary>
		/// None of these flags has an initializer, so each starts as false on a new form.
		/// </summary>
		private bool dataLoaded;

		private bool isDirty;

		private bool isRangeFrozen;

		private bool compactMode;

		private bool isDragging;

		private bool autoScale;

		private bool exportPending;

		private bool hasMarkers;

		private bool filterPending;

		private bool addPending;

		private bool configurePending;

		private bool isHoverable;

		private bool isSelectable;

		private bool showPriceAxis;

		private bool SnapToHigh;

		private bool CursorSnapEnabled;

		private bool SnapToLow;

		private bool isRealTime;

		private bool canDragRange;

		private bool isPrinting;

		private bool isResizing;

		private bool isDragging2;

		public bool isModify;

		public bool flFirstTime;

		public bool NodataAvailable;

		public bool placeOrder;

		/// <summary>
		/// Starts as the null character '\0', which is distinct from any printable code letter a
		/// caller may assign.
		/// </summary>
		public char FExch = '\0';

		/// <summary>
		/// The period is held as a single char code, starting at 'I', and the bar size starts at 1,
		/// so a new chart has a defined period and size before any are chosen.
		/// </summary>
		public char FChartPeriod = 'I';

		public int IDayBarSize = 1;

		public int FCode = 0;

		public int FExchPos = 0;

		public int FScripPos = 0;

		public int DataBarCnt = 0;

		public int SGCount = 0;

		private int BarCapacity;

		private int LastCumQty;

		internal bool isLoadingData;

		internal bool isSyncing;

		/// <summary>
		/// Held as a ushort, so it can never be negative and tops out at 65535; it starts at 20.
		/// </summary>
		public ushort FMaxRHSBarTick = 20;

		/// <summary>
		/// Prices are single-precision floats, which keep about seven significant digits. Times are
		/// ints and volumes are longs, so volume values beyond the int range still fit. No array
		/// here is allocated, so each is null until assigned.
		/// </summary>
		private float[] openValues;

		private float[] highPrices;

		private float[] lowPrices;

		private float[] closePrices;

		private int[] BarTimes;

		private int[] barIndexes;

		private long[] Volumes;

		public string FName;

		public string FExchType;


		public int RecordCount;

		/// <summary>
		/// With no initializer, both bounds start at 0, giving a vertical range of zero height
		/// until they are set.
		/// </summary>
		public float yMin;

		public float yMax;

		public float Y2LimMin;

		public float Y2LimMax;

		public float xMax;

		public float TotalPix;

		public float PixPerDiv;

		public float XSpace;

		/// <summary>
		/// default(PointF) is the point (0, 0), the same value the field would have without the
		/// initializer.
		/// </summary>
		private PointF lastPlotPoint = default(PointF);

		private PointF dragOrigin = default(PointF);

		/// <summary>
		/// Menus and their items are declared only; each stays null until an instance is created
		/// and assigned.
		/// </summary>
		private ContextMenuStrip chartContextMenu;

		private ContextMenuStrip chartContextMenu2;

		private ToolStripMenuItem fileMenuItem;

		private ToolStripMenuItem primaryMenuItem;

		private ToolStripMenuItem subMenuItemA;

		private ToolStripMenuItem groupMenuItemTwo;

		private ToolStripMenuItem dropdownItemA;

		private ToolStripMenuItem addStudyMenuItem;

		private ToolStripMenuItem removeStudyMenuItem;

		private ToolStripMenuItem drawLineMenuItem;

		private ToolStripMenuItem drawTrendMenuItem;

		private ToolStripMenuItem drawFibMenuItem;

		private ToolStripMenuItem deleteDrawingMenuItem;

		private ToolStripMenuItem colorMenuItem;

		private ToolStripMenuItem dropdownItemG;

		private ToolStripMenuItem extraMenuItemA;

		private ToolStripMenuItem exportMenuItem;

		private ToolStripMenuItem extraMenuItemC;

		private ToolStripMenuItem loadTemplateMenuItem;

		private ToolStripMenuItem extraMenuItemD;

		private ToolStripMenuItem dailyIntervalMenuItem;

		private ToolStripMenuItem periodSubItemB;

		private ToolStripMenuItem monthlyIntervalMenuItem;

		private ToolStripMenuItem minuteIntervalMenuItem;

		private ToolStripMenuItem hourIntervalMenuItem;

		private ToolStripMenuItem gridMenuItem;

		private ToolStripMenuItem extraMenuItemE;

		private ToolStripMenuItem extraMenuItemF;

		private ToolStripMenuItem crosshairMenuItem;

		private ToolStripMenuItem extraMenuItemH;

		private ToolStripMenuItem autoScaleMenuItem;

		private ToolStripMenuItem nestedMenuItemA;

		private ToolStripMenuItem drawingsMenuItem;

		private ToolStripMenuItem nestedGroupItem;

		private ToolStripMenuItem groupMenuItem;

		private ToolStripMenuItem extraMenuItemJ;

		private ToolStripMenuItem extraMenuItemK;

		private ToolStripMenuItem compareMenuItem;

		private ToolStripMenuItem alertMenuItem;

		private ToolStripMenuItem settingsMenuItem;

		private ToolStripMenuItem extraMenuItemL;

		private ToolStripMenuItem aboutMenuItem;

		private ToolStripMenuItem copyMenuItem;

		private ToolStripMenuItem dropdownItemH;

		private ToolStripMenuItem hiddenMenuItem;

		private ToolStripMenuItem extraMenuItemN;

		private ToolStripMenuItem selectAllMenuItem;

		private ToolStripMenuItem dropdownItemI;

		private ToolStripMenuItem exitMenuItem;

		private ToolStripMenuItem menuWeeklyPeriod;

		private ToolStripMenuItem menuMonthlyPeriod;

		private ToolStripMenuItem menuIntradayPeriod;

		private ToolStripMenuItem closeMenuItem;

		private ToolStripMenuItem menuSettings;

		private ToolStripMenuItem exportPngMenuItem;

		private ToolStripMenuItem exportCsvMenuItem;

		private ToolStripMenuItem importMenuItem;

		private ToolStripMenuItem toolsMenuItem;

		private ToolStripMenuItem windowMenuItem;

		private ToolStripMenuItem contextSeparatorItem;

		private Size chartSize;

		private Point chartLocation;

		private int studyIndex;

		private int drawingIndex;

		private int ChartWidth;

		/// <summary>
		/// Static, so this index is shared by every FrmChartNew instance: a value set through one
		/// chart window is seen by all others.
		/// </summary>
		public static int CurrSelectedStudy;

		public string CurrElement;

		private ColorPickerUi.QuoteFloats primarySeries;

		private ColorPickerUi.QuoteFloats[] seriesList;

		internal ColorPickerUi.RawQuote[] tradeMarkers;

		internal ColorPickerUi.ColorPickerForm ChartData;

		private ColorPickerUi.ElementSelectForm chartAxisPainter;

		private ColorPickerUi.ItemSelectionForm chartCursorTracker;

		private ColorPickerUi.ChartDataExportForm chartForm;

		internal ColorPickerUi.CanvasPanel chartPanel;

		private ColorPickerUi.ElementState[] axes;

		internal ColorPickerUi.ChartTableForm Indicator;

		private ColorPickerUi.ValueEntryForm chartScale;

		private ColorPickerUi.ChartSettingsForm optionsPanel;

		private StudyManager studyManager;

		private ColorPickerUi.ChartInfoForm chartLegend;

		private frmARM armForm;

		private FormScripSelection scripSelectionForm;

		private frmGroupSelect groupSelectForm;

		private FrmSaveToGroup saveToGroupForm;

		private frmCreateGroupTrader createGroupForm;

		/// <summary>
		/// Declared without size or contents, so this array is null until assigned.
		/// </summary>
		internal ColorPickerUi.PackedRecord[] Series;

		private int maxRecords;

		public Rectangle LogScaleRect;

		public Rectangle IntellectRec;

		internal FormStrategySettings strategySettingsForm;

		internal FormStrategyDisplay strategyDisplayForm;

		/// <summary>
		/// default(Color) is Color.Empty, not black, so both colors report IsEmpty until given a
		/// value.
		/// </summary>
		private Color RisingColor;

		private Color DownColor;

		private int gridSpacingX;

		private int gridSpacingY;

		private ColorPickerUi.LongRecord[] barSeries;

		private float barWidth;

		private string[] labelTexts;

		private ColorPickerUi.PeriodPickerForm chartSettingsForm;

		internal BroadCastConverterObj broadCastConverter;

		private ColorPickerUi.BroadcastConverter[] Exchanges;

		private ColorPickerUi.OverlayRecord2[] series;

		/// <summary>
		/// The name starts as "Settings.ega" rather than null, so code reading it before any change
		/// gets that string.
		/// </summary>
		private string activeElementName = "Settings.ega";
	}
}
