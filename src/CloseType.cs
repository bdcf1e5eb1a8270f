/// <summary>
/// Three ways of closing; WINDOW is 1, so the other two take 2 and 3.
/// </summary>
public enum CloseType{
	WINDOW = 1,
	GAMEOBJECT,
	CloseTip,
}
