/// <summary>
/// 道具表的道具类型
/// </summary>
public class Utils
{
	/// <summary>
	/// 英雄类道具(延用老方法, 数量总是1)
	/// </summary>
	public enum ItemType
	{
		HeroChip = 1001,
		HeroPiece,
		HeroPieceFragment,
		HeroConsume,
		HeroGift,
		HeroSeq,
		HeroTalent,
		HeroTeach,
		HeroSec,
	}
}
