/// <summary>
/// PowerID is the only member, implicitly zero and the default value.
/// </summary>
public enum AttributeListType
{
	PowerID
}
