public enum BuildOperate
{
	Gold,
	Item
}
