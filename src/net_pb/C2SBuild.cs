/*
 * Holds the C2SBuild protobuf message: three required int members, land_id, build_id and opt_type,
 * numbered 1 to 3 and each written as a varint.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SBuild")]
  public class C2SBuild : global::ProtoBuf.IExtensible
  {
    
    private int _land_id;
    private int _build_id;
    private int _opt_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SBuild() {}

    /// <summary>
    /// IsRequired makes protobuf-net write the field even when it is 0, so land_id 0 still costs
    /// two bytes: tag 0x08, then 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"land_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int land_id
    {
      get { return _land_id; }
      set { _land_id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int build_id
    {
      get { return _build_id; }
      set { _build_id = value; }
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
