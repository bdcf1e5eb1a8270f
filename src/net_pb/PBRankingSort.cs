/*
 * Holds two required ints, rankingNo and roleDataId, as a protobuf-net message. PBRankingGroup
 * embeds it under tag 1.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBRankingSort")]
  public partial class PBRankingSort : global::ProtoBuf.IExtensible {
    public PBRankingSort() {}
    
    /// <summary>
    /// Both fields are required with no default attribute. They are written even when 0, so the
    /// encoded message is never empty.
    /// </summary>
    private int _rankingNo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rankingNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankingNo {
      get { return _rankingNo; }
      set { _rankingNo = value; }
    }

    private int _roleDataId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="roleDataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleDataId {
      get { return _roleDataId; }
      set { _roleDataId = value; }
    }
    /// <summary>
    /// Buffers undeclared tags so they are re-emitted on reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
