/// <summary>
/// Single member Chinese with value 0, so the default value equals Chinese.
/// </summary>
public enum LanguageEnum
{
	Chinese
}
