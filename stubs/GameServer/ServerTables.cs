// Stand-in for the game server: the design tables it shares with the client, read from the readable sources
// Assets/Resources/Data/<Table>.tsv (row 1 the column names, row 2 their types, then a row a line, column 0 its id),
// found by walking up from the working folder or from this program's folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServerStandIn
{
	public static class ServerTables
	{
		private static readonly Dictionary<string, Dictionary<int, Dictionary<string, string>>> Loaded = new Dictionary<string, Dictionary<int, Dictionary<string, string>>>();

		/// <summary>The rows of a table by id (empty when it has none).</summary>
		public static Dictionary<int, Dictionary<string, string>> Rows(string table)
		{
			lock (Loaded)
			{
				Dictionary<int, Dictionary<string, string>> rows;
				if (!Loaded.TryGetValue(table, out rows))
				{
					rows = Read(table);
					Loaded[table] = rows;
				}
				return rows;
			}
		}

		/// <summary>The row of this id, or null.</summary>
		public static Dictionary<string, string> Row(string table, int id)
		{
			Dictionary<string, string> row;
			return Rows(table).TryGetValue(id, out row) ? row : null;
		}

		/// <summary>An int column of a row (0 when the row or the value is missing).</summary>
		public static int Int(string table, int id, string column)
		{
			Dictionary<string, string> row = Row(table, id);
			string value;
			int result;
			return row != null && row.TryGetValue(column, out value) && int.TryParse(value, out result) ? result : 0;
		}

		private static Dictionary<int, Dictionary<string, string>> Read(string table)
		{
			Dictionary<int, Dictionary<string, string>> rows = new Dictionary<int, Dictionary<string, string>>();
			string source = Find(Path.Combine("Assets", "Resources", "Data", table + ".tsv"));
			if (source == null)
			{
				return rows;
			}
			string[] lines = File.ReadAllLines(source);
			if (lines.Length < 2)
			{
				return rows;
			}
			string[] names = lines[0].Split('\t');
			for (int i = 2; i < lines.Length; i++)
			{
				string[] cells = lines[i].Split('\t');
				int id;
				if (lines[i].Length == 0 || !int.TryParse(cells[0], out id))
				{
					continue;
				}
				Dictionary<string, string> row = new Dictionary<string, string>();
				for (int c = 0; c < names.Length; c++)
				{
					row[names[c]] = c < cells.Length ? cells[c] : "";
				}
				rows[id] = row;
			}
			return rows;
		}

		/// <summary>The file or folder at this path under the working folder or a folder above it, or null.</summary>
		public static string Find(string relative)
		{
			foreach (string start in new string[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			{
				for (DirectoryInfo dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				{
					string path = Path.Combine(dir.FullName, relative);
					if (File.Exists(path) || Directory.Exists(path))
					{
						return path;
					}
				}
			}
			return null;
		}
	}
}
