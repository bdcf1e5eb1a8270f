/*
 * Defines a protobuf-net reply holding a required success flag at tag 1 and an optional resource
 * record at tag 2.
 */
using System;
using ProtoBuf;
namespace net_pb
{  
    [global::System.Serializable, ProtoContract(Name="S2CRoleCreateRss")]
    public class S2CRoleCreateRss : IExtensible
    {
    	public S2CRoleCreateRss() {}
    	
    	private bool _isSuccess;
    	/// <summary>
    	/// IsRequired makes isSuccess written on every serialization, even when it is false.
    	/// </summary>
    	[ProtoMember(1, IsRequired = true, Name="isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public bool isSuccess
    	{
    		get { return _isSuccess; }
    		set { _isSuccess = value; }
    	}
    	
    	private PBRss _rss = null;
    	/// <summary>
    	/// When field 2 is absent, rss stays null, so readers must check it before use.
    	/// </summary>
    	[global::System.ComponentModel.DefaultValue(null)]
    	[ProtoMember(2, IsRequired = false, Name="rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    	public PBRss rss
    	{
    		get { return _rss; }
    		set { _rss = value; }
    	}
    	
    	IExtension extensionObject;
    	IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    	{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
