/*
 * Carries a server-to-client protobuf message with two lists of march records and two lists of
 * integer key-value troop entries, split between the rally side and the defend side. protobuf-net
 * fills the four getter-only lists in place during deserialization, placing each repeated element
 * by its field number from 1 to 4. An empty list writes nothing. Unknown fields from the wire go
 * into the extension store reached through GetExtensionObject, so they survive a read-then-write
 * round trip.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CAllianceMarches")]
    public partial class S2CAllianceMarches : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Lazily created holder for unrecognized fields. It stays null until protobuf-net or a
        /// caller asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        private readonly global::System.Collections.Generic.List<PBMarchInfo> _rally_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
        private readonly global::System.Collections.Generic.List<PBMarchInfo> _defend_marches = new global::System.Collections.Generic.List<PBMarchInfo>();
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _rally_troops = new global::System.Collections.Generic.List<PBIntKeyValue>();
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _defend_troops = new global::System.Collections.Generic.List<PBIntKeyValue>();

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

          /// <summary>
          /// These field numbers are the wire contract with the sender. Renumbering or reusing one
          /// would make existing data land in the wrong list.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, Name=@"rally_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBMarchInfo> rally_marches
        {
            get { return _rally_marches; }
        }

          [global::ProtoBuf.ProtoMember(2, Name=@"defend_marches", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBMarchInfo> defend_marches
        {
            get { return _defend_marches; }
        }

          [global::ProtoBuf.ProtoMember(3, Name=@"rally_troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> rally_troops
        {
            get { return _rally_troops; }
        }

          [global::ProtoBuf.ProtoMember(4, Name=@"defend_troops", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> defend_troops
        {
            get { return _defend_troops; }
        }
    }

}
