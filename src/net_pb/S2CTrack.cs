/*
 * Wraps a repeated list of watch entries under field 1 in a server-to-client protobuf message.
 * Each element is a full watch message that can in turn carry a tower hint or a track record.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTrack")]
    public partial class S2CTrack : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<S2CWatchInfo> _watch = new global::System.Collections.Generic.List<S2CWatchInfo>();

          /// <summary>
          /// An empty list produces no bytes for field 1, and decoding appends to the existing
          /// list.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, Name=@"watch", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CWatchInfo> watch
        {
            get { return _watch; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
