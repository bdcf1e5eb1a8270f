/// <summary>
/// Point types 5 city, 6 alliance tower, 101 little wonder; the others have no known number and
/// count on from 102, keeping FOREST to SAND and RiftStart to RiftEnd as ranges.
/// </summary>
public enum WorldLandTypeId
{
	CITY = 5,
	ALLIANCE_TOWER = 6,
	MIN_MIRACLE = 101,
	FOREST,
	SAND,
	DIQI,
	RiftStart,
	RiftEnd,
	VILLAGE,
	BABARIAN_CITY,
	NEWBIE_CITY
}
