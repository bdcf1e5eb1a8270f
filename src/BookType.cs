/// <summary>
/// Mark types: 1 favorite, 2 friend and 3 enemy are the bookmark types the server sends; the others
/// are the client's own marks and count on from 4.
/// </summary>
public enum BookType
{
	FAVORITE = 1,
	FRIEND = 2,
	ENEMY = 3,
	ME,
	WATCH,
	PEER,
	ALLY,
	TOWER,
	QIJI,
	XIAO_QIJI
}
