/*
 * Holds one gift entry as a protobuf-net message, where each property maps a wire tag from 1 to 9
 * onto a private backing field and the serializer reads and writes through those properties. Only
 * index is written unconditionally. The seven optional ints are left out whenever they hold 0, and
 * source_args is a repeated list of strings. Tags that arrive from the stream but are not declared
 * here are kept in extensionObject, so they are written back out when the object is serialized
 * again.
 */
namespace net_pb {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PBAllianceGift")]
  public partial class PBAllianceGift : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net uses this public parameterless constructor to create an instance before it
    /// fills the fields from the stream.
    /// </summary>
    public PBAllianceGift() {}
    
    private int _index;
    /// <summary>
    /// IsRequired makes index go out even when it is 0. The wire carries only tag 1, not the name,
    /// so changing the number breaks compatibility with data already encoded, while renaming the
    /// property does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index {
      get { return _index; }
      set { _index = value; }
    }

    /// <summary>
    /// This initializer and the DefaultValue below must agree. A 0 is skipped on write, and a
    /// reader that finds no tag 2 keeps this initial 0, so the value survives the round trip.
    /// </summary>
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type {
      get { return _type; }
      set { _type = value; }
    }

    private int _state = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int state {
      get { return _state; }
      set { _state = value; }
    }

    private int _expire_time = default(int);
    /// <summary>
    /// TwosComplement selects plain varint encoding. The value 300 takes two bytes, but any
    /// negative value is sign-extended to 64 bits and takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="expire_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int expire_time {
      get { return _expire_time; }
      set { _expire_time = value; }
    }

    private int _got_item_id = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name="got_item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int got_item_id {
      get { return _got_item_id; }
      set { _got_item_id = value; }
    }

    private int _level = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name="level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int level {
      get { return _level; }
      set { _level = value; }
    }

    private int _num = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num {
      get { return _num; }
      set { _num = value; }
    }

    private int _source = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="source", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int source {
      get { return _source; }
      set { _source = value; }
    }

    /// <summary>
    /// The list is readonly and getter-only, so the deserializer adds each string it reads to this
    /// existing list. Reading into an object that already holds entries therefore appends to them
    /// rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _source_args = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(9, Name="source_args", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> source_args {
      get { return _source_args; }
    }
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Tags the contract does not declare are buffered in extensionObject. The helper creates that
    /// buffer only when createIfMissing is true and otherwise returns whatever is already stored,
    /// possibly null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
  }
  
}
