/*
 * Defines further protobuf-net message contracts: mostly int fields, plus bools, one fixed-size
 * float, and two messages that nest repeated key-value lists. Zero, false and 0f are never
 * written, because each scalar's DefaultValue matches its type default. Several types declare no
 * fields at all, so they encode to nothing and carry only what their extension object keeps from a
 * previous read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    [Serializable, ProtoContract(Name=@"C2SGainWishBox")]
    public class C2SGainWishBox : IExtensible {
        /// <summary>
        /// mode and location are independent varints; a message with both at zero and force false
        /// serializes to an empty payload.
        /// </summary>
        private int _mode = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mode { get { return _mode; } set { _mode = value; } }

        private int _location = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"location", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int location { get { return _location; } set { _location = value; } }

        /// <summary>
        /// Encoded as a varint of 0 or 1 and, since false is the default, present on the wire only
        /// when true.
        /// </summary>
        private bool _force = default(bool);
        [ProtoMember(3, IsRequired = false, Name=@"force", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool force { get { return _force; } set { _force = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"C2SInlayGem")]
    public class C2SInlayGem : IExtensible {
        /// <summary>
        /// TwosComplement is plain varint: values 0 to 127 take one byte, while 300 takes two, 0xAC
        /// 0x02, from its low seven bits with the continuation flag and then the remaining bits.
        /// </summary>
        private int _equipItemId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"equipItemId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int equipItemId { get { return _equipItemId; } set { _equipItemId = value; } }

        private int _gemId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"gemId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gemId { get { return _gemId; } set { _gemId = value; } }

        private int _gemGridId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"gemGridId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gemGridId { get { return _gemGridId; } set { _gemGridId = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"C2SWish")]
    public class C2SWish : IExtensible {
        private int _mode = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int mode { get { return _mode; } set { _mode = value; } }

        /// <summary>
        /// FixedSize writes per as four little-endian bytes whatever its value, so 0.5f goes out as
        /// 00 00 00 3F; only exactly 0f is omitted.
        /// </summary>
        private float _per = default(float);
        [ProtoMember(2, IsRequired = false, Name=@"per", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float per { get { return _per; } set { _per = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// This and the other field-less contracts below exist only as named message types: they
    /// serialize to nothing unless unknown fields were read into them.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBActivityInfo")]
    public class PBActivityInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBEquipInfo")]
    public class PBEquipInfo : IExtensible {
        /// <summary>
        /// Tags 1 to 3 are written before the gems list because protobuf-net emits fields in tag
        /// order, though a reader accepts them in any order.
        /// </summary>
        private int _quality = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"quality", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quality { get { return _quality; } set { _quality = value; } }

        private int _level = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _equip_id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"equip_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int equip_id { get { return _equip_id; } set { _equip_id = value; } }

        // the gems socketed in the gear: key the hole, value the gem
        private readonly List<PBIntKeyValue> _gems = new List<PBIntKeyValue>();
        /// <summary>
        /// Each pair is its own length-delimited tag-4 entry; the list has no setter, so it is
        /// filled by Add, and a repeated deserialization into the same instance appends more pairs.
        /// </summary>
        [ProtoMember(4, Name=@"gems", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> gems { get { return _gems; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBExchangeStateUpdate")]
    public class PBExchangeStateUpdate : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBMonthCardInfo")]
    public class PBMonthCardInfo : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBOnenetStateResponse")]
    public class PBOnenetStateResponse : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBOnlineRewardDeliverResp")]
    public class PBOnlineRewardDeliverResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBOnlineRewardResp")]
    public class PBOnlineRewardResp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Like the other empty contracts, a round trip through this type keeps any fields it was sent,
    /// because they land in the extension object and are written back.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBUseExchangeResponse")]
    public class PBUseExchangeResponse : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBWelfareRsp")]
    public class PBWelfareRsp : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CEquipPanel")]
    public class S2CEquipPanel : IExtensible {
        /// <summary>
        /// isUse is a varint of 0 or 1 and is omitted when false, as is id when zero.
        /// </summary>
        private bool _isUse = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"isUse", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isUse { get { return _isUse; } set { _isUse = value; } }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        /// <summary>
        /// Elements are written as separate tag-3 entries in list order and appended on read, so
        /// reusing an instance without clearing it mixes old and new pairs.
        /// </summary>
        private readonly List<PBIntKeyValue> _equip = new List<PBIntKeyValue>();
        [ProtoMember(3, Name=@"equip", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> equip { get { return _equip; } }

        /// <summary>
        /// Created only on demand by Extensible.GetExtensionObject, so it stays null for messages
        /// that carry only declared fields.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
