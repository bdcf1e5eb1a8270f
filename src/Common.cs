namespace Common
{
	/// <summary>
	/// Bookmark types: 1 favorite, 2 friendly, 3 enemy, as BookType.
	/// </summary>
	public enum CountryType
	{
		Football = 1,
		Friendly = 2,
		Enemy = 3
	}

	/// <summary>
	/// Formation states as DockFormationInfo.State holds them: 4 marching and 5 stationed away,
	/// as FormationState. AssAssembling has no known number and takes the next one.
	/// </summary>
	public static class DockBattleState
	{
		public const int Marching = 4;
		public const int OutPost = 5;
		public const int AssAssembling = 6;
	}
}
