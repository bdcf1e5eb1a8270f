/*
 * Holds the C2SLoadWorldRss protobuf message: a required nested PBPoint plus three required varint
 * ints, x_offset, y_offset and serverId, under field numbers 1 to 4.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SLoadWorldRss")]
  public class C2SLoadWorldRss : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Starts null until assigned; a PBPoint value is encoded as its own length-prefixed message
    /// under tag 1.
    /// </summary>
    private PBPoint _point;
    private int _x_offset;
    private int _y_offset;
    private int _serverId;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SLoadWorldRss() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPoint point
    {
      get { return _point; }
      set { _point = value; }
    }

    /// <summary>
    /// Offsets use TwosComplement, not ZigZag, so an offset of -1 takes ten bytes on the wire while
    /// +1 takes one; both offsets are written even at 0 because they are required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"x_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int x_offset
    {
      get { return _x_offset; }
      set { _x_offset = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"y_offset", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int y_offset
    {
      get { return _y_offset; }
      set { _y_offset = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
