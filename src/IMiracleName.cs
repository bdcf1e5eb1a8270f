/*
 * Contract holding read-write other-player info, two title records and one long time value.
 */
using net_pb;

public interface IMiracleName
{
	S2COtherAttbrInfo OtherInfo
	{
		get;
		set;
	}

	PBTitle MiracleNameInfo
	{
		get;
		set;
	}

	PBTitle MiracleKingInfo
	{
		get;
		set;
	}

	long MiracleSingleTime
	{
		get;
		set;
	}
}
