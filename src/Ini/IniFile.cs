using System;
using System.Collections.Generic;
using System.IO;

namespace Ini
{
	// The ini-file wrapper the code uses; reads and writes the ini text itself (no Windows profile API here).
	public class IniFile
	{
		public string path;

		public IniFile(string INIPath)
		{
			path = INIPath.Replace('\\', Path.DirectorySeparatorChar);
		}

		public void IniWriteValue(string Section, string Key, string Value)
		{
			List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
			int section = FindSection(lines, Section);
			if (section < 0)
			{
				lines.Add("[" + Section + "]");
				lines.Add(Key + "=" + Value);
			}
			else
			{
				int end = section + 1;
				while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
				{
					end++;
				}
				int key = FindKey(lines, section + 1, end, Key);
				if (key < 0)
				{
					lines.Insert(end, Key + "=" + Value);
				}
				else
				{
					lines[key] = Key + "=" + Value;
				}
			}
			string folder = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(folder);
			File.WriteAllLines(path, lines.ToArray());
		}

		public string IniReadValue(string Section, string Key)
		{
			if (!File.Exists(path))
			{
				return string.Empty;
			}
			List<string> lines = new List<string>(File.ReadAllLines(path));
			int section = FindSection(lines, Section);
			if (section < 0)
			{
				return string.Empty;
			}
			int end = section + 1;
			while (end < lines.Count && !lines[end].TrimStart().StartsWith("["))
			{
				end++;
			}
			int key = FindKey(lines, section + 1, end, Key);
			return key < 0 ? string.Empty : lines[key].Substring(lines[key].IndexOf('=') + 1).Trim();
		}

		private static int FindSection(List<string> lines, string Section)
		{
			for (int i = 0; i < lines.Count; i++)
			{
				if (string.Equals(lines[i].Trim(), "[" + Section + "]", StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}

		private static int FindKey(List<string> lines, int start, int end, string Key)
		{
			for (int i = start; i < end; i++)
			{
				int equals = lines[i].IndexOf('=');
				if (equals > 0 && string.Equals(lines[i].Substring(0, equals).Trim(), Key, StringComparison.OrdinalIgnoreCase))
				{
					return i;
				}
			}
			return -1;
		}
	}
}
