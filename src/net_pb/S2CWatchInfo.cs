/*
 * Defines one entry of a watch list as a server-to-client protobuf message. It has a required long
 * id, a required int type and two optional nested messages, a tower hint and a track record.
 * Either nested member may be null: protobuf-net writes each only when set, and a reader gets null
 * for one that was not sent. Unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;
using net_pb;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CWatchInfo")]
    public partial class S2CWatchInfo : global::ProtoBuf.IExtensible
    {
        private long _id;
        private int _type;
        private S2CWatchTowerHint _hint;
        private S2CTrackInfo _track;

          [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

          [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// This class does not link type to whether hint or track is filled, so both, one or
        /// neither can be present.
        /// </summary>
        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="hint", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CWatchTowerHint hint
        {
            get { return _hint; }
            set { _hint = value; }
        }

        [global::System.ComponentModel.DefaultValue(null)]
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="track", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public S2CTrackInfo track
        {
            get { return _track; }
            set { _track = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
