/*
 * Carries one march record as a protobuf-net message of 51 numbered fields: scalar ids, counts and
 * times, two PBPoint positions, strings, and four repeated lists. Every non-list member is
 * optional with a DefaultValue that matches its field initializer, so only members holding a
 * non-default value are written, and an absent field reads back as that default. The lists have no
 * setters, so the serializer fills the instances created here. Field numbers, not the Name
 * strings, identify data on the wire, so renaming a property keeps compatibility while renumbering
 * one breaks it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;
using System.Collections.Generic;

namespace net_pb {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"PBMarchInfo")]
  public partial class PBMarchInfo : pb::IExtensible
  {
    /// <summary>
    /// The field initializers below leave strings empty, points null and lists empty, so a fresh
    /// instance has every member at its default and serializes to an empty payload.
    /// </summary>
    public PBMarchInfo() {
    }
    
    /// <summary>
    /// Optional varint field: 0 equals the DefaultValue and is not written, so a reader cannot tell
    /// 0 from absent. For 300 the bytes are tag 0x08 then 0xAC 0x02, with the low seven bits first
    /// and the high bit marking that more bytes follow.
    /// </summary>
    private int _marchId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"marchId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchId
    {
      get { return _marchId; }
      set { _marchId = value; }
    }
    /// <summary>
    /// Same rules as marchId; a negative value is sign-extended and always takes ten varint bytes,
    /// so small non-negative numbers are far cheaper on the wire.
    /// </summary>
    private int _marchType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"marchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchType
    {
      get { return _marchType; }
      set { _marchType = value; }
    }
    /// <summary>
    /// Nested message with default null: a null origin is skipped when writing, and an absent field
    /// leaves it null after reading, so readers must check for null before using it.
    /// </summary>
    private PBPoint _origin;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"origin", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint origin
    {
      get { return _origin; }
      set { _origin = value; }
    }
    /// <summary>
    /// Follows the same null rules as origin; the two are independent, and either may be set
    /// without the other.
    /// </summary>
    private PBPoint _target;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBPoint target
    {
      get { return _target; }
      set { _target = value; }
    }
    /// <summary>
    /// 64-bit varint under tag byte 0x28 (field 5, wire type 0); values beyond the int range still
    /// fit, and 0 is omitted like the other defaults.
    /// </summary>
    private long _roleId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _heroLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroLevel
    {
      get { return _heroLevel; }
      set { _heroLevel = value; }
    }
    /// <summary>
    /// Initialized to string.Empty to match DefaultValue(""), so an empty name is not written and
    /// an absent one reads back as empty rather than null; non-empty text is sent as
    /// length-prefixed UTF-8.
    /// </summary>
    private string _heroName = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heroName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string heroName
    {
      get { return _heroName; }
      set { _heroName = value; }
    }
    /// <summary>
    /// Repeated field 8 with no setter: each entry is written as its own length-delimited record,
    /// and deserializing into an existing instance adds to this list instead of replacing it, so
    /// reusing an instance needs Clear first.
    /// </summary>
    private readonly List<PBIntKeyValue> _troop = new List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(8, Name=@"troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntKeyValue> troop
    {
      get { return _troop; }
    }

    /// <summary>
    /// Same append-on-read rule as troop; an empty list writes nothing and cannot be told apart
    /// from an absent one.
    /// </summary>
    private readonly List<PBReward> _rss = new List<PBReward>();
    [global::ProtoBuf.ProtoMember(9, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBReward> rss
    {
      get { return _rss; }
    }

    /// <summary>
    /// Plain int with no checks here; state and oldState are set separately, and nothing in this
    /// class keeps them in any relation.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// FixedSize float: a non-zero value always costs tag byte 0x5D (field 11, wire type 5) plus
    /// four bytes, whatever its magnitude; 0 is omitted.
    /// </summary>
    private float _curTime;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float curTime
    {
      get { return _curTime; }
      set { _curTime = value; }
    }
    /// <summary>
    /// Tag byte 0x65 (field 12, wire type 5) then four bytes; the class does not compare it with
    /// curTime.
    /// </summary>
    private float _targetTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float targetTime
    {
      get { return _targetTime; }
      set { _targetTime = value; }
    }
    private int _space;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"space", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int space
    {
      get { return _space; }
      set { _space = value; }
    }
    private int _rallyId;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }
    /// <summary>
    /// Field 15 is the last number here with a one-byte tag: (15 &lt;&lt; 3) | 5 gives 125, sent as
    /// 0x7D.
    /// </summary>
    private float _gathering;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"gathering", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float gathering
    {
      get { return _gathering; }
      set { _gathering = value; }
    }
    /// <summary>
    /// From field 16 on, tags need two bytes: (16 &lt;&lt; 3) | 5 gives 133, sent as 0x85 0x01, so
    /// this and every later non-default member costs one byte more than fields 1 to 15.
    /// </summary>
    private float _getCount;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"getCount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float getCount
    {
      get { return _getCount; }
      set { _getCount = value; }
    }
    private int _targetReinforceTroopCapacity;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"targetReinforceTroopCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetReinforceTroopCapacity
    {
      get { return _targetReinforceTroopCapacity; }
      set { _targetReinforceTroopCapacity = value; }
    }
    private int _rallyTroopCapacity;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"rallyTroopCapacity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyTroopCapacity
    {
      get { return _rallyTroopCapacity; }
      set { _rallyTroopCapacity = value; }
    }
    /// <summary>
    /// String members default to empty in the same way as heroName; a null assignment is also
    /// skipped on write, so the field reads back as empty on the other side.
    /// </summary>
    private string _originAllianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"originAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string originAllianceTag
    {
      get { return _originAllianceTag; }
      set { _originAllianceTag = value; }
    }
    /// <summary>
    /// targetUserId and targetRoleId are separate 64-bit varints; nothing here requires either to
    /// be set when the other is.
    /// </summary>
    private long _targetUserId;
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetUserId
    {
      get { return _targetUserId; }
      set { _targetUserId = value; }
    }
    private long _targetRoleId;
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"targetRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetRoleId
    {
      get { return _targetRoleId; }
      set { _targetRoleId = value; }
    }
    private string _targetRoleName = string.Empty;
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"targetRoleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetRoleName
    {
      get { return _targetRoleName; }
      set { _targetRoleName = value; }
    }
    private long _targetAllianceId;
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"targetAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long targetAllianceId
    {
      get { return _targetAllianceId; }
      set { _targetAllianceId = value; }
    }
    private string _targetAllianceTag = string.Empty;
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"targetAllianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceTag
    {
      get { return _targetAllianceTag; }
      set { _targetAllianceTag = value; }
    }
    /// <summary>
    /// Float at field 25: tag (25 &lt;&lt; 3) | 5 gives 205, sent as 0xCD 0x01, then four bytes, so
    /// 1.0 follows as 0x00 0x00 0x80 0x3F in little-endian order.
    /// </summary>
    private float _speed;
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float speed
    {
      get { return _speed; }
      set { _speed = value; }
    }
    private int _originAllianceRank;
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"originAllianceRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int originAllianceRank
    {
      get { return _originAllianceRank; }
      set { _originAllianceRank = value; }
    }
    private int _targetAllianceRank;
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"targetAllianceRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetAllianceRank
    {
      get { return _targetAllianceRank; }
      set { _targetAllianceRank = value; }
    }
    /// <summary>
    /// targetRssType and targetRssLevel are separate optional ints; the class does not check that
    /// one is set only together with the other.
    /// </summary>
    private int _targetRssType;
    [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"targetRssType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetRssType
    {
      get { return _targetRssType; }
      set { _targetRssType = value; }
    }
    private int _targetRssLevel;
    [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"targetRssLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int targetRssLevel
    {
      get { return _targetRssLevel; }
      set { _targetRssLevel = value; }
    }
    private string _icon = string.Empty;
    [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string icon
    {
      get { return _icon; }
      set { _icon = value; }
    }
    private string _avatar = string.Empty;
    [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string avatar
    {
      get { return _avatar; }
      set { _avatar = value; }
    }
    private int _airCraftId;
    [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"airCraftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int airCraftId
    {
      get { return _airCraftId; }
      set { _airCraftId = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// Signed like every int here, so a negative currentHp round-trips but takes ten varint bytes.
    /// </summary>
    private int _currentHp;
    [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"currentHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currentHp
    {
      get { return _currentHp; }
      set { _currentHp = value; }
    }

    /// <summary>
    /// Repeated PBIntPlaneInfo entries under field 35; like the other lists it is filled by
    /// appending, never reassigned.
    /// </summary>
    private readonly List<PBIntPlaneInfo> _plane = new List<PBIntPlaneInfo>();
    [global::ProtoBuf.ProtoMember(35, Name=@"plane", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntPlaneInfo> plane
    {
      get { return _plane; }
    }

    /// <summary>
    /// Uses the same element type as troop and is kept apart on the wire only by field number 36
    /// versus 8; swapping the numbers would route entries into the wrong list.
    /// </summary>
    private readonly List<PBIntKeyValue> _ship = new List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(36, Name=@"ship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBIntKeyValue> ship
    {
      get { return _ship; }
    }

    private int _pirateId;
    [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pirateId
    {
      get { return _pirateId; }
      set { _pirateId = value; }
    }
    private int _formationId;
    [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId
    {
      get { return _formationId; }
      set { _formationId = value; }
    }
    private int _command;
    [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"command", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int command
    {
      get { return _command; }
      set { _command = value; }
    }
    private string _originAllianceSymbol = string.Empty;
    [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"originAllianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string originAllianceSymbol
    {
      get { return _originAllianceSymbol; }
      set { _originAllianceSymbol = value; }
    }
    private string _targetAllianceSymbol = string.Empty;
    [global::ProtoBuf.ProtoMember(41, IsRequired = false, Name=@"targetAllianceSymbol", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceSymbol
    {
      get { return _targetAllianceSymbol; }
      set { _targetAllianceSymbol = value; }
    }
    /// <summary>
    /// pixelX and pixelY are independent four-byte floats; a point exactly at 0 on either axis
    /// sends nothing for that axis.
    /// </summary>
    private float _pixelX;
    [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"pixelX", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelX
    {
      get { return _pixelX; }
      set { _pixelX = value; }
    }
    private float _pixelY;
    [global::ProtoBuf.ProtoMember(43, IsRequired = false, Name=@"pixelY", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(default(float))]
    public float pixelY
    {
      get { return _pixelY; }
      set { _pixelY = value; }
    }
    private int _oldState;
    [global::ProtoBuf.ProtoMember(44, IsRequired = false, Name=@"oldState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int oldState
    {
      get { return _oldState; }
      set { _oldState = value; }
    }
    private int _scoutType;
    [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"scoutType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int scoutType
    {
      get { return _scoutType; }
      set { _scoutType = value; }
    }
    /// <summary>
    /// A createTime of 1000 encodes as 0xE8 0x07 after the two-byte tag 0xF0 0x02, which is (46
    /// &lt;&lt; 3) | 0 = 368.
    /// </summary>
    private int _createTime;
    [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name=@"createTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int createTime
    {
      get { return _createTime; }
      set { _createTime = value; }
    }
    /// <summary>
    /// power is a 64-bit varint, so totals beyond 2,147,483,647 fit here, though they would not fit
    /// in the int members.
    /// </summary>
    private long _power;
    [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long power
    {
      get { return _power; }
      set { _power = value; }
    }
    private long _originAllianceId;
    [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name=@"originAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long originAllianceId
    {
      get { return _originAllianceId; }
      set { _originAllianceId = value; }
    }
    private int _fightId;
    [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name=@"fightId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fightId
    {
      get { return _fightId; }
      set { _fightId = value; }
    }
    private string _targetAllianceName = string.Empty;
    [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"targetAllianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string targetAllianceName
    {
      get { return _targetAllianceName; }
      set { _targetAllianceName = value; }
    }
    /// <summary>
    /// Highest field number in the message: tag (51 &lt;&lt; 3) | 0 = 408 is sent as 0x98 0x03; a
    /// new member needs a number not already used here, since two members on one number would
    /// collide.
    /// </summary>
    private int _cMsg;
    [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"cMsg", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cMsg
    {
      get { return _cMsg; }
      set { _cMsg = value; }
    }
    /// <summary>
    /// Holds fields whose numbers match no member above; Extensible.GetExtensionObject creates it
    /// only when createIfMissing is true, and protobuf-net writes the kept data back on the next
    /// serialize, so unknown fields survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
