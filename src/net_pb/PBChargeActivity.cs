/*
 * Carries one charge activity as a protobuf-net message of fifteen optional fields: text fields,
 * several ints, one bool flag and a repeated list of PBReward entries. Because no field is
 * required, an instance whose fields all hold their defaults serializes to zero bytes. ratio,
 * item_worth and price travel as strings, not numbers. Undeclared tags are preserved in
 * extensionObject across a read and re-write.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBChargeActivity")]
  public partial class PBChargeActivity : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net relies on this public parameterless constructor to create instances while
    /// reading.
    /// </summary>
    public PBChargeActivity() {}
    
    /// <summary>
    /// Every string field here starts as "" with DefaultValue(""). An empty string is therefore
    /// omitted on write, and a field the sender left out reads back as "", not null.
    /// </summary>
    private string _goods_id = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="goods_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string goods_id {
      get { return _goods_id; }
      set { _goods_id = value; }
    }

    private string _name = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string name {
      get { return _name; }
      set { _name = value; }
    }

    private string _ratio = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="ratio", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ratio {
      get { return _ratio; }
      set { _ratio = value; }
    }

    private string _intro1 = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="intro1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string intro1 {
      get { return _intro1; }
      set { _intro1 = value; }
    }

    private string _intro2 = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="intro2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string intro2 {
      get { return _intro2; }
      set { _intro2 = value; }
    }

    private string _desc = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }

    /// <summary>
    /// box_type is an int varint. A value of 0 is both the default and what a reader sees when tag
    /// 7 is absent.
    /// </summary>
    private int _box_type = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="box_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int box_type {
      get { return _box_type; }
      set { _box_type = value; }
    }

    /// <summary>
    /// Each PBReward goes out as its own length-prefixed sub-message under tag 8, in list order. On
    /// read, entries are appended to this readonly list, which is never swapped for a new one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBReward> _rewards = new global::System.Collections.Generic.List<PBReward>();
    [global::ProtoBuf.ProtoMember(8, Name="rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBReward> rewards {
      get { return _rewards; }
    }
  
    /// <summary>
    /// begin_time and end_time are plain ints. When the sender omits them, they read as 0, the same
    /// value that suppresses writing them.
    /// </summary>
    private int _begin_time = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name="begin_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int begin_time {
      get { return _begin_time; }
      set { _begin_time = value; }
    }

    private int _end_time = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name="end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int end_time {
      get { return _end_time; }
      set { _end_time = value; }
    }

    /// <summary>
    /// item_worth and price are strings, so their text passes through unchanged and no numeric
    /// parsing takes place in this class.
    /// </summary>
    private string _item_worth = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name="item_worth", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string item_worth {
      get { return _item_worth; }
      set { _item_worth = value; }
    }

    private string _price = "";
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name="price", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string price {
      get { return _price; }
      set { _price = value; }
    }

    private int _gold = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name="gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int gold {
      get { return _gold; }
      set { _gold = value; }
    }

    /// <summary>
    /// The bool is written as varint 1 only when true. A false value matches the default and is
    /// left out entirely.
    /// </summary>
    private bool _is_faerie_open = default(bool);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name="is_faerie_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_faerie_open {
      get { return _is_faerie_open; }
      set { _is_faerie_open = value; }
    }

    /// <summary>
    /// activity_bgp follows the same rule as the other optional ints: when it is 0, tag 15 does not
    /// appear on the wire.
    /// </summary>
    private int _activity_bgp = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name="activity_bgp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int activity_bgp {
      get { return _activity_bgp; }
      set { _activity_bgp = value; }
    }
    /// <summary>
    /// Buffers tags read from the stream that this contract lacks, so they are written back on
    /// reserialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
