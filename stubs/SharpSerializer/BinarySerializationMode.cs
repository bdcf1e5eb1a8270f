// Stand-in for Polenter.Serialization.BinarySerializationMode (SharpSerializer): the one mode the game asks for.
namespace Polenter.Serialization
{
	/// <summary>
	/// Format of the binary output; SizeOptimized writes each type and property name once and refers to it by index afterwards.
	/// </summary>
	public enum BinarySerializationMode
	{
		SizeOptimized
	}
}
