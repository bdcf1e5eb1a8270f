/*
 * Wraps a repeated list of PBReward under field 1 as a protobuf-net message, with unknown fields
 * kept in an extension object created on demand.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::ProtoBuf;
using System.Collections.Generic;

namespace net_pb {
  
  [global::System.Serializable, pb::ProtoContract(Name=@"PBRewardList")]
  public partial class PBRewardList : pb::IExtensible
  {
    public PBRewardList() {
    }
    
    /// <summary>
    /// Getter-only, so deserialization appends to this list; an empty list writes nothing and reads
    /// back empty.
    /// </summary>
    private readonly List<PBReward> _reward = new List<PBReward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<PBReward> reward
    {
      get { return _reward; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

#endregion
