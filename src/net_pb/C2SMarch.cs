/*
 * Holds the C2SMarch protobuf message: four required members (three varint numbers and a nested
 * PBPoint target), five optional ints defaulting to 0, and three repeated message lists.
 * protobuf-net reads and writes the scalar members through their setters, but fills the lists
 * through their getters, since the lists are created once with the instance and never replaced.
 * Unknown fields are kept in the extension object.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMarch")]
  public class C2SMarch : global::ProtoBuf.IExtensible
  {
    
    private int _marchType;
    private long _targetUserId;
    private long _targetRoleId;
    /// <summary>
    /// _target starts null, unlike the lists, and is written as a length-prefixed nested message
    /// once assigned.
    /// </summary>
    private PBPoint _target;
    private int _heroLevel;
    /// <summary>
    /// The readonly lists are created with the object, so troop, res and ship are never null, and
    /// an empty list adds nothing to the encoded message.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _troop = new global::System.Collections.Generic.List<PBIntKeyValue>();
    private readonly global::System.Collections.Generic.List<PBNeedResource> _res = new global::System.Collections.Generic.List<PBNeedResource>();
    private int _rallyTime;
    private int _rallyId;
    private int _formationId;
    private int _pirateId;
    private readonly global::System.Collections.Generic.List<PBArg3> _ship = new global::System.Collections.Generic.List<PBArg3>();
    private global::ProtoBuf.IExtension extensionObject;

    public C2SMarch() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"marchType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int marchType
    {
      get { return _marchType; }
      set { _marchType = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long targetUserId
    {
      get { return _targetUserId; }
      set { _targetUserId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"targetRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long targetRoleId
    {
      get { return _targetRoleId; }
      set { _targetRoleId = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPoint target
    {
      get { return _target; }
      set { _target = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"heroLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroLevel
    {
      get { return _heroLevel; }
      set { _heroLevel = value; }
    }
    /// <summary>
    /// Each PBIntKeyValue entry is written as its own field-6 record, in list order. On
    /// deserialization, protobuf-net adds entries to the existing list, so reading into an instance
    /// that already holds items keeps the old ones ahead of the new.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> troop
    {
      get { return _troop; }
    }
  
    [global::ProtoBuf.ProtoMember(7, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBNeedResource> res
    {
      get { return _res; }
    }
  
    /// <summary>
    /// Like heroLevel, rallyTime, rallyId, formationId and pirateId are skipped when 0, so a
    /// receiver sees 0 both for an explicit zero and for a field never set.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rallyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyTime
    {
      get { return _rallyTime; }
      set { _rallyTime = value; }
    }

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rallyId
    {
      get { return _rallyId; }
      set { _rallyId = value; }
    }

    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"formationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int formationId
    {
      get { return _formationId; }
      set { _formationId = value; }
    }

    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"pirateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pirateId
    {
      get { return _pirateId; }
      set { _pirateId = value; }
    }
    /// <summary>
    /// ship follows the same rules as troop and res: field 12, one record per PBArg3, appended to
    /// on read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, Name=@"ship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBArg3> ship
    {
      get { return _ship; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
