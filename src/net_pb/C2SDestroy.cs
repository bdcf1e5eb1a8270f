/*
 * Holds the C2SDestroy protobuf message: two required varint ints, land_id as field 1 and opt_type
 * as field 2.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SDestroy")]
  public class C2SDestroy : global::ProtoBuf.IExtensible
  {
    
    private int _land_id;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SDestroy() {}

    /// <summary>
    /// Both members are required, so each is written on every serialization even at 0. With values
    /// below 128, the message is four bytes: two tags and two values.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"land_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int land_id
    {
      get { return _land_id; }
      set { _land_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"opt_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opt_type
    {
      get { return _opt_type; }
      set { _opt_type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
