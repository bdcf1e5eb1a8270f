/*
 * Holds the C2SDoMission protobuf message: two required varint ints, mission_type as field 1 and
 * missionId as field 2.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SDoMission")]
  public class C2SDoMission : global::ProtoBuf.IExtensible
  {
    
    private int _mission_type;
    private int _missionId;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SDoMission() {}

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mission_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mission_type
    {
      get { return _mission_type; }
      set { _mission_type = value; }
    }

    /// <summary>
    /// missionId keeps its mixed-case Name, but only the field number 2 is used to match it on the
    /// wire, so renaming the property does not change the encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"missionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int missionId
    {
      get { return _missionId; }
      set { _missionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
