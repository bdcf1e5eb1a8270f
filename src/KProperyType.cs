/// <summary>
/// Property id 36.
/// </summary>
public enum KProperyType
{
	Propery_036 = 36
}
