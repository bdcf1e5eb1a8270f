/// <summary>
/// Values of the EmpireQuestType column. Build is 1002 (AjustQuest), FireQuest and PirateMainQuest
/// are 1020 and 1026 (QuestMainUIMgr). The others have no known number; they keep the order
/// GetQuestIcon lists them in around 1002.
/// </summary>
public enum EmpireQuestType
{
	Main = 1000,
	Daily,
	Build = 1002,
	Resource,
	ShipMakeQuest,
	ShipQuest,
	SpecialQuest,
	FireQuest = 1020,
	PirateMainQuest = 1026
}
