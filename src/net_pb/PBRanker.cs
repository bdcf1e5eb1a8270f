/*
 * Describes one ranking entry as a protobuf-net message. user_id, role_id, role_name and value are
 * required and always written. The alliance fields and avatar are optional strings or a long,
 * skipped when they hold their defaults. PBRankingGroup holds a list of these entries, and
 * undeclared tags are kept in extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBRanker")]
  public partial class PBRanker : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net relies on this public parameterless constructor to create each entry while
    /// reading a PBRankingGroup.
    /// </summary>
    public PBRanker() {}
    
    private long _user_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id {
      get { return _user_id; }
      set { _user_id = value; }
    }

    private long _role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// role_name is a required string with no initializer. It is null on a fresh instance until tag
    /// 3 is read.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name {
      get { return _role_name; }
      set { _role_name = value; }
    }

    private long _allianceId = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    /// <summary>
    /// aliance_tag, aliance_name and aliance_icon all start as "" to match their DefaultValue("").
    /// Empty text is therefore never sent, and missing text reads back as "".
    /// </summary>
    private string _aliance_tag = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="aliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_tag {
      get { return _aliance_tag; }
      set { _aliance_tag = value; }
    }

    private string _aliance_name = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="aliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_name {
      get { return _aliance_name; }
      set { _aliance_name = value; }
    }

    /// <summary>
    /// value is a required double, so it is always written, 0.0 included.
    /// </summary>
    private double _value;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public double value {
      get { return _value; }
      set { _value = value; }
    }

    private string _aliance_icon = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="aliance_icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_icon {
      get { return _aliance_icon; }
      set { _aliance_icon = value; }
    }

    /// <summary>
    /// avatar is optional here, while it is required in PBChatMember and PBChatMessage.
    /// </summary>
    private string _avatar = "";
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }
    /// <summary>
    /// Buffers undeclared tags so they survive a read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
