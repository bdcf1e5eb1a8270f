/*
 * Protocol-buffer message contracts for carrier and plane data, serialized by protobuf-net. Each
 * class maps its properties to numbered wire fields. The tag number, not the C# name or the
 * contract Name string, identifies a field in the binary stream. Nested data flows downward:
 * S2CRoleAirCraftCarrier lists S2CAirCraftCarrier entries, which list PBIntPlaneInfo, which wraps
 * a PBPlaneInfo. Scalars equal to their declared default are left off the wire, so a reader cannot
 * tell zero from absent. Every class keeps an extension object, so tags it does not declare
 * survive a read followed by a write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Three optional int fields under tags 1 to 3. An instance with all three at zero serializes
    /// to zero bytes, because each default is 0 and declared via DefaultValue. Each non-zero field
    /// costs one key byte plus its varint, since tags up to 15 fit in a single key byte.
    /// </summary>
    [Serializable, ProtoContract(Name=@"C2SBattlePlaneArrange")]
    public class C2SBattlePlaneArrange : IExtensible {
        /// <summary>
        /// Starts at 0 to match the declared default. A reader that finds no tag 1 leaves this at
        /// 0, so an id of 0 cannot be told apart from an omitted one.
        /// </summary>
        private int _airCraftCarrierId = default(int);
        /// <summary>
        /// Only the number 1 travels in the stream; the Name string labels the field in contract
        /// metadata. Renaming the property is therefore harmless, but renumbering it breaks peers
        /// that still use the old tag.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"airCraftCarrierId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int airCraftCarrierId { get { return _airCraftCarrierId; } set { _airCraftCarrierId = value; } }

        private int _gridId = default(int);
        /// <summary>
        /// TwosComplement writes a plain varint. gridId 5 becomes key byte 0x10, which is (2
        /// &lt;&lt; 3) | 0, followed by 0x05. A negative value such as -1 is sign-extended to 64
        /// bits and takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"gridId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gridId { get { return _gridId; } set { _gridId = value; } }

        private int _battlePlaneId = default(int);
        /// <summary>
        /// Same varint rule under tag 3. battlePlaneId 200 needs two bytes, 0xC8 0x01, after key
        /// byte 0x18.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"battlePlaneId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int battlePlaneId { get { return _battlePlaneId; } set { _battlePlaneId = value; } }

        /// <summary>
        /// Holds any incoming fields whose tags this class does not declare, so re-serializing the
        /// object writes them back out. Stays null until protobuf-net asks for it with
        /// createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Extensible.GetExtensionObject allocates the store through the ref only when
        /// createIfMissing is true. Otherwise it returns whatever the field already holds, which
        /// may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no tagged members, so every field of a payload read into it lands in the extension
    /// object. Serializing the instance again reproduces those fields unchanged.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBCV")]
    public class PBCV : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same member-less shape as PBCV. Decoded values are reachable only through the extension
    /// object, never through typed properties.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBCVBuyAndUpGradeInfo")]
    public class PBCVBuyAndUpGradeInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVInfoUpdate")]
    public class PBCVInfoUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVpieceUpdate")]
    public class PBCVpieceUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVPlane")]
    public class PBCVPlane : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVPlaneUpdate")]
    public class PBCVPlaneUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVReceiveInfo")]
    public class PBCVReceiveInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVSkill")]
    public class PBCVSkill : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVSkillInfoUpdate")]
    public class PBCVSkillInfoUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBCVSkillUpdate")]
    public class PBCVSkillUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a nested PBPlaneInfo with an int opt. info is written as a length-delimited submessage
    /// under tag 1, and only when it is non-null.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBHavePlaneInfo")]
    public class PBHavePlaneInfo : IExtensible {
        /// <summary>
        /// Null by default, and still null after decoding a stream that has no tag 1. Callers
        /// reading plane fields must check it first.
        /// </summary>
        private PBPlaneInfo _info = null;
        [ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPlaneInfo info { get { return _info; } set { _info = value; } }

        /// <summary>
        /// opt is an unconstrained int: 0 is omitted, and any other value, negatives included,
        /// passes through unchecked.
        /// </summary>
        private int _opt = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"opt", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int opt { get { return _opt; } set { _opt = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same nested info as PBHavePlaneInfo, but with gridId at tag 2 instead of opt. Both types use
    /// a varint at tag 2, so bytes of one decode into the other without complaint, with the number
    /// landing in the other field.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBIntPlaneInfo")]
    public class PBIntPlaneInfo : IExtensible {
        private PBPlaneInfo _info = null;
        [ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPlaneInfo info { get { return _info; } set { _info = value; } }

        private int _gridId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"gridId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gridId { get { return _gridId; } set { _gridId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Leaf record shared by PBHavePlaneInfo and PBIntPlaneInfo. All four ints default to 0, so a
    /// plane at level 0 with 0 exp encodes only its non-zero ids.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBPlaneInfo")]
    public class PBPlaneInfo : IExtensible {
        /// <summary>
        /// plane_id and produce_id are independent ints. Nothing here ties one to the other or
        /// rejects a zero.
        /// </summary>
        private int _plane_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"plane_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int plane_id { get { return _plane_id; } set { _plane_id = value; } }

        private int _produce_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"produce_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int produce_id { get { return _produce_id; } set { _produce_id = value; } }

        private int _level = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _exp = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp { get { return _exp; } set { _exp = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBPlaneOnAcChanged")]
    public class PBPlaneOnAcChanged : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Full carrier snapshot: ten scalar tags plus two repeated lists at tags 7 and 12.
    /// S2CRoleAirCraftCarrier carries a list of these.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAirCraftCarrier")]
    public class S2CAirCraftCarrier : IExtensible {
        private int _produceId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int produceId { get { return _produceId; } set { _produceId = value; } }

        private int _infoId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"infoId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int infoId { get { return _infoId; } set { _infoId = value; } }

        private int _currentHp = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int currentHp { get { return _currentHp; } set { _currentHp = value; } }

        private int _level = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _state = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        /// <summary>
        /// exp is a long here while PBPlaneInfo.exp is an int. Both use the same varint encoding,
        /// and 0 is omitted either way.
        /// </summary>
        private long _exp = default(long);
        [ProtoMember(6, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp { get { return _exp; } set { _exp = value; } }

        /// <summary>
        /// Readonly and created here, so the list is never null and has no setter. protobuf-net
        /// fills it by adding to the existing instance, one PBIntPlaneInfo per tag-7 occurrence, in
        /// wire order. Decoding into an object that already holds entries appends to them rather
        /// than replacing them.
        /// </summary>
        private readonly List<PBIntPlaneInfo> _battlePlane = new List<PBIntPlaneInfo>();
        /// <summary>
        /// There is no IsRequired or DefaultValue on this list. An empty list writes nothing, and
        /// each element is emitted as its own length-delimited tag-7 field rather than packed.
        /// </summary>
        [ProtoMember(7, Name=@"battlePlane", DataFormat = DataFormat.Default)]
        public List<PBIntPlaneInfo> battlePlane { get { return _battlePlane; } }

        private int _formationId = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"formationId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int formationId { get { return _formationId; } set { _formationId = value; } }

        private int _skillPoint = default(int);
        [ProtoMember(9, IsRequired = false, Name=@"skillPoint", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skillPoint { get { return _skillPoint; } set { _skillPoint = value; } }

        private int _needTime = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"needTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int needTime { get { return _needTime; } set { _needTime = value; } }

        private int _lastLoginLevel = default(int);
        [ProtoMember(11, IsRequired = false, Name=@"lastLoginLevel", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int lastLoginLevel { get { return _lastLoginLevel; } set { _lastLoginLevel = value; } }

        /// <summary>
        /// Same append-only handling as battlePlane. Each element goes out after key byte 0x62,
        /// which is (12 &lt;&lt; 3) | 2 for a length-delimited field at tag 12.
        /// </summary>
        private readonly List<PBIntKeyValue> _skill = new List<PBIntKeyValue>();
        [ProtoMember(12, Name=@"skill", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> skill { get { return _skill; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Reuses field names from S2CAirCraftCarrier but not its tags. Here infoId is 1 and level is
    /// 2, whereas the full message puts produceId at 1, infoId at 2 and level at 4. Only currentHp
    /// keeps tag 3 in both, so bytes of one type must not be decoded as the other.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAirCraftCarrierMini")]
    public class S2CAirCraftCarrierMini : IExtensible {
        private int _infoId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"infoId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int infoId { get { return _infoId; } set { _infoId = value; } }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _currentHp = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int currentHp { get { return _currentHp; } set { _currentHp = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Repeats six of S2CAirCraftCarrier's fields renumbered 1 to 6. state is 2 here but 5 there,
    /// formationId 3 versus 8, currentHp 4 versus 3, exp 5 versus 6, needTime 6 versus 10. Only
    /// produceId at tag 1 lines up.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CAirCraftCarrierState")]
    public class S2CAirCraftCarrierState : IExtensible {
        private int _produceId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"produceId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int produceId { get { return _produceId; } set { _produceId = value; } }

        private int _state = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private int _formationId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"formationId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int formationId { get { return _formationId; } set { _formationId = value; } }

        private int _currentHp = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int currentHp { get { return _currentHp; } set { _currentHp = value; } }

        private long _exp = default(long);
        [ProtoMember(5, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp { get { return _exp; } set { _exp = value; } }

        private int _needTime = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"needTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int needTime { get { return _needTime; } set { _needTime = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Shares airCraftCarrierId at tag 1 with C2SBattlePlaneArrange. Its tag 2, however, is a
    /// length-delimited PBIntPlaneInfo, whereas tag 2 in the request is a varint gridId.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CBattlePlaneArrange")]
    public class S2CBattlePlaneArrange : IExtensible {
        private int _airCraftCarrierId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"airCraftCarrierId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int airCraftCarrierId { get { return _airCraftCarrierId; } set { _airCraftCarrierId = value; } }

        /// <summary>
        /// Written only when non-null, and left null when a decode meets no tag 2. It holds grid
        /// and plane data in nested form, where C2SBattlePlaneArrange keeps gridId and
        /// battlePlaneId flat.
        /// </summary>
        private PBIntPlaneInfo _info = null;
        [ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBIntPlaneInfo info { get { return _info; } set { _info = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a single repeated carrier list. An empty list serializes to zero bytes, identical to
    /// an instance with nothing set.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CRoleAirCraftCarrier")]
    public class S2CRoleAirCraftCarrier : IExtensible {
        /// <summary>
        /// Never null; decoding appends each S2CAirCraftCarrier in the order the tag-1 entries
        /// appear.
        /// </summary>
        private readonly List<S2CAirCraftCarrier> _airCraftCarrier = new List<S2CAirCraftCarrier>();
        [ProtoMember(1, Name=@"airCraftCarrier", DataFormat = DataFormat.Default)]
        public List<S2CAirCraftCarrier> airCraftCarrier { get { return _airCraftCarrier; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
