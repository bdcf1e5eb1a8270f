/*
 * Pairs a resource_id with a value as a protobuf-net message; both fields are marked required, so
 * each is written even when 0, unlike the optional fields elsewhere.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;

namespace net_pb {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"PBDonate")]
  public partial class PBDonate : pb::IExtensible
  {
    public PBDonate() {
    }
    
    /// <summary>
    /// resource_id 5 encodes as tag byte 0x08 then 0x05; a negative id or value takes ten varint
    /// bytes.
    /// </summary>
    private int _resource_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resource_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resource_id
    {
      get { return _resource_id; }
      set { _resource_id = value; }
    }
    private int _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    /// <summary>
    /// Holds any fields whose numbers match no member here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
