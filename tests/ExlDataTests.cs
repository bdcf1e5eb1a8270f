/*
 * Checks that an ExlData table answers a number by row position before Init and by Id after it,
 * and that an unknown field name gives null.
 */
using System.Collections.Generic;
using Xunit;

public class ExlDataTests
{
	static ExlData Table()
	{
		return new ExlData
		{
			FieldNameList = new Dictionary<string, int> { { "Id", 0 }, { "Name", 1 } },
			FieldTypeList = new List<string> { "int", "string" },
			RowList = new[]
			{
				new ExlRow { FieldList = new object[] { 0, 1 } },
				new ExlRow { FieldList = new object[] { 101, "first" } },
				new ExlRow { FieldList = new object[] { 205, "second" } },
			},
		};
	}

	[Fact]
	public void RowsAreFoundByIdAfterInitAndFieldsByName()
	{
		ExlData data = Table();
		// Before Init, 2 is expected to reach the third row, counting the { 0, 1 } row as 0.
		Assert.Equal("second", data.GetField(2, "Name"));
		data.Init();
		Assert.Equal("second", data.GetField(205, "Name"));
		// After Init, 2 finds no row; 205, the Id, does.
		Assert.Null(data.GetRowById(2));
		Assert.Null(data.GetField(205, "Missing"));
	}
}
