public enum OperationalType
{
	SU_FINISH
}
