/*
 * Defines a server-to-client protobuf message with a map point and three integers: a rally
 * identifier, a count and a type. All four members are marked required, so protobuf-net writes
 * each one even when it holds its default. Unknown wire fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCanRallies")]
    public partial class S2CCanRallies : global::ProtoBuf.IExtensible
    {
        private PBPoint _point;
        private int _rallyId;
        private int _canRallyNum;
        private int _rallyType;

          /// <summary>
          /// point is a nested message, written as a length-delimited submessage under field 1.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

          /// <summary>
          /// TwosComplement encodes these ints as plain varints. Small non-negative values take one
          /// or two bytes, while any negative value takes ten.
          /// </summary>
          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rallyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rallyId
        {
            get { return _rallyId; }
            set { _rallyId = value; }
        }

          [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"canRallyNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int canRallyNum
        {
            get { return _canRallyNum; }
            set { _canRallyNum = value; }
        }

          [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rallyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rallyType
        {
            get { return _rallyType; }
            set { _rallyType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
