/*
 * Defines protocol buffer message contracts that protobuf-net reads and writes by the tag numbers
 * in the ProtoMember attributes, not by property names. Scalar fields are varint encoded and,
 * because their DefaultValue is zero, are left out of the output when they hold zero, so a reader
 * cannot tell a sent zero from an absent field. Repeated fields are read-only lists that callers
 * fill with Add and that deserialization appends into. Every type keeps unrecognized fields in a
 * lazily created extension object, so they survive a read and re-write.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    [Serializable, ProtoContract(Name=@"S2CMailGroupCount")]
    public class S2CMailGroupCount : IExtensible {
        /// <summary>
        /// Tags 1 to 4 are the wire identity of these fields; renumbering or reusing one breaks
        /// exchange with peers built against the current numbers, while renaming the C# property
        /// does not.
        /// </summary>
        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group { get { return _group; } set { _group = value; } }

        /// <summary>
        /// As a TwosComplement long, arg takes one to ten varint bytes, and any negative value
        /// always takes all ten because no zigzag encoding is applied.
        /// </summary>
        private long _arg = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"arg", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long arg { get { return _arg; } set { _arg = value; } }

        private int _count = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int count { get { return _count; } set { _count = value; } }

        private int _not_count = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"not_count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int not_count { get { return _not_count; } set { _not_count = value; } }

        /// <summary>
        /// Stays null until needed; Extensible.GetExtensionObject creates it only when
        /// createIfMissing is true, which is when an unknown field has to be stored.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"C2SMailGroupLoad")]
    public class C2SMailGroupLoad : IExtensible {
        private int _group = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group { get { return _group; } set { _group = value; } }

        private long _arg = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"arg", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long arg { get { return _arg; } set { _arg = value; } }

        private int _num = default(int);
        /// <summary>
        /// num is omitted when zero, so a receiver sees zero both when it was set to zero and when
        /// it was never set.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"C2SMailGroupsDelete")]
    public class C2SMailGroupsDelete : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Created once and never replaced, so callers add to it; deserializing into an existing
        /// instance appends rather than clears, and each element goes out as its own tag-2 entry,
        /// with an empty list writing nothing.
        /// </summary>
        private readonly List<PBIntLongKeyValue> _entry = new List<PBIntLongKeyValue>();
        [ProtoMember(2, Name=@"entry", DataFormat = DataFormat.Default)]
        public List<PBIntLongKeyValue> entry { get { return _entry; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CGroupMail")]
    public class S2CGroupMail : IExtensible {
        /// <summary>
        /// Each mail is written as a separate tag-1 entry in list order, and reading restores that
        /// order.
        /// </summary>
        private readonly List<S2CMaillInfo> _mails = new List<S2CMaillInfo>();
        [ProtoMember(1, Name=@"mails", DataFormat = DataFormat.Default)]
        public List<S2CMaillInfo> mails { get { return _mails; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CTypeMail")]
    public class S2CTypeMail : IExtensible {
        /// <summary>
        /// With no declared fields, an instance encodes to zero bytes unless it holds unknown
        /// fields from an earlier read, which it writes back unchanged.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
