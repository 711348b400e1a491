using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using CalmeTra;

namespace ColorPickerUi
{
	// Shared helpers: error log, record <-> bytes, exchange index, bar file paths, radio-group tags.
	internal static class ErrorLogger
	{
		// The converter's folders.
		private static readonly string ErrorFolder = CalmeTra.BroadCastConverterObj.ErrorDirectory;
		private static readonly string DataFolder = CalmeTra.BroadCastConverterObj.DataDirectory;
		private static readonly object logLock = new object();

		public static void LogError(Exception ex)
		{
			try
			{
				lock (logLock)
				{
					Directory.CreateDirectory(ErrorFolder);
					File.AppendAllText(Path.Combine(ErrorFolder, "Error_" + DateTime.Now.ToString("yyyyMMdd") + ".log"),
						DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + ex + Environment.NewLine);
				}
			}
			catch
			{
			}
		}

		public static byte[] ToBytes(object record)
		{
			int size = Marshal.SizeOf(record);
			byte[] bytes = new byte[size];
			IntPtr ptr = Marshal.AllocHGlobal(size);
			try
			{
				Marshal.StructureToPtr(record, ptr, false);
				Marshal.Copy(ptr, bytes, 0, size);
			}
			finally
			{
				Marshal.FreeHGlobal(ptr);
			}
			return bytes;
		}

		public static T RawMemoryToStructure<T>(byte[] bytes)
		{
			GCHandle handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			try
			{
				return (T)Marshal.PtrToStructure(handle.AddrOfPinnedObject(), typeof(T));
			}
			finally
			{
				handle.Free();
			}
		}

		public static T RawMemoryToStructure<T>(Stream stream)
		{
			byte[] bytes = new byte[Marshal.SizeOf(typeof(T))];
			stream.Read(bytes, 0, bytes.Length);
			return RawMemoryToStructure<T>(bytes);
		}

		// Index into the 12 exchanges (TNewExchangesIntellect); NSE, BSE cash and F&O share a char and split by code.
		public static int GetExchangeIndex(char exchange, int code)
		{
			switch (exchange)
			{
				case 'N': return code < 35000 ? (int)TNewExchangesIntellect.NSE : (int)TNewExchangesIntellect.NSEFO;
				case 'B': return code >= 500000 && code <= 999999 ? (int)TNewExchangesIntellect.BSE : (int)TNewExchangesIntellect.BSEFO;
				case 'C': return (int)TNewExchangesIntellect.NSECD;
				case 'D': return (int)TNewExchangesIntellect.NCDEX;
				case 'M': return (int)TNewExchangesIntellect.MCX;
				case 'S': return (int)TNewExchangesIntellect.NSESLBM;
				case 'X': return (int)TNewExchangesIntellect.MCXSXEQ;
				case 'F': return (int)TNewExchangesIntellect.MCXSXCD;
				case 'E': return (int)TNewExchangesIntellect.BSECD;
				default: return -1;
			}
		}

		public static char GetExchCodeFromMo(TNewExchangesMO exchange)
		{
			string text = ((DescriptionAttribute)typeof(TNewExchangesMO).GetField(exchange.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
			return text.Length > 0 ? text[0] : '\0';
		}

		public static bool IsUnderlyingToken(int code)
		{
			return code > 0;
		}

		// Intraday bars (RawQuote records)
		public static string _FilePath(char exchange, int code)
		{
			Directory.CreateDirectory(DataFolder);
			return Path.Combine(DataFolder, exchange.ToString() + code + ".qbin");
		}

		// Daily bars (QuoteFloats records)
		public static string _EODFilePath(char exchange, int code)
		{
			Directory.CreateDirectory(DataFolder);
			return Path.Combine(DataFolder, exchange.ToString() + code + ".eod");
		}

		// Tag of the checked radio button of the group as a number, -1 if none is checked.
		public static int TagToInt(GroupBox group)
		{
			foreach (Control control in group.Controls)
			{
				RadioButton radio = control as RadioButton;
				if (radio != null && radio.Checked)
					return Convert.ToInt32(radio.Tag);
			}
			return -1;
		}

		// Reads a '|' separated file (first line the column names) into the table.
		public static DataTable LoadParameterTable(DataTable table, string path)
		{
			table.Reset();
			if (!File.Exists(path))
				return table;
			string[] lines = File.ReadAllLines(path);
			if (lines.Length == 0)
				return table;
			foreach (string name in lines[0].Split('|'))
				table.Columns.Add(name);
			for (int i = 1; i < lines.Length; i++)
				table.Rows.Add(lines[i].Split('|'));
			return table;
		}
	}
}
