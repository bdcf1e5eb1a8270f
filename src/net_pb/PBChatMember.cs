/*
 * Describes one chat-room member as a protobuf-net message. role_id, role_name, job, join_time,
 * chatRoomId and avatar are required and always written. allianceId, aliance_tag and userId are
 * optional and are skipped when they hold their defaults. Undeclared tags are kept in
 * extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBChatMember")]
  public partial class PBChatMember : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net uses this public parameterless constructor to create the instance it populates.
    /// </summary>
    public PBChatMember() {}
    
    private long _role_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// Unlike the optional aliance_tag, this required string has no initializer. It is null on a
    /// fresh instance and stays null if tag 2 never arrives.
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name {
      get { return _role_name; }
      set { _role_name = value; }
    }

    private long _allianceId = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    private string _aliance_tag = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="aliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_tag {
      get { return _aliance_tag; }
      set { _aliance_tag = value; }
    }

    /// <summary>
    /// job and join_time are required ints with no default attribute, so 0 is written explicitly
    /// rather than omitted.
    /// </summary>
    private int _job;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int job {
      get { return _job; }
      set { _job = value; }
    }

    private int _join_time;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="join_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int join_time {
      get { return _join_time; }
      set { _join_time = value; }
    }

    /// <summary>
    /// chatRoomId is required here, while the same-named field in PBChatMessage is optional and
    /// omitted at 0.
    /// </summary>
    private long _chatRoomId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="chatRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long chatRoomId {
      get { return _chatRoomId; }
      set { _chatRoomId = value; }
    }

    /// <summary>
    /// avatar has no initializer, so it starts as null, not "", until tag 8 is read.
    /// </summary>
    private string _avatar;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }

    /// <summary>
    /// userId is optional here, so a 0 is not sent, whereas PBChatMessage always writes its userId.
    /// </summary>
    private long _userId = default(long);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long userId {
      get { return _userId; }
      set { _userId = value; }
    }
    /// <summary>
    /// Buffers tags this contract does not declare, so they survive a read followed by a write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
