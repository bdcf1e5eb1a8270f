/// <summary>
/// A build land type whose static kind is fixed at 3.
/// </summary>
public enum E_BuildLandType
{
	E_BUILDLAND_TYPE_STATIC = 3
}
