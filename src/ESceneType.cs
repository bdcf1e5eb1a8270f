/// <summary>
/// Scene types: the city is one and the world two; zero names neither.
/// </summary>
public enum ESceneType
{
	ECity = 1,
	EWorld
}
