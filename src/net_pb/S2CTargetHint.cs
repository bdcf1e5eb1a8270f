/*
 * Defines a server-to-client protobuf hint with two required ints, target and intent, and an
 * optional map point. The ints are always written, while the point is written only when not null.
 * Unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTargetHint")]
    public partial class S2CTargetHint : global::ProtoBuf.IExtensible
    {
        private int _target;
        private int _intent;

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int target
        {
            get { return _target; }
            set { _target = value; }
        }

          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"intent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int intent
        {
            get { return _intent; }
            set { _intent = value; }
        }

        /// <summary>
        /// This optional nested message has a null default, so when it is absent on the wire the
        /// property stays null. Readers must handle a hint that has no point.
        /// </summary>
        private PBPoint _point;
          [global::System.ComponentModel.DefaultValue(null)]
          [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
