/*
 * Defines a server-to-client protobuf message describing a tracked role: its id, name, alliance
 * name and tag, country, map point and two time values. Members 1, 2 and 4 to 7 are required and
 * always written. Alliance name and tag are optional, start as empty strings and are skipped while
 * they stay empty. The ProtoMember names here are plain rather than verbatim strings, which does
 * not change their value. Unknown fields are kept in the extension store.
 */
using System;
using ProtoBuf;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTrackInfo")]
    public partial class S2CTrackInfo : global::ProtoBuf.IExtensible
    {
        private long _trackRoleId;
        private string _name;
        /// <summary>
        /// Both alliance fields start as empty text to match their DefaultValue. A role with no
        /// alliance therefore sends neither field, and a reader gets empty strings instead of null.
        /// </summary>
        private string _allianceName = "";
        private int _countryId;
        private PBPoint _point;
        private double _totalTime;
        private double _time;
        private string _allianceTag = "";

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="trackRoleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long trackRoleId
        {
            get { return _trackRoleId; }
            set { _trackRoleId = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }

        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name="countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name="point", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public PBPoint point
        {
            get { return _point; }
            set { _point = value; }
        }

        /// <summary>
        /// totalTime and time are 64-bit doubles under fields 6 and 7. Both are required, so a zero
        /// value is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name="totalTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double totalTime
        {
            get { return _totalTime; }
            set { _totalTime = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name="time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double time
        {
            get { return _time; }
            set { _time = value; }
        }

        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name="allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
