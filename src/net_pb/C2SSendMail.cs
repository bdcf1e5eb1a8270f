/*
 * Holds the C2SSendMail protobuf message: a required varint type plus optional receviceId, title
 * and content. The optional members are left out of the encoding while they keep their default
 * values of 0 or empty.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SSendMail")]
  public class C2SSendMail : global::ProtoBuf.IExtensible
  {
    
    private int _type;
    private long _receviceId;
    /// <summary>
    /// title and content start as string.Empty to match their DefaultValue(""), so unset text is
    /// never sent and reads back as "" rather than null.
    /// </summary>
    private string _title = string.Empty;
    private string _content = string.Empty;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SSendMail() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// receviceId is a long varint; 0 is treated as unset and not written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"receviceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long receviceId
    {
      get { return _receviceId; }
      set { _receviceId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string title
    {
      get { return _title; }
      set { _title = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
