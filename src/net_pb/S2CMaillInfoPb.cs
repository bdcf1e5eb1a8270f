/*
 * Plain protobuf-net message contracts for a server-to-client mail entry and the attachment
 * records it can carry; they hold data and have no logic beyond property storage. S2CMaillInfo is
 * the outer message, and its accessory field holds an S2CAccessory. That accessory's optional
 * sub-messages, such as S2CFightMail, S2CWatchMail or S2CActivityRewards, nest further down to
 * S2CTeam and S2CDefendFormation. The serializer reads and writes each property by its ProtoMember
 * tag number and appends repeated fields into lists that every instance creates up front. Tags it
 * does not recognise go into a per-instance extension object. Instances share no state, and each
 * one is a mutable bag filled either by the serializer or by caller code.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace net_pb
{
    /// <summary>
    /// Top-level mail record with tags 1 to 25. The tag number is the wire identity of each
    /// property, so renumbering or reusing a tag breaks compatibility with peers built from the
    /// same schema, while renaming only the C# property leaves the bytes unchanged.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CMaillInfo")]
    public class S2CMaillInfo : IExtensible
    {
        /// <summary>
        /// Parameterless constructor that the serializer can use to create instances. The field
        /// initializers run with it, so optional fields already hold their declared defaults before
        /// any bytes are read.
        /// </summary>
        public S2CMaillInfo() {}
        
        /// <summary>
        /// Required tags like this one are written even when they hold the default, so an id of 0
        /// still appears on the wire. TwosComplement is a plain varint: 5 costs one byte, but any
        /// negative value costs ten.
        /// </summary>
        private long _id;
        [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Optional with DefaultValue(0). protobuf-net skips writing it while it is 0, and a
        /// message without tag 3 leaves the initializer's 0 in place, so a reader cannot tell 0
        /// from absent.
        /// </summary>
        private int _branch_type = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name=@"branch_type", DataFormat = DataFormat.TwosComplement)]
        public int branch_type
        {
            get { return _branch_type; }
            set { _branch_type = value; }
        }
        /// <summary>
        /// Required string with no initializer: it stays null on a fresh instance until it is
        /// assigned or read from a message that carries tag 4.
        /// </summary>
        private string _from;
        [ProtoMember(4, IsRequired = true, Name=@"from", DataFormat = DataFormat.Default)]
        public string from
        {
            get { return _from; }
            set { _from = value; }
        }
        /// <summary>
        /// Optional 64-bit value that is left off the wire while 0; a reader that gets no tag 5
        /// sees 0.
        /// </summary>
        private long _fromer_id = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(5, IsRequired = false, Name=@"fromer_id", DataFormat = DataFormat.TwosComplement)]
        public long fromer_id
        {
            get { return _fromer_id; }
            set { _fromer_id = value; }
        }
        /// <summary>
        /// The initializer and DefaultValue must stay equal. An empty avatar is not sent, and the
        /// reader rebuilds it from the initializer, so both sides see an empty string. If the two
        /// differed, a value equal to DefaultValue would not be sent and would come back as the
        /// initializer's value instead.
        /// </summary>
        private string _from_avatar = string.Empty;
        [DefaultValue("")]
        [ProtoMember(6, IsRequired = false, Name=@"from_avatar", DataFormat = DataFormat.Default)]
        public string from_avatar
        {
            get { return _from_avatar; }
            set { _from_avatar = value; }
        }
        private string _from_alliance = string.Empty;
        [DefaultValue("")]
        [ProtoMember(7, IsRequired = false, Name=@"from_alliance", DataFormat = DataFormat.Default)]
        public string from_alliance
        {
            get { return _from_alliance; }
            set { _from_alliance = value; }
        }
        /// <summary>
        /// Required like from, with no initializer, so title is null until it is set or read.
        /// </summary>
        private string _title;
        [ProtoMember(8, IsRequired = true, Name=@"title", DataFormat = DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _content;
        [ProtoMember(9, IsRequired = true, Name=@"content", DataFormat = DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }
        private int _state;
        [ProtoMember(10, IsRequired = true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private int _mark;
        [ProtoMember(11, IsRequired = true, Name=@"mark", DataFormat = DataFormat.TwosComplement)]
        public int mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        /// <summary>
        /// Stored as a 32-bit signed value. Unlike the long tags such as id, anything above
        /// 2,147,483,647 cannot be held here.
        /// </summary>
        private int _time;
        [ProtoMember(12, IsRequired = true, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        public int time
        {
            get { return _time; }
            set { _time = value; }
        }
        /// <summary>
        /// Same empty-string default pattern as from_avatar: an empty recipient is omitted and
        /// arrives as an empty string.
        /// </summary>
        private string _to = string.Empty;
        [DefaultValue("")]
        [ProtoMember(13, IsRequired = false, Name=@"to", DataFormat = DataFormat.Default)]
        public string to
        {
            get { return _to; }
            set { _to = value; }
        }
        private long _to_id = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(14, IsRequired = false, Name=@"to_id", DataFormat = DataFormat.TwosComplement)]
        public long to_id
        {
            get { return _to_id; }
            set { _to_id = value; }
        }
        /// <summary>
        /// Optional int left off the wire while 0.
        /// </summary>
        private int _send = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(15, IsRequired = false, Name=@"send", DataFormat = DataFormat.TwosComplement)]
        public int send
        {
            get { return _send; }
            set { _send = value; }
        }
        /// <summary>
        /// Optional string tag 16. An empty value is not transmitted, so a reader always gets at
        /// least an empty string, never null, unless a caller assigns null.
        /// </summary>
        private string _reportType = string.Empty;
        [DefaultValue("")]
        [ProtoMember(16, IsRequired = false, Name=@"reportType", DataFormat = DataFormat.Default)]
        public string reportType
        {
            get { return _reportType; }
            set { _reportType = value; }
        }
        private string _subTitle = string.Empty;
        [DefaultValue("")]
        [ProtoMember(17, IsRequired = false, Name=@"subTitle", DataFormat = DataFormat.Default)]
        public string subTitle
        {
            get { return _subTitle; }
            set { _subTitle = value; }
        }
        /// <summary>
        /// Nested message that is omitted from the wire while null. A mail without tag 18
        /// deserializes with accessory still null, so readers must check it before reaching into
        /// the attachment sub-messages.
        /// </summary>
        private S2CAccessory _accessory = null;
        [DefaultValue(null)]
        [ProtoMember(18, IsRequired = false, Name=@"accessory", DataFormat = DataFormat.Default)]
        public S2CAccessory accessory
        {
            get { return _accessory; }
            set { _accessory = value; }
        }
        /// <summary>
        /// Booleans go out as a one-byte varint 0 or 1, and false is skipped because it matches
        /// DefaultValue, so false and absent look the same to the reader.
        /// </summary>
        private bool _need_change = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(19, IsRequired = false, Name=@"need_change", DataFormat = DataFormat.Default)]
        public bool need_change
        {
            get { return _need_change; }
            set { _need_change = value; }
        }
        private int _group = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(20, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        public int group
        {
            get { return _group; }
            set { _group = value; }
        }
        /// <summary>
        /// Optional 64-bit tag 21, omitted while 0. The name is kept as is; its values are not
        /// interpreted by this class.
        /// </summary>
        private long _arg = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(21, IsRequired = false, Name=@"arg", DataFormat = DataFormat.TwosComplement)]
        public long arg
        {
            get { return _arg; }
            set { _arg = value; }
        }
        private string _to_avatar = string.Empty;
        [DefaultValue("")]
        [ProtoMember(22, IsRequired = false, Name=@"to_avatar", DataFormat = DataFormat.Default)]
        public string to_avatar
        {
            get { return _to_avatar; }
            set { _to_avatar = value; }
        }
        private bool _button_state = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(23, IsRequired = false, Name=@"button_state", DataFormat = DataFormat.Default)]
        public bool button_state
        {
            get { return _button_state; }
            set { _button_state = value; }
        }
        /// <summary>
        /// Same bool pattern as need_change: only true is ever written.
        /// </summary>
        private bool _have_reward = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(24, IsRequired = false, Name=@"have_reward", DataFormat = DataFormat.Default)]
        public bool have_reward
        {
            get { return _have_reward; }
            set { _have_reward = value; }
        }
        /// <summary>
        /// Read-only reference: the list exists from construction and is never replaced, so callers
        /// add to it rather than assign it, and deserialization appends each tag-25 entry in wire
        /// order. An empty list writes nothing. The @ prefix is needed only because params is a C#
        /// keyword.
        /// </summary>
        private readonly List<string> _params = new List<string>();
        [ProtoMember(25, Name=@"params", DataFormat = DataFormat.Default)]
        public List<string> @params
        {
            get { return _params; }
        }
  
        /// <summary>
        /// Holds tags this contract does not declare. Extensible.GetExtensionObject creates it
        /// lazily, only when createIfMissing is true, so unknown fields from a peer with a wider
        /// schema can be kept and written back out. It stays null for messages that have none.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference and
        /// does not show up among the class's own public members.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Attachment container whose eleven optional tags each hold a different sub-message. Nothing
    /// in this class limits how many are set at once, so a reader has to check each one for null.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAccessory")]
    public class S2CAccessory : IExtensible
    {
        public S2CAccessory() {}
        
        /// <summary>
        /// Each member of this class follows the same pattern: a null sub-message is not written,
        /// and it is still null after reading a message that lacks its tag.
        /// </summary>
        private S2CActivityRewards _rewards = null;
        [DefaultValue(null)]
        [ProtoMember(1, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        public S2CActivityRewards rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }
        private S2CResourceGath _gath = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name=@"gath", DataFormat = DataFormat.Default)]
        public S2CResourceGath gath
        {
            get { return _gath; }
            set { _gath = value; }
        }
        private S2CTransport _transport = null;
        [DefaultValue(null)]
        [ProtoMember(3, IsRequired = false, Name=@"transport", DataFormat = DataFormat.Default)]
        public S2CTransport transport
        {
            get { return _transport; }
            set { _transport = value; }
        }
        private S2CFightMail _fightMail = null;
        [DefaultValue(null)]
        [ProtoMember(4, IsRequired = false, Name=@"fightMail", DataFormat = DataFormat.Default)]
        public S2CFightMail fightMail
        {
            get { return _fightMail; }
            set { _fightMail = value; }
        }
        private S2CBeWatch _beWatch = null;
        [DefaultValue(null)]
        [ProtoMember(5, IsRequired = false, Name=@"beWatch", DataFormat = DataFormat.Default)]
        public S2CBeWatch beWatch
        {
            get { return _beWatch; }
            set { _beWatch = value; }
        }
        private S2CWatchMail _watchMail = null;
        [DefaultValue(null)]
        [ProtoMember(6, IsRequired = false, Name=@"watchMail", DataFormat = DataFormat.Default)]
        public S2CWatchMail watchMail
        {
            get { return _watchMail; }
            set { _watchMail = value; }
        }
        private PBPoint _point = null;
        [DefaultValue(null)]
        [ProtoMember(7, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        private PBStringKeyValue _name = null;
        [DefaultValue(null)]
        [ProtoMember(8, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        public PBStringKeyValue name
        {
            get { return _name; }
            set { _name = value; }
        }
        private PBInt _count = null;
        [DefaultValue(null)]
        [ProtoMember(9, IsRequired = false, Name=@"count", DataFormat = DataFormat.Default)]
        public PBInt count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// The capitalised property name differs from its siblings, but the wire uses only tag 10,
        /// so the casing has no effect on the bytes.
        /// </summary>
        private S2CAllianceInviteMail _Invite = null;
        [DefaultValue(null)]
        [ProtoMember(10, IsRequired = false, Name=@"Invite", DataFormat = DataFormat.Default)]
        public S2CAllianceInviteMail Invite
        {
            get { return _Invite; }
            set { _Invite = value; }
        }
        private S2CMiniWonderMail _miniWonder = null;
        [DefaultValue(null)]
        [ProtoMember(11, IsRequired = false, Name=@"miniWonder", DataFormat = DataFormat.Default)]
        public S2CMiniWonderMail miniWonder
        {
            get { return _miniWonder; }
            set { _miniWonder = value; }
        }
  
        /// <summary>
        /// Per-instance store for unknown tags, created on demand, as in S2CMaillInfo.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Two repeated tags. Nothing here links entry n of idPoint to entry n of rewards, so any such
    /// pairing is up to the caller; each list fills in wire order.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CMiniWonderMail")]
    public class S2CMiniWonderMail : IExtensible
    {
        public S2CMiniWonderMail() {}
        
        /// <summary>
        /// Read-only list created with the instance; deserializing into an existing object appends
        /// to whatever entries it already holds.
        /// </summary>
        private readonly List<PBArg3> _idPoint = new List<PBArg3>();
        [ProtoMember(1, Name=@"idPoint", DataFormat = DataFormat.Default)]
        public List<PBArg3> idPoint
        {
            get { return _idPoint; }
        }
      
        private readonly List<PBReward> _rewards = new List<PBReward>();
        [ProtoMember(2, Name=@"rewards", DataFormat = DataFormat.Default)]
        public List<PBReward> rewards
        {
            get { return _rewards; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// All four tags are optional. An empty string or 0 is not transmitted, so an invite that
    /// carries no alliance data reads back as allianceId 0 and empty strings.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceInviteMail")]
    public class S2CAllianceInviteMail : IExtensible
    {
        public S2CAllianceInviteMail() {}
        
        private string _roleName = string.Empty;
        [DefaultValue("")]
        [ProtoMember(1, IsRequired = false, Name=@"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }
        /// <summary>
        /// 64-bit id sent as a varint; omitted while 0.
        /// </summary>
        private long _allianceId = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(2, IsRequired = false, Name=@"allianceId", DataFormat = DataFormat.TwosComplement)]
        public long allianceId
        {
            get { return _allianceId; }
            set { _allianceId = value; }
        }
        private string _allianceName = string.Empty;
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name=@"allianceName", DataFormat = DataFormat.Default)]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        private string _allianceTag = string.Empty;
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name=@"allianceTag", DataFormat = DataFormat.Default)]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }
  
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Pairs a 64-bit role id with an optional point. point stays null when tag 2 is absent, and
    /// roleId reads as 0 when tag 1 is absent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceMemberPoint")]
    public class S2CAllianceMemberPoint : IExtensible
    {
        public S2CAllianceMemberPoint() {}
        
        private long _roleId = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public long roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }
        /// <summary>
        /// Null by default and skipped on write while null.
        /// </summary>
        private PBPoint _point = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Holds only a reward list. An empty list produces a message with no fields, which still
    /// deserializes to an instance whose list is empty rather than null.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CDeliverReward")]
    public class S2CDeliverReward : IExtensible
    {
        public S2CDeliverReward() {}
        
        private readonly List<PBReward> _rewards = new List<PBReward>();
        [ProtoMember(1, Name=@"rewards", DataFormat = DataFormat.Default)]
        public List<PBReward> rewards
        {
            get { return _rewards; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Reward payload that mixes repeated and scalar tags. Every scalar here is optional with
    /// default 0, so only non-zero values travel.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CActivityRewards")]
    public class S2CActivityRewards : IExtensible
    {
        public S2CActivityRewards() {}
        
        private readonly List<PBReward> _rewards = new List<PBReward>();
        [ProtoMember(1, Name=@"rewards", DataFormat = DataFormat.Default)]
        public List<PBReward> rewards
        {
            get { return _rewards; }
        }
      
        /// <summary>
        /// Repeated ints without IsPacked: each element is written as its own tag and varint pair.
        /// Three gifts 1, 2 and 3 take six bytes, one tag byte and one value byte each.
        /// </summary>
        private readonly List<int> _gifts = new List<int>();
        [ProtoMember(2, Name=@"gifts", DataFormat = DataFormat.TwosComplement)]
        public List<int> gifts
        {
            get { return _gifts; }
        }

        private long _arg = default(long);
        [DefaultValue(default(long))]
        [ProtoMember(3, IsRequired = false, Name=@"arg", DataFormat = DataFormat.TwosComplement)]
        public long arg
        {
            get { return _arg; }
            set { _arg = value; }
        }
        /// <summary>
        /// Optional int, omitted while 0.
        /// </summary>
        private int _pirate = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name=@"pirate", DataFormat = DataFormat.TwosComplement)]
        public int pirate
        {
            get { return _pirate; }
            set { _pirate = value; }
        }
        private int _activityType = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"activityType", DataFormat = DataFormat.TwosComplement)]
        public int activityType
        {
            get { return _activityType; }
            set { _activityType = value; }
        }
        private int _eventType = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(6, IsRequired = false, Name=@"eventType", DataFormat = DataFormat.TwosComplement)]
        public int eventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }
        /// <summary>
        /// Same lazily created extension store as the other contracts.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Mixes required and optional tags. point and name are required and have no initializer, while
    /// the lists and remaining scalars default to empty or zero.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CWatchMail")]
    public class S2CWatchMail : IExtensible
    {
        public S2CWatchMail() {}
        
        private PBRewardList _rewards = null;
        [DefaultValue(null)]
        [ProtoMember(1, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        public PBRewardList rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }
        private S2CDefendFormation _defend = null;
        [DefaultValue(null)]
        [ProtoMember(2, IsRequired = false, Name=@"defend", DataFormat = DataFormat.Default)]
        public S2CDefendFormation defend
        {
            get { return _defend; }
            set { _defend = value; }
        }
        /// <summary>
        /// ship and ship_help are separate repeated tags 3 and 4, each appended in its own wire
        /// order; entries are not merged between them.
        /// </summary>
        private readonly List<S2CGridWarShip> _ship = new List<S2CGridWarShip>();
        [ProtoMember(3, Name=@"ship", DataFormat = DataFormat.Default)]
        public List<S2CGridWarShip> ship
        {
            get { return _ship; }
        }
      
        private readonly List<S2CGridWarShip> _ship_help = new List<S2CGridWarShip>();
        [ProtoMember(4, Name=@"ship_help", DataFormat = DataFormat.Default)]
        public List<S2CGridWarShip> ship_help
        {
            get { return _ship_help; }
        }

        /// <summary>
        /// Optional int, omitted while 0.
        /// </summary>
        private int _watch_level = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(5, IsRequired = false, Name=@"watch_level", DataFormat = DataFormat.TwosComplement)]
        public int watch_level
        {
            get { return _watch_level; }
            set { _watch_level = value; }
        }
        /// <summary>
        /// Required sub-message with no initializer and no DefaultValue, unlike the optional
        /// PBPoint members elsewhere; it is null on an instance until it is assigned or read.
        /// </summary>
        private PBPoint _point;
        [ProtoMember(6, IsRequired = true, Name=@"point", DataFormat = DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }
        private string _name;
        [ProtoMember(7, IsRequired = true, Name=@"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Optional string tag 8, kept under its existing name; omitted while empty.
        /// </summary>
        private string _aliance_tag = string.Empty;
        [DefaultValue("")]
        [ProtoMember(8, IsRequired = false, Name=@"aliance_tag", DataFormat = DataFormat.Default)]
        public string aliance_tag
        {
            get { return _aliance_tag; }
            set { _aliance_tag = value; }
        }
        /// <summary>
        /// Optional bool, written only when true.
        /// </summary>
        private bool _is_wonder = default(bool);
        [DefaultValue(default(bool))]
        [ProtoMember(9, IsRequired = false, Name=@"is_wonder", DataFormat = DataFormat.Default)]
        public bool is_wonder
        {
            get { return _is_wonder; }
            set { _is_wonder = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Formation record with three optional ints and two repeated tags; a reader gets 0 for any int
    /// whose tag is missing.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CDefendFormation")]
    public class S2CDefendFormation : IExtensible
    {
        public S2CDefendFormation() {}
        
        private int _infoId = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name=@"infoId", DataFormat = DataFormat.TwosComplement)]
        public int infoId
        {
            get { return _infoId; }
            set { _infoId = value; }
        }
        private int _level = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        /// <summary>
        /// 32-bit signed value sent as a varint; a negative value would cost ten bytes on the wire.
        /// </summary>
        private int _currentHp = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(3, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.TwosComplement)]
        public int currentHp
        {
            get { return _currentHp; }
            set { _currentHp = value; }
        }
        /// <summary>
        /// Read-only list of tag-4 entries, created up front and appended to in wire order.
        /// </summary>
        private readonly List<PBIntPlaneInfo> _battlePlane = new List<PBIntPlaneInfo>();
        [ProtoMember(4, Name=@"battlePlane", DataFormat = DataFormat.Default)]
        public List<PBIntPlaneInfo> battlePlane
        {
            get { return _battlePlane; }
        }
      
        /// <summary>
        /// Same ship element type as S2CWatchMail uses, here under tag 5.
        /// </summary>
        private readonly List<S2CGridWarShip> _ship = new List<S2CGridWarShip>();
        [ProtoMember(5, Name=@"ship", DataFormat = DataFormat.Default)]
        public List<S2CGridWarShip> ship
        {
            get { return _ship; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Two required name strings followed by two optional tag strings. The required ones start
    /// null; the optional ones start empty and are not sent while empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CBeWatch")]
    public class S2CBeWatch : IExtensible
    {
        public S2CBeWatch() {}
        
        /// <summary>
        /// Required string with no initializer, null until set or read.
        /// </summary>
        private string _watcher_name;
        [ProtoMember(1, IsRequired = true, Name=@"watcher_name", DataFormat = DataFormat.Default)]
        public string watcher_name
        {
            get { return _watcher_name; }
            set { _watcher_name = value; }
        }
        private string _be_watcher_name;
        [ProtoMember(2, IsRequired = true, Name=@"be_watcher_name", DataFormat = DataFormat.Default)]
        public string be_watcher_name
        {
            get { return _be_watcher_name; }
            set { _be_watcher_name = value; }
        }
        /// <summary>
        /// Same empty-string default pattern: omitted while empty and rebuilt as empty on read.
        /// </summary>
        private string _watcher_alliance_tag = string.Empty;
        [DefaultValue("")]
        [ProtoMember(3, IsRequired = false, Name=@"watcher_alliance_tag", DataFormat = DataFormat.Default)]
        public string watcher_alliance_tag
        {
            get { return _watcher_alliance_tag; }
            set { _watcher_alliance_tag = value; }
        }
        private string _be_watcher_alliance_tag = string.Empty;
        [DefaultValue("")]
        [ProtoMember(4, IsRequired = false, Name=@"be_watcher_alliance_tag", DataFormat = DataFormat.Default)]
        public string be_watcher_alliance_tag
        {
            get { return _be_watcher_alliance_tag; }
            set { _be_watcher_alliance_tag = value; }
        }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Three required tags and one optional tag. attacker and defenser are separate S2CTeam
    /// instances with no initializer, so both are null until assigned or read.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFightMail")]
    public class S2CFightMail : IExtensible
    {
        public S2CFightMail() {}
        
        private S2CTeam _attacker;
        [ProtoMember(1, IsRequired = true, Name=@"attacker", DataFormat = DataFormat.Default)]
        public S2CTeam attacker
        {
            get { return _attacker; }
            set { _attacker = value; }
        }
        private S2CTeam _defenser;
        [ProtoMember(2, IsRequired = true, Name=@"defenser", DataFormat = DataFormat.Default)]
        public S2CTeam defenser
        {
            get { return _defenser; }
            set { _defenser = value; }
        }
        /// <summary>
        /// Required int that is always written, even when 0; this class does not interpret its
        /// values.
        /// </summary>
        private int _attackOrdefen;
        [ProtoMember(3, IsRequired = true, Name=@"attackOrdefen", DataFormat = DataFormat.TwosComplement)]
        public int attackOrdefen
        {
            get { return _attackOrdefen; }
            set { _attackOrdefen = value; }
        }

        /// <summary>
        /// Optional int, omitted while 0, so a reader cannot tell 0 from absent.
        /// </summary>
        private int _fightId = default(int);
        [DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name=@"fightId", DataFormat = DataFormat.TwosComplement)]
        public int fightId
        {
            get { return _fightId; }
            set { _fightId = value; }
        }
    
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    /// <summary>
    /// Team record: a required leader plus a repeated helper list. The leader starts null, and the
    /// list starts empty and is never replaced.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTeam")]
    public class S2CTeam : IExtensible
    {
        public S2CTeam() {}
        
        /// <summary>
        /// Required sub-message with no initializer, null until assigned or read.
        /// </summary>
        private S2CFightFighter _leader;
        [ProtoMember(1, IsRequired = true, Name=@"leader", DataFormat = DataFormat.Default)]
        public S2CFightFighter leader
        {
            get { return _leader; }
            set { _leader = value; }
        }
        /// <summary>
        /// Read-only list; deserialization appends tag-2 entries in wire order, and an empty list
        /// writes nothing.
        /// </summary>
        private readonly List<S2CFightHelper> _helper = new List<S2CFightHelper>();
        [ProtoMember(2, Name=@"helper", DataFormat = DataFormat.Default)]
        public List<S2CFightHelper> helper
        {
            get { return _helper; }
        }

        /// <summary>
        /// Unknown-tag store, created only when the serializer asks for it.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
