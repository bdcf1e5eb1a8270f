using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class DataTests
{
	[Fact]
	public void ClientSettingsAndTablesLoadFromTheShippedAssets()
	{
		Singleton<GameClientConfig>.Instance.Init();
		Assert.Equal(1, GameDataLoaderConfig.DataLoaderFlag);
		Assert.Equal(1, GameDataLoaderConfig.ResLoaderFlag);
		Assert.Equal("127.0.0.1", GameIpConfig.LocalServerIp);
		Assert.Equal("MyWorldTest", GamePlayerConfig.CitySceneName);

		Singleton<ExlDataMgr>.Instance.InitBase();
		Singleton<ExlDataMgr>.Instance.Init();
		Assert.False(string.IsNullOrEmpty(ExlDataMgr.GetText(10008)));
		Assert.NotNull(ExlDataMgr.GameConfig.GetRowById(102));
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
		Assert.Equal("nine", back.GetField(9, "Text"));
		Assert.Equal(2, back.GetRowCount());
	}
}
