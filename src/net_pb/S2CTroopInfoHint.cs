/*
 * Defines a server-to-client protobuf hint with a repeated list of grid warship entries under
 * field 1 and a required S2CAirCraftCarrierMini message under field 2. Unknown fields go to the
 * extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTroopInfoHint")]
    public partial class S2CTroopInfoHint : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This field is declared first but carries field number 2, since declaration order has no
        /// effect on the wire.
        /// </summary>
        private S2CAirCraftCarrierMini _airCraft;
        private readonly global::System.Collections.Generic.List<S2CGridWarShip> _typeTroop = new global::System.Collections.Generic.List<S2CGridWarShip>();

          [global::ProtoBuf.ProtoMember(1, Name=@"typeTroop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CGridWarShip> typeTroop
        {
            get { return _typeTroop; }
        }

          /// <summary>
          /// Being required, this member is written whenever the message is serialized.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"airCraft", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CAirCraftCarrierMini airCraft
        {
            get { return _airCraft; }
            set { _airCraft = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
