/*
 * Holds the C2SSpeedUpTimeQueue protobuf message: three required varint ints, speed_type,
 * queue_type and queue_index, then two optional ones, item_id and item_num, written only when
 * non-zero.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSpeedUpTimeQueue")]
  public class C2SSpeedUpTimeQueue : global::ProtoBuf.IExtensible
  {
    
    private int _speed_type;
    private int _queue_type;
    private int _queue_index;
    private int _item_id;
    private int _item_num;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SSpeedUpTimeQueue() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"speed_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int speed_type
    {
      get { return _speed_type; }
      set { _speed_type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int queue_type
    {
      get { return _queue_type; }
      set { _queue_type = value; }
    }

    /// <summary>
    /// queue_index is required, so index 0 is still put on the wire, as 0x18 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"queue_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int queue_index
    {
      get { return _queue_index; }
      set { _queue_index = value; }
    }

    /// <summary>
    /// item_id and item_num start at 0 and are skipped while 0. With item_id 5 and item_num 2, the
    /// encoding adds four bytes: 0x20 0x05 0x28 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_num
    {
      get { return _item_num; }
      set { _item_num = value; }
    }
    /// <summary>
    /// Unrecognised fields are stored lazily in extensionObject, only once createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
