/*
 * Declares four protobuf-net message contracts that convert between these objects and the protocol
 * buffers wire format, each identified on the wire by its ProtoMember tag numbers rather than by
 * property names. PBWonder sits at the top: it nests one PBRss and holds repeated PBTitle and
 * PBAttackVideo entries, plus lists of message types declared elsewhere in net_pb. Every class
 * implements IExtensible, so fields with tags it does not declare are kept in a per-instance
 * extension object and written out again on reserialization. Scalars and strings carry
 * DefaultValue attributes matching their field initializers, so values equal to the default are
 * left off the wire and come back as that same default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// PBRss is a flat message of 29 optional fields, one of them a nested PBPoint and one a
    /// repeated list. Tags 1 to 15 fit a one-byte field key and tags 16 and up need two bytes. For
    /// example, power at tag 16 has key 16 &lt;&lt; 3 = 128, which encodes as two varint bytes.
    /// Renumbering or reusing a tag breaks compatibility with peers that already use the old
    /// number.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBRss")]
    public class PBRss : IExtensible {
        /// <summary>
        /// protobuf-net uses this parameterless constructor when deserializing, so the field
        /// initializers below set each member's starting value before any wire data is applied.
        /// </summary>
        public PBRss() {
        }
        
        /// <summary>
        /// A nested message, written length-delimited under tag 1; null means it is skipped when
        /// writing, and a message without tag 1 leaves it null after reading.
        /// </summary>
        private net_pb.PBPoint _point = null;
        /// <summary>
        /// IsRequired = false together with DefaultValue(null) lets the serializer omit this member
        /// entirely whenever it is null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public net_pb.PBPoint point {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// Zero is both the initializer and the declared default, so a type of 0 is never sent and
        /// a reader cannot tell "set to 0" apart from "absent".
        /// </summary>
        private int _type = default(int);
        /// <summary>
        /// TwosComplement writes a plain varint: small positive values take one byte (type 3 is key
        /// 0x10 plus 0x03), but a negative int is sign-extended and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type {
            get { return _type; }
            set { _type = value; }
        }

        private int _level = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level {
            get { return _level; }
            set { _level = value; }
        }

        /// <summary>
        /// 64-bit varint field; the same omit-when-zero rule as the ints applies, so a userId of 0
        /// does not appear on the wire.
        /// </summary>
        private long _userId = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long userId {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _roleId = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long roleId {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// Strings start as string.Empty to match DefaultValue(""), so an empty name is omitted and
        /// a reader whose message lacks tag 6 sees "" rather than null.
        /// </summary>
        private string _roleName = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private long _allianceId = default(long);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"allianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long allianceId {
            get { return _allianceId; }
            set { _allianceId = value; }
        }

        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private string _allianceTag = string.Empty;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        private string _kingdom = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"kingdom", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string kingdom {
            get { return _kingdom; }
            set { _kingdom = value; }
        }

        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// Floats have no varint form; each nonzero value costs a key byte plus four data bytes,
        /// and 0.0f matches the default and is omitted.
        /// </summary>
        private float _leftCount = default(float);
        /// <summary>
        /// FixedSize selects the 32-bit fixed wire type for this float, so the key for tag 12 is
        /// (12 &lt;&lt; 3) | 5 = 101.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"leftCount", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float leftCount {
            get { return _leftCount; }
            set { _leftCount = value; }
        }

        private float _curTime = default(float);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float curTime {
            get { return _curTime; }
            set { _curTime = value; }
        }

        private float _targetTime = default(float);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float targetTime {
            get { return _targetTime; }
            set { _targetTime = value; }
        }

        private float _gathering = default(float);
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"gathering", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float gathering {
            get { return _gathering; }
            set { _gathering = value; }
        }

        /// <summary>
        /// From here on every tag is at least 16, so each present field spends two bytes on its key
        /// before its value.
        /// </summary>
        private long _power = default(long);
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long power {
            get { return _power; }
            set { _power = value; }
        }

        private int _kills = default(int);
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int kills {
            get { return _kills; }
            set { _kills = value; }
        }

        private int _embassy = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"embassy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int embassy {
            get { return _embassy; }
            set { _embassy = value; }
        }

        /// <summary>
        /// The list is created once and readonly; protobuf-net has no setter to call, so it adds
        /// each decoded element to this existing list, and reading into a reused instance appends
        /// to entries already there.
        /// </summary>
        private readonly List<net_pb.PBBoostsLimitCount> _buffs = new List<net_pb.PBBoostsLimitCount>();
        /// <summary>
        /// A repeated message field with no IsRequired or DefaultValue: an empty list writes
        /// nothing, and each element is written as its own tag-19 record in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, Name=@"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBBoostsLimitCount> buffs {
            get { return _buffs; }
        }

        /// <summary>
        /// Tag 20 is a two-byte-key string field; it follows the empty-string default rule used by
        /// roleName.
        /// </summary>
        private string _avatar = string.Empty;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar {
            get { return _avatar; }
            set { _avatar = value; }
        }

        private long _occupyTime = default(long);
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"occupyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long occupyTime {
            get { return _occupyTime; }
            set { _occupyTime = value; }
        }

        private int _title = default(int);
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title {
            get { return _title; }
            set { _title = value; }
        }

        private int _rallying = default(int);
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"rallying", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rallying {
            get { return _rallying; }
            set { _rallying = value; }
        }

        private int _defending = default(int);
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"defending", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int defending {
            get { return _defending; }
            set { _defending = value; }
        }

        private int _wonderNextOpenTime = default(int);
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"wonderNextOpenTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wonderNextOpenTime {
            get { return _wonderNextOpenTime; }
            set { _wonderNextOpenTime = value; }
        }

        private int _rallyId = default(int);
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rallyId {
            get { return _rallyId; }
            set { _rallyId = value; }
        }

        private int _rewardType = default(int);
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rewardType {
            get { return _rewardType; }
            set { _rewardType = value; }
        }

        /// <summary>
        /// An int rather than a long, so values beyond int range cannot be carried in this field
        /// without changing its type and breaking peers that read it as int32.
        /// </summary>
        private int _attackFinishTime = default(int);
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"attackFinishTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int attackFinishTime {
            get { return _attackFinishTime; }
            set { _attackFinishTime = value; }
        }

        private int _wonderId = default(int);
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"wonderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wonderId {
            get { return _wonderId; }
            set { _wonderId = value; }
        }

        /// <summary>
        /// Stays null until the serializer meets an unknown tag or a caller asks for it with
        /// createIfMissing; it then holds those raw fields so they survive a read-then-write cycle.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the method is reachable only through an
        /// IExtensible reference; Extensible.GetExtensionObject lazily creates the store through
        /// the ref and returns null when createIfMissing is false and nothing is stored.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PBTitle has eight fields tagged 1 to 8, so every field key fits in one byte; it appears on
    /// the wire as an element of PBWonder.titles.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBTitle")]
    public class PBTitle : IExtensible {
        /// <summary>
        /// Runs before deserialization fills the members; with no body, the initializers alone fix
        /// the state of an instance built from an empty message.
        /// </summary>
        public PBTitle() {
        }
        
        private int _title = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title {
            get { return _title; }
            set { _title = value; }
        }

        /// <summary>
        /// Although title and userId sit at different tags than in PBRss, the tag number here, not
        /// the property name, is what a reader matches.
        /// </summary>
        private long _userId = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long userId {
            get { return _userId; }
            set { _userId = value; }
        }

        private long _roleId = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long roleId {
            get { return _roleId; }
            set { _roleId = value; }
        }

        private string _roleName = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roleName {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private string _allianceName = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceName {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        private string _allianceTag = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string allianceTag {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

        private string _avatar = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string avatar {
            get { return _avatar; }
            set { _avatar = value; }
        }

        /// <summary>
        /// A zero cd equals the default and is omitted, so a receiver reads 0 both when it was sent
        /// as 0 and when the sender left it unset.
        /// </summary>
        private int _cd = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cd {
            get { return _cd; }
            set { _cd = value; }
        }

        /// <summary>
        /// Same unknown-field store as in PBRss, kept separately per PBTitle instance, so each list
        /// element keeps its own unrecognized fields.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PBAttackVideo holds ten fields tagged 1 to 10, a mix of int, long and string members; it is
    /// carried as an element of PBWonder.videos.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAttackVideo")]
    public class PBAttackVideo : IExtensible {
        public PBAttackVideo() {
        }
        
        /// <summary>
        /// Varint int field at tag 1; key byte 0x08, followed by the value's varint bytes when
        /// nonzero.
        /// </summary>
        private int _fightId = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fightId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fightId {
            get { return _fightId; }
            set { _fightId = value; }
        }

        private string _defender = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defender", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string defender {
            get { return _defender; }
            set { _defender = value; }
        }

        private string _attacker = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string attacker {
            get { return _attacker; }
            set { _attacker = value; }
        }

        private long _defendAllianceId = default(long);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"defendAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long defendAllianceId {
            get { return _defendAllianceId; }
            set { _defendAllianceId = value; }
        }

        private long _attackAllianceId = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"attackAllianceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long attackAllianceId {
            get { return _attackAllianceId; }
            set { _attackAllianceId = value; }
        }

        /// <summary>
        /// Stored as a varint int, not a bool, so any int value round-trips unchanged and 0 is
        /// omitted as the default.
        /// </summary>
        private int _isWin = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"isWin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isWin {
            get { return _isWin; }
            set { _isWin = value; }
        }

        private string _defenderTag = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"defenderTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string defenderTag {
            get { return _defenderTag; }
            set { _defenderTag = value; }
        }

        private string _attackerTag = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"attackerTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string attackerTag {
            get { return _attackerTag; }
            set { _attackerTag = value; }
        }

        /// <summary>
        /// defenderId and attackerId are longs at tags 9 and 10, separate from the string members
        /// at tags 2 and 3; each is serialized on its own.
        /// </summary>
        private long _defenderId = default(long);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"defenderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long defenderId {
            get { return _defenderId; }
            set { _defenderId = value; }
        }

        private long _attackerId = default(long);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"attackerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long attackerId {
            get { return _attackerId; }
            set { _attackerId = value; }
        }

        /// <summary>
        /// Per-instance store for unknown fields, created on demand like the ones in PBRss and
        /// PBTitle.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PBWonder composes the other three classes: one PBRss at tag 1, repeated PBTitle at tag 2 and
    /// repeated PBAttackVideo at tag 4, alongside one int and three lists of message types declared
    /// elsewhere.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBWonder")]
    public class PBWonder : IExtensible {
        /// <summary>
        /// The readonly lists are created by their initializers before this constructor body runs,
        /// so every list property is non-null on a new or deserialized instance.
        /// </summary>
        public PBWonder() {
        }
        
        /// <summary>
        /// The whole PBRss, including its own nested list and extension store, is written
        /// length-delimited inside this message; when the field is absent it stays null, so callers
        /// must check before reading through it.
        /// </summary>
        private net_pb.PBRss _rss = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public net_pb.PBRss rss {
            get { return _rss; }
            set { _rss = value; }
        }

        /// <summary>
        /// Get-only repeated field; deserialization appends one PBTitle per tag-2 record, in the
        /// order the records arrive.
        /// </summary>
        private readonly List<net_pb.PBTitle> _titles = new List<net_pb.PBTitle>();
        [global::ProtoBuf.ProtoMember(2, Name=@"titles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBTitle> titles {
            get { return _titles; }
        }

        /// <summary>
        /// Repeated message field at tag 3; as with the other lists here, an empty list produces no
        /// bytes and reading into a reused instance appends rather than replacing.
        /// </summary>
        private readonly List<net_pb.PBLongFloatKeyValue> _occupyTimes = new List<net_pb.PBLongFloatKeyValue>();
        [global::ProtoBuf.ProtoMember(3, Name=@"occupyTimes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBLongFloatKeyValue> occupyTimes {
            get { return _occupyTimes; }
        }

        private readonly List<net_pb.PBAttackVideo> _videos = new List<net_pb.PBAttackVideo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"videos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBAttackVideo> videos {
            get { return _videos; }
        }

        /// <summary>
        /// The only scalar in PBWonder; 0 is the default and is omitted on the wire.
        /// </summary>
        private int _nextState = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"nextState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int nextState {
            get { return _nextState; }
            set { _nextState = value; }
        }

        /// <summary>
        /// Repeated PBLongKeyValue elements at tag 6; the list order on the wire is preserved when
        /// read back.
        /// </summary>
        private readonly List<net_pb.PBLongKeyValue> _attackRoles = new List<net_pb.PBLongKeyValue>();
        [global::ProtoBuf.ProtoMember(6, Name=@"attackRoles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBLongKeyValue> attackRoles {
            get { return _attackRoles; }
        }

        /// <summary>
        /// Repeated field at tag 7; its elements are whatever PBWonderActScore declares, each
        /// written as a separate length-delimited record.
        /// </summary>
        private readonly List<net_pb.PBWonderActScore> _wonderActScores = new List<net_pb.PBWonderActScore>();
        [global::ProtoBuf.ProtoMember(7, Name=@"wonderActScores", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<net_pb.PBWonderActScore> wonderActScores {
            get { return _wonderActScores; }
        }

        /// <summary>
        /// Holds tags this class does not declare, such as fields a peer adds beyond 7, so
        /// re-sending a received PBWonder keeps them.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
}
