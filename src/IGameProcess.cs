/*
 * Contract for any type that takes each MessageStruct through a single GameMessageProcess call.
 */
using net_pb;

public interface IGameProcess
{
	void GameMessageProcess(MessageStruct msg);
}
