/// <summary>
/// Callback type for a connected notification; it takes no arguments and returns nothing.
/// </summary>
public delegate void ConnectedHandler();
