/*
 * Declares the wire-format message classes that the protobuf-net library reads and writes. Each
 * class maps numbered protobuf fields to properties: chat and friend entries, alliance statistics,
 * online rewards, VIP state, server messages with parameters, boost limits, pay chests, charge
 * activities, event info, rewards, records and rankings, and equipment. Some classes nest others
 * from this file: S2CGotPayChestList holds S2CGotPayChest, S2CEventRewards holds S2CEventReward,
 * and S2CEventRecords holds S2CEventRecord. Every class implements IExtensible, so field numbers
 * it does not declare are kept in a per-instance extension object rather than dropped. The tag
 * numbers in ProtoMember, not the property names, define wire compatibility.
 */
namespace net_pb {
  using pb = global::ProtoBuf;
  using scg = global::System.Collections.Generic;
  [global::ProtoBuf.ProtoContract(Name = "S2CChaterInfo")]
  [global::System.Serializable]
  public partial class S2CChaterInfo : pb::IExtensible {
    /// <summary>
    /// The first five members of S2CChaterInfo are IsRequired = true, so protobuf-net writes them
    /// even when they hold 0 or their default. Fields 6 to 9 are optional and are omitted when they
    /// equal their DefaultValue.
    /// </summary>
    private long _role_id;
    /// <summary>
    /// TwosComplement encodes the long as a plain varint, so 300 takes two bytes, but any negative
    /// value takes ten. The key byte for field 1 with varint wire type is (1 &lt;&lt; 3) | 0 = 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    private long _user_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "user_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long user_id {
      get { return _user_id; }
      set { _user_id = value; }
    }

    /// <summary>
    /// There is no initializer, so name is null on a freshly constructed instance until it is
    /// assigned or read from the wire. As field 3 with length-delimited wire type, its key byte is
    /// (3 &lt;&lt; 3) | 2 = 26.
    /// </summary>
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private int _power;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power {
      get { return _power; }
      set { _power = value; }
    }

    private int _kill;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int kill {
      get { return _kill; }
      set { _kill = value; }
    }

    /// <summary>
    /// When alliance_id equals the declared default of 0 it is not written. A reader that gets no
    /// field 6 keeps the initializer value, so "no alliance id sent" and "alliance id 0" look the
    /// same after a round trip.
    /// </summary>
    private long _alliance_id = default(long);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliance_id {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }

    /// <summary>
    /// The empty-string initializer matches the DefaultValue(""). An empty alliance_name is
    /// therefore skipped on write and comes back as "" rather than null on read.
    /// </summary>
    private string _alliance_name = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_name {
      get { return _alliance_name; }
      set { _alliance_name = value; }
    }

