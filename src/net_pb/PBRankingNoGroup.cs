/*
 * Ties a required long id to a repeated list of PBIntKeyValue entries as a protobuf-net message,
 * keeping undeclared tags in extensionObject.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBRankingNoGroup")]
  public partial class PBRankingNoGroup : global::ProtoBuf.IExtensible {
    public PBRankingNoGroup() {}
    
    /// <summary>
    /// id is required and has no default attribute, so it is written even when 0.
    /// </summary>
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// Entries repeat under tag 2 as length-prefixed sub-messages. Because they land in a list
    /// rather than a map, duplicates stay as separate entries, and reading appends.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _nos = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(2, Name="nos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> nos {
      get { return _nos; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
