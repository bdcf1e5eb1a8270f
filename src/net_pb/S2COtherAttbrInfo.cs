/*
 * Defines a server-to-client protobuf message describing another player's profile. It holds
 * repeated role data, power entries and rankings, plus scalar fields such as level, loyalty, name,
 * alliance data, kills, avatar, power, country, server name and title. Members 3 to 6 and 9 to 12
 * are required and always written. The optional string and int members carry a DefaultValue
 * matching their initializer, so protobuf-net skips them while unchanged. The three lists are
 * getter-only and filled in place on read, and unknown fields survive a round trip through the
 * extension store.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using PMessage = global::ProtoBuf.IExtensible;

namespace net_pb
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2COtherAttbrInfo")]
    public partial class S2COtherAttbrInfo : global::ProtoBuf.IExtensible
    {
        private int _vip_level;
        /// <summary>
        /// loyalty and allianceInd are 64-bit. Under TwosComplement a negative value still costs
        /// ten bytes, the same as for the 32-bit fields.
        /// </summary>
        private long _loyalty;
        private string _name;
        private long _allianceInd;
        /// <summary>
        /// Starting at the empty string keeps a new instance equal to the declared default, so an
        /// untouched alliance name, tag or server name is not sent. A reader that gets no field 7,
        /// 8 or 13 sees empty text rather than null.
        /// </summary>
        private string _allianceName = "";
        private string _allianceTag = "";
        private int _kills;
        private string _avatar;
        private int _power;
        private int _countryId;
        private string _server_name = "";
        /// <summary>
        /// title's default is 0 through default(int), so a title of 0 is left off the wire and
        /// reads back as 0.
        /// </summary>
        private int _title;
        private readonly global::System.Collections.Generic.List<PBRoleData> _role_datas = new global::System.Collections.Generic.List<PBRoleData>();
        private readonly global::System.Collections.Generic.List<PBDataCount> _powers = new global::System.Collections.Generic.List<PBDataCount>();
        private readonly global::System.Collections.Generic.List<PBIntKeyValue> _rankings = new global::System.Collections.Generic.List<PBIntKeyValue>();

          /// <summary>
          /// Fields 1 and 2 are lists, while the fields declared above them carry higher numbers.
          /// Declaration order in the class has no effect on the wire, which uses these numbers.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, Name=@"role_datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBRoleData> role_datas
        {
            get { return _role_datas; }
        }

          [global::ProtoBuf.ProtoMember(2, Name=@"powers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBDataCount> powers
        {
            get { return _powers; }
        }

          /// <summary>
          /// Required ints are written even when zero, unlike title, which is dropped at zero.
          /// </summary>
          [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
            get { return _vip_level; }
            set { _vip_level = value; }
        }

          [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"loyalty", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long loyalty
        {
            get { return _loyalty; }
            set { _loyalty = value; }
        }

          [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }

          [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"allianceInd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long allianceInd
        {
            get { return _allianceInd; }
            set { _allianceInd = value; }
        }

        /// <summary>
        /// DefaultValue and ProtoMember may appear in either order, since protobuf-net reads both
        /// attributes. Together they make an empty allianceName optional on the wire.
        /// </summary>
        [global::System.ComponentModel.DefaultValue("")]
          [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"allianceName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string allianceName
        {
            get { return _allianceName; }
            set { _allianceName = value; }
        }
        [global::System.ComponentModel.DefaultValue("")]
          [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"allianceTag", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public string allianceTag
        {
            get { return _allianceTag; }
            set { _allianceTag = value; }
        }

          [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"kills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kills
        {
            get { return _kills; }
            set { _kills = value; }
        }

          [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"avatar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string avatar
        {
            get { return _avatar; }
            set { _avatar = value; }
        }

          [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

          [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"countryId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int countryId
        {
            get { return _countryId; }
            set { _countryId = value; }
        }

          [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"server_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
          [global::System.ComponentModel.DefaultValue("")]
        public string server_name
        {
            get { return _server_name; }
            set { _server_name = value; }
        }

          [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int title
        {
            get { return _title; }
            set { _title = value; }
        }

          /// <summary>
          /// Each ranking entry is one length-delimited item under field 15, and an empty list
          /// writes nothing.
          /// </summary>
          [global::ProtoBuf.ProtoMember(15, Name=@"rankings", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PBIntKeyValue> rankings
        {
            get { return _rankings; }
        }

        /// <summary>
        /// Stays null until it is requested with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
