/*
 * Defines the protobuf-net message contracts that carry login, session, server-list, role, item,
 * queue and building data between the two ends of a connection. Each class only holds data, and
 * protobuf-net reads and writes it by field number. Larger messages nest smaller ones: S2CLogin
 * holds PBServerInfo entries, S2CEnterGame holds a PBQueueTimeInfoList of PBQueueTimeInfo plus a
 * PBRoleInfo, PBAllBags holds PBItem, S2CBoosts holds PBBoostsCount and S2CMainCityInfo holds
 * S2CBuildingInfo. Scalars equal to their default are left off the wire. Repeated members are
 * read-only lists that the deserializer fills in place. Every class keeps an extension store, so
 * fields it does not map survive being read and written back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Groups five repeated lists, one optional nested PBIntMap and the extension store into one
    /// message. Only the numbers in ProtoMember reach the wire; neither the Name strings nor the C#
    /// identifiers do. Members can therefore be renamed without changing the encoding, but
    /// renumbering or reusing a number breaks decoding against a peer that keeps the old layout.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAfterEnterGame")]
    public class S2CAfterEnterGame : IExtensible {
        /// <summary>
        /// The list is created once and never replaced, because the property has no setter, so
        /// protobuf-net adds decoded PBCount entries to this same instance. Deserializing into an
        /// object that already holds entries appends to them rather than clearing them first, so a
        /// reused instance keeps its earlier entries alongside the new ones.
        /// </summary>
        private readonly List<PBCount> _day_counts = new List<PBCount>();
        /// <summary>
        /// A repeated field: each element is written as its own length-delimited entry under tag 1.
        /// An empty list writes nothing and reads back as an empty list, never as null.
        /// </summary>
        [ProtoMember(1, Name=@"day_counts", DataFormat = DataFormat.Default)]
        public List<PBCount> day_counts { get { return _day_counts; } }

        /// <summary>
        /// Field 2 follows the same pattern as day_counts. Entries keep their wire order, and
        /// nothing here removes duplicates.
        /// </summary>
        private readonly List<PBIntKeyValue> _academy_skills = new List<PBIntKeyValue>();
        [ProtoMember(2, Name=@"academy_skills", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> academy_skills { get { return _academy_skills; } }

        private readonly List<int> _unlock_weapons = new List<int>();
        /// <summary>
        /// TwosComplement writes each int as a plain varint, and because the list is not packed,
        /// every element gets its own tag. For example, [3, 7] becomes the bytes 18 03 18 07. A
        /// negative element such as -1 is sign-extended to 64 bits and costs ten bytes.
        /// </summary>
        [ProtoMember(3, Name=@"unlock_weapons", DataFormat = DataFormat.TwosComplement)]
        public List<int> unlock_weapons { get { return _unlock_weapons; } }

        /// <summary>
        /// Field 4 is a repeated PBIntKeyValue list handled exactly like academy_skills; nothing in
        /// this class ties the two lists together.
        /// </summary>
        private readonly List<PBIntKeyValue> _hero_skills = new List<PBIntKeyValue>();
        [ProtoMember(4, Name=@"hero_skills", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> hero_skills { get { return _hero_skills; } }

        /// <summary>
        /// Field 5 has no setter, like the other lists, so callers add or clear entries on the
        /// returned instance instead of assigning a new list.
        /// </summary>
        private readonly List<PBIntKeyValue> _cv_receives = new List<PBIntKeyValue>();
        [ProtoMember(5, Name=@"cv_receives", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> cv_receives { get { return _cv_receives; } }

        /// <summary>
        /// An optional nested message: null means absent and is not written, and if field 6 is
        /// missing from the input the property stays null. If field 6 appears more than once,
        /// protobuf merges the later occurrence into the object built from the earlier one.
        /// </summary>
        private PBIntMap _trained = null;
        [ProtoMember(6, IsRequired = false, Name=@"trained", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBIntMap trained { get { return _trained; } set { _trained = value; } }

        private readonly List<int> _hide_list = new List<int>();
        /// <summary>
        /// Uses the same unpacked varint layout as unlock_weapons. Its tag byte is (7 &lt;&lt; 3) =
        /// 0x38, so a list holding only 5 encodes as 38 05.
        /// </summary>
        [ProtoMember(7, Name=@"hide_list", DataFormat = DataFormat.TwosComplement)]
        public List<int> hide_list { get { return _hide_list; } }

        /// <summary>
        /// Holds fields whose numbers this class does not map. protobuf-net stores them here on
        /// read and writes them back on serialize, so a message passed through this type keeps data
        /// it does not understand. The store starts null and exists only once requested.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this explicit interface method. With createIfMissing false it returns
        /// the current store, which may be null. With true it allocates a store on first use
        /// through the ref field, so later calls see the same object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three scalar members with no nesting. Every default is zero, so a message with session,
    /// role_id and server_id all zero serializes to zero bytes, and empty input deserializes to
    /// that same all-zero object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CSessionCreated")]
    public class S2CSessionCreated : IExtensible {
        /// <summary>
        /// The initializer must equal the DefaultValue below. protobuf-net skips any value equal to
        /// the declared default, and on read an absent field leaves the initializer in place. If
        /// the two differed, a skipped value would come back as a different one after a round trip.
        /// </summary>
        private long _session = default(long);
        /// <summary>
        /// Encoded as a varint of the 64-bit value. session = 5 writes 08 05, session = 300 writes
        /// 08 AC 02, and any negative value takes ten bytes after the tag.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"session", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long session { get { return _session; } set { _session = value; } }

        /// <summary>
        /// role_id is field 2 here; other messages in this file give a member of the same name
        /// other numbers.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        /// <summary>
        /// server_id is a 32-bit int under tag 0x18; a zero is skipped on write just like session.
        /// </summary>
        private int _server_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"server_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int server_id { get { return _server_id; } set { _server_id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries an address string, an int port and the same server_id/role_id pair as
    /// S2CSessionCreated, but numbered differently. role_id is field 2 there and field 4 here, so
    /// neither message can be read as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CLoginServer")]
    public class S2CLoginServer : IExtensible {
        /// <summary>
        /// An empty string is the default, so an empty ip is not written and an absent one reads
        /// back as empty. A null assigned here is also left off the wire and therefore returns as
        /// an empty string, not null, after a round trip.
        /// </summary>
        private string _ip = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ip { get { return _ip; } set { _ip = value; } }

        /// <summary>
        /// Stored as a plain int; nothing in this class restricts its range, so any check on the
        /// value happens where it is used.
        /// </summary>
        private int _port = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"port", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int port { get { return _port; } set { _port = value; } }

        private int _server_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"server_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int server_id { get { return _server_id; } set { _server_id = value; } }

        /// <summary>
        /// Field 4 holds a 64-bit id, so it takes up to nine varint bytes for large positive values
        /// and ten for negative ones.
        /// </summary>
        private long _role_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The largest message here: eight optional scalars followed by two repeated lists. Scalars
    /// equal to 0 or an empty string are dropped on write, so a receiver cannot tell an explicit
    /// zero result or an empty token from one that was never set.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CLogin")]
    public class S2CLogin : IExtensible {
        /// <summary>
        /// As field 1 this is written first, because protobuf-net emits members in field-number
        /// order. This class gives no meaning to particular values.
        /// </summary>
        private int _result = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int result { get { return _result; } set { _result = value; } }

        /// <summary>
        /// A 64-bit varint under tag 0x10; a value of 0 is omitted like every other default.
        /// </summary>
        private long _user_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"user_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long user_id { get { return _user_id; } set { _user_id = value; } }

        /// <summary>
        /// A length-delimited UTF-8 string under tag 0x1A. A 10-character ASCII token costs one tag
        /// byte, one length byte and ten data bytes.
        /// </summary>
        private string _token = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"token", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string token { get { return _token; } set { _token = value; } }

        private string _other_id = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"other_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string other_id { get { return _other_id; } set { _other_id = value; } }

        /// <summary>
        /// auth_type is field 5 here but field 1 in C2SLogin; the values may match, but their
        /// positions on the wire differ.
        /// </summary>
        private int _auth_type = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"auth_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int auth_type { get { return _auth_type; } set { _auth_type = value; } }

        /// <summary>
        /// Declared as int rather than bool, so any integer travels and this class does not limit
        /// it to 0 and 1.
        /// </summary>
        private int _is_bind = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"is_bind", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_bind { get { return _is_bind; } set { _is_bind = value; } }

        /// <summary>
        /// Another int varint; zero, the default, is not sent.
        /// </summary>
        private int _last_server_id = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"last_server_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int last_server_id { get { return _last_server_id; } set { _last_server_id = value; } }

        private string _account = string.Empty;
        [ProtoMember(8, IsRequired = false, Name=@"account", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string account { get { return _account; } set { _account = value; } }

        /// <summary>
        /// Repeated PBServerInfo entries, defined later in this file, under field 9. Their order on
        /// the wire is kept in the list, so any ordering the sender applies survives.
        /// </summary>
        private readonly List<PBServerInfo> _servers = new List<PBServerInfo>();
        [ProtoMember(9, Name=@"servers", DataFormat = DataFormat.Default)]
        public List<PBServerInfo> servers { get { return _servers; } }

        /// <summary>
        /// Field 10 still fits a one-byte tag, as every field number up to 15 does. The list is
        /// read-only in the same way as servers.
        /// </summary>
        private readonly List<PBIntLongKeyValue> _roles = new List<PBIntLongKeyValue>();
        [ProtoMember(10, Name=@"roles", DataFormat = DataFormat.Default)]
        public List<PBIntLongKeyValue> roles { get { return _roles; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A wrapper holding only a repeated PBQueueTimeInfo list, so a whole list can sit in one
    /// optional member such as S2CEnterGame.timeQueue. A null wrapper is not written at all, while
    /// a wrapper with an empty list is written as a zero-length entry and reads back as non-null,
    /// so receivers can tell the two apart.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBQueueTimeInfoList")]
    public class PBQueueTimeInfoList : IExtensible {
        private readonly List<PBQueueTimeInfo> _queueTimeList = new List<PBQueueTimeInfo>();
        [ProtoMember(1, Name=@"queueTimeList", DataFormat = DataFormat.Default)]
        public List<PBQueueTimeInfo> queueTimeList { get { return _queueTimeList; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A message carrying one command string and an ordered list of string arguments; nothing here
    /// parses or checks either.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SGM")]
    public class C2SGM : IExtensible {
        private string _command = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"command", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string command { get { return _command; } set { _command = value; } }

        /// <summary>
        /// Each element is written as its own length-delimited entry under tag 0x12, so argument
        /// order survives the round trip.
        /// </summary>
        private readonly List<string> _command_args = new List<string>();
        [ProtoMember(2, Name=@"command_args", DataFormat = DataFormat.Default)]
        public List<string> command_args { get { return _command_args; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two ints and seven strings, all optional, and each is omitted when it equals its default. A
    /// request with only auth_type = 1 set encodes as the two bytes 08 01; on read, fields 2 to 9
    /// come back as empty strings and channel as zero.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SLogin")]
    public class C2SLogin : IExtensible {
        private int _auth_type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"auth_type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int auth_type { get { return _auth_type; } set { _auth_type = value; } }

        /// <summary>
        /// Empty text is the default and is not written; a null is skipped too and reads back as
        /// empty.
        /// </summary>
        private string _devicecode = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"devicecode", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string devicecode { get { return _devicecode; } set { _devicecode = value; } }

        /// <summary>
        /// Field 3, length-delimited like the other strings in this class.
        /// </summary>
        private string _lost_login_token = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"lost_login_token", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string lost_login_token { get { return _lost_login_token; } set { _lost_login_token = value; } }

        /// <summary>
        /// channel is the second int member, a varint under tag 0x20.
        /// </summary>
        private int _channel = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"channel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int channel { get { return _channel; } set { _channel = value; } }

        private string _username = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"username", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string username { get { return _username; } set { _username = value; } }

        /// <summary>
        /// Written as length-delimited text like the other strings here; an empty value is omitted,
        /// as with username.
        /// </summary>
        private string _password = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"password", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string password { get { return _password; } set { _password = value; } }

        private string _sid = string.Empty;
        [ProtoMember(7, IsRequired = false, Name=@"sid", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string sid { get { return _sid; } set { _sid = value; } }

        /// <summary>
        /// Shares the name other_id with S2CLogin field 4, but here it is field 8; the numbers, not
        /// the names, decide which slot a value lands in.
        /// </summary>
        private string _other_id = string.Empty;
        [ProtoMember(8, IsRequired = false, Name=@"other_id", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string other_id { get { return _other_id; } set { _other_id = value; } }

        private string _device_type = string.Empty;
        [ProtoMember(9, IsRequired = false, Name=@"device_type", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string device_type { get { return _device_type; } set { _device_type = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two int members and one bool member, all optional scalars.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SPushControlSwitch")]
    public class C2SPushControlSwitch : IExtensible {
        /// <summary>
        /// A zero id is the default and is not sent, so zero cannot be told apart from absent.
        /// </summary>
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private int _state = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        /// <summary>
        /// A bool is written as a varint 0 or 1. false equals the default and is skipped, so isAll
        /// = true becomes 18 01 and isAll = false writes nothing.
        /// </summary>
        private bool _isAll = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"isAll", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isAll { get { return _isAll; } set { _isAll = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One string and one int. An empty serial and a zero showErrCode are both left off the wire.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SUseSerial")]
    public class C2SUseSerial : IExtensible {
        private string _serial = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"serial", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string serial { get { return _serial; } set { _serial = value; } }

        /// <summary>
        /// Typed as int, so any integer is carried, not only 0 and 1.
        /// </summary>
        private int _showErrCode = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"showErrCode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int showErrCode { get { return _showErrCode; } set { _showErrCode = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a repeated PBItem list with an int type. The list is written before type because
    /// members go out in field-number order, but a reader accepts them in any order.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBAllBags")]
    public class PBAllBags : IExtensible {
        /// <summary>
        /// Each PBItem is length-delimited. For items [A, B] the output is tag 0x0A plus the length
        /// and bytes of A, then tag 0x0A plus the length and bytes of B.
        /// </summary>
        private readonly List<PBItem> _items = new List<PBItem>();
        [ProtoMember(1, Name=@"items", DataFormat = DataFormat.Default)]
        public List<PBItem> items { get { return _items; } }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The id/count pair held in S2CBoosts.boosts_count. An entry with id 0 and count 0 has an
    /// empty body, yet it still keeps its place in the enclosing list, because the list writes a
    /// zero-length entry for it.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBBoostsCount")]
    public class PBBoostsCount : IExtensible {
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// count is a signed int; negative values pass through but cost ten bytes each.
        /// </summary>
        private int _count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count { get { return _count; } set { _count = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Five int members whose field numbers follow declaration order, so end_time is field 2 and
    /// begin_time is field 3. Swapping these numbers would swap the two values against a peer that
    /// keeps the current layout, since both have the same type and nothing would fail.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBBoostsLimitCount")]
    public class PBBoostsLimitCount : IExtensible {
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// After decoding, a value of 0 cannot be told apart from an absent field.
        /// </summary>
        private int _end_time = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int end_time { get { return _end_time; } set { _end_time = value; } }

        private int _begin_time = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"begin_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int begin_time { get { return _begin_time; } set { _begin_time = value; } }

        private int _type = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _count = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count { get { return _count; } set { _count = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A message with no mapped fields. Anything a peer sends under any field number lands in the
    /// extension store, so an instance read this way writes those fields back unchanged, while a
    /// freshly built instance writes zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBForceUpgradeInfo")]
    public class PBForceUpgradeInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same empty layout as PBForceUpgradeInfo; any received content is held only in the extension
    /// store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBHeadIdChange")]
    public class PBHeadIdChange : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has no mapped members either, so its serialized form consists of whatever extension fields
    /// it carries.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBInfoUpdate")]
    public class PBInfoUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Also empty apart from the extension store; it shares nothing on the wire with PBInfoUpdate
    /// beyond that.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBInfoUpdate_C_N")]
    public class PBInfoUpdate_C_N : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// An item record with two optional nested messages, plane and equip_info, each null unless its
    /// field is present. S2CItemUpdate has item_id, num, destroy_time and is_new as well, but
    /// numbers them differently (item_id is 1 here and 2 there), so neither can be decoded as the
    /// other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBItem")]
    public class PBItem : IExtensible {
        private int _item_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id { get { return _item_id; } set { _item_id = value; } }

        private int _num = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private bool _is_new = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"is_new", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_new { get { return _is_new; } set { _is_new = value; } }

        /// <summary>
        /// Null by default and omitted when null. When both plane and equip_info are set, both are
        /// written, since nothing here makes them exclusive.
        /// </summary>
        private PBPlaneInfo _plane = null;
        [ProtoMember(4, IsRequired = false, Name=@"plane", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPlaneInfo plane { get { return _plane; } set { _plane = value; } }

        /// <summary>
        /// Field 5 comes after the nested plane in wire order, because writing follows field
        /// numbers rather than declaration order.
        /// </summary>
        private int _destroy_time = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"destroy_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int destroy_time { get { return _destroy_time; } set { _destroy_time = value; } }

        private PBEquipInfo _equip_info = null;
        [ProtoMember(6, IsRequired = false, Name=@"equip_info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBEquipInfo equip_info { get { return _equip_info; } set { _equip_info = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Eleven optional members. Every time value except clientTime is an int, limited to about plus
    /// or minus 2.1 billion; clientTime is a long and alone can hold values beyond that.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBQueueTimeInfo")]
    public class PBQueueTimeInfo : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _endTime = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int endTime { get { return _endTime; } set { _endTime = value; } }

        /// <summary>
        /// A nested PBStrings message, null whenever field 3 is absent.
        /// </summary>
        private PBStrings _args = null;
        [ProtoMember(3, IsRequired = false, Name=@"args", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBStrings args { get { return _args; } set { _args = value; } }

        /// <summary>
        /// index is a plain int; zero is the default and is not written.
        /// </summary>
        private int _index = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int index { get { return _index; } set { _index = value; } }

        private int _finalTime = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"finalTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int finalTime { get { return _finalTime; } set { _finalTime = value; } }

        /// <summary>
        /// beginTime is field 6, although it is declared after endTime and finalTime; the numbers,
        /// not the declaration order, set the wire layout.
        /// </summary>
        private int _beginTime = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"beginTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int beginTime { get { return _beginTime; } set { _beginTime = value; } }

        /// <summary>
        /// An int used as a value, not a bool, so any integer is accepted.
        /// </summary>
        private int _is_helped = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"is_helped", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_helped { get { return _is_helped; } set { _is_helped = value; } }

        /// <summary>
        /// Field 8 is a varint of the full 64-bit value. A value of 2^40 takes six bytes after the
        /// tag byte 0x40.
        /// </summary>
        private long _clientTime = default(long);
        [ProtoMember(8, IsRequired = false, Name=@"clientTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long clientTime { get { return _clientTime; } set { _clientTime = value; } }

        private int _subType = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"subType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int subType { get { return _subType; } set { _subType = value; } }

        /// <summary>
        /// An empty string is skipped; non-empty text is length-prefixed UTF-8.
        /// </summary>
        private string _info = string.Empty;
        [ProtoMember(10, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string info { get { return _info; } set { _info = value; } }

        /// <summary>
        /// Field 11, the last member, still fits a single-byte tag (0x5A).
        /// </summary>
        private string _extend = string.Empty;
        [ProtoMember(11, IsRequired = false, Name=@"extend", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string extend { get { return _extend; } set { _extend = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A type/value pair whose value is a long. When both are zero the message body is empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBRoleData")]
    public class PBRoleData : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// A 64-bit varint; this class gives no meaning to particular values.
        /// </summary>
        private long _data = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long data { get { return _data; } set { _data = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Twenty-two optional members plus the extension store, including two nested messages, point
    /// and planeInfo, that stay null when absent. Field numbers 1 to 15 take one-byte tags; 16 to
    /// 22 take two.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBRoleInfo")]
    public class PBRoleInfo : IExtensible {
        private long _role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        /// <summary>
        /// A nested PBPoint. Null is not written, and a missing field leaves it null on read.
        /// </summary>
        private PBPoint _point = null;
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        /// <summary>
        /// A length-delimited string; empty and null values are both left off the wire.
        /// </summary>
        private string _city_name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"city_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string city_name { get { return _city_name; } set { _city_name = value; } }

        private string _avatar = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private int _title = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"title", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int title { get { return _title; } set { _title = value; } }

        private int _vip_level = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"vip_level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int vip_level { get { return _vip_level; } set { _vip_level = value; } }

        /// <summary>
        /// long counters are written as varints, so small values stay short: one byte for 0 to 127
        /// and two bytes up to 16383. Any negative value costs ten bytes.
        /// </summary>
        private long _gold = default(long);
        [ProtoMember(7, IsRequired = false, Name=@"gold", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long gold { get { return _gold; } set { _gold = value; } }

        private long _chip = default(long);
        [ProtoMember(8, IsRequired = false, Name=@"chip", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long chip { get { return _chip; } set { _chip = value; } }

        private int _next_talking_time = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"next_talking_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int next_talking_time { get { return _next_talking_time; } set { _next_talking_time = value; } }

        private long _uranium = default(long);
        [ProtoMember(10, IsRequired = false, Name=@"uranium", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long uranium { get { return _uranium; } set { _uranium = value; } }

        /// <summary>
        /// A nested PBHavePlaneInfo, field 11; null unless that field arrives.
        /// </summary>
        private PBHavePlaneInfo _planeInfo = null;
        [ProtoMember(11, IsRequired = false, Name=@"planeInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBHavePlaneInfo planeInfo { get { return _planeInfo; } set { _planeInfo = value; } }

        private long _vip_expire_time = default(long);
        [ProtoMember(12, IsRequired = false, Name=@"vip_expire_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long vip_expire_time { get { return _vip_expire_time; } set { _vip_expire_time = value; } }

        private int _shipcure_outtime = default(int);
        [ProtoMember(13, IsRequired = false, Name=@"shipcure_outtime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int shipcure_outtime { get { return _shipcure_outtime; } set { _shipcure_outtime = value; } }

        private long _loyalty = default(long);
        [ProtoMember(14, IsRequired = false, Name=@"loyalty", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long loyalty { get { return _loyalty; } set { _loyalty = value; } }

        /// <summary>
        /// Spelled serverId here but server_id in other messages; only the number 15 matters on the
        /// wire.
        /// </summary>
        private int _serverId = default(int);
        [ProtoMember(15, IsRequired = false, Name=@"serverId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serverId { get { return _serverId; } set { _serverId = value; } }

        /// <summary>
        /// The first member numbered above 15. Its tag value (16 &lt;&lt; 3 = 128) needs the two
        /// varint bytes 80 01 before the value itself.
        /// </summary>
        private long _oil = default(long);
        [ProtoMember(16, IsRequired = false, Name=@"oil", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long oil { get { return _oil; } set { _oil = value; } }

        private long _electric = default(long);
        [ProtoMember(17, IsRequired = false, Name=@"electric", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long electric { get { return _electric; } set { _electric = value; } }

        private long _total_charge_gold = default(long);
        [ProtoMember(18, IsRequired = false, Name=@"total_charge_gold", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long total_charge_gold { get { return _total_charge_gold; } set { _total_charge_gold = value; } }

        private int _change_name_count = default(int);
        [ProtoMember(19, IsRequired = false, Name=@"change_name_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int change_name_count { get { return _change_name_count; } set { _change_name_count = value; } }

        private int _vip_point = default(int);
        [ProtoMember(20, IsRequired = false, Name=@"vip_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int vip_point { get { return _vip_point; } set { _vip_point = value; } }

        private int _skill_point = default(int);
        [ProtoMember(21, IsRequired = false, Name=@"skill_point", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_point { get { return _skill_point; } set { _skill_point = value; } }

        /// <summary>
        /// The last field is 22. New members need numbers not used above; otherwise old and new
        /// peers read each other's values into the wrong member.
        /// </summary>
        private int _level = default(int);
        [ProtoMember(22, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One entry of S2CLogin.servers: an int id, a name string and two int status values.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBServerInfo")]
    public class PBServerInfo : IExtensible {
        private int _server_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"server_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int server_id { get { return _server_id; } set { _server_id = value; } }

        private string _server_name = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"server_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string server_name { get { return _server_name; } set { _server_name = value; } }

        /// <summary>
        /// An int rather than a bool, so values other than 0 and 1 pass through unchanged.
        /// </summary>
        private int _is_recommend = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"is_recommend", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_recommend { get { return _is_recommend; } set { _is_recommend = value; } }

        /// <summary>
        /// state is a plain int; a zero is not written and reads back as zero.
        /// </summary>
        private int _state = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Empty apart from the extension store, so it carries only unmapped fields.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBServerStartDaysResp")]
    public class PBServerStartDaysResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Another message with no mapped members; all incoming content goes to the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBServerVersion")]
    public class PBServerVersion : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A server_id/role_id pair with server_id as field 1 and role_id as field 2, numbered
    /// differently again from S2CSessionCreated and S2CLoginServer.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBUserRole")]
    public class PBUserRole : IExtensible {
        private int _server_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"server_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int server_id { get { return _server_id; } set { _server_id = value; } }

        private long _role_id = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long role_id { get { return _role_id; } set { _role_id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// An int type and a repeated PBBoostsCount list. On read the list is appended to, like every
    /// other read-only list here.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CBoosts")]
    public class S2CBoosts : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Each PBBoostsCount goes out as its own entry under tag 0x12, in list order.
        /// </summary>
        private readonly List<PBBoostsCount> _boosts_count = new List<PBBoostsCount>();
        [ProtoMember(2, Name=@"boosts_count", DataFormat = DataFormat.Default)]
        public List<PBBoostsCount> boosts_count { get { return _boosts_count; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Seven scalar members describing one entry in S2CMainCityInfo.building_info. is_empty is a
    /// bool, so false is skipped and true is written as 1.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CBuildingInfo")]
    public class S2CBuildingInfo : IExtensible {
        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private bool _is_empty = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"is_empty", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_empty { get { return _is_empty; } set { _is_empty = value; } }

        private int _id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private int _unlock = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"unlock", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int unlock { get { return _unlock; } set { _unlock = value; } }

        private int _state = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        /// <summary>
        /// summary_time is an int; a zero is indistinguishable from an absent field once decoded.
        /// </summary>
        private int _summary_time = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"summary_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int summary_time { get { return _summary_time; } set { _summary_time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Nests most of the other messages: a repeated PBDataCount list and five optional
    /// sub-messages, among them PBQueueTimeInfoList and PBRoleInfo from this file. Each optional
    /// member is null when its field is absent, so a receiver has to handle any subset of them
    /// being missing.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CEnterGame")]
    public class S2CEnterGame : IExtensible {
        private readonly List<PBDataCount> _powers = new List<PBDataCount>();
        [ProtoMember(1, Name=@"powers", DataFormat = DataFormat.Default)]
        public List<PBDataCount> powers { get { return _powers; } }

        /// <summary>
        /// The queue list is held through the PBQueueTimeInfoList wrapper rather than directly, so
        /// after a round trip a null timeQueue and one holding an empty list are distinct.
        /// </summary>
        private PBQueueTimeInfoList _timeQueue = null;
        [ProtoMember(2, IsRequired = false, Name=@"timeQueue", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBQueueTimeInfoList timeQueue { get { return _timeQueue; } set { _timeQueue = value; } }

        /// <summary>
        /// Optional S2COnlineRewardInfo; it is null unless field 3 is present.
        /// </summary>
        private S2COnlineRewardInfo _onlineReward = null;
        [ProtoMember(3, IsRequired = false, Name=@"onlineReward", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2COnlineRewardInfo onlineReward { get { return _onlineReward; } set { _onlineReward = value; } }

        /// <summary>
        /// Optional S2CTroop under field 4; null is not written.
        /// </summary>
        private S2CTroop _wound = null;
        [ProtoMember(4, IsRequired = false, Name=@"wound", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CTroop wound { get { return _wound; } set { _wound = value; } }

        private PBIntMap _new_guide = null;
        [ProtoMember(5, IsRequired = false, Name=@"new_guide", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBIntMap new_guide { get { return _new_guide; } set { _new_guide = value; } }

        /// <summary>
        /// The PBRoleInfo defined above; null unless field 6 arrives, and merged into the existing
        /// object if field 6 appears twice.
        /// </summary>
        private PBRoleInfo _roleInfo = null;
        [ProtoMember(6, IsRequired = false, Name=@"roleInfo", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRoleInfo roleInfo { get { return _roleInfo; } set { _roleInfo = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single-item change message with type first. Its is_new is field 5, whereas PBItem uses 3,
    /// so the two layouts do not line up.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CItemUpdate")]
    public class S2CItemUpdate : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _item_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"item_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int item_id { get { return _item_id; } set { _item_id = value; } }

        /// <summary>
        /// num is field 3 here but field 2 in PBItem.
        /// </summary>
        private int _num = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private int _destroy_time = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"destroy_time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int destroy_time { get { return _destroy_time; } set { _destroy_time = value; } }

        private bool _is_new = default(bool);
        [ProtoMember(5, IsRequired = false, Name=@"is_new", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool is_new { get { return _is_new; } set { _is_new = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds only a repeated S2CBuildingInfo list. An instance with no buildings serializes to zero
    /// bytes and reads back with an empty, non-null list.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CMainCityInfo")]
    public class S2CMainCityInfo : IExtensible {
        private readonly List<S2CBuildingInfo> _building_info = new List<S2CBuildingInfo>();
        [ProtoMember(1, Name=@"building_info", DataFormat = DataFormat.Default)]
        public List<S2CBuildingInfo> building_info { get { return _building_info; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
