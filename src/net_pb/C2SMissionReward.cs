/*
 * Holds the C2SMissionReward protobuf message, with the same shape as C2SDoMission: required
 * varint ints mission_type as field 1 and missionId as field 2.
 */
namespace net_pb {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"C2SMissionReward")]
  public class C2SMissionReward : global::ProtoBuf.IExtensible
  {
    
    private int _mission_type;
    private int _missionId;
    private global::ProtoBuf.IExtension extensionObject;

    public C2SMissionReward() {}

    /// <summary>
    /// Being required, both members are written even at 0. mission_type 2 and missionId 15 encode
    /// as 0x08 0x02 0x10 0x0F.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mission_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mission_type
    {
      get { return _mission_type; }
      set { _mission_type = value; }
    }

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
