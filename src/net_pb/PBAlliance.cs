/*
 * Message classes for the game protocol, serialized through protobuf-net. Each scalar field has a
 * private backing field and a property tagged with a field number, and encoding depends on those
 * numbers, not on member names. List fields are read-only and filled in place by the deserializer.
 * A field left at its DefaultValue is not written, and fields the decoder does not recognise are
 * kept in each class's extension object, so a message sent on unchanged still carries them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// The encoding depends on the field numbers 1 to 5 below; renumbering a member breaks
    /// agreement with the other side.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SAllianceHelpTime")]
    public class C2SAllianceHelpTime : IExtensible {
        /// <summary>
        /// Starts at 0, which equals its DefaultValue, so an unset role_id is left out of the
        /// encoded bytes and reads back as 0.
        /// </summary>
        private long _role_id = default(long);
        /// <summary>
        /// TwosComplement writes a plain varint: a small positive value takes one byte, while any
        /// negative long takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        /// <summary>
        /// Int fields follow the same rule, so after decoding a value of 0 cannot be told apart
        /// from a missing field.
        /// </summary>
        private int _queue_type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"queue_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int queue_type { get { return _queue_type; } set { _queue_type = value; } }

        private int _index = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int index { get { return _index; } set { _index = value; } }

        private long _user_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id { get { return _user_id; } set { _user_id = value; } }

        /// <summary>
        /// Field numbers belong to each class alone: opt_type is 5 here, 1 in C2SAllianceOperate
        /// and 2 in S2CAllianceOperate.
        /// </summary>
        private int _opt_type = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"opt_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt_type { get { return _opt_type; } set { _opt_type = value; } }

        /// <summary>
        /// Holds the fields the decoder did not recognise; protobuf-net creates it on first need by
        /// asking with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// An explicit interface member, so it is reached only through IExtensible;
        /// Extensible.GetExtensionObject fills the field through the ref when it creates the
        /// object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Seven optional fields numbered 1 to 7; strings and nested messages are written with a length
    /// prefix.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SAllianceOperate")]
    public class C2SAllianceOperate : IExtensible {
        private int _opt_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"opt_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt_type { get { return _opt_type; } set { _opt_type = value; } }

        private long _be_operated_role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"be_operated_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long be_operated_role_id { get { return _be_operated_role_id; } set { _be_operated_role_id = value; } }

        /// <summary>
        /// Strings start empty, matching DefaultValue "", so an empty string is not sent and a
        /// missing field decodes as empty rather than null.
        /// </summary>
        private string _extend1 = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"extend1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extend1 { get { return _extend1; } set { _extend1 = value; } }

        /// <summary>
        /// extend2 is field 4 here, while S2CAllianceOperate uses 4 for its extend1.
        /// </summary>
        private string _extend2 = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"extend2", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extend2 { get { return _extend2; } set { _extend2 = value; } }

        /// <summary>
        /// A nested message starts as null and is written only once set; a non-null but empty
        /// PBPlayerInfo is still sent as a zero-length entry.
        /// </summary>
        private PBPlayerInfo _player = null;
        [ProtoMember(5, IsRequired = false, Name=@"player", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPlayerInfo player { get { return _player; } set { _player = value; } }

        private string _name = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// Follows the same rule as player: null is left out, and any set value is written as a
        /// nested record under field 7.
        /// </summary>
        private PBPoint _towerPoint = null;
        [ProtoMember(7, IsRequired = false, Name=@"towerPoint", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint towerPoint { get { return _towerPoint; } set { _towerPoint = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Fields run from 1 to 21 without gaps, so a new member needs a number above 21 to avoid
    /// clashing with the existing ones.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAlliance")]
    public class PBAlliance : IExtensible {
        /// <summary>
        /// id and role_id are 64-bit, so values beyond the int range come back unchanged after a
        /// round trip.
        /// </summary>
        private long _id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id { get { return _id; } set { _id = value; } }

        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        /// <summary>
        /// Nested point under field 3; when null it is left out entirely, and a decoded message
        /// without it keeps null here.
        /// </summary>
        private PBPoint _towerPoint = null;
        [ProtoMember(3, IsRequired = false, Name=@"towerPoint", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint towerPoint { get { return _towerPoint; } set { _towerPoint = value; } }

        private int _country_id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"country_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int country_id { get { return _country_id; } set { _country_id = value; } }

        private string _tag = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string tag { get { return _tag; } set { _tag = value; } }

        private string _name = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private string _role_name = string.Empty;
        [ProtoMember(7, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name { get { return _role_name; } set { _role_name = value; } }

        /// <summary>
        /// power is a long while kills is an int, so kills holds at most 2147483647.
        /// </summary>
        private long _power = default(long);
        [ProtoMember(8, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long power { get { return _power; } set { _power = value; } }

        private int _gift_level = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"gift_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gift_level { get { return _gift_level; } set { _gift_level = value; } }

        private int _kills = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"kills", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kills { get { return _kills; } set { _kills = value; } }

        private string _symbol = string.Empty;
        [ProtoMember(11, IsRequired = false, Name=@"symbol", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string symbol { get { return _symbol; } set { _symbol = value; } }

        /// <summary>
        /// A read-only list: the deserializer adds to it in place, so callers add or clear items
        /// rather than assign a new list.
        /// </summary>
        private readonly List<PBAllianceMember> _members = new List<PBAllianceMember>();
        /// <summary>
        /// Repeated fields carry no DefaultValue; an empty list writes nothing, and because the
        /// field is not packed each member is written under its own field-12 tag.
        /// </summary>
        [ProtoMember(12, Name=@"members", DataFormat = DataFormat.Default)]
        public List<PBAllianceMember> members { get { return _members; } }

        private int _recruit_state = default(int);
        [ProtoMember(13, IsRequired = false, Name=@"recruit_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int recruit_state { get { return _recruit_state; } set { _recruit_state = value; } }

        /// <summary>
        /// members_num is a separate number from the members list, and this class does not tie them
        /// together, so their values can differ.
        /// </summary>
        private int _members_num = default(int);
        [ProtoMember(14, IsRequired = false, Name=@"members_num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int members_num { get { return _members_num; } set { _members_num = value; } }

        /// <summary>
        /// helps, and gifts below, follow the same rules as members: read-only, filled in place,
        /// and nothing written when empty.
        /// </summary>
        private readonly List<PBAllianceHelpInfo> _helps = new List<PBAllianceHelpInfo>();
        [ProtoMember(15, Name=@"helps", DataFormat = DataFormat.Default)]
        public List<PBAllianceHelpInfo> helps { get { return _helps; } }

        private readonly List<PBAllianceGift> _gifts = new List<PBAllianceGift>();
        [ProtoMember(16, Name=@"gifts", DataFormat = DataFormat.Default)]
        public List<PBAllianceGift> gifts { get { return _gifts; } }

        /// <summary>
        /// apply_list_count is only a number; this class holds no list behind it.
        /// </summary>
        private int _apply_list_count = default(int);
        [ProtoMember(17, IsRequired = false, Name=@"apply_list_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int apply_list_count { get { return _apply_list_count; } set { _apply_list_count = value; } }

        private string _introduction = string.Empty;
        [ProtoMember(18, IsRequired = false, Name=@"introduction", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string introduction { get { return _introduction; } set { _introduction = value; } }

        private long _gift_exp = default(long);
        [ProtoMember(19, IsRequired = false, Name=@"gift_exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long gift_exp { get { return _gift_exp; } set { _gift_exp = value; } }

        /// <summary>
        /// color is stored as a plain int, and no range is enforced here.
        /// </summary>
        private int _color = default(int);
        [ProtoMember(20, IsRequired = false, Name=@"color", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int color { get { return _color; } set { _color = value; } }

        /// <summary>
        /// total_comment_count is a separate int; this class holds no comment list to check it
        /// against.
        /// </summary>
        private int _total_comment_count = default(int);
        [ProtoMember(21, IsRequired = false, Name=@"total_comment_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_comment_count { get { return _total_comment_count; } set { _total_comment_count = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Seven optional fields, mostly text; any text left empty is not written.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAllianceComment")]
    public class PBAllianceComment : IExtensible {
        private string _avatar = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        /// <summary>
        /// save_alliance_id is a long, but create_time (field 7) is an int, so create_time holds at
        /// most 2147483647.
        /// </summary>
        private long _save_alliance_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"save_alliance_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long save_alliance_id { get { return _save_alliance_id; } set { _save_alliance_id = value; } }

        private string _save_alliance_tag = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"save_alliance_tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string save_alliance_tag { get { return _save_alliance_tag; } set { _save_alliance_tag = value; } }

        private string _save_alliance_name = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"save_alliance_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string save_alliance_name { get { return _save_alliance_name; } set { _save_alliance_name = value; } }

        private string _save_role_name = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"save_role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string save_role_name { get { return _save_role_name; } set { _save_role_name = value; } }

        private string _message = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"message", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string message { get { return _message; } set { _message = value; } }

        /// <summary>
        /// A negative create_time would be written as a ten-byte varint, like any negative int
        /// under TwosComplement.
        /// </summary>
        private int _create_time = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"create_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int create_time { get { return _create_time; } set { _create_time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// An event number with a creation time and a list of string parameters.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAllianceEvent")]
    public class PBAllianceEvent : IExtensible {
        private int _create_time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"create_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int create_time { get { return _create_time; } set { _create_time = value; } }

        private int _event_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"event_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int event_id { get { return _event_id; } set { _event_id = value; } }

        /// <summary>
        /// The field and wire name is params; the C# property uses @ because params is a keyword.
        /// </summary>
        private readonly List<string> _params = new List<string>();
        /// <summary>
        /// Each string is written as its own length-prefixed field-3 entry, in list order, and
        /// decoded back in the same order.
        /// </summary>
        [ProtoMember(3, Name=@"params", DataFormat = DataFormat.Default)]
        public List<string> @params { get { return _params; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no fields, so it encodes to zero bytes and anything the other side sends lands in
    /// the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAllianceListByPage")]
    public class PBAllianceListByPage : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Twelve optional fields; the same class fills PBAlliance.members and
    /// S2CAllianceMemberList.allianceMemberList.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAllianceMember")]
    public class PBAllianceMember : IExtensible {
        private long _role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        /// <summary>
        /// S2CAllianceRankChange has fields with the same names, rank, last_down_time and
        /// last_up_time, under the numbers 2 to 4 instead of 2, 11 and 12.
        /// </summary>
        private int _rank = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank { get { return _rank; } set { _rank = value; } }

        private long _power = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long power { get { return _power; } set { _power = value; } }

        private string _role_name = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name { get { return _role_name; } set { _role_name = value; } }

        /// <summary>
        /// Stays null when the other side leaves out field 5.
        /// </summary>
        private PBPoint _point = null;
        [ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private long _user_id = default(long);
        [ProtoMember(6, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id { get { return _user_id; } set { _user_id = value; } }

        private string _role_avatar = string.Empty;
        [ProtoMember(7, IsRequired = false, Name=@"role_avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_avatar { get { return _role_avatar; } set { _role_avatar = value; } }

        /// <summary>
        /// logout_time, join_time, last_down_time and last_up_time are all int, so each one stays
        /// within the 32-bit range.
        /// </summary>
        private int _logout_time = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"logout_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int logout_time { get { return _logout_time; } set { _logout_time = value; } }

        private int _join_time = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"join_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int join_time { get { return _join_time; } set { _join_time = value; } }

        /// <summary>
        /// kills is an int here just as in PBAlliance, so both cap at 2147483647.
        /// </summary>
        private int _kills = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"kills", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int kills { get { return _kills; } set { _kills = value; } }

        private int _last_down_time = default(int);
        [ProtoMember(11, IsRequired = false, Name=@"last_down_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_down_time { get { return _last_down_time; } set { _last_down_time = value; } }

        private int _last_up_time = default(int);
        [ProtoMember(12, IsRequired = false, Name=@"last_up_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_up_time { get { return _last_up_time; } set { _last_up_time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Also declares no fields; every field it receives is kept only in the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBFriendSearchAlliance")]
    public class PBFriendSearchAlliance : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Mixes scalar, repeated-number and nested-message fields, numbered 1 to 8.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBTowerStore")]
    public class PBTowerStore : IExtensible {
        private long _roleId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        /// <summary>
        /// endTime and beginTime are long, while marchId is an int.
        /// </summary>
        private long _endTime = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long endTime { get { return _endTime; } set { _endTime = value; } }

        /// <summary>
        /// Repeated longs without IsPacked are written one tag per id, so three ids produce three
        /// field-3 entries.
        /// </summary>
        private readonly List<long> _helpedRoles = new List<long>();
        [ProtoMember(3, Name=@"helpedRoles", DataFormat = DataFormat.TwosComplement)]
        public List<long> helpedRoles { get { return _helpedRoles; } }

        /// <summary>
        /// state starts at 0, which is also its default, so a state of 0 is never written.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private int _marchId = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"marchId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int marchId { get { return _marchId; } set { _marchId = value; } }

        private string _roleName = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"roleName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string roleName { get { return _roleName; } set { _roleName = value; } }

        private long _beginTime = default(long);
        [ProtoMember(7, IsRequired = false, Name=@"beginTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long beginTime { get { return _beginTime; } set { _beginTime = value; } }

        /// <summary>
        /// Each PBReward is written as its own length-prefixed field-8 record, in list order.
        /// </summary>
        private readonly List<PBReward> _res = new List<PBReward>();
        [ProtoMember(8, Name=@"res", DataFormat = DataFormat.Default)]
        public List<PBReward> res { get { return _res; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Numbered differently from C2SAllianceHelpTime: queue_type is 1 here but 2 there, and role_id
    /// is 3 here but 1 there.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceHelpTime")]
    public class S2CAllianceHelpTime : IExtensible {
        private int _queue_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"queue_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int queue_type { get { return _queue_type; } set { _queue_type = value; } }

        /// <summary>
        /// index is 2 here and 3 in the request, so bytes of one class decoded as the other put
        /// values under the wrong names.
        /// </summary>
        private int _index = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int index { get { return _index; } set { _index = value; } }

        private long _role_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a list of PBAllianceMember plus one role id and one role name.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceMemberList")]
    public class S2CAllianceMemberList : IExtensible {
        /// <summary>
        /// Each member is a length-prefixed PBAllianceMember record under field 1, in list order.
        /// </summary>
        private readonly List<PBAllianceMember> _allianceMemberList = new List<PBAllianceMember>();
        [ProtoMember(1, Name=@"allianceMemberList", DataFormat = DataFormat.Default)]
        public List<PBAllianceMember> allianceMemberList { get { return _allianceMemberList; } }

        /// <summary>
        /// A long field 2, independent of the members' own role_id values.
        /// </summary>
        private long _alliance_role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"alliance_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long alliance_role_id { get { return _alliance_role_id; } set { _alliance_role_id = value; } }

        private string _alliance_role_name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"alliance_role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string alliance_role_name { get { return _alliance_role_name; } set { _alliance_role_name = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Four fields; opt_type is field 2 here, unlike field 1 in C2SAllianceOperate.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceOperate")]
    public class S2CAllianceOperate : IExtensible {
        private long _be_opt_role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"be_opt_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long be_opt_role_id { get { return _be_opt_role_id; } set { _be_opt_role_id = value; } }

        private int _opt_type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"opt_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt_type { get { return _opt_type; } set { _opt_type = value; } }

        /// <summary>
        /// extend and extend1 are separate strings under fields 3 and 4, and both decode as empty
        /// when absent.
        /// </summary>
        private string _extend = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"extend", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extend { get { return _extend; } set { _extend = value; } }

        private string _extend1 = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"extend1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extend1 { get { return _extend1; } set { _extend1 = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Four fields for each change; since zeros are not written, a decoded 0 in any field may mean
    /// the sender left it out.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceRankChange")]
    public class S2CAllianceRankChange : IExtensible {
        private long _role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private int _rank = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank { get { return _rank; } set { _rank = value; } }

        /// <summary>
        /// These two int fields share their names with PBAllianceMember's fields 11 and 12 but are
        /// numbered 3 and 4 here.
        /// </summary>
        private int _last_down_time = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"last_down_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_down_time { get { return _last_down_time; } set { _last_down_time = value; } }

        private int _last_up_time = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"last_up_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_up_time { get { return _last_up_time; } set { _last_up_time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a list of rank changes so one message can carry several.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAllianceRankChangeList")]
    public class S2CAllianceRankChangeList : IExtensible {
        /// <summary>
        /// Created with the object, so it is never null; with no field-1 entries it is simply
        /// empty.
        /// </summary>
        private readonly List<S2CAllianceRankChange> _rank_change_list = new List<S2CAllianceRankChange>();
        [ProtoMember(1, Name=@"rank_change_list", DataFormat = DataFormat.Default)]
        public List<S2CAllianceRankChange> rank_change_list { get { return _rank_change_list; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no fields; decoding keeps any received data only in the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTower")]
    public class S2CTower : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
