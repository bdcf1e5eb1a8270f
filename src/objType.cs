/// <summary>
/// Four object kinds, numbered implicitly from 0 (union) to 3 (store) in declaration order.
/// </summary>
public enum objType
{
	union,
	player,
	city,
	store
}
