/*
 * protobuf-net message contracts for chat, chat rooms, friends and rankings. Rooms are addressed
 * by a long chatRoom_id that C2SChat, C2SOptChatRoom and the S2CChatRoom types all carry at their
 * own tag numbers. S2CFriend gathers friend entries, received and sent applications, blocks and
 * chat records; S2CFriendChatLogin lists the same chat records on its own. Strings start as the
 * empty string and numbers and bools as zero, and since those defaults are declared, such values
 * are not written, so empty and absent read the same. As with the carrier contracts, each class
 * keeps unknown tags in an extension object for re-serialization.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Carries both a room id and a chatTo target as optional longs. Nothing in the class requires
    /// exactly one of them, and a receiver sees 0 for whichever was omitted.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SChat")]
    public class C2SChat : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Written as length-prefixed UTF-8. A five-character ASCII text costs key byte 0x12, which
        /// is (2 &lt;&lt; 3) | 2, then length byte 0x05 and five data bytes. An empty content is
        /// skipped entirely.
        /// </summary>
        private string _content = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string content { get { return _content; } set { _content = value; } }

        /// <summary>
        /// Longs use the same varint as ints: a room id of 300 encodes as 0xAC 0x02 after key byte
        /// 0x18.
        /// </summary>
        private long _chatRoom_id = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"chatRoom_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatRoom_id { get { return _chatRoom_id; } set { _chatRoom_id = value; } }

        /// <summary>
        /// chatTo is a separate long at tag 4. Setting it together with chatRoom_id sends both, and
        /// this class does not choose between them.
        /// </summary>
        private long _chatTo = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"chatTo", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatTo { get { return _chatTo; } set { _chatTo = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries display data alongside roleId. Its allianceTag sits at tag 3, while C2SInvite,
    /// S2CFriendApply and S2CFriendInfo use alliance_Tag at tags 4, 4 and 5. Code copying values
    /// between these types must map by property, not by tag.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SFriendBlock")]
    public class C2SFriendBlock : IExtensible {
        /// <summary>
        /// roleId 0 is not sent and reads back as 0, the same as an absent id.
        /// </summary>
        private long _roleId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        private string _name = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private string _allianceTag = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"allianceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceTag { get { return _allianceTag; } set { _allianceTag = value; } }

        private string _avatar = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private int _power = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int power { get { return _power; } set { _power = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Names its target by both role_id and user_id, each an optional long. Either one left at 0 is
    /// not sent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SInvite")]
    public class C2SInvite : IExtensible {
        /// <summary>
        /// Tag 1 here is role_id, whereas in S2CFriendApply tag 1 is invite_id. The two messages
        /// share only user_id at tag 2 and alliance_Tag at tag 4.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private long _user_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id { get { return _user_id; } set { _user_id = value; } }

        private string _name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private string _alliance_Tag = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"alliance_Tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string alliance_Tag { get { return _alliance_Tag; } set { _alliance_Tag = value; } }

        private string _avatar = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// opt_type and opt_role are plain values with no checks in this class. A 0 in either is
    /// indistinguishable from an absent field on the receiving side.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SOptChatRoom")]
    public class C2SOptChatRoom : IExtensible {
        private long _chatRoom_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"chatRoom_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatRoom_id { get { return _chatRoom_id; } set { _chatRoom_id = value; } }

        /// <summary>
        /// An int at tag 2, sandwiched between two longs; all three use the same varint wire type,
        /// so tag order alone distinguishes them.
        /// </summary>
        private int _opt_type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"opt_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt_type { get { return _opt_type; } set { _opt_type = value; } }

        private long _opt_role = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"opt_role", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long opt_role { get { return _opt_role; } set { _opt_role = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Like the other member-less contracts, keeps whatever it is given only in its extension
    /// object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBFriendSearchListDetailResp")]
    public class PBFriendSearchListDetailResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Typed code sees nothing after decoding; received fields live only in the extension object
    /// and are rewritten on serialization.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBPlayerList")]
    public class PBPlayerList : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBPlayerRanking")]
    public class PBPlayerRanking : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBPlayerRankingCresp")]
    public class PBPlayerRankingCresp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Room description with id, two strings and the caller's job. The strings start empty and are
    /// omitted from the wire while empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CChatRoomInfo")]
    public class S2CChatRoomInfo : IExtensible {
        private long _chatRoom_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"chatRoom_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatRoom_id { get { return _chatRoom_id; } set { _chatRoom_id = value; } }

        private string _name = "";
        [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private string _welcome = "";
        [ProtoMember(3, IsRequired = false, Name=@"welcome", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string welcome { get { return _welcome; } set { _welcome = value; } }

        // the role's place in the room: ChatroomLimit's 1 owner, 2 admin, 3 user, 4 banned
        private int _job = default(int);
        /// <summary>
        /// 0 is the default and is omitted. A sender that leaves job unset is therefore read as 0,
        /// which is none of the listed 1 to 4.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"job", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int job { get { return _job; } set { _job = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Room id plus its member list. A decoded instance always has a non-null member list, possibly
    /// empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CChatRoomMember")]
    public class S2CChatRoomMember : IExtensible {
        private long _chatRoom_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"chatRoom_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatRoom_id { get { return _chatRoom_id; } set { _chatRoom_id = value; } }

        /// <summary>
        /// Appended to during decoding. Reusing one instance for a second message mixes both rooms'
        /// members unless the list is cleared first.
        /// </summary>
        private readonly List<PBChatMember> _member = new List<PBChatMember>();
        [ProtoMember(2, Name=@"member", DataFormat = DataFormat.Default)]
        public List<PBChatMember> member { get { return _member; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Room id plus its message history under tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CChatRoomRecord")]
    public class S2CChatRoomRecord : IExtensible {
        private long _chatRoom_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"chatRoom_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chatRoom_id { get { return _chatRoom_id; } set { _chatRoom_id = value; } }

        /// <summary>
        /// Messages are kept in the order their tag-2 entries appear in the stream; nothing here
        /// sorts or deduplicates them.
        /// </summary>
        private readonly List<PBChatMessage> _message = new List<PBChatMessage>();
        [ProtoMember(2, Name=@"message", DataFormat = DataFormat.Default)]
        public List<PBChatMessage> message { get { return _message; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Five independent repeated fields, each a never-null list that decoding appends to.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFriend")]
    public class S2CFriend : IExtensible {
        private readonly List<S2CFriendInfo> _friendInfo = new List<S2CFriendInfo>();
        [ProtoMember(1, Name=@"friendInfo", DataFormat = DataFormat.Default)]
        public List<S2CFriendInfo> friendInfo { get { return _friendInfo; } }

        /// <summary>
        /// receive and send share the element type S2CFriendApply and differ only by tag, 2 versus
        /// 3. Swapping those tags would silently swap the lists rather than fail.
        /// </summary>
        private readonly List<S2CFriendApply> _receive = new List<S2CFriendApply>();
        [ProtoMember(2, Name=@"receive", DataFormat = DataFormat.Default)]
        public List<S2CFriendApply> receive { get { return _receive; } }

        private readonly List<S2CFriendApply> _send = new List<S2CFriendApply>();
        [ProtoMember(3, Name=@"send", DataFormat = DataFormat.Default)]
        public List<S2CFriendApply> send { get { return _send; } }

        private readonly List<S2CFriendBlock> _block = new List<S2CFriendBlock>();
        [ProtoMember(4, Name=@"block", DataFormat = DataFormat.Default)]
        public List<S2CFriendBlock> block { get { return _block; } }

        private readonly List<S2CFriendChat> _chat = new List<S2CFriendChat>();
        [ProtoMember(5, Name=@"chat", DataFormat = DataFormat.Default)]
        public List<S2CFriendChat> chat { get { return _chat; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Relative to C2SInvite, name and avatar trade tags: avatar is 3 and name is 5 here, but name
    /// is 3 and avatar is 5 there. Both fields are strings, so a cross-decode would not fail; the
    /// two values would simply land in each other's property.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFriendApply")]
    public class S2CFriendApply : IExtensible {
        private long _invite_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"invite_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long invite_id { get { return _invite_id; } set { _invite_id = value; } }

        private long _user_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id { get { return _user_id; } set { _user_id = value; } }

        /// <summary>
        /// An empty avatar is not written and reads back as empty, the same as an absent one.
        /// </summary>
        private string _avatar = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private string _alliance_Tag = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"alliance_Tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string alliance_Tag { get { return _alliance_Tag; } set { _alliance_Tag = value; } }

        private string _name = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Links a friend_id to one nested PBChatRecord.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFriendChat")]
    public class S2CFriendChat : IExtensible {
        private long _friend_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"friend_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long friend_id { get { return _friend_id; } set { _friend_id = value; } }

        /// <summary>
        /// Null unless tag 2 was present. A non-null record is written as a length-delimited
        /// submessage even if all of its own fields are at their defaults.
        /// </summary>
        private PBChatRecord _record = null;
        [ProtoMember(2, IsRequired = false, Name=@"record", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBChatRecord record { get { return _record; } set { _record = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds the same S2CFriendChat elements as S2CFriend.chat, but under tag 1 instead of 5. The
    /// two containers are not interchangeable on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFriendChatLogin")]
    public class S2CFriendChatLogin : IExtensible {
        private readonly List<S2CFriendChat> _record = new List<S2CFriendChat>();
        [ProtoMember(1, Name=@"record", DataFormat = DataFormat.Default)]
        public List<S2CFriendChat> record { get { return _record; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Seven optional fields describing one friend entry. None has a cross-field check.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CFriendInfo")]
    public class S2CFriendInfo : IExtensible {
        private long _role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private string _name = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private int _power = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"power", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int power { get { return _power; } set { _power = value; } }

        /// <summary>
        /// A bool goes out as varint 1 when true. false is the default and is omitted, so an
        /// offline entry carries no tag 4 at all.
        /// </summary>
        private bool _online = default(bool);
        [ProtoMember(4, IsRequired = false, Name=@"online", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool online { get { return _online; } set { _online = value; } }

        private string _alliance_Tag = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"alliance_Tag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string alliance_Tag { get { return _alliance_Tag; } set { _alliance_Tag = value; } }

        /// <summary>
        /// vip_level 0 is omitted and indistinguishable from absent.
        /// </summary>
        private int _vip_level = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"vip_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int vip_level { get { return _vip_level; } set { _vip_level = value; } }

        private string _avatar = string.Empty;
        [ProtoMember(7, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFriendRecord")]
    public class S2CFriendRecord : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single repeated list of player entries under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CPlayerInfoList")]
    public class S2CPlayerInfoList : IExtensible {
        /// <summary>
        /// Never null; an empty reply decodes to an empty list, not null.
        /// </summary>
        private readonly List<PBPlayerInfo> _players = new List<PBPlayerInfo>();
        [ProtoMember(1, Name=@"players", DataFormat = DataFormat.Default)]
        public List<PBPlayerInfo> players { get { return _players; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One ranking entry with a type and a data type, both ints that are omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRanking")]
    public class S2CRanking : IExtensible {
        private int _dataType = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"dataType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dataType { get { return _dataType; } set { _dataType = value; } }

        /// <summary>
        /// A single ranker, null when tag 2 is absent. S2CRankingDetail holds a list of the same
        /// type.
        /// </summary>
        private PBRanker _ranker = null;
        [ProtoMember(2, IsRequired = false, Name=@"ranker", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRanker ranker { get { return _ranker; } set { _ranker = value; } }

        // RankingType: 1 a players' statistic, else an alliances'
        private int _rankType = default(int);
        /// <summary>
        /// 0, the default, is never sent. Under the rule above, an unset rankType therefore reads
        /// as an alliances' ranking.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"rankType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rankType { get { return _rankType; } set { _rankType = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A list of rankers plus the caller's own position.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRankingDetail")]
    public class S2CRankingDetail : IExtensible {
        private readonly List<PBRanker> _ranker = new List<PBRanker>();
        [ProtoMember(1, Name=@"ranker", DataFormat = DataFormat.Default)]
        public List<PBRanker> ranker { get { return _ranker; } }

        /// <summary>
        /// A myRanking of 0 is not written and reads back as 0, the same as when the sender omitted
        /// it.
        /// </summary>
        private int _myRanking = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"myRanking", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int myRanking { get { return _myRanking; } set { _myRanking = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
