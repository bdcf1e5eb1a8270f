/*
 * Defines a server-to-client protobuf hint about a march. It holds an owner name, a country
 * number, a map point, two timing floats and a list of integer key-value resource entries. The
 * five scalar and nested members are required and always written. The rss list is repeated, filled
 * in place on read and omitted when empty. Unrecognized fields are kept in the extension store for
 * round trips.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMarchHint")]
    public partial class S2CMarchHint : global::ProtoBuf.IExtensible
    {
        private string _owner;
        private int _countryId;
        private PBPoint _point;
        private float _currTime;
        private float _targetTime;
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _rss = new global::System.Collections.Generic.List<PBIntKeyValue>();

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"owner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string owner
        {
            get { return _owner; }
            set { _owner = value; }
        }

          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

          [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

          /// <summary>
          /// FixedSize makes each float a 4-byte value on the wire, so the encoded size does not
          /// depend on the number held.
          /// </summary>
          [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float currTime
        {
            get { return _currTime; }
            set { _currTime = value; }
        }

          [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"targetTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float targetTime
        {
            get { return _targetTime; }
            set { _targetTime = value; }
        }

          /// <summary>
          /// There is no setter, so callers add to or clear the existing list. protobuf-net appends
          /// decoded entries to it rather than replacing it, so reading into the same instance
          /// twice would mix old and new entries.
          /// </summary>
          [global::ProtoBuf.ProtoMember(6, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> rss
        {
            get { return _rss; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
