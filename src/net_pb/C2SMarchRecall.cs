/*
 * Holds the C2SMarchRecall protobuf message: five required members, three varint ints (marchId,
 * curX, curY) and two floats, pixelX and pixelY.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMarchRecall")]
  public class C2SMarchRecall : global::ProtoBuf.IExtensible
  {
    
    private int _marchId;
    private int _curX;
    private int _curY;
    private float _pixelX;
    private float _pixelY;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SMarchRecall() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }

    /// <summary>
    /// curX and curY are varints: a value below 128 takes one byte after its tag, and a negative
    /// one takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"curX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curX
    {
      get { return _curX; }
      set { _curX = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curY
    {
      get { return _curY; }
      set { _curY = value; }
    }

    /// <summary>
    /// FixedSize stores the float as four little-endian IEEE 754 bytes after a one-byte tag. So
    /// pixelX always costs five bytes whatever its value, including 0, which is written because the
    /// member is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pixelX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pixelX
    {
      get { return _pixelX; }
      set { _pixelX = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"pixelY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float pixelY
    {
      get { return _pixelY; }
      set { _pixelY = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
