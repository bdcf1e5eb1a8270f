/*
 * Defines protobuf-net message contracts for the world map: bookmarks, curing and upgrading
 * troops, warship formations, pirates and their cooldowns, tracking, teleporting, titles,
 * resources and wonder wars. Each class is a plain holder whose fields the serializer reads and
 * writes by ProtoMember tag number, and nothing here checks or computes values. Many messages nest
 * point, march, reward or title types declared elsewhere, and some nest each other; for example,
 * S2CRoleWarShipFormation and S2CDefendWarshipFormation carry S2CWarShipFormation, which lists
 * S2CGridWarShip rows. Several pairs carry the same values under different tag numbers, so bytes
 * must be decoded with the exact class they were written with.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// The tags here are name 1, point 2, type 3 and id 4. S2CBookMarkInfo puts type at 2 and point
    /// at 3 and adds a long time at 5. The layouts do not line up, so bytes of one cannot be read
    /// as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SBookMarkInfo")]
    public class C2SBookMarkInfo : IExtensible {
        /// <summary>
        /// Worked example: name "ab" with nothing else set encodes as 0x0A 0x02 0x61 0x62. The key
        /// 0x0A is tag 1 with the length-delimited wire type; it is followed by the UTF-8 byte
        /// count and then the bytes.
        /// </summary>
        private string _name = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// A null point is not written, and a missing tag 2 leaves it null, so code that reads a
        /// decoded bookmark must check it before use. When set, its bytes follow key 0x12 and a
        /// length prefix.
        /// </summary>
        private PBPoint _point = null;
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Keeps any tag this class does not declare, so re-serializing a decoded bookmark writes
        /// those fields back out unchanged.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Worked example: type 0 and one wound entry with id 5 and count 10 encode as 0x12 0x04 0x08
    /// 0x05 0x10 0x0A. type is skipped as default, and the entry's four inner bytes are wrapped
    /// under tag 2 with their length.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SCure")]
    public class C2SCure : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Each entry is written separately under tag 2, in list order. Several entries with the
        /// same id are all kept, because nothing here merges or checks duplicates.
        /// </summary>
        private readonly List<C2SCureTroop> _wound = new List<C2SCureTroop>();
        [ProtoMember(2, Name=@"wound", DataFormat = DataFormat.Default)]
        public List<C2SCureTroop> wound { get { return _wound; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same layout as S2CTroopInfo, with id at tag 1 and count at tag 2, both ints, so the bytes of
    /// one decode cleanly as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SCureTroop")]
    public class C2SCureTroop : IExtensible {
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Nothing here limits count. A negative value is still sent, as a ten-byte varint.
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
    /// Carries the same three values as S2CGridWarShip in a different tag order: here gridId is 1,
    /// warshipId 2 and num 3; there num is 1, warShipId 2 and gridId 3. Decoding one with the other
    /// swaps gridId and num with no error. For example, gridId 4 and num 9 written here read back
    /// there as num 4 and gridId 9.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SFormationWarshipArrange")]
    public class C2SFormationWarshipArrange : IExtensible {
        private int _gridId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"gridId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gridId { get { return _gridId; } set { _gridId = value; } }

        private int _warshipId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"warshipId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int warshipId { get { return _warshipId; } set { _warshipId = value; } }

        private int _num = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds the pirate values of S2CPirate except endTime, but under other tags: origin and targe
    /// are 1 and 2 here and 6 and 7 there, and type is 6 here and 1 there. The two classes are not
    /// interchangeable on the wire.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SPirate")]
    public class C2SPirate : IExtensible {
        private PBPoint _origin = null;
        [ProtoMember(1, IsRequired = false, Name=@"origin", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint origin { get { return _origin; } set { _origin = value; } }

        /// <summary>
        /// The Name string only affects schema output, while the wire carries tag 2. The C#
        /// property can be renamed without changing the bytes, but the tag cannot be changed.
        /// </summary>
        private PBPoint _targe = null;
        [ProtoMember(2, IsRequired = false, Name=@"targe", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint targe { get { return _targe; } set { _targe = value; } }

        /// <summary>
        /// startTime is a 32-bit int, unlike the long time in S2CBookMarkInfo. A 0 is not written,
        /// so a receiver sees 0 whether or not it was sent.
        /// </summary>
        private int _startTime = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int startTime { get { return _startTime; } set { _startTime = value; } }

        private int _level = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _num = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private int _type = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Sends only a list of points under tag 1. An empty list gives a zero-length message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SPirateStateCDs")]
    public class C2SPirateStateCDs : IExtensible {
        private readonly List<PBPoint> _points = new List<PBPoint>();
        [ProtoMember(1, Name=@"points", DataFormat = DataFormat.Default)]
        public List<PBPoint> points { get { return _points; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// userId and roleId are longs encoded as plain varints. Worked example: roleId 1 alone encodes
    /// as 0x10 0x01. userId -1 alone takes eleven bytes: key 0x08 plus ten varint bytes, because
    /// the sign bit forces the longest form.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SSetTitle")]
    public class C2SSetTitle : IExtensible {
        private long _userId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long userId { get { return _userId; } set { _userId = value; } }

        private long _roleId = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        /// <summary>
        /// Only tag 3 identifies this field on the wire. A null or empty value is not written and
        /// reads back as string.Empty.
        /// </summary>
        private string _roleNname = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"roleNname", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string roleNname { get { return _roleNname; } set { _roleNname = value; } }

        private int _title = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int title { get { return _title; } set { _title = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// point, type, value and level are independent fields. Nothing here relates the string value
    /// to type, and each field is left out when it is at its default.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SSharePoint")]
    public class C2SSharePoint : IExtensible {
        private PBPoint _point = null;
        [ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Because the property is named value, the word value inside its setter means the implicit
        /// setter argument, so the backing field is reached only through _value.
        /// </summary>
        private string _value = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value { get { return _value; } set { _value = value; } }

        private int _level = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Both points are optional, so either, both or neither may be present. A missing one is null
    /// after decoding, so a receiver must check each before use.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2STeleport")]
    public class C2STeleport : IExtensible {
        private PBPoint _target = null;
        [ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint target { get { return _target; } set { _target = value; } }

        private PBPoint _towerStoreBackPoint = null;
        [ProtoMember(2, IsRequired = false, Name=@"towerStoreBackPoint", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint towerStoreBackPoint { get { return _towerStoreBackPoint; } set { _towerStoreBackPoint = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Shares track_role_id, point, name, countryId, allianceName and allianceTag with
    /// S2CTrackLocal. Only name keeps the same tag, 3, in both classes; every other shared field
    /// moves, so bytes must be decoded with the class that wrote them.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2STrack")]
    public class C2STrack : IExtensible {
        private long _track_role_id = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"track_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long track_role_id { get { return _track_role_id; } set { _track_role_id = value; } }

        private PBPoint _point = null;
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private string _name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// countryId is an int skipped when 0, so a country id of 0 cannot be told apart from one
        /// that was not sent.
        /// </summary>
        private int _countryId = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"countryId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int countryId { get { return _countryId; } set { _countryId = value; } }

        private string _allianceName = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"allianceName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceName { get { return _allianceName; } set { _allianceName = value; } }

        private string _allianceTag = string.Empty;
        [ProtoMember(6, IsRequired = false, Name=@"allianceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceTag { get { return _allianceTag; } set { _allianceTag = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// point and roleId are separate optional fields. Nothing here makes them exclusive or ties
    /// either one to type. All three are sent as set, and unset ones read back as 0, null and 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2STrackByPointOrRoleId")]
    public class C2STrackByPointOrRoleId : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private PBPoint _point = null;
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private long _roleId = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three ints, each skipped when 0. Worked example: troopId 2, num 100 and optType 0 encode as
    /// 0x08 0x02 0x10 0x64.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SUpgradeTroop")]
    public class C2SUpgradeTroop : IExtensible {
        private int _troopId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int troopId { get { return _troopId; } set { _troopId = value; } }

        private int _num = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private int _optType = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"optType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int optType { get { return _optType; } set { _optType = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The warshipId list holds whole C2SFormationWarshipArrange entries, each with its own gridId,
    /// warshipId and num. It does not hold bare ids.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SWarshipArrange")]
    public class C2SWarshipArrange : IExtensible {
        /// <summary>
        /// With id 0 and an empty list, the message encodes to zero bytes.
        /// </summary>
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private readonly List<C2SFormationWarshipArrange> _warshipId = new List<C2SFormationWarshipArrange>();
        [ProtoMember(2, Name=@"warshipId", DataFormat = DataFormat.Default)]
        public List<C2SFormationWarshipArrange> warshipId { get { return _warshipId; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// roleId is at tag 1 and userId at tag 2, the reverse of C2SSetTitle, where userId is tag 1
    /// and roleId tag 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SWorldPlayer")]
    public class C2SWorldPlayer : IExtensible {
        private long _roleId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        private long _userId = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long userId { get { return _userId; } set { _userId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no fields, so it serializes to zero bytes unless its extension store holds tags
    /// read earlier. Any tags it receives are kept there and written back unchanged.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBBookMarkDeleteResp")]
    public class PBBookMarkDeleteResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Also has no declared fields and so holds none of the values of C2SBookMarkInfo or
    /// S2CBookMarkInfo. Decoding their bytes here leaves every field in the extension store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBBookMarkInfo")]
    public class PBBookMarkInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Another message with no fields: a zero-length payload is a complete, valid instance.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBBookMarkSaveResp")]
    public class PBBookMarkSaveResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBBookMarkUpdateResp")]
    public class PBBookMarkUpdateResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no score field. A decoded instance exposes nothing except what its extension store
    /// holds.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBWonderActScore")]
    public class PBWonderActScore : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBWonderShapeCmp")]
    public class PBWonderShapeCmp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// time is a long here, unlike the int time fields of S2CPirateCD and S2CDailyMissionInfo.
    /// Values beyond the 32-bit range fit only in this message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CBookMarkInfo")]
    public class S2CBookMarkInfo : IExtensible {
        private string _name = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private PBPoint _point = null;
        [ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private int _id = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private long _time = default(long);
        [ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long time { get { return _time; } set { _time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Bundles roleId, one S2CWarShipFormation, a prepare list, an S2CAirCraftCarrier, two capacity
    /// ints and a point. Both nested objects and the point are null when their tags are absent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CDefendWarshipFormation")]
    public class S2CDefendWarshipFormation : IExtensible {
        private long _roleId = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        private S2CWarShipFormation _defendWarShipFormation = null;
        [ProtoMember(2, IsRequired = false, Name=@"defendWarShipFormation", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CWarShipFormation defendWarShipFormation { get { return _defendWarShipFormation; } set { _defendWarShipFormation = value; } }

        /// <summary>
        /// Keeps every PBIntKeyValue entry in sent order. The class does not index or de-duplicate
        /// entries by key.
        /// </summary>
        private readonly List<PBIntKeyValue> _prepare = new List<PBIntKeyValue>();
        [ProtoMember(3, Name=@"prepare", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> prepare { get { return _prepare; } }

        private S2CAirCraftCarrier _aircraftCarrier = null;
        [ProtoMember(4, IsRequired = false, Name=@"aircraftCarrier", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CAirCraftCarrier aircraftCarrier { get { return _aircraftCarrier; } set { _aircraftCarrier = value; } }

        /// <summary>
        /// prepareCapacity and reinforceCapacity are sent as plain ints. Nothing here compares them
        /// with the length of prepare or any other list.
        /// </summary>
        private int _prepareCapacity = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"prepareCapacity", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int prepareCapacity { get { return _prepareCapacity; } set { _prepareCapacity = value; } }

        private int _reinforceCapacity = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"reinforceCapacity", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int reinforceCapacity { get { return _reinforceCapacity; } set { _reinforceCapacity = value; } }

        private PBPoint _defendPoint = null;
        [ProtoMember(7, IsRequired = false, Name=@"defendPoint", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint defendPoint { get { return _defendPoint; } set { _defendPoint = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Here num is tag 1, so a row with num 0 writes only its warShipId and gridId.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CGridWarShip")]
    public class S2CGridWarShip : IExtensible {
        private int _num = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private int _warShipId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"warShipId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int warShipId { get { return _warShipId; } set { _warShipId = value; } }

        private int _gridId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"gridId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gridId { get { return _gridId; } set { _gridId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// exp is a long while level is an int. name and avatar are strings that arrive as string.Empty
    /// when not sent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CHeroInfo")]
    public class S2CHeroInfo : IExtensible {
        private string _name = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private long _exp = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp { get { return _exp; } set { _exp = value; } }

        private string _avatar = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"avatar", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string avatar { get { return _avatar; } set { _avatar = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds PBMarchInfo entries under tag 1, the same element type that both lists of
    /// S2CWonderWarMarch use.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CMarches")]
    public class S2CMarches : IExtensible {
        private readonly List<PBMarchInfo> _marches = new List<PBMarchInfo>();
        [ProtoMember(1, Name=@"marches", DataFormat = DataFormat.Default)]
        public List<PBMarchInfo> marches { get { return _marches; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Adds endTime at tag 5 to the values of C2SPirate, and origin and targe move to tags 6 and 7.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CPirate")]
    public class S2CPirate : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _startTime = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"startTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int startTime { get { return _startTime; } set { _startTime = value; } }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _num = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        /// <summary>
        /// endTime and startTime are independent ints. Nothing here checks that one follows the
        /// other or works out a duration.
        /// </summary>
        private int _endTime = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"endTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int endTime { get { return _endTime; } set { _endTime = value; } }

        private PBPoint _origin = null;
        [ProtoMember(6, IsRequired = false, Name=@"origin", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint origin { get { return _origin; } set { _origin = value; } }

        private PBPoint _targe = null;
        [ProtoMember(7, IsRequired = false, Name=@"targe", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint targe { get { return _targe; } set { _targe = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs one int time with one optional point. S2CPirateCDs repeats these pairs, while
    /// C2SPirateStateCDs sends points only.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CPirateCD")]
    public class S2CPirateCD : IExtensible {
        private int _time = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int time { get { return _time; } set { _time = value; } }

        private PBPoint _point = null;
        [ProtoMember(2, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CPirateCDs")]
    public class S2CPirateCDs : IExtensible {
        /// <summary>
        /// Entries keep their sent order. Several entries for the same point are all kept, because
        /// nothing here keys them by point.
        /// </summary>
        private readonly List<S2CPirateCD> _pirateCD = new List<S2CPirateCD>();
        [ProtoMember(1, Name=@"pirateCD", DataFormat = DataFormat.Default)]
        public List<S2CPirateCD> pirateCD { get { return _pirateCD; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// range is a single int for the whole message. The point list under tag 2 may be empty, in
    /// which case only range is sent, or nothing at all if range is 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRangePirate")]
    public class S2CRangePirate : IExtensible {
        private int _range = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"range", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int range { get { return _range; } set { _range = value; } }

        private readonly List<PBPoint> _point = new List<PBPoint>();
        [ProtoMember(2, Name=@"point", DataFormat = DataFormat.Default)]
        public List<PBPoint> point { get { return _point; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CReinforcements")]
    public class S2CReinforcements : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// rssType is a string, and rewards is one nested PBRewardList rather than a repeated field, so
    /// rewards is null when tag 4 is absent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CResourceGath")]
    public class S2CResourceGath : IExtensible {
        private int _level = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private string _rssType = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"rssType", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string rssType { get { return _rssType; } set { _rssType = value; } }

        private PBPoint _point = null;
        [ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private PBRewardList _rewards = null;
        [ProtoMember(4, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRewardList rewards { get { return _rewards; } set { _rewards = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Each S2CWarShipFormation carries its own ship rows, so decoding builds three levels: this
    /// list, the formations and their S2CGridWarShip rows.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRoleWarShipFormation")]
    public class S2CRoleWarShipFormation : IExtensible {
        private readonly List<S2CWarShipFormation> _formation = new List<S2CWarShipFormation>();
        [ProtoMember(1, Name=@"formation", DataFormat = DataFormat.Default)]
        public List<S2CWarShipFormation> formation { get { return _formation; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds PBRss entries in sent order. S2CWonderInfo carries a single PBRss at tag 1 instead.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRsses")]
    public class S2CRsses : IExtensible {
        private readonly List<PBRss> _rsses = new List<PBRss>();
        [ProtoMember(1, Name=@"rsses", DataFormat = DataFormat.Default)]
        public List<PBRss> rsses { get { return _rsses; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds PBTitle entries at tag 1. An empty list gives a zero-length message.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTitles")]
    public class S2CTitles : IExtensible {
        private readonly List<PBTitle> _titles = new List<PBTitle>();
        [ProtoMember(1, Name=@"titles", DataFormat = DataFormat.Default)]
        public List<PBTitle> titles { get { return _titles; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// target is an int at tag 1, placed ahead of the fields shared with C2STrack. An unset target
    /// reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTrackLocal")]
    public class S2CTrackLocal : IExtensible {
        private int _target = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int target { get { return _target; } set { _target = value; } }

        private string _allianceName = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"allianceName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceName { get { return _allianceName; } set { _allianceName = value; } }

        private string _name = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        private long _track_role_id = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"track_role_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long track_role_id { get { return _track_role_id; } set { _track_role_id = value; } }

        private PBPoint _point = null;
        [ProtoMember(5, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        private int _countryId = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"countryId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int countryId { get { return _countryId; } set { _countryId = value; } }

        private string _allianceTag = string.Empty;
        [ProtoMember(7, IsRequired = false, Name=@"allianceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceTag { get { return _allianceTag; } set { _allianceTag = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// rewards is null when tag 3 is absent. allianceTag and roleName arrive as string.Empty when
    /// not sent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTransport")]
    public class S2CTransport : IExtensible {
        private string _allianceTag = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"allianceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allianceTag { get { return _allianceTag; } set { _allianceTag = value; } }

        private string _roleName = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"roleName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string roleName { get { return _roleName; } set { _roleName = value; } }

        private PBRewardList _rewards = null;
        [ProtoMember(3, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRewardList rewards { get { return _rewards; } set { _rewards = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// troopsNum and the troops list are written independently. Nothing here keeps troopsNum equal
    /// to the list length or to the sum of counts. For example, troopsNum 0 with two entries writes
    /// only the two tag-2 entries.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CTroop")]
    public class S2CTroop : IExtensible {
        private int _troopsNum = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"troopsNum", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int troopsNum { get { return _troopsNum; } set { _troopsNum = value; } }

        private readonly List<S2CTroopInfo> _troops = new List<S2CTroopInfo>();
        [ProtoMember(2, Name=@"troops", DataFormat = DataFormat.Default)]
        public List<S2CTroopInfo> troops { get { return _troops; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CTroopInfo")]
    public class S2CTroopInfo : IExtensible {
        private int _id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private int _count = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count { get { return _count; } set { _count = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Each formation carries formationId, its ship rows, and three ints: state, mark and airCraft.
    /// airCraft is a plain int here, while S2CDefendWarshipFormation carries a full
    /// S2CAirCraftCarrier next to its formation.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CWarShipFormation")]
    public class S2CWarShipFormation : IExtensible {
        private int _formationId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"formationId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int formationId { get { return _formationId; } set { _formationId = value; } }

        /// <summary>
        /// Rows keep their sent order. Several rows with the same gridId are all kept, because
        /// nothing here checks grid positions.
        /// </summary>
        private readonly List<S2CGridWarShip> _ship = new List<S2CGridWarShip>();
        [ProtoMember(2, Name=@"ship", DataFormat = DataFormat.Default)]
        public List<S2CGridWarShip> ship { get { return _ship; } }

        private int _state = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private int _mark = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"mark", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mark { get { return _mark; } set { _mark = value; } }

        private int _airCraft = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"airCraft", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int airCraft { get { return _airCraft; } set { _airCraft = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// wonder is null when tag 1 is absent. The three king strings are independent and each is
    /// empty when not sent.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CWonderInfo")]
    public class S2CWonderInfo : IExtensible {
        private PBRss _wonder = null;
        [ProtoMember(1, IsRequired = false, Name=@"wonder", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRss wonder { get { return _wonder; } set { _wonder = value; } }

        private string _kingAllianceName = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"kingAllianceName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string kingAllianceName { get { return _kingAllianceName; } set { _kingAllianceName = value; } }

        private string _king = string.Empty;
        [ProtoMember(3, IsRequired = false, Name=@"king", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string king { get { return _king; } set { _king = value; } }

        private string _kingAllianceTag = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"kingAllianceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string kingAllianceTag { get { return _kingAllianceTag; } set { _kingAllianceTag = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has five ints and one long: timer is 32-bit, while server_timer at tag 6 is 64-bit. The
    /// three march fields are ints, unlike the PBMarchInfo lists in S2CWonderWarMarch, so here they
    /// carry single numbers only.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CWonderWar")]
    public class S2CWonderWar : IExtensible {
        private int _waring_state = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"waring_state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int waring_state { get { return _waring_state; } set { _waring_state = value; } }

        private int _attacker_march = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"attacker_march", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attacker_march { get { return _attacker_march; } set { _attacker_march = value; } }

        private int _defender_march = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"defender_march", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int defender_march { get { return _defender_march; } set { _defender_march = value; } }

        private int _winner_march = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"winner_march", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int winner_march { get { return _winner_march; } set { _winner_march = value; } }

        private int _timer = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"timer", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int timer { get { return _timer; } set { _timer = value; } }

        private long _server_timer = default(long);
        [ProtoMember(6, IsRequired = false, Name=@"server_timer", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long server_timer { get { return _server_timer; } set { _server_timer = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two lists of the same PBMarchInfo type, told apart only by tag: defend at 1 and attack at 2.
    /// Swapping the tag numbers would swap the sides with no decoding error.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CWonderWarMarch")]
    public class S2CWonderWarMarch : IExtensible {
        private readonly List<PBMarchInfo> _defend_marches = new List<PBMarchInfo>();
        [ProtoMember(1, Name=@"defend_marches", DataFormat = DataFormat.Default)]
        public List<PBMarchInfo> defend_marches { get { return _defend_marches; } }

        private readonly List<PBMarchInfo> _attack_marches = new List<PBMarchInfo>();
        [ProtoMember(2, Name=@"attack_marches", DataFormat = DataFormat.Default)]
        public List<PBMarchInfo> attack_marches { get { return _attack_marches; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
