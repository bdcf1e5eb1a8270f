/*
 * Holds the four fields of the C2SAllianceCreate protobuf message, which protobuf-net reads and
 * writes through the public properties by field numbers 1 to 4. Three strings are required, and
 * language is optional with an empty default.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAllianceCreate")]
  public class C2SAllianceCreate : global::ProtoBuf.IExtensible
  {
    
    private string _name;
    private string _tag;
    private string _symbol;
    /// <summary>
    /// Starting at string.Empty agrees with the DefaultValue("") on language, so an unset language
    /// is left out of the encoded message.
    /// </summary>
    private string _language = string.Empty;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SAllianceCreate() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name
    {
      get { return _name; }
      set { _name = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string tag
    {
      get { return _tag; }
      set { _tag = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"symbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string symbol
    {
      get { return _symbol; }
      set { _symbol = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    /// <summary>
    /// Gives protobuf-net a place for fields it does not know. With createIfMissing true, the
    /// buffer is made on first use and stored in extensionObject, so such fields survive a read
    /// followed by a write.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
