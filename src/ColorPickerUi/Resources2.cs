using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ColorPickerUi {
	internal class CanvasPanel : Panel { // Custom paint.
		public CanvasPanel() {
			BackColor = Color.Black;
			AutoScroll = true;
			Dock = DockStyle.Fill;
			DoubleBuffered = true; // Gets rid of flicker.
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			SetStyle(ControlStyles.ResizeRedraw, true);
			UpdateStyles();
		}
	}
}


namespace ColorPickerUi {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	internal class Resources2 {

		private static global::System.Resources.ResourceManager resourceMan;

		private static global::System.Globalization.CultureInfo resourceCulture;

		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal Resources2() {
		}

		/// <summary>
		///   Returns the cached ResourceManager instance used by this class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new BlankResourceManager("IntelleView.Properties.Resources", typeof(Resources2).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		/// <summary>
		///   Overrides the current thread's CurrentUICulture property for all
		///   resource lookups using this strongly typed resource class.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static Bitmap RecycleSignIcon {
			get {
				object obj = ResourceManager.GetObject("_22965239_recycle_sign_web_icon_flat_design_0000", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap _40_Studies {
			get {
				object obj = ResourceManager.GetObject("_40_Studies", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap arrow_down_0000 {
			get {
				object obj = ResourceManager.GetObject("arrow_down_0000", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap arrow_up_0001 {
			get {
				object obj = ResourceManager.GetObject("arrow_up_0001", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap coming_soon {
			get {
				object obj = ResourceManager.GetObject("coming_soon", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static byte[] CursorFile {
			get {
				object obj = ResourceManager.GetObject("cur1046", resourceCulture);
				return ((byte[])(obj));
			}
		}

		internal static Bitmap Event_Tracker {
			get {
				object obj = ResourceManager.GetObject("Event_Tracker", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap Exp_Down {
			get {
				object obj = ResourceManager.GetObject("Exp_Down", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap Exp_Up {
			get {
				object obj = ResourceManager.GetObject("Exp_Up", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap lock_md {
			get {
				object obj = ResourceManager.GetObject("lock-md", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap searchactive001 {
			get {
				object obj = ResourceManager.GetObject("searchactive001", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap searchinactive {
			get {
				object obj = ResourceManager.GetObject("searchinactive", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap searchinactive_0000 {
			get {
				object obj = ResourceManager.GetObject("searchinactive-0000", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap searchinactive1 {
			get {
				object obj = ResourceManager.GetObject("searchinactive1", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap Spread_Watch {
			get {
				object obj = ResourceManager.GetObject("Spread_Watch", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap Tick_Watch {
			get {
				object obj = ResourceManager.GetObject("Tick_Watch", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static Bitmap titlerrr {
			get {
				object obj = ResourceManager.GetObject("titlerrr", resourceCulture);
				return ((Bitmap)(obj));
			}
		}

		internal static byte[] WeifenLuo_WinFormsUI_Docking {
			get {
				object obj = ResourceManager.GetObject("WeifenLuo_WinFormsUI_Docking", resourceCulture);
				return ((byte[])(obj));
			}
		}
	}

	// The image resources are not in the tree: a missing image reads as a blank bitmap.
	internal class BlankResourceManager : global::System.Resources.ResourceManager {
		internal BlankResourceManager(string baseName, global::System.Reflection.Assembly assembly) : base(baseName, assembly) {
		}

		public override object GetObject(string name, global::System.Globalization.CultureInfo culture) {
			try {
				return base.GetObject(name, culture);
			}
			catch (global::System.Resources.MissingManifestResourceException) {
				return new Bitmap(16, 16);
			}
		}
	}
}

namespace ColorPickerUi {
	internal class ProgressBarCell : DataGridViewImageCell {
		static private Image emptyImage;
		private static Color barColor;

		// Constructor
		static ProgressBarCell() {
			emptyImage = new Bitmap(1, 1,
			System.Drawing.Imaging.PixelFormat.Format32bppArgb);
		}

		// Constructor
		public ProgressBarCell() {
			this.ValueType = typeof(Int32);
		}

		public Color BarColor {
			get {
				return barColor;
			}

			set {
				barColor = value;
			}
		}

		// Override the GetFormattedValue method, to return an empty image
		// instead of a formatted value.
		protected override object GetFormattedValue(object value, int rowIndex,
			ref DataGridViewCellStyle cellStyle,
			TypeConverter valueTypeConverter,
			TypeConverter formattedValueTypeConverter,
			DataGridViewDataErrorContexts context) {
			return emptyImage;
		}

		// Override the Paint method to draw the progress bar.
		protected override void Paint(Graphics g, Rectangle clipBounds,
			Rectangle cellBounds, int rowIndex,
			DataGridViewElementStates cellState, object value,
			object formattedValue, string errorText,
			DataGridViewCellStyle cellStyle,
			DataGridViewAdvancedBorderStyle advancedBorderStyle,
			DataGridViewPaintParts paintParts) {
			// Ensure that the cell contains a Null or an Int32 value. 
			bool RetVal;
			if (Convert.ToInt16(value) == 0 || value == null) {
				value = 0;
			}
			int progressValue = Convert.ToInt32(value);
			float percentage = progressValue / 100f;
			Brush backColorBrush = new SolidBrush(cellStyle.BackColor);
			Brush foreColorBrush = new SolidBrush(cellStyle.ForeColor);
			// Call the base class method to paint the default cell appearance.
			base.Paint(g, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText,
				cellStyle, advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
			// Retrieve the level of progress to display.
			progressValue = Convert.ToInt32(value);

			// Set the cell's coordinates
			float cellX = (float)(cellBounds.X);
			float cellY = (float)(cellBounds.Y);

			// Get the size of the substring

			float textWidth = TextRenderer.MeasureText(progressValue.ToString() + "%", cellStyle.Font).Width;
			float textHeight = TextRenderer.MeasureText(progressValue.ToString() + "%", cellStyle.Font).Height;

			// Determine where to draw the text, based on the Alignment.
			switch (cellStyle.Alignment) {
				case DataGridViewContentAlignment.BottomCenter:
					cellX = (float)(cellBounds.X + (cellBounds.Width / 2) - (textWidth / 2));
					cellY = (float)(cellBounds.Y + cellBounds.Height - textHeight);
					break;
				case DataGridViewContentAlignment.BottomLeft:
					cellX = (float)(cellBounds.X);
					cellY = (float)(cellBounds.Y + cellBounds.Height - textHeight);
					break;
				case DataGridViewContentAlignment.BottomRight:
					cellX = (float)(cellBounds.X + cellBounds.Width - textWidth);
					cellY = (float)(cellBounds.Y + cellBounds.Height - textHeight);
					break;
				case DataGridViewContentAlignment.MiddleCenter:
					cellX = (float)(cellBounds.X + (cellBounds.Width / 2) - (textWidth / 2));
					cellY = (float)(cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2));
					break;
				case DataGridViewContentAlignment.MiddleLeft:
					cellX = (float)(cellBounds.X);
					cellY = (float)(cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2));
					break;
				case DataGridViewContentAlignment.MiddleRight:
					cellX = (float)(cellBounds.X + cellBounds.Width - textWidth);
					cellY = (float)(cellBounds.Y + (cellBounds.Height / 2) - (textHeight / 2));
					break;
				case DataGridViewContentAlignment.TopCenter:
					cellX = (float)(cellBounds.X + (cellBounds.Width / 2) - (textWidth / 2));
					cellY = (float)(cellBounds.Y);
					break;
				case DataGridViewContentAlignment.TopLeft:
					cellX = (float)(cellBounds.X);
					cellY = (float)(cellBounds.Y);
					break;

				case DataGridViewContentAlignment.TopRight:
					cellX = (float)(cellBounds.X + cellBounds.Width - textWidth);
					cellY = (float)(cellBounds.Y);
					break;
			}
			RetVal = percentage >= 0;
			if (RetVal) {
				// Draw the progress bar and the text.
				g.FillRectangle(new SolidBrush(barColor), cellBounds.X + 2, cellBounds.Y + 2, Convert.ToInt32((percentage * cellBounds.Width) * 0.8), (cellBounds.Height / 1) - 5);

				g.DrawString(progressValue.ToString() + "%", cellStyle.Font, foreColorBrush, cellX, cellY);
			} else {
				RetVal = DataGridView.CurrentRow.Index == rowIndex;
				if (RetVal) {
					g.DrawString(progressValue.ToString() + "%", cellStyle.Font,
					new SolidBrush(cellStyle.SelectionForeColor),
					cellX, cellY);
				} else {
					g.DrawString(progressValue.ToString() + "%", cellStyle.Font, foreColorBrush, cellX, cellY);
				}
			}
		}

		// Override the Clone method so that the BarColor property is copied.
		public override object Clone() {
			ProgressBarCell clone;
			clone =
			base.Clone() as ProgressBarCell;
			if (clone != null) {
				clone.BarColor = this.BarColor;
			}
			return clone;
		}

		internal void SetBarColor(int index, Color color) {
			BarColor = color;
		}
	}
}

namespace RpnParser {
	// Summary:
	//     This class is used internally by RpnParser to contain the values of an operand.
	//     Most properties need not be accessed directly by the application.
	public class RpnOperand {
		// These are used to hold the data provided to RpnParser
		private bool isString;
		private bool isNumeric;
		private bool isNull;
		private string strValue;
		private string fieldName;
		private double numValue;

		/// <summary>
		/// Create a new RpnOperand object
		/// </summary>
		public RpnOperand() {
			isNull = false;
			strValue = "";
			isString = true;
			isNumeric = true;
			numValue = 0D;
		}

		/// <summary>
		/// Create a new RpnOperand object (string)
		/// </summary>
		/// <param name="value">String value</param>
		public RpnOperand(string value) {
			SetValue(value);
		}

		/// <summary>
		/// Create a new RpnOperand Object (numeric)
		/// </summary>
		/// <param name="value">Numeric Value</param>
		public RpnOperand(double value) {
			SetValue(value);
		}

		/// <summary>
		/// Create a new RpnOperand object from an RpnToken.
		/// </summary>
		/// <param name="token">The RpnToken object to convert to an RpnOperand</param>
		public RpnOperand(RpnToken token) {
			isNull = false;
			bool lbRetVal = token.ElementType == ElementType.Constant;
			if (lbRetVal) {
				isString = false;
				numValue = token.ConstValue;
				isNumeric = true;
			} else {
				lbRetVal = token.ElementType == ElementType.HexLiteral;
				if (lbRetVal) {
					isString = true;
					strValue = token.StrValue;
					numValue = token.ConstValue;
					lbRetVal = Double.IsNaN(token.ConstValue);
					if (!lbRetVal)
						isNumeric = true;
				} else {
					lbRetVal = !token.IsNull;
					if (!lbRetVal) {
						isNull = true;
						isNumeric = false;
						isString = false;
						numValue = System.Double.NaN;
					} else {
						isString = true;
						strValue = token.StrValue;
						lbRetVal = !Double.TryParse(strValue, out numValue);
						if (!lbRetVal)
							isNumeric = true;
						else
							numValue = System.Double.NaN;
					}
				}
			}
		}

		/// <summary>
		/// Change the Operand to a new string value
		/// </summary>
		/// <param name="value">New string value</param>
		public void SetValue(string value) {
			isNull = false;
			strValue = value;
			isString = true;
			isNumeric = false;
			if (Double.TryParse(strValue, out numValue))
				isNumeric = true;
			else
				numValue = System.Double.NaN;
		}

		/// <summary>
		/// Change the Operand to a new numeric value
		/// </summary>
		/// <param name="value">New numeric value</param>
		public void SetValue(double value) {
			isNull = false;
			numValue = value;
			isString = false;
			isNumeric = true;
		}

		/// <summary>
		/// Is the Operand a string value?
		/// </summary>
		public bool IsString {
			get {
				return this.isString;
			}
		}

		/// <summary>
		/// Is the Operand a numeric value?
		/// </summary>
		/// <remarks>
		/// Note that a string with all numeric values is both numeric 
		/// and a string.  A string with any non-numeric character is not
		/// numeric.
		/// </remarks>
		public bool IsNumeric {
			get {
				return this.isNumeric;
			}
		}

		/// <summary>
		/// Get or set the name of the Field that this Operand referenced (if any)
		/// </summary>
		public string FieldName {
			get {
				return this.fieldName;
			}

			set {
				this.fieldName = value;
			}
		}

		/// <summary>
		/// Returns the string value of the Operand
		/// </summary>
		public string StrValue {
			get {
				string ReturnVal = this.strValue;
				if (!this.isString)
					ReturnVal = this.numValue.ToString();
				return ReturnVal;
			}
		}

		/// <summary>
		/// Returns the numeric value of the Operand
		/// </summary>
		public double NumValue {
			get {
				return this.numValue;
			}
		}

		/// <summary>
		/// Is the Operand Null?
		/// </summary>
		public bool IsNull {
			get { return this.isNull; }
		}

		/// <summary>
		/// Returns the Operand as a character.
		/// </summary>
		/// <remarks>
		/// Returns the first character of a string Operand, the character with
		/// the code of a numeric Operand, or "\0" if neither applies.
		/// </remarks>
		public char CharValue {
			get {
				char ReturnVal = '\0';
				int lngVal; bool lbRetVal;
				lbRetVal = this.isString;
				if (lbRetVal)
					ReturnVal = this.strValue[0];
				else {
					lbRetVal = this.isNumeric && this.numValue < 65535;
					if (lbRetVal) {
						lngVal = (int)Math.Truncate(this.numValue);
						ReturnVal = (char)lngVal;
					}
				}
				return ReturnVal;
			}
		}
	}
}
