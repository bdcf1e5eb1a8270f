/*
 * Contract exposing a read-write march record plus five read-write integers: AddOrDel, NextId,
 * LastId, Fight, Index.
 */
using net_pb;
using System;

public interface IMiracle
{
	PBMarchInfo MriacleMarch
	{
		get;
		set;
	}

	int AddOrDel
	{
		get;
		set;
	}

	int NextId
	{
		get;
		set;
	}

	int LastId
	{
		get;
		set;
	}

	int Fight
	{
		get;
		set;
	}

	int Index
	{
		get;
		set;
	}
}
