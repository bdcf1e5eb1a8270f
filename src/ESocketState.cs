/// <summary>
/// Socket states count from not connected at one to disconnected at four.
/// </summary>
public enum ESocketState
{
	ENOT_CONNECT = 1,
	ECONNECTING,
	ECONNECT_WORKING,
	EDISCONNECT
}
