/// <summary>
/// One message from the server: its S2C action code and its protobuf body (empty for a bare code).
/// </summary>
public class MessageStruct
{
	public int action;
	public byte[] data;

	public MessageStruct(int action, byte[] data)
	{
		this.action = action;
		this.data = data;
	}
}
