enum BuildingState 
{
	/// <summary>
	/// Values start at 1; 0 matches no state.
	/// </summary>
	ENormal = 1, // 正常
	EBuilding = 2,// 正在建造
	EUpgrading = 3,// 正在升级
	EDeconstruct = 4,// 拆除建筑
	UPGRADE = EUpgrading,
}
