/*
 * Holds the C2SMissionRefresh protobuf message: a required varint opt_type and an optional varint
 * mission_type.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMissionRefresh")]
  public class C2SMissionRefresh : global::ProtoBuf.IExtensible
  {
    
    private int _opt_type;
    private int _mission_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SMissionRefresh() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }

    /// <summary>
    /// mission_type defaults to 0 and is omitted when 0. A message with opt_type 3 and mission_type
    /// 0 encodes to just two bytes, 0x08 0x03.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mission_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int mission_type
    {
      get { return _mission_type; }
      set { _mission_type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
