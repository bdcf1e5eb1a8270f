/*
 * Defines a small server-to-client protobuf message with two required ints, a power value and a
 * last logout time. Both are always written, and unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COtherForceTowerAttr")]
    public partial class S2COtherForceTowerAttr : global::ProtoBuf.IExtensible
    {
        private int _power;
        private int _last_logout_time;

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

          /// <summary>
          /// This is a signed 32-bit varint, so values up to 2147483647 fit, and a negative value
          /// takes ten bytes on the wire.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"last_logout_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int last_logout_time
        {
            get { return _last_logout_time; }
            set { _last_logout_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
