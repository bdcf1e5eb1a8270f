/// <summary>
/// Callback type that receives a single MessageStruct and returns nothing to its caller.
/// </summary>
public delegate void GameProcessHandler(MessageStruct message);
