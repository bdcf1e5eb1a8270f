/*
 * Defines a server-to-client protobuf message about a player's reinforcement limits. It holds an
 * optional map point, an optional integer map of current counts, several optional ints and longs,
 * a repeated list of grid warship entries and an optional role name. Every scalar and nested
 * member carries a DefaultValue, so protobuf-net omits a null reference, a zero number or an empty
 * name. A reader sees those same defaults when a field is absent. The grids list is getter-only
 * and filled in place, and unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPlayerMaxReinforces")]
    public partial class S2CPlayerMaxReinforces : global::ProtoBuf.IExtensible
    {
        private PBPoint _point;
        private PBIntMap _curNum;
        private int _maxNum;
        private long _userId;
        private long _roldId;
        private long _reinforceType;
        private int _maxDefend;

          /// <summary>
          /// With a null default on a message-typed member, a null point is skipped. A reader that
          /// receives no field 1 leaves point null, so callers should check it before use; curNum
          /// behaves the same way.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.Default)]
          [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

          [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
          [global::System.ComponentModel.DefaultValueAttribute(null)]
        public PBIntMap curNum
        {
            get { return _curNum; }
            set { _curNum = value; }
        }

        /// <summary>
        /// With a default of 0, a maxNum or maxDefend of 0 is not written. The reader therefore
        /// cannot tell an explicit zero from a missing value.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(int))]
          [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"maxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(long))]
          [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// The three longs use the same TwosComplement varint format, and a zero value is omitted
        /// just like the ints.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(default(long))]
          [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long roldId
        {
            get { return _roldId; }
            set { _roldId = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(long))]
          [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reinforceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long reinforceType
        {
            get { return _reinforceType; }
            set { _reinforceType = value; }
        }

        [global::System.ComponentModel.DefaultValue(default(int))]
          [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"maxDefend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int maxDefend
        {
            get { return _maxDefend; }
            set { _maxDefend = value; }
        }
        /// <summary>
        /// grids is declared among the later members but numbered 8 in sequence. Any member added
        /// later needs a number above 9 that the other side does not already use.
        /// </summary>
        private readonly global::System.Collections.Generic.List<S2CGridWarShip> _grids = new global::System.Collections.Generic.List<S2CGridWarShip>();
          [global::ProtoBuf.ProtoMember(8, Name=@"grids", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<S2CGridWarShip> grids
        {
            get { return _grids; }
        }

        /// <summary>
        /// Starts as the empty string to match its DefaultValue. An unset role name is therefore
        /// not sent, and an absent field 9 reads back as empty rather than null.
        /// </summary>
        private string _role_name = "";
          [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"role_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
          [global::System.ComponentModel.DefaultValue("")]
        public string role_name
        {
            get { return _role_name; }
            set { _role_name = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
