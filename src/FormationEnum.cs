/// <summary>
/// Formation states count from Out at one up to Repair at six, consecutively.
/// </summary>
public enum FormationEnum
{
	Out = 1,
	Rally,
	Stationed,
	AwaitOrders,
	Idle,
	Repair
}
