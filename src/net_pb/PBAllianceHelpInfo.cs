/*
 * Describes one help entry as a protobuf-net message with nine tagged fields. queue_type,
 * queue_index and role_id are required and always written. The remaining ints, user_id and the
 * string info are dropped whenever they equal their defaults. Undeclared tags read from the stream
 * survive a read-write cycle through extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAllianceHelpInfo")]
  public partial class PBAllianceHelpInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net calls this public parameterless constructor to build the instance it fills
    /// during deserialization.
    /// </summary>
    public PBAllianceHelpInfo() {}
    
    /// <summary>
    /// Required fields carry no DefaultValue attribute, so a queue_type of 0 is still written
    /// instead of being dropped.
    /// </summary>
    private int _queue_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="queue_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int queue_type {
      get { return _queue_type; }
      set { _queue_type = value; }
    }

    private int _queue_index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="queue_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int queue_index {
      get { return _queue_index; }
      set { _queue_index = value; }
    }

    /// <summary>
    /// role_id is a long sent as a varint. Ids up to 127 fit in one byte, and larger ids grow by
    /// one byte per 7 bits.
    /// </summary>
    private long _role_id;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// For optional fields, 0 is never sent, so a receiver cannot tell a help_max explicitly set to
    /// 0 from one that was never sent.
    /// </summary>
    private int _help_max = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="help_max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int help_max {
      get { return _help_max; }
      set { _help_max = value; }
    }

    private int _cur_help = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="cur_help", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cur_help {
      get { return _cur_help; }
      set { _cur_help = value; }
    }

    private int _create_time = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="create_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int create_time {
      get { return _create_time; }
      set { _create_time = value; }
    }

    /// <summary>
    /// The field starts as "" to match DefaultValue(""). An empty info is therefore not written,
    /// and a missing one reads back as "" rather than null.
    /// </summary>
    private string _info = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string info {
      get { return _info; }
      set { _info = value; }
    }

    private long _user_id = default(long);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_id {
      get { return _user_id; }
      set { _user_id = value; }
    }

    private int _end_time = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_time {
      get { return _end_time; }
      set { _end_time = value; }
    }
    /// <summary>
    /// Buffers tags this contract does not declare, which lets them be re-emitted unchanged on the
    /// next serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
  }
  
}
