public enum BuildingType : int {
	Empty = 0,
	CVBase = 1,// 航母基地
	Dock = 2,   // 母港
	ArtiDock = 3,//移动母港
	Radar = 4,//雷达

	WarshipLab = 5,// 战舰科研所
	ImprovedLab = 6,// 改进科研所
	Storehouse = 7,// 军事仓库

	shipyard = 8,//船厂----

	AircraftFactory = 9,//航母工厂
	
	NuclearReactor = 10, //核反应堆
	OilRig = 11,//石油平台
	PowerPlant = 12, //能源变电站
	ActivityCenter = 13,//活动中心
	AllianceCenter = 14,// 联盟中心
	LiveGiftBuilding = 15,//Gift public center
	TropDetailsBuild = 16,//Trop details center

	
	Wishingwell= 22,//许愿井
	BattleshipFactory = 31,//战列鱼雷舰
	CruiserShipFactory = 32,//巡洋主炮舰
	DestoryShipFactory = 33,// 驱逐副炮舰
	RaffleAction = 34,//远程炮塔
	/// <summary>
	/// ArmTower and HallofWar both equal 35, so converting 35 to a name is ambiguous.
	/// </summary>
	ArmTower = 35,//撤离大厅

	Stronghold= 23,//避难所
	Villa = 24,//别墅
	Storehouse1= 28,
	Barracks= 29,//兵营
	Marketplace = 30,//市场


	HallofWar = 35,//修理工厂

	/// <summary>
	/// Counts on from HallofWar, so Mine is 36 and Max is 40.
	/// </summary>
	Mine,//矿场
	Quarry,//采石场
	Loggingcamp,//伐木场
	Farm,//农场

	Max ,

	/// <summary>
	/// Other names the code uses for the buildings above, matched by the upgrade table or the
	/// handler each one goes with.
	/// </summary>
	BaseCommand = CVBase,//BaseUP
	Dockyard = Dock,//DockUP
	Hospital = Dock,//wounded ships are served by the dock
	HeavyDockyard = ArtiDock,//DockArtiUP
	iTools = ArtiDock,//OnDockArtiState
	Academy = WarshipLab,//research queue
	Scientific = WarshipLab,//research center
	ResearchInstitution = ImprovedLab,//LabImprovedUP
	Factory = shipyard,//FactoryUP
	PlaneFactory = AircraftFactory,//飞机制造厂
	NUCLEAR = NuclearReactor,
	OIL = OilRig,
	ElectricPlant = OilRig,//OilRigUP
	ELECTRO = PowerPlant,
	Alliance = AllianceCenter,
	BBDockyard = BattleshipFactory,//BBShipyardUP
	CCDockyard = CruiserShipFactory,//CCShipyardUP
	DDDockyard = DestoryShipFactory,//DDShipyardUP

	/// <summary>
	/// Special buildings that never show a build timer. Their numbers are not known; they count
	/// on after Max.
	/// </summary>
	Trigger = 41,
	PvpActivity,
	FleetCard,
	LottoReplace,
	UrgentRecruit,
	UniqueSteel,
}
