// The editor-side caller of ExlDataAsset: reads each table source Assets/Resources/Data/<Table>.tsv
// (row 1: column names as the table's ExlField_* class names them; row 2: the type of each column (int, long, float,
// double, bool, string); then one line per row, column 0 the row's int id), builds the project's ExlData from it, has
// ExlDataAsset.SetExlDataBytes serialize it, and writes <Table>.asset beside the source in the Unity YAML subset that
// the Unity stand-in's Resources.Load reads ("  m_Script: ExlDataAsset", "  _bytes: <lowercase hex>"); then the language
// packs of the CDN stand-in (WritePacks).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;

public static class TableImporter
{
	public static int Main(string[] args)
	{
		string dataDir = args.Length > 0 ? args[0] : FindDataDir();
		if (dataDir == null || !Directory.Exists(dataDir))
		{
			Console.Error.WriteLine("TableImporter: no Assets/Resources/Data folder found; pass it as the argument");
			return 1;
		}
		string[] sources = Directory.GetFiles(dataDir, "*.tsv");
		Array.Sort(sources, StringComparer.Ordinal);
		foreach (string source in sources)
		{
			string table = Path.GetFileNameWithoutExtension(source);
			ExlData exl = ReadTable(source);
			WriteAsset(Path.Combine(dataDir, table + ".asset"), table, exl);
			Console.WriteLine(table + ": " + exl.RowList.Length + " rows, " + exl.FieldNameList.Count + " columns");
		}
		WritePacks(dataDir);
		return 0;
	}

	// The CDN stand-in stubs/Cdn: a text pack for each language of the Language table, in the folder that the language
	// screen asks for (its SystemName in lowercase). textdata.ab holds Data/Texts and Data/Translation, built from the
	// game's own table with the rows of the folder's own <Table>.tsv over it; textdataMD5.ab names textdata.ab's MD5
	// in the "file$md5" line that Loadddd reads. Both are bundles as the Unity stand-in reads them (zip archives).
	private static void WritePacks(string dataDir)
	{
		string cdn = Path.GetFullPath(Path.Combine(dataDir, "..", "..", "..", "stubs", "Cdn"));
		ExlData languages = ReadTable(Path.Combine(dataDir, "Language.tsv"));
		foreach (ExlRow language in languages.RowList)
		{
			string dir = Path.Combine(cdn, language.FieldList[languages.FieldNameList["SystemName"]].ToString().ToLower());
			Directory.CreateDirectory(dir);
			List<KeyValuePair<string, byte[]>> tables = new List<KeyValuePair<string, byte[]>>();
			foreach (string table in new[] { "Texts", "Translation" })
			{
				ExlData exl = ReadTable(Path.Combine(dataDir, table + ".tsv"));
				string source = Path.Combine(dir, table + ".tsv");
				if (File.Exists(source))
				{
					List<ExlRow> rows = new List<ExlRow>(exl.RowList);
					foreach (ExlRow row in ReadTable(source).RowList)
					{
						int at = rows.FindIndex(r => r.FieldList[0].Equals(row.FieldList[0]));
						if (at < 0)
						{
							rows.Add(row);
						}
						else
						{
							rows[at] = row;
						}
					}
					exl.RowList = rows.ToArray();
				}
				tables.Add(new KeyValuePair<string, byte[]>("Data/" + table + ".asset", Encoding.UTF8.GetBytes(AssetText(table, exl))));
			}
			byte[] pack = Zip(tables);
			File.WriteAllBytes(Path.Combine(dir, "textdata.ab"), pack);
			string md5 = Convert.ToHexString(MD5.HashData(pack)).ToLowerInvariant();
			File.WriteAllBytes(Path.Combine(dir, "textdataMD5.ab"), Zip(new List<KeyValuePair<string, byte[]>> { new KeyValuePair<string, byte[]>("textdataMD5.txt", Encoding.UTF8.GetBytes("textdata.ab$" + md5 + "\n")) }));
			Console.WriteLine("language pack " + Path.GetFileName(dir) + ": " + md5);
		}
		// The package's own lists, which the first start moves to its cache (Loadddd.MoveStreamingAssetToCache): the data
		// bundles it ships and their MD5s (none: its tables are in Resources, its text packs on the CDN) and the resource
		// bundles' dependencies (none); the CDN's dependency list, which each download fetches with what it downloads.
		byte[] none = Zip(new List<KeyValuePair<string, byte[]>> { new KeyValuePair<string, byte[]>("list.txt", new byte[0]) });
		string package = Path.GetFullPath(Path.Combine(dataDir, "..", "..", "StreamingAssets"));
		Directory.CreateDirectory(package);
		File.WriteAllBytes(Path.Combine(package, "dataMD5.ab"), none);
		File.WriteAllBytes(Path.Combine(package, "bundleDepend.ab"), none);
		File.WriteAllBytes(Path.Combine(cdn, "bundleDepend.ab"), none);
	}

