/*
 * Holds the C2SAuth protobuf message: nineteen optional members, numbered 1 to 19, mixing varint
 * longs and ints with strings. Every member carries a DefaultValue equal to its starting value, so
 * protobuf-net writes only the members changed from those defaults, and an untouched instance
 * encodes to zero bytes. Fields it does not recognise while reading are kept through the extension
 * object.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SAuth")]
  public class C2SAuth : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Numeric fields start at 0, the same value their DefaultValue names, so a zero is never put
    /// on the wire and a reader cannot tell a sent zero from an absent field.
    /// </summary>
    private long _user_id;
    /// <summary>
    /// String fields start at string.Empty rather than null. That matches DefaultValue(""), so an
    /// empty string is skipped, and the getter returns "" instead of null when the field was
    /// absent.
    /// </summary>
    private string _token = string.Empty;
    private string _other_id = string.Empty;
    private int _server_id;
    private long _role_id;
    private string _devicecode = string.Empty;
    private string _deviceType = string.Empty;
    private string _deviceToken = string.Empty;
    private string _language = string.Empty;
    private int _os;
    private string _device_name = string.Empty;
    private string _os_name = string.Empty;
    private string _os_version = string.Empty;
    private string _counrtry = string.Empty;
    private string _screen_density = string.Empty;
    private string _display_width = string.Empty;
    private string _display_height = string.Empty;
    private string _c_version = string.Empty;
    private int _auth_type;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SAuth() {}

    /// <summary>
    /// TwosComplement encodes user_id as a plain varint. A value of 300 takes two bytes (0xAC 0x02)
    /// after the tag, while any negative value takes ten, because the sign bits are not zig-zag
    /// folded.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }

    /// <summary>
    /// Example: with only token set to "abc", the whole message is five bytes: tag 0x12 (field 2,
    /// length-delimited), length 3, then the three characters as UTF-8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string token
    {
      get { return _token; }
      set { _token = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"other_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string other_id
    {
      get { return _other_id; }
      set { _other_id = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"server_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int server_id
    {
      get { return _server_id; }
      set { _server_id = value; }
    }

    /// <summary>
    /// role_id is encoded like user_id, and field numbers 1 to 15 fit in a one-byte tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"devicecode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string devicecode
    {
      get { return _devicecode; }
      set { _devicecode = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"deviceType", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceType
    {
      get { return _deviceType; }
      set { _deviceType = value; }
    }

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"deviceToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string deviceToken
    {
      get { return _deviceToken; }
      set { _deviceToken = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"os", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int os
    {
      get { return _os; }
      set { _os = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"device_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_name
    {
      get { return _device_name; }
      set { _device_name = value; }
    }

    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_name
    {
      get { return _os_name; }
      set { _os_name = value; }
    }

    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"os_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_version
    {
      get { return _os_version; }
      set { _os_version = value; }
    }

    /// <summary>
    /// The Name value "counrtry" is the schema name for field 14. On the wire, protobuf-net matches
    /// this member by the number 14 only, so the number is what must stay in step with the other
    /// side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"counrtry", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string counrtry
    {
      get { return _counrtry; }
      set { _counrtry = value; }
    }

    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"screen_density", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string screen_density
    {
      get { return _screen_density; }
      set { _screen_density = value; }
    }

    /// <summary>
    /// From field 16 on, the tag needs two bytes, since 16 shifted left by three is 128, past the
    /// one-byte varint limit. So display_width, display_height, c_version and auth_type each cost
    /// one byte more than lower-numbered fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"display_width", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string display_width
    {
      get { return _display_width; }
      set { _display_width = value; }
    }

    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"display_height", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string display_height
    {
      get { return _display_height; }
      set { _display_height = value; }
    }

    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"c_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_version
    {
      get { return _c_version; }
      set { _c_version = value; }
    }

    /// <summary>
    /// auth_type is a plain varint int like os and server_id, and a negative value is sign-extended
    /// to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"auth_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int auth_type
    {
      get { return _auth_type; }
      set { _auth_type = value; }
    }
    /// <summary>
    /// Returns the store for unrecognised fields, creating it in extensionObject only when
    /// createIfMissing is true; with false and nothing stored, it yields null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
