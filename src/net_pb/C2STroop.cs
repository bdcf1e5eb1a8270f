/*
 * Holds the C2STroop protobuf message: three required varint ints, id, count and opt_type, in the
 * same layout as C2STrap with id in place of trap_id.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STroop")]
  public class C2STroop : global::ProtoBuf.IExtensible
  {
    
    private int _id;
    private int _count;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2STroop() {}

    /// <summary>
    /// With id 1, count 10 and opt_type 0, the message is six bytes: 0x08 0x01 0x10 0x0A 0x18 0x00.
    /// The zero is included because every member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
