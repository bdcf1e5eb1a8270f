/*
 * Holds the C2SDeleteMail protobuf message: a required varint int type under field 1 and a
 * required nested PBLongs message under field 2.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SDeleteMail")]
  public class C2SDeleteMail : global::ProtoBuf.IExtensible
  {
    
    private int _type;
    /// <summary>
    /// Starts null until assigned; a PBLongs value is written as a length-prefixed nested message
    /// under tag 2.
    /// </summary>
    private PBLongs _mail_id;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SDeleteMail() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBLongs mail_id
    {
      get { return _mail_id; }
      set { _mail_id = value; }
    }
    /// <summary>
    /// Unknown fields met while reading are buffered here so they can be written back out.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
