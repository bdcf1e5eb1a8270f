/*
 * Defines a server-to-client protobuf message with a required int type and count plus a repeated
 * list of watch troop entries, each an id and count pair. The two ints are always written and the
 * list only when it is non-empty. Unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTypeTroop")]
    public partial class S2CTypeTroop : global::ProtoBuf.IExtensible
    {
        private int _type;
        private int _count;
        private readonly global::System.Collections.Generic.List<S2CWatchTroopInfo> _troopInfo = new global::System.Collections.Generic.List<S2CWatchTroopInfo>();

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

          /// <summary>
          /// count is a separate field from the list. Nothing in this class ties it to
          /// troopInfo.Count or to the sum of the entries' counts, so the sender's value is taken
          /// as is.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

          [global::ProtoBuf.ProtoMember(3, Name=@"troopInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CWatchTroopInfo> troopInfo
        {
            get { return _troopInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
