public enum CVSTATE
{
	/// <summary>
	/// Two members share the NO_USE suffix but have values 0 and 1.
	/// </summary>
	FORMATION_TYPE_NO_USE = 0,
	//空闲状态 船运输
	FORMATION_STATE_NO_USE=1,
	//待命状态 船跟母舰运输
	FORMATION_STATE_DEFEND = 2,
	//治愈状态
	FORMATION_STATE_CURING=3,
	//出征状态
	FORMATION_STATE_OUT = 4,
	//集结状态
	FORMATION_STATE_RALLY = 5,
}
