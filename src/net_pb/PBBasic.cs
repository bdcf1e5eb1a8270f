/*
 * Defines small protobuf-net message types that carry single values, key/value pairs, points and
 * lists of ints, longs and strings. Each class maps private backing fields to numbered protobuf
 * fields through ProtoMember attributes, and peers match fields by those numbers rather than by
 * property names, so the numbers must stay stable between sender and receiver. Scalar fields are
 * optional, and each has a DefaultValue equal to its initial value, so a field holding that value
 * is left out on write and comes back with the same value on read. Every class implements
 * IExtensible with a lazily created extension store, so fields a class does not declare are kept
 * on read and written back. List types expose only a getter over a readonly list, which the
 * serializer fills in place.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Holds five optional int fields. A message whose five values are all zero serializes to zero
    /// bytes, because every value equals its declared default.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBArg3")]
    public class PBArg3 : IExtensible {
        /// <summary>
        /// The initial value matches the DefaultValue below. If the two ever differed, a value
        /// equal to the attribute default would be skipped on write, and the reader would come back
        /// with the field initializer instead, so keep them in step.
        /// </summary>
        private int _arg1 = default(int);
        /// <summary>
        /// TwosComplement writes a plain varint, not zigzag. For example, 300 becomes the two bytes
        /// 0xAC 0x02, while any negative value is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"arg1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg1 { get { return _arg1; } set { _arg1 = value; } }

        private int _arg3 = default(int);
        /// <summary>
        /// The property arg3 owns tag 2 and arg2 owns tag 3. Peers match by tag, so renumbering
        /// these to follow the names would make existing data land in the other property.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"arg3", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg3 { get { return _arg3; } set { _arg3 = value; } }

        private int _arg2 = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"arg2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg2 { get { return _arg2; } set { _arg2 = value; } }

        private int _arg4 = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"arg4", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg4 { get { return _arg4; } set { _arg4 = value; } }

        private int _arg5 = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"arg5", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg5 { get { return _arg5; } set { _arg5 = value; } }

        /// <summary>
        /// Holds fields this class does not declare. It stays null until the serializer or a caller
        /// asks for it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The explicit implementation makes this reachable only through an IExtensible reference.
        /// Extensible.GetExtensionObject creates the store through the ref on first demand, and
        /// otherwise returns the existing store or null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps repeated PBArg3 entries. Each element is written under tag 1 as a length-delimited
    /// nested message, in list order.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBArg3List")]
    public class PBArg3List : IExtensible {
        /// <summary>
        /// The list is readonly and created eagerly, so args is never null. Merging into an object
        /// that already holds entries appends the read ones after them.
        /// </summary>
        private readonly List<PBArg3> _args = new List<PBArg3>();
        [ProtoMember(1, Name=@"args", DataFormat = DataFormat.Default)]
        public List<PBArg3> args { get { return _args; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs an id with a count. Both are omitted on the wire when zero, so a receiver cannot tell
    /// an explicit zero from an absent field.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBCount")]
    public class PBCount : IExtensible {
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
    /// type is an int and data a long, so data keeps the full 64-bit range. For example, 3000000000
    /// is above int.MaxValue and still encodes in five varint bytes.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBDataCount")]
    public class PBDataCount : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private long _data = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long data { get { return _data; } set { _data = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a single int under tag 1. A value of zero produces an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBInt")]
    public class PBInt : IExtensible {
        private int _value = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Key and value sit at tags 1 and 2. PBIntMap carries a list of these entries.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBIntKeyValue")]
    public class PBIntKeyValue : IExtensible {
        private int _key = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int key { get { return _key; } set { _key = value; } }

        private int _value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Uses the same layout as PBIntKeyValue, except that the value at tag 2 is 64-bit while the
    /// key stays 32-bit.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBIntLongKeyValue")]
    public class PBIntLongKeyValue : IExtensible {
        private int _key = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int key { get { return _key; } set { _key = value; } }

        private long _value = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Entries are kept as a plain list, so duplicate keys and their order survive a round trip.
    /// Nothing here merges the entries by key.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBIntMap")]
    public class PBIntMap : IExtensible {
        /// <summary>
        /// The list is never null and can be changed only through the returned reference, so
        /// callers add or clear entries on entry itself.
        /// </summary>
        private readonly List<PBIntKeyValue> _entry = new List<PBIntKeyValue>();
        [ProtoMember(1, Name=@"entry", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> entry { get { return _entry; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Repeated ints under tag 1 are not packed, so each element is written with its own tag byte
    /// and varint. For example, the list [1, 2] becomes 0x08 0x01 0x08 0x02.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBInts")]
    public class PBInts : IExtensible {
        /// <summary>
        /// An empty list writes nothing, and a reader then gets an empty, non-null list.
        /// </summary>
        private readonly List<int> _ids = new List<int>();
        [ProtoMember(1, Name=@"ids", DataFormat = DataFormat.TwosComplement)]
        public List<int> ids { get { return _ids; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a single long under tag 1. Negative values take ten bytes, as with every
    /// TwosComplement field here.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLong")]
    public class PBLong : IExtensible {
        private long _value = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares no members, so every field read for it goes into the extension object and is
    /// written back on serialize.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongFloatKeyValue")]
    public class PBLongFloatKeyValue : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Mirrors PBIntLongKeyValue: the key is 64-bit and the value 32-bit.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongIntKeyValue")]
    public class PBLongIntKeyValue : IExtensible {
        private long _key = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long key { get { return _key; } set { _key = value; } }

        private int _value = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has no declared fields, so, as with PBLongFloatKeyValue, its content is held only as
    /// extension data.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongIntMap")]
    public class PBLongIntMap : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Both key and value are 64-bit varints, at tags 1 and 2.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongKeyValue")]
    public class PBLongKeyValue : IExtensible {
        private long _key = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long key { get { return _key; } set { _key = value; } }

        private long _value = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Uses the same unpacked repeated layout as PBInts, but with 64-bit elements.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongs")]
    public class PBLongs : IExtensible {
        private readonly List<long> _ids = new List<long>();
        [ProtoMember(1, Name=@"ids", DataFormat = DataFormat.TwosComplement)]
        public List<long> ids { get { return _ids; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a long key at tag 1 and a string at tag 2, the string written as length-prefixed
    /// UTF-8.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBLongStringKeyValue")]
    public class PBLongStringKeyValue : IExtensible {
        private long _key = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long key { get { return _key; } set { _key = value; } }

        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""), so an empty string is not written, and
        /// reading an absent field yields an empty string rather than null.
        /// </summary>
        private string _value = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a resource_id with a 64-bit value. A zero in either field is omitted on write.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBNeedResource")]
    public class PBNeedResource : IExtensible {
        private int _resource_id = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"resource_id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int resource_id { get { return _resource_id; } set { _resource_id = value; } }

        private long _value = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds two int coordinates. The point (0, 0) serializes to an empty message, and each
    /// negative coordinate costs ten bytes under TwosComplement.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBPoint")]
    public class PBPoint : IExtensible {
        private int _x = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int x { get { return _x; } set { _x = value; } }

        private int _y = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int y { get { return _y; } set { _y = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has no declared fields, so anything received is held in the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBRes")]
    public class PBRes : IExtensible {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// arg1 is 64-bit while arg2 and type are 32-bit. The tag order puts type last, at tag 3.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBReward")]
    public class PBReward : IExtensible {
        private long _arg1 = default(long);
        [ProtoMember(1, IsRequired = false, Name=@"arg1", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long arg1 { get { return _arg1; } set { _arg1 = value; } }

        private int _arg2 = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"arg2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg2 { get { return _arg2; } set { _arg2 = value; } }

        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a single string at tag 1. The string is omitted when empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBString")]
    public class PBString : IExtensible {
        private string _value = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Key and value are both strings that default to empty, and each is written only when
    /// non-empty.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBStringKeyValue")]
    public class PBStringKeyValue : IExtensible {
        private string _key = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string key { get { return _key; } set { _key = value; } }

        private string _value = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string value { get { return _value; } set { _value = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Repeated strings sit at tag 1. Each element, even an empty one, is written with its own tag
    /// and length prefix, so empty entries survive a round trip.
    /// </summary>
    [Serializable, ProtoContract(Name=@"PBStrings")]
    public class PBStrings : IExtensible {
        /// <summary>
        /// The list is readonly, so the getter never yields null, and the serializer adds into this
        /// same list.
        /// </summary>
        private readonly List<string> _values = new List<string>();
        [ProtoMember(1, Name=@"values", DataFormat = DataFormat.Default)]
        public List<string> values { get { return _values; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
