/*
 * Defines a server-to-client protobuf hint with a required alliance name string and a repeated
 * list of integer wrapper messages. The name is always written and the list only when it has
 * entries. Unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTroopHint")]
    public partial class S2CTroopHint : global::ProtoBuf.IExtensible
    {
        private string _alliance_name;
        private readonly global::System.Collections.Generic.List<PBInt> _troop_type = new global::System.Collections.Generic.List<PBInt>();

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string alliance_name
        {
            get { return _alliance_name; }
            set { _alliance_name = value; }
        }

          /// <summary>
          /// Each element is a small message of its own, so every entry costs a tag and a length
          /// prefix on top of its value.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, Name=@"troop_type", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBInt> troop_type
        {
            get { return _troop_type; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
