/*
 * Defines a protobuf-net message with a begin time at tag 1 and two lists of integer key-value
 * pairs at tags 2 and 3. The lists start empty and have no setters, so deserialization adds into
 * them and callers fill or read them in place.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace net_pb
{  
    [global::System.Serializable, ProtoContract(Name="S2CAnimateInfo")]
    public class S2CAnimateInfo : IExtensible
    {
    	public S2CAnimateInfo() {}
    	
    	private int _beginTime;
    	/// <summary>
    	/// With a default of 0, protobuf-net can leave beginTime out of the encoded message
    	/// whenever it is 0.
    	/// </summary>
    	[global::System.ComponentModel.DefaultValue(default(int))]
    	[ProtoMember(1, IsRequired = false, Name="beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    	public int beginTime
    	{
    		get { return _beginTime; }
    		set { _beginTime = value; }
    	}
    	
    	private readonly List<PBIntKeyValue> _idAndScore = new List<PBIntKeyValue>();
    	[ProtoMember(2, Name="idAndScore", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public List<PBIntKeyValue> idAndScore
    	{
    		get { return _idAndScore; }
    	}
    	
    	private readonly List<PBIntKeyValue> _receive = new List<PBIntKeyValue>();
    	[ProtoMember(3, Name="receive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public List<PBIntKeyValue> receive
    	{
    		get { return _receive; }
    	}
    	
    	/// <summary>
    	/// Keeps fields the contract does not know about; GetExtensionObject creates it only when
    	/// createIfMissing is true.
    	/// </summary>
    	IExtension extensionObject;
    	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    	{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
