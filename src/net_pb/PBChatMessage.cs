/*
 * Represents one chat message as a protobuf-net message of 25 tagged fields covering the sender's
 * identity, alliance details, text content, display data and several flags. Ten of these are
 * required and written even at their defaults: type, role_id, vip_level, role_name, content, time,
 * avatar, power, kill and userId. The remaining fields are dropped whenever they equal their
 * defaults. display_content and display_param are repeated lists that the deserializer appends to.
 * Tags not declared here are preserved in extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBChatMessage")]
  public partial class PBChatMessage : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net calls this public parameterless constructor before filling fields from the
    /// stream.
    /// </summary>
    public PBChatMessage() {}
    
    /// <summary>
    /// type is tag 1 and required, so every encoded message carries it, even when it is 0.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }

    private long _role_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    private int _vip_level;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip_level {
      get { return _vip_level; }
      set { _vip_level = value; }
    }

    /// <summary>
    /// allianceId is optional, and a 0 is not sent. A receiver therefore cannot distinguish 0 from
    /// absent.
    /// </summary>
    private long _allianceId = default(long);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long allianceId {
      get { return _allianceId; }
      set { _allianceId = value; }
    }

    private string _aliance_tag = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="aliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_tag {
      get { return _aliance_tag; }
      set { _aliance_tag = value; }
    }

    private int _alliance_rank = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="alliance_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_rank {
      get { return _alliance_rank; }
      set { _alliance_rank = value; }
    }

    /// <summary>
    /// role_name, content and avatar have no initializer. They start as null and remain null when
    /// the stream lacks them, unlike the optional strings, which start as "".
    /// </summary>
    private string _role_name;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string role_name {
      get { return _role_name; }
      set { _role_name = value; }
    }

    private string _content;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name="content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string content {
      get { return _content; }
      set { _content = value; }
    }

    /// <summary>
    /// time is a required int encoded as a varint. Positive values take at most five bytes, but any
    /// negative value takes ten.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time {
      get { return _time; }
      set { _time = value; }
    }

    private string _avatar;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name="avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }

    /// <summary>
    /// chatRoomId is optional here although it is required in PBChatMember. A 0 is skipped on write
    /// and reads back as 0 when absent.
    /// </summary>
    private long _chatRoomId = default(long);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="chatRoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatRoomId {
      get { return _chatRoomId; }
      set { _chatRoomId = value; }
    }

    private long _chatToRole = default(long);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="chatToRole", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatToRole {
      get { return _chatToRole; }
      set { _chatToRole = value; }
    }

    private string _aliance_name = "";
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="aliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string aliance_name {
      get { return _aliance_name; }
      set { _aliance_name = value; }
    }

    /// <summary>
    /// power and kill are required ints. A negative value would be sign-extended and occupy ten
    /// bytes as a varint.
    /// </summary>
    private int _power;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name="power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power {
      get { return _power; }
      set { _power = value; }
    }

    private int _kill;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name="kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int kill {
      get { return _kill; }
      set { _kill = value; }
    }

    /// <summary>
    /// userId is required in this message, while the same field in PBChatMember is optional.
    /// </summary>
    private long _userId;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name="userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long userId {
      get { return _userId; }
      set { _userId = value; }
    }

    /// <summary>
    /// vipActive is written as 1 only when true. A false value equals the default and is not sent.
    /// </summary>
    private bool _vipActive = default(bool);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name="vipActive", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool vipActive {
      get { return _vipActive; }
      set { _vipActive = value; }
    }

    private int _titleId = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name="titleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int titleId {
      get { return _titleId; }
      set { _titleId = value; }
    }

    private long _mail_id = default(long);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name="mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long mail_id {
      get { return _mail_id; }
      set { _mail_id = value; }
    }

    private int _display_type = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name="display_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int display_type {
      get { return _display_type; }
      set { _display_type = value; }
    }

    /// <summary>
    /// Without packing, each int is written as its own tag-21 key and value pair, so a list of 3
    /// values yields three pairs. Order is kept, and reading appends to the existing list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _display_content = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(21, Name="display_content", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> display_content {
      get { return _display_content; }
    }
  
    /// <summary>
    /// Each string goes out under its own tag 22 in list order. Because the list is readonly,
    /// deserializing into a used instance adds to its entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _display_param = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(22, Name="display_param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> display_param {
      get { return _display_param; }
    }
  
    private long _chatId = default(long);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name="chatId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long chatId {
      get { return _chatId; }
      set { _chatId = value; }
    }

    /// <summary>
    /// The property and its Name both read lanuage. The binary encoding carries only tag 24, so
    /// renaming the property would not change the bytes.
    /// </summary>
    private string _lanuage = "";
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name="lanuage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string lanuage {
      get { return _lanuage; }
      set { _lanuage = value; }
    }

    /// <summary>
    /// isfinsh is spelled as given. As with other bools, false is omitted and true is written as
    /// varint 1.
    /// </summary>
    private bool _isfinsh = default(bool);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name="isfinsh", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isfinsh {
      get { return _isfinsh; }
      set { _isfinsh = value; }
    }
    /// <summary>
    /// Buffers tags this contract lacks, which are written back when the message is reserialized.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
