/*
 * Plain data record implementing IMiracle: a march info object plus add-or-delete, next and
 * previous ids, fight and index integers, each exposed through a get/set property with no checks.
 */
using System;
using net_pb;
using UnityEngine;

public class MiracleData : IMiracle
{
    private PBMarchInfo _MriacleMarch;
    private int _addOrdel;
    private int _nextId = 0;
    private int _lastId = 0;
    private int _fight = 0;
    /// <summary>
    /// _index is public, so it can also be set without going through the Index property.
    /// </summary>
    public int _index;
    public PBMarchInfo MriacleMarch
    {
        get { return _MriacleMarch; }
        set { _MriacleMarch = value; }
    }

    public int AddOrDel
    {
        get { return _addOrdel; }
        set { _addOrdel = value; }
    }

    public int NextId
    {
        get { return _nextId; }
        set { _nextId = value; }
    }
    public int LastId
    {
        get { return _lastId; }
        set { _lastId = value; }
    }

    public int Fight
    {
        get { return _fight; }
        set { _fight = value; }
    }

    public int Index
    {
        get { return _index; }
        set { _index = value; }
    }
}
