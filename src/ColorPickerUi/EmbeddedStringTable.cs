using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ColorPickerUi
{
	// The string table: one "id<TAB>text" a line in EmbeddedStringTable.txt, embedded in CalmeTra.dll; \t \n \\ escaped.
	internal static class EmbeddedStringTable
	{
		private static Dictionary<int, string> strings;

		public static string ReadString(int id)
		{
			if (strings == null)
			{
				strings = Load();
			}
			string text;
			return strings.TryGetValue(id, out text) ? text : string.Empty;
		}

		public static string DecodeString(int id)
		{
			return ReadString(id);
		}

		private static Dictionary<int, string> Load()
		{
			Dictionary<int, string> table = new Dictionary<int, string>();
			using (Stream stream = typeof(EmbeddedStringTable).Assembly.GetManifestResourceStream("EmbeddedStringTable.txt"))
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					int tab = line.IndexOf('\t');
					if (tab > 0)
					{
						table[int.Parse(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
			}
			return table;
		}

		private static string Unescape(string text)
		{
			StringBuilder builder = new StringBuilder(text.Length);
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '\\' && i + 1 < text.Length)
				{
					i++;
					builder.Append(text[i] == 't' ? '\t' : text[i] == 'n' ? '\n' : text[i]);
				}
				else
				{
					builder.Append(text[i]);
				}
			}
			return builder.ToString();
		}
	}
}
