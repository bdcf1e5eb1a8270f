/// <summary>
/// The implicit run ends at WishingCoins = 35. PlaneItem restarts at 40, leaving 36 to 39 unnamed.
/// </summary>
public enum ItemBox
{
	VIPPoints = 1,
	VIPSubscriptions,
	SpeedUpBuilding,
	SpeedUpResearch,
	SpeedUpTraining,
	SpeedUpTraps,
	SpeedUpMarch,
	SpeedUpDailyQuest,
	SpeedUpAllianceQuest,
	SpeedUpVIPQuest,
	SpeedUpCraft,
	ResourcesStone,
	ResourcesWood,
	ResourcesOre,
	ResourcesFood,
	ResourcesSilver,
	PeaceShield,
	Attack,
	Defense,
	MarchSize,
	UpkeepReduction,
	HeroXP,
	AntiScout,
	FakeArmy,
	Gatherer,
	Stone,
	Wood,
	Ore,
	Food,
	Silver,
	HeroExp,
	RallyBooks,
	Materalls,
	Gems,
	WishingCoins,
	PlaneItem = 40,
	PlaneItem_free,
	PlaneItem_activity,
	PlaneItem_pay,

	/// <summary>
	/// Other names the code uses: VIPPoint, queueTime (a march speed-up, so SpeedUpMarch) and
	/// RallyBook stand for boxes above; the three boxes bought and used at once take the unnamed
	/// 36 to 38, as their numbers are not known.
	/// </summary>
	VIPPoint = VIPPoints,
	queueTime = SpeedUpMarch,
	RallyBook = RallyBooks,
	ResourcesGold = 36,
	ResourcesClearingWood = 37,
	techUp = 38
}
