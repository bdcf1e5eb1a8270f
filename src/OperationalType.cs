public enum OperationalType
{
	// the free finish: speed type 2, as QueueTimeSpeedUp's free button sends it
	SU_FINISH = 2
}
