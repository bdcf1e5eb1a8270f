public enum BoostsEnum {

	//经济发展
	ECONOMICS_BUILDING_SPEED = 1,//经济-提升建造速度%
	/// <summary>
	/// Members without a value count on from the one before, so inserting a line shifts every later
	/// code.
	/// </summary>
	ECONOMICS_RESEARCH_SPEED ,//经济-提升科研速度%
	ECONOMICS_FORGE_SPEED ,//经济-提升锻造速度%
	ECONOMICS_TRAINING_SPEED,//经济-提升训练速度%
	/// <summary>
	/// Gaps such as 5 to 7 are deliberate; codes must keep these exact numbers.
	/// </summary>
	ECONOMICS_ENGRY_OUTPUT = 8,//经济-提升能源产量%
	ECONOMICS_OIL_OUTPUT,//经济-提升石油产量%
	ECONOMICS_URANIUM_OUTPUT=11,//经济-提升铀矿产量%
	ECONOMICS_COLLECT_SPEED,//经济-提升采集速度%
	ECONOMICS_GOLD_COLLECT,//经济-钻石采集提高%
	
	//其他
	ARMY_TROOP_LOAD = 31,//60内已无用 其他-军舰出征后部队负重提升%	
	OTHER_URANIUM_HOURLYINCOME,//其他-铀每小时产量提升%
	OTHER_URANIUM_CAPACITY,//其他-铀仓库容量提升%
	BB_TRAIN_CAPACITY = 35,//其他-战列鱼雷舰训练容量提升(BB)
	CC_TRAIN_CAPACITY,//其他-巡洋主炮舰训练容量提升(CC)
	DD_TRAIN_CAPACITY,//其他-驱逐副炮舰训练容量提升(DD)
	OTHER_OIL_HOURLYINCOME,//其他-石油每小时产量提升%
	OTHER_OIL_CAPACITY,//其他-石油仓库容量提升%
	OTHER_ENGRY_HOURLYINCOME,//其他-能源每小时产量提升%
	OTHER_ENGRY_CAPACITY,//其他-能源仓库容量提升%
	ECONOMICS_TRAIN_CAPACITY,//经济-(此三项不分具体军种的总容量同DD,BB,CC)提升总训练容量%
	OTHER_REINFORCEMENT_CAPACITY,//其他-军队援助上限提升％
	OTHER_RALLY_CAPACITY,//其他-集结队伍数量提升%
	OTHER_UNABLEIN,//其他-军舰无法被攻击
	OTHER_EMBASSY_DEFENSE_BONUS,//其他-（仅对使馆建筑）防御力加成％
	OTHER_AIRCRAFT_XP_MODIFIER = 48,//其他-航母出征返回后向母港移动速度%
	OTHER_HOSPITAL_CAPACITY,//其他-医院容量提升%
	OTHER_RESOURCES_HELP_CAPACITY,//其他-资源协助最大量提升%
	OTHER_FAKE_ARMY = 52,//其他-迷惑军队(无用数据)
	OTHER_STORAGE,//其他-迁城(无用数据)
	OTHER_EXPEDITION_UP_LIMIT_PER,//其他-出征军队派遣上限提升%
	OTHER_MARCH_SLOTS,//其他-军队队列数提升%
	OTHER_ALLIANCE_HELP_MAX,//其他-联盟协助加速次数提升%
	OTHER_PEACE_TIME = 58,//其他-免战时间减少%
	//侦查,部队
	TROOP_TIME_ANTI_SCOUT,//侦查-侦察抗性提升%
	TROOP_TRACK_A_CASTLE,//侦查-出征部队负重提升%
	ROOP_SCOUT_NUM,//侦查-无用数据
	TROOP_TRANSFER_NUM,//侦查-无用数据
	WARSHIP_PROTECTED_NUM,//侦查-军舰保护上限提升%
	
	/// <summary>
	/// From here groups start at fixed round numbers per unit type.
	/// </summary>
	ALL_ATTACK_ADD = 101,//军团-朝敌攻击加成%
	ALL_DEFENSE_ADD, //军团-（除了避难所）防御加成%
	ALL_HP_ADD,//军团-血量提升%
	ALL_SPEED_ADD,//军团-移动速度提升%
	ALL_LOAD_ADD,//军团-负重提升%
	ALL_CRITMULTIPLIE_ADD=109,//军团-暴击倍数提升%
	
	AIRCRAFT_DEFENSE_ADD=112,//航母-防御力提升%
	AIRCRAFT_HP_ADD,//航母-血量上限提升%
	AIRCRAFT_SPEED_ADD,//航母-行军速度提升%
	AIRCRAFT_LOAD_ADD,//航母-负重提升%
	AIRCRAFT_COMMAND_ADD=119,//航母-指挥值上限提升%
	AIRCRAFT_GATH_SPEED_ADD,//航母-采集速度提升%


	BB_ATTACK_ADD=121,//战列-朝敌攻击加成%
	BB_DEFENSE_ADD,//战列-防御加成%
	BB_HP_ADD,//战列-血量提升%
	BB_SPEED_ADD,//战列-移动速度提升%
	BB_LOAD_ADD,//战列-负重提升%
	BB_CRITMULTIPLIE_ADD=129,//战列-暴击倍数提升%

	CC_ATTACK_ADD=131,//巡洋-攻击提升%
	CC_DEFENSE_ADD,//巡洋-防御提升%
	CC_HP_ADD,//巡洋-血量提升%
	CC_SPEED_ADD,//巡洋-移动速度提升%
	CC_LOAD_ADD,//巡洋-负重提升%
	CC_CRITMULTIPLIE_ADD=139,//巡洋-暴击倍数提升%
	
	DD_ATTACK_ADD=141,//驱逐-朝敌攻击加成%
	DD_DEFENSE_ADD,//驱逐-防御加成%
	DD_HP_ADD,//驱逐-血量提升%
	DD_SPEED_ADD,//驱逐-移动速度提升%
	DD_LOAD_ADD,//驱逐-负重提升%
	DD_CRITMULTIPLIE_ADD=149,//驱逐-暴击倍数提升%

	BP_ATTACK_ADD=151,//战机-朝敌攻击加成%
	BP_CRITMULTIPLIE_ADD=159,//战机-暴击倍数提升%

	
//2.0军队类buff
	//军团
	ALL_ATTACK_ECONOMICS=201,//军团-饱和攻击%
	ALL_DEFENSE_ECONOMICS,//军团-反击%
	ALL_HP_ECONOMICS,//军团-硬化%
	ALL_SPEED_ECONOMICS,//军团-机动%
	ALL_LOAD_ECONOMICS,//军团-补给%
	ALL_CRITRATE_ECONOMICS,//军团-集火%
	ALL_HITRATE_ECONOMICS,//军团-命中%
	ALL_DODGERATE_ECONOMICS,//军团-闪避%
	
	//航母
	AIRCRAFT_DEFENSE_ECONOMICS=212,//航母-防空%
	AIRCRAFT_HP_ECONOMICS,//航母-甲板加厚%
	AIRCRAFT_SPEED_ECONOMICS,//航母-航速%
	AIRCRAFT_LOAD_ECONOMICS,//航母-后勤%
	AIRCRAFT_DODGERATE_ECONOMICS=218,//航母-巧技%
	
	//战列
	BB_ATTACK_ECONOMICS=221,//战列-重创%
	BB_DEFENSE_ECONOMICS,//战列-防护%
	BB_HP_ECONOMICS,//战列-生命%
	BB_SPEED_ECONOMICS,//战列-航速%
	BB_LOAD_ECONOMICS,//战列-运载%
	BB_CRITRATE_ECONOMICS,//战列-摧毁%
	BB_HITRATE_ECONOMICS,//战列-命准%
	BB_DODGERATE_ECONOMICS,//战列-闪躲%
	
	//巡洋
	CC_ATTACK_ECONOMICS=231,//巡洋-重创%
	CC_DEFENSE_ECONOMICS,//巡洋-护卫%
	CC_HP_ECONOMICS,//巡洋-生命%
	CC_SPEED_ECONOMICS,//巡洋-航速%
	CC_LOAD_ECONOMICS,//巡洋-运载%
	CC_CRITRATE_ECONOMICS,//巡洋-摧毁%
	CC_HITRATE_ECONOMICS,//巡洋-命准%
	CC_DODGERATE_ECONOMICS,//巡洋-闪躲%
	
	//驱逐
	DD_ATTACK_ECONOMICS=241,//驱逐-重创%
	DD_DEFENSE_ECONOMICS,//驱逐-护卫%
	DD_HP_ECONOMICS,//驱逐-生命%
	DD_SPEED_ECONOMICS,//驱逐-航速%
	DD_LOAD_ECONOMICS,//驱逐-运载%
	DD_CRITRATE_ECONOMICS,//驱逐-摧毁%
	DD_HITRATE_ECONOMICS,//驱逐-命准%
	DD_DODGERATE_ECONOMICS,//驱逐-闪躲%
	
	//战机
	BP_ATTACK_ECONOMICS=251,//战机-重创%
	BP_CRITRATE_ECONOMICS=256,//战机-摧毁%
	BP_HITRATE_ECONOMICS,//战机-命准%
	/// <summary>
	/// Forest buffs; their numbers are not known and count on after BP_HITRATE_ECONOMICS.
	/// </summary>
	BOOST_SENLIN_1,
	BOOST_SENLIN_2,
	BOOST_SENLIN_3,
}
