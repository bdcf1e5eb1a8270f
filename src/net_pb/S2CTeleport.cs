/*
 * Defines a server-to-client protobuf message with a required int type and a required nested
 * resource message, both always written. It implements IExtensible through the PMessage alias, the
 * same interface the other messages name in full.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTeleport")]
    public partial class S2CTeleport : PMessage
    {
        private int _type;
        private PBRss _rss;

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

          /// <summary>
          /// rss is a single nested message under field 2, not a list.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rss", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBRss rss
        {
            get { return _rss; }
            set { _rss = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
