/*
 * Holds the C2SUpgrade protobuf message: required varint ints land_id as field 1 and opt_type as
 * field 2, the same wire layout as C2SDestroy.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SUpgrade")]
  public class C2SUpgrade : global::ProtoBuf.IExtensible
  {
    
    private int _land_id;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SUpgrade() {}

    /// <summary>
    /// Changing a field number here breaks agreement with any peer still using 1 and 2; the Name
    /// strings take no part in matching.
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
