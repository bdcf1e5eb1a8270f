/*
 * Pairs one PBRankingSort with a list of PBRanker entries as a protobuf-net message. The sort is
 * required under tag 1, and the rankers repeat under tag 2. Undeclared tags are kept in
 * extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBRankingGroup")]
  public partial class PBRankingGroup : global::ProtoBuf.IExtensible {
    public PBRankingGroup() {}
    
    /// <summary>
    /// This reference field has no initializer, so it stays null on a fresh instance until a tag-1
    /// sub-message is read.
    /// </summary>
    private PBRankingSort _rankingSort;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="rankingSort", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBRankingSort rankingSort {
      get { return _rankingSort; }
      set { _rankingSort = value; }
    }

    /// <summary>
    /// Each PBRanker is a length-prefixed sub-message. Reading appends entries in stream order to
    /// this readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBRanker> _rankers = new global::System.Collections.Generic.List<PBRanker>();
    [global::ProtoBuf.ProtoMember(2, Name="rankers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBRanker> rankers {
      get { return _rankers; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
