/*
 * Wraps a list of PBChatMessage entries as a protobuf-net message, each entry sent as its own
 * record under field 1.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;
using System.Collections.Generic;

namespace net_pb {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"PBChatRecord")]
  public partial class PBChatRecord : pb::IExtensible
  {
    public PBChatRecord() {
    }
    
    /// <summary>
    /// Getter-only and never null: deserializing appends each entry to this list, and an empty list
    /// writes nothing.
    /// </summary>
    private readonly List<PBChatMessage> _message = new List<PBChatMessage>();
    [global::ProtoBuf.ProtoMember(1, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBChatMessage> message
    {
      get { return _message; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