	private static byte[] Zip(List<KeyValuePair<string, byte[]>> entries)
	{
		MemoryStream stream = new MemoryStream();
		using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
		{
			foreach (KeyValuePair<string, byte[]> file in entries)
			{
				ZipArchiveEntry entry = zip.CreateEntry(file.Key);
				entry.LastWriteTime = new DateTimeOffset(1980, 1, 1, 0, 0, 0, TimeSpan.Zero);
				using (Stream s = entry.Open())
				{
					s.Write(file.Value, 0, file.Value.Length);
				}
			}
		}
		return stream.ToArray();
	}

	// Assets/Resources/Data in the working folder or the nearest folder above it.
	private static string FindDataDir()
	{
		for (DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory()); dir != null; dir = dir.Parent)
		{
			string data = Path.Combine(dir.FullName, "Assets", "Resources", "Data");
			if (Directory.Exists(data))
			{
				return data;
			}
		}
		return null;
	}

	public static ExlData ReadTable(string source)
	{
		List<string[]> lines = new List<string[]>();
		foreach (string line in File.ReadAllLines(source, Encoding.UTF8))
		{
			if (line.Length > 0)
			{
				lines.Add(line.Split('\t'));
			}
		}
		if (lines.Count < 2)
		{
			throw new InvalidDataException(source + ": needs a line of column names and a line of types");
		}
		string[] names = lines[0];
		string[] types = lines[1];
		if (types.Length != names.Length)
		{
			throw new InvalidDataException(source + ": " + names.Length + " column names but " + types.Length + " types");
		}
		ExlData exl = new ExlData();
		exl.FieldNameList = new Dictionary<string, int>();
		exl.FieldTypeList = new List<string>();
		for (int i = 0; i < names.Length; i++)
		{
			exl.FieldNameList.Add(names[i], i);
			exl.FieldTypeList.Add(types[i]);
		}
		if (types[0] != "int")
		{
			throw new InvalidDataException(source + ": column 0 (the row id) must be int");
		}
		exl.RowList = new ExlRow[lines.Count - 2];
		for (int r = 2; r < lines.Count; r++)
		{
			string[] cells = lines[r];
			if (cells.Length > names.Length)
			{
				throw new InvalidDataException(source + " line " + (r + 1) + ": " + cells.Length + " cells for " + names.Length + " columns");
			}
			ExlRow row = new ExlRow();
			row.FieldList = new object[names.Length];
			for (int c = 0; c < names.Length; c++)
			{
				string cell = c < cells.Length ? cells[c] : "";
				try
				{
					row.FieldList[c] = Parse(types[c], cell);
				}
				catch (FormatException)
				{
					throw new InvalidDataException(source + " line " + (r + 1) + " column " + names[c] + ": '" + cell + "' is not " + types[c]);
				}
			}
			exl.RowList[r - 2] = row;
		}
		return exl;
	}

	// An empty cell is 0 (false) in a number column and "" in a text column.
	private static object Parse(string type, string cell)
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		bool empty = cell.Trim().Length == 0;
		switch (type)
		{
		case "int":
			return empty ? 0 : int.Parse(cell, NumberStyles.Integer, inv);
		case "long":
			return empty ? 0L : long.Parse(cell, NumberStyles.Integer, inv);
		case "float":
			return empty ? 0f : float.Parse(cell, NumberStyles.Float, inv);
		case "double":
			return empty ? 0d : double.Parse(cell, NumberStyles.Float, inv);
		case "bool":
			return !empty && (cell.Trim() == "1" || cell.Trim().Equals("true", StringComparison.OrdinalIgnoreCase));
		case "string":
			return cell;
		default:
			throw new InvalidDataException("unknown column type '" + type + "' (int, long, float, double, bool, string)");
		}
	}

	private static void WriteAsset(string file, string table, ExlData exl)
	{
		File.WriteAllText(file, AssetText(table, exl));
	}

	private static string AssetText(string table, ExlData exl)
	{
		ExlDataAsset asset = new ExlDataAsset();
		asset.SetExlDataBytes(exl);
		byte[] bytes = (byte[])typeof(ExlDataAsset).GetField("_bytes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(asset);
		StringBuilder text = new StringBuilder();
		text.Append("%YAML 1.1\n");
		text.Append("%TAG !u! tag:unity3d.com,2011:\n");
		text.Append("--- !u!114 &11400000\n");
		text.Append("MonoBehaviour:\n");
		text.Append("  m_Name: ").Append(table).Append('\n');
		text.Append("  m_Script: ExlDataAsset\n");
		text.Append("  _bytes: ").Append(Convert.ToHexString(bytes).ToLowerInvariant()).Append('\n');
		return text.ToString();
	}
}
