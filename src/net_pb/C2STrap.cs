/*
 * Holds the C2STrap protobuf message: three required varint ints, trap_id, count and opt_type,
 * under numbers 1 to 3.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2STrap")]
  public class C2STrap : global::ProtoBuf.IExtensible
  {
    
    private int _trap_id;
    private int _count;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2STrap() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"trap_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int trap_id
    {
      get { return _trap_id; }
      set { _trap_id = value; }
    }

    /// <summary>
    /// A negative count is written in ten bytes, since TwosComplement sign-extends to 64 bits
    /// instead of using ZigZag.
    /// </summary>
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
    /// <summary>
    /// Unknown fields read for this message are buffered in extensionObject, which is created only
    /// when createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
