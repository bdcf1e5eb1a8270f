/*
 * Describes one player as a protobuf-net message of ten optional fields: ids, names, alliance data
 * and counts. Each member starts at its DefaultValue, so only changed members are written, and
 * absent ones read back as 0 or an empty string.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;

namespace net_pb {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"PBPlayerInfo")]
  public partial class PBPlayerInfo : pb::IExtensible
  {
    public PBPlayerInfo() {
    }
    
    /// <summary>
    /// 64-bit varint under tag byte 0x08; user_id and role_id are independent, and either one left
    /// at 0 is omitted.
    /// </summary>
    private long _user_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id
    {
      get { return _user_id; }
      set { _user_id = value; }
    }
    private long _role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id
    {
      get { return _role_id; }
      set { _role_id = value; }
    }
    /// <summary>
    /// Starts as string.Empty to match DefaultValue(""), so empty or null names are not sent and
    /// read back as empty, never null.
    /// </summary>
    private string _role_name = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string role_name
    {
      get { return _role_name; }
      set { _role_name = value; }
    }
    private string _avatar = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// power is 64-bit, so it holds values past the int range that kills and apply_time cannot.
    /// </summary>
    private long _power;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    /// <summary>
    /// An alliance_id of 0 is not written, so a reader sees the same 0 whether the sender set 0 or
    /// left it unset; alliance_name and alliance_tag follow the same rule with empty strings.
    /// </summary>
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private string _alliance_name = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_name
    {
      get { return _alliance_name; }
      set { _alliance_name = value; }
    }
    private string _alliance_tag = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"alliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_tag
    {
      get { return _alliance_tag; }
      set { _alliance_tag = value; }
    }
    /// <summary>
    /// Signed 32-bit varint: a negative count round-trips but always takes ten bytes.
    /// </summary>
    private int _kills;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kills
    {
      get { return _kills; }
      set { _kills = value; }
    }
    /// <summary>
    /// Tag byte 0x50 (field 10, wire type 0); a value of 1000 follows as 0xE8 0x07.
    /// </summary>
    private int _apply_time;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"apply_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int apply_time
    {
      get { return _apply_time; }
      set { _apply_time = value; }
    }
    /// <summary>
    /// Keeps fields with unknown numbers, created only when GetExtensionObject is called with
    /// createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
