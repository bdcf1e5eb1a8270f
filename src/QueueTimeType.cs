/// <summary>
/// Queue type numbers as the server sends them in PBQueueTimeInfo.type. Several names stand for
/// the same queue: 1 building, 2 research, 7 battleship, 9 plane (command center), 11 cruiser,
/// 12 destroyer, 10 cruise ship. Tags 1 to 5 of the city queue buttons are building, research,
/// equipment, task and march.
/// </summary>
public enum QueueTimeType
{
	QUEUE_NULL = 0,
	QUEUE_BUILDING = 1,
	BUILDING = 1,
	BUILDING_QUEUE = 1,
	QUEUE_TYPECAL_LEVEUP = 1,
	QUEUE_SCIENCE = 2,
	RESEARCH_QUEUE = 2,
	QUEUE_EQUIPMENT = 3,
	QUEUE_TASK = 4,
	QUEUE_MARING = 5,
	QUEUE_HEALING = 6,
	HEALING = 6,
	QUEUE_SHIP_REPARA = 6,
	QUEUE_BBSHIP = 7,
	SPORTS_QUEUE = 7,
	QUEUE_FORGING = 9,
	CABIN = 9,
	PLANE_REPAIR_QUEUE = 9,
	SHIP_PRODUCT_QUEUE = 10,
	QUEUE_CCSHIP = 11,
	WEAPON_QUEUE = 11,
	QUEUE_DDSHIP = 12,
	ARMOR_QUEUE = 12,
	QUEUE_QUESTDAILY = 13,
	DAILY_QUREST_QUEUE = 13,
	QUEUE_ALLIANCE,
	QUEUE_VIP,
	WEEKLY_QUEST_QUEUE,
	MAIN_QUEST_QUEUE,
	QUEUE_CITYDEFENSE,
	QUEUE_ALLIANCEREPAIR,
	QUEUE_RESOURCE,
	QUEUE_RETURNING,
	QUEUE_WAR
}
