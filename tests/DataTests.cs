/*
 * Checks the data layer outside the booted game: that the shipped client settings and tables load,
 * that every text id the sources read has its row, that a table survives the byte round trip of
 * its asset, that an LZMA-compressed file decompresses to the same bytes, and that a version list
 * with no file yet is written.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	[Fact]
	public void ClientSettingsAndTablesLoadFromTheShippedAssets()
	{
		// The expected values below are those of the shipped ClientConfig files.
		Singleton<GameClientConfig>.Instance.Init();
		Assert.Equal(0, GameDataLoaderConfig.DataLoaderFlag);
		Assert.Equal(1, GameDataLoaderConfig.ResLoaderFlag);
		Assert.Equal("127.0.0.1", GameIpConfig.LocalServerIp);
		Assert.Equal("MyWorldTest", GamePlayerConfig.CitySceneName);

		Singleton<ExlDataMgr>.Instance.InitBase();
		Singleton<ExlDataMgr>.Instance.Init();
		Assert.False(string.IsNullOrEmpty(ExlDataMgr.GetText(10008)));
		Assert.NotNull(ExlDataMgr.GameConfig.GetRowById(102));
	}

	// every id src passes to ExlDataMgr.GetText as a number or through the enums of text ids has its Texts row
	[Fact]
	public void EveryTextIdSrcReadsHasItsRow()
	{
		Singleton<ExlDataMgr>.Instance.InitText();
		// Literal ids come from each GetText call in src, a leading minus included:
		// "ExlDataMgr.GetText(-5)" yields -5; every value of the listed enums is added.
		System.Collections.Generic.IEnumerable<int> ids = System.IO.Directory.GetFiles(Src(), "*.cs", System.IO.SearchOption.AllDirectories)
			.SelectMany(f => Regex.Matches(System.IO.File.ReadAllText(f), @"ExlDataMgr\.GetText\((-?\d+)\)").Select(m => int.Parse(m.Groups[1].Value)))
			.Concat(new[] { typeof(UIStringItemEnum), typeof(GameText), typeof(ExlField_MsgString), typeof(TextForMatConst), typeof(ELANDRESTEXT), typeof(EWorldResButton), typeof(TOASTTEXT), typeof(EWorldCollectTips), typeof(EWorldResMoreInfo) }
				.SelectMany(t => System.Enum.GetValues(t).Cast<int>()));
		// Distinct checks a repeated id once; on failure the assertion lists the ids with no row.
		Assert.Empty(ids.Distinct().Where(id => ExlDataMgr.GetText(id) == null));
	}

	static string Src([System.Runtime.CompilerServices.CallerFilePath] string file = "")
	{
		// Built from the caller's file path, so it resolves beside this source file whatever the
		// current directory is.
		return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(file), "..", "src");
	}

	[Fact]
	public void ATableSurvivesTheAssetRoundTripAndIsReadThroughItsColumns()
	{
		ExlData source = new ExlData
		{
			FieldNameList = new System.Collections.Generic.Dictionary<string, int> { { "ID", 0 }, { "Text", 1 } },
			FieldTypeList = new System.Collections.Generic.List<string> { "int", "string" },
			RowList = new[] { new ExlRow { FieldList = new object[] { 7, "seven" } }, new ExlRow { FieldList = new object[] { 9, "nine" } } },
		};
		ExlDataAsset asset = new ExlDataAsset();
		asset.SetExlDataBytes(source);
		ExlData back = asset.GetExlData();
		// The row whose ID is 9, read through its Text column, gives "nine".
		Assert.Equal("nine", back.GetField(9, "Text"));
		Assert.Equal(2, back.GetRowCount());
	}
}

public class BundleFileTests
{
	[Fact]
	public void AFileTheUpdateCompressesIsReadBackWhole()
	{
		string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "lzma-" + System.Guid.NewGuid().ToString("N"));
		System.IO.Directory.CreateDirectory(dir);
		byte[] data = new byte[100000];
		new System.Random(7).NextBytes(data);
		// Seed 7 repeats the random bytes; the first 50000 are then all 'a', a half that
		// compresses, so the size check below can hold.
		System.Array.Copy(System.Text.Encoding.ASCII.GetBytes(new string('a', 50000)), data, 50000);
		System.IO.File.WriteAllBytes(System.IO.Path.Combine(dir, "data.ab"), data);
		AssetBundleLoadManagerBase.CompressFileLZMA(System.IO.Path.Combine(dir, "data.ab"), System.IO.Path.Combine(dir, "data.lzma"));
		AssetBundleLoadManagerBase.DecompressFileLZMA(System.IO.Path.Combine(dir, "data.lzma"), System.IO.Path.Combine(dir, "back.ab"));
		Assert.True(new System.IO.FileInfo(System.IO.Path.Combine(dir, "data.lzma")).Length < data.Length);
		Assert.Equal(data, System.IO.File.ReadAllBytes(System.IO.Path.Combine(dir, "back.ab")));
		System.IO.Directory.Delete(dir, true);
	}

	[Fact]
	public void AVersionListWithNoFileYetIsWrittenToItsPath()
	{
		// A fresh GUID name, so no file exists at the path yet.
		string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "version-" + System.Guid.NewGuid().ToString("N") + ".txt");
		// the update's merged version list (AssetBundleLoadManager's destPro, then its Output) where none was written yet
		Properties versions = new Properties(path);
		versions.SetString("data-md5.txt", "3");
		versions.Output();
		// A new Properties reading the path back shows that Output wrote the value.
		Assert.Equal("3", new Properties(path).GetString("data-md5.txt"));
		System.IO.File.Delete(path);
	}
}
