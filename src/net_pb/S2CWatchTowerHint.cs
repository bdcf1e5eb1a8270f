/*
 * Groups four optional hint messages into one server-to-client protobuf message: a target hint, a
 * march hint, a troop hint and a troop detail hint under fields 1 to 4. Each defaults to null, is
 * written only when set and reads back as null when absent, so consumers must check each before
 * use. Nothing here limits how many of the four are filled. Unknown fields are kept in the
 * extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchTowerHint")]
    public partial class S2CWatchTowerHint : global::ProtoBuf.IExtensible
    {
        private S2CTargetHint _target;
        private S2CMarchHint _march;
        private S2CTroopHint _troop;
        private S2CTroopInfoHint _troopInfo;

        /// <summary>
        /// Nested messages are written length-delimited, so each hint that is set adds its full
        /// encoded size plus a tag and a length prefix.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CTargetHint target
        {
            get { return _target; }
            set { _target = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="march", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CMarchHint march
        {
            get { return _march; }
            set { _march = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="troop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CTroopHint troop
        {
            get { return _troop; }
            set { _troop = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="troopInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CTroopInfoHint troopInfo
        {
            get { return _troopInfo; }
            set { _troopInfo = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
