/*
 * Holds the C2SShowCityInfo protobuf message: three required varint ints, id, count and opt_type,
 * numbered 1 to 3.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SShowCityInfo")]
  public class C2SShowCityInfo : global::ProtoBuf.IExtensible
  {
    
    private int _id;
    private int _count;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SShowCityInfo() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// count is written as a plain varint even when 0, because it is required. A count of 200 takes
    /// two bytes, 0xC8 0x01.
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
    /// The extension object holds any fields outside numbers 1 to 3 met while reading, so they can
    /// be written back out.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