    private string _alliance_tag = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "alliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_tag {
      get { return _alliance_tag; }
      set { _alliance_tag = value; }
    }

    /// <summary>
    /// This field has no explicit initializer, but the int field already starts at 0, which is the
    /// same value as its DefaultValue. A rank of 0 is never put on the wire.
    /// </summary>
    private int _alliance_rank;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "alliance_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_rank {
      get { return _alliance_rank; }
      set { _alliance_rank = value; }
    }

    /// <summary>
    /// Holds the unknown fields that protobuf-net found while reading. It stays null until the
    /// library asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation. Extensible.GetExtensionObject creates the backing store
    /// into the ref field when it is asked to, so unknown data is kept and written back out when
    /// this instance is serialized again.
    /// </summary>
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CFriendBlock")]
  [global::System.Serializable]
  public partial class S2CFriendBlock : pb::IExtensible {
    /// <summary>
    /// S2CFriendBlock uses camelCase names where the surrounding classes use snake_case. Only the
    /// tag numbers 1 to 5 matter for the binary format, so the names can differ without affecting
    /// other peers.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long roleId {
      get { return _roleId; }
      set { _roleId = value; }
    }

    private string _name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    /// <summary>
    /// allianceTag is the only optional member of S2CFriendBlock. It sits between required fields,
    /// and an empty tag costs no bytes.
    /// </summary>
    private string _allianceTag = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string allianceTag {
      get { return _allianceTag; }
      set { _allianceTag = value; }
    }

    /// <summary>
    /// avatar is required like name but starts as null. Unlike allianceTag, it has no empty-string
    /// initializer.
    /// </summary>
    private string _avatar;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string avatar {
      get { return _avatar; }
      set { _avatar = value; }
    }

    private int _power;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int power {
      get { return _power; }
      set { _power = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CAllianceStatistics")]
  [global::System.Serializable]
  public partial class S2CAllianceStatistics : pb::IExtensible {
    /// <summary>
    /// Every member of S2CAllianceStatistics is optional with a zero default. An instance with all
    /// four values at 0 therefore serializes to zero bytes, and a reader gets back an all-zero
    /// object.
    /// </summary>
    private long _alliance_id = default(long);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliance_id {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }

    private long _role_id = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long role_id {
      get { return _role_id; }
      set { _role_id = value; }
    }

    /// <summary>
    /// power is a long here but an int in S2CChaterInfo and S2CFriendBlock. Both are TwosComplement
    /// varints, so the bytes for a small positive value are identical in either type.
    /// </summary>
    private long _power = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power {
      get { return _power; }
      set { _power = value; }
    }

    private int _kills = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int kills {
      get { return _kills; }
      set { _kills = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2COnlineRewardInfo")]
  [global::System.Serializable]
  public partial class S2COnlineRewardInfo : pb::IExtensible {
    /// <summary>
    /// This bool is required, so it is written even when false: the key byte 8 followed by a 0
    /// byte.
    /// </summary>
    private bool _can_deliver;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "can_deliver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool can_deliver {
      get { return _can_deliver; }
      set { _can_deliver = value; }
    }

    /// <summary>
    /// lef_time and start_time are optional ints with a 0 default. When they are 0 they are
    /// omitted, and a reader sees 0 again.
    /// </summary>
    private int _lef_time = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "lef_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int lef_time {
      get { return _lef_time; }
      set { _lef_time = value; }
    }

    /// <summary>
    /// The nested PBRewardList is written as a length-delimited submessage under field 3. The field
    /// has no initializer, so it is null until it is assigned or read.
    /// </summary>
    private PBRewardList _rewards;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBRewardList rewards {
      get { return _rewards; }
      set { _rewards = value; }
    }

    /// <summary>
    /// start_time is tag 4, after the required rewards field. Tag order on the wire follows these
    /// numbers, not the order of the properties in the source.
    /// </summary>
    private int _start_time = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "start_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int start_time {
      get { return _start_time; }
      set { _start_time = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CAllianceStat")]
  [global::System.Serializable]
  public partial class S2CAllianceStat : pb::IExtensible {
    /// <summary>
    /// The list is readonly and has only a getter. protobuf-net fills it by adding to the existing
    /// instance. If you merge a second payload into the same object, the new entries are appended
    /// rather than replacing the old ones.
    /// </summary>
    private readonly scg::List<PBRoleData> _stats = new scg::List<PBRoleData>();
    /// <summary>
    /// No IsPacked is set, so each PBRoleData element is written as its own record. Each one has
    /// key byte (1 &lt;&lt; 3) | 2 = 10 followed by its length. An empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name = "stats", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBRoleData> stats {
      get { return _stats; }
    }

    /// <summary>
    /// rankings is a separate repeated field, tag 2, with elements of type PBIntKeyValue. Its order
    /// is kept as written, and it is independent of the order of stats.
    /// </summary>
    private readonly scg::List<PBIntKeyValue> _rankings = new scg::List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name = "rankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBIntKeyValue> rankings {
      get { return _rankings; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CVipInfo")]
  [global::System.Serializable]
  public partial class S2CVipInfo : pb::IExtensible {
    /// <summary>
    /// All five S2CVipInfo fields are required ints, so every serialized instance carries all five
    /// keys, even when their values are 0.
    /// </summary>
    private int _vip_level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip_level {
      get { return _vip_level; }
      set { _vip_level = value; }
    }

    private int _vip_point;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "vip_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vip_point {
      get { return _vip_point; }
      set { _vip_point = value; }
    }

    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state; }
      set { _state = value; }
    }

    /// <summary>
    /// left_time and activate_time use TwosComplement like the others. A negative value here would
    /// cost ten bytes on the wire.
    /// </summary>
    private int _left_time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "left_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int left_time {
      get { return _left_time; }
      set { _left_time = value; }
    }

    private int _activate_time;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = "activate_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activate_time {
      get { return _activate_time; }
      set { _activate_time = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CMessage")]
  [global::System.Serializable]
  public partial class S2CMessage : pb::IExtensible {
    /// <summary>
    /// msg_id is required and always written. msg_params, tag 2, carries zero or more strings
    /// alongside it.
    /// </summary>
    private int _msg_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "msg_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int msg_id {
      get { return _msg_id; }
      set { _msg_id = value; }
    }

    /// <summary>
    /// Each string in msg_params is written as its own length-delimited record in list order, and a
    /// reader adds them back in that same order. Strings cannot be packed.
    /// </summary>
    private readonly scg::List<string> _msg_params = new scg::List<string>();
    [global::ProtoBuf.ProtoMember(2, Name = "msg_params", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<string> msg_params {
      get { return _msg_params; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CTypeBoostsLimitCount")]
  [global::System.Serializable]
  public partial class S2CTypeBoostsLimitCount : pb::IExtensible {
    /// <summary>
    /// type is required and always present. The boosts list may be empty, in which case only the
    /// type key is written.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }

    private readonly scg::List<PBBoostsLimitCount> _boosts = new scg::List<PBBoostsLimitCount>();
    [global::ProtoBuf.ProtoMember(2, Name = "boosts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBBoostsLimitCount> boosts {
      get { return _boosts; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CGotPayChestList")]
  [global::System.Serializable]
  public partial class S2CGotPayChestList : pb::IExtensible {
    /// <summary>
    /// S2CGotPayChestList wraps a repeated S2CGotPayChest, which is defined just below. Each chest
    /// is encoded as a nested submessage under field 1.
    /// </summary>
    private readonly scg::List<S2CGotPayChest> _chests = new scg::List<S2CGotPayChest>();
    [global::ProtoBuf.ProtoMember(1, Name = "chests", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<S2CGotPayChest> chests {
      get { return _chests; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CGotPayChest")]
  [global::System.Serializable]
  public partial class S2CGotPayChest : pb::IExtensible {
    /// <summary>
    /// A chest with level 0 and no items serializes to an empty submessage. Its length prefix is
    /// then 0.
    /// </summary>
    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }

    /// <summary>
    /// items uses the same get-only list pattern, so deserialization appends PBItem entries to the
    /// list the constructor created.
    /// </summary>
    private readonly scg::List<PBItem> _items = new scg::List<PBItem>();
    [global::ProtoBuf.ProtoMember(2, Name = "items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBItem> items {
      get { return _items; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CFirstEnterAlliance")]
  [global::System.Serializable]
  public partial class S2CFirstEnterAlliance : pb::IExtensible {
    /// <summary>
    /// Every field of S2CFirstEnterAlliance is optional. The two strings default to "" and the
    /// reward defaults to null, so a default instance writes no fields.
    /// </summary>
    private string _alliance_name = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_name {
      get { return _alliance_name; }
      set { _alliance_name = value; }
    }

    private string _alliance_tag = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "alliance_tag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string alliance_tag {
      get { return _alliance_tag; }
      set { _alliance_tag = value; }
    }

    /// <summary>
    /// A null reward is skipped when writing. When field 3 is absent on reading, the property stays
    /// null, so check it before use.
    /// </summary>
    private PBReward _reward = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBReward reward {
      get { return _reward; }
      set { _reward = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CGetChargeActivities")]
  [global::System.Serializable]
  public partial class S2CGetChargeActivities : pb::IExtensible {
    private readonly scg::List<PBChargeActivity> _charge_activities = new scg::List<PBChargeActivity>();
    [global::ProtoBuf.ProtoMember(1, Name = "charge_activities", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBChargeActivity> charge_activities {
      get { return _charge_activities; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventInfo")]
  [global::System.Serializable]
  public partial class S2CEventInfo : pb::IExtensible {
    /// <summary>
    /// All five S2CEventInfo fields are optional, with defaults of 0. User and alliance data are
    /// split across tags 2–3 and 4–5, where the ids are ints and the points are longs.
    /// </summary>
    private int _event_id = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "event_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int event_id {
      get { return _event_id; }
      set { _event_id = value; }
    }

    private int _user_eventdata_id = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "user_eventdata_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int user_eventdata_id {
      get { return _user_eventdata_id; }
      set { _user_eventdata_id = value; }
    }

    /// <summary>
    /// user_point and alliance_point are longs. Values above int.MaxValue (2147483647) still fit,
    /// and as varints they take up to ten bytes.
    /// </summary>
    private long _user_point = default(long);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "user_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long user_point {
      get { return _user_point; }
      set { _user_point = value; }
    }

    private int _alliance_eventdata_id = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "alliance_eventdata_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_eventdata_id {
      get { return _alliance_eventdata_id; }
      set { _alliance_eventdata_id = value; }
    }

    private long _alliance_point = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "alliance_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long alliance_point {
      get { return _alliance_point; }
      set { _alliance_point = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventReward")]
  [global::System.Serializable]
  public partial class S2CEventReward : pb::IExtensible {
    /// <summary>
    /// S2CEventReward is the element type of S2CEventRewards.rewards. Its fields are all optional
    /// and zero- or null-defaulted.
    /// </summary>
    private int _target_level = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "target_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int target_level {
      get { return _target_level; }
      set { _target_level = value; }
    }

    private long _target_point = default(long);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "target_point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long target_point {
      get { return _target_point; }
      set { _target_point = value; }
    }

    /// <summary>
    /// target_reward is a nested PBReward that is null unless it is set or read. It is written only
    /// when it is non-null.
    /// </summary>
    private PBReward _target_reward = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "target_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBReward target_reward {
      get { return _target_reward; }
      set { _target_reward = value; }
    }

    private int _alliance_gift = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "alliance_gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int alliance_gift {
      get { return _alliance_gift; }
      set { _alliance_gift = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventRewards")]
  [global::System.Serializable]
  public partial class S2CEventRewards : pb::IExtensible {
    /// <summary>
    /// Each S2CEventReward in this list becomes its own tag-1 submessage, in list order.
    /// </summary>
    private readonly scg::List<S2CEventReward> _rewards = new scg::List<S2CEventReward>();
    [global::ProtoBuf.ProtoMember(1, Name = "rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<S2CEventReward> rewards {
      get { return _rewards; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventRecords")]
  [global::System.Serializable]
  public partial class S2CEventRecords : pb::IExtensible {
    /// <summary>
    /// activityType is optional here, while each S2CEventRecord in the record list carries its own
    /// required activity_type. The two values are separate fields.
    /// </summary>
    private int _activityType = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "activityType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activityType {
      get { return _activityType; }
      set { _activityType = value; }
    }

    private readonly scg::List<S2CEventRecord> _record = new scg::List<S2CEventRecord>();
    [global::ProtoBuf.ProtoMember(2, Name = "record", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<S2CEventRecord> record {
      get { return _record; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventRecord")]
  [global::System.Serializable]
  public partial class S2CEventRecord : pb::IExtensible {
    /// <summary>
    /// activity_type and event_type are required, so they are always emitted, even as 0.
    /// </summary>
    private int _activity_type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "activity_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activity_type {
      get { return _activity_type; }
      set { _activity_type = value; }
    }

    private int _event_type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "event_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int event_type {
      get { return _event_type; }
      set { _event_type = value; }
    }

    /// <summary>
    /// event_time is an optional string that defaults to "". An empty value is not written.
    /// </summary>
    private string _event_time = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "event_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string event_time {
      get { return _event_time; }
      set { _event_time = value; }
    }

    /// <summary>
    /// ranking holds PBRanker entries appended during reading, in wire order.
    /// </summary>
    private readonly scg::List<PBRanker> _ranking = new scg::List<PBRanker>();
    [global::ProtoBuf.ProtoMember(4, Name = "ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBRanker> ranking {
      get { return _ranking; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CEventRanking")]
  [global::System.Serializable]
  public partial class S2CEventRanking : pb::IExtensible {
    /// <summary>
    /// eventId is required and always written. The ranking list that follows may be empty.
    /// </summary>
    private int _eventId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "eventId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eventId {
      get { return _eventId; }
      set { _eventId = value; }
    }

    private readonly scg::List<PBRanker> _ranking = new scg::List<PBRanker>();
    [global::ProtoBuf.ProtoMember(2, Name = "ranking", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBRanker> ranking {
      get { return _ranking; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CGotChargeReward")]
  [global::System.Serializable]
  public partial class S2CGotChargeReward : pb::IExtensible {
    /// <summary>
    /// The scalar fields of S2CGotChargeReward are optional, so zeros and empty strings are left
    /// off the wire, while rewards is a repeated list of PBReward under tag 3.
    /// </summary>
    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold {
      get { return _gold; }
      set { _gold = value; }
    }

    private int _box_type = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "box_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int box_type {
      get { return _box_type; }
      set { _box_type = value; }
    }

    /// <summary>
    /// Each PBReward in rewards is a separate length-delimited record with key byte (3 &lt;&lt; 3)
    /// | 2 = 26.
    /// </summary>
    private readonly scg::List<PBReward> _rewards = new scg::List<PBReward>();
    [global::ProtoBuf.ProtoMember(3, Name = "rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<PBReward> rewards {
      get { return _rewards; }
    }

    /// <summary>
    /// goodsid defaults to "", so an empty id is omitted and reads back as "".
    /// </summary>
    private string _goodsid = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "goodsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goodsid {
      get { return _goodsid; }
      set { _goodsid = value; }
    }

    /// <summary>
    /// mailId is a long and is omitted when it is 0.
    /// </summary>
    private long _mailId = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "mailId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long mailId {
      get { return _mailId; }
      set { _mailId = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name = "S2CRoleEquip")]
  [global::System.Serializable]
  public partial class S2CRoleEquip : pb::IExtensible {
    /// <summary>
    /// equipPanel is a get-only list that protobuf-net fills by appending entries during
    /// deserialization.
    /// </summary>
    private readonly scg::List<S2CEquipPanel> _equipPanel = new scg::List<S2CEquipPanel>();
    [global::ProtoBuf.ProtoMember(1, Name = "equipPanel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public scg::List<S2CEquipPanel> equipPanel {
      get { return _equipPanel; }
    }

    /// <summary>
    /// openGrid is a nested PBInts message that defaults to null. It is not written when it is
    /// null, and it stays null if field 2 is absent.
    /// </summary>
    private PBInts _openGrid = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "openGrid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBInts openGrid {
      get { return _openGrid; }
      set { _openGrid = value; }
    }

    /// <summary>
    /// As in every class here, this extension object preserves unknown fields between reading and
    /// re-serializing the same instance.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
