/*
 * Defines protobuf-net message contracts for mission data: daily mission lists with a refresh
 * time, plain mission entries, and nested requirement lists, all turned from bytes into objects
 * and back by the serializer. The classes only hold state. The serializer reads each ProtoMember
 * tag, fills scalar fields through their setters and appends into the getter-only lists.
 * Containers nest their item classes, so decoding an outer message builds the whole tree in one
 * pass. Tags a class does not declare are kept in that object's extension store.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Carries the daily mission list at tag 1 and refreshTime at tag 2. S2CRefreshMission declares
    /// the same S2CDailyMissionInfo list at the same tag, so bytes of this message also decode as
    /// S2CRefreshMission; the refreshTime tag then has no member there and lands in that object's
    /// extension store.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CDailyMission")]
    public class S2CDailyMission : IExtensible {
        /// <summary>
        /// There is no setter: the serializer calls Add on this same instance for each tag-1 entry
        /// it reads, so decoding into an object that already holds entries appends rather than
        /// replaces. An empty list writes nothing, so empty and missing look the same to the
        /// receiver.
        /// </summary>
        private readonly List<S2CDailyMissionInfo> _info = new List<S2CDailyMissionInfo>();
        [ProtoMember(1, Name=@"info", DataFormat = DataFormat.Default)]
        public List<S2CDailyMissionInfo> info { get { return _info; } }

        /// <summary>
        /// A value equal to the DefaultValue, here 0, is not written, and a missing tag leaves the
        /// initializer value in place. The initializer and the DefaultValue must stay equal, or an
        /// absent field would read back differently from what was sent. TwosComplement is a plain
        /// varint, so a negative value costs ten bytes.
        /// </summary>
        private int _refreshTime = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"refreshTime", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int refreshTime { get { return _refreshTime; } set { _refreshTime = value; } }

        /// <summary>
        /// Starts null and is created only when Extensible.GetExtensionObject runs with
        /// createIfMissing true, as the serializer does on meeting an undeclared tag. Fields kept
        /// here are written out again on re-serialization.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CDailyMissionInfo")]
    public class S2CDailyMissionInfo : IExtensible {
        private int _state = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private int _id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private int _type = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _quality = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"quality", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quality { get { return _quality; } set { _quality = value; } }

        private int _nameId = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"nameId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int nameId { get { return _nameId; } set { _nameId = value; } }

        /// <summary>
        /// Each PBReward is written as its own length-delimited entry under tag 6, key byte 0x32,
        /// in list order, and is rebuilt in that order on decoding.
        /// </summary>
        private readonly List<PBReward> _rewards = new List<PBReward>();
        [ProtoMember(6, Name=@"rewards", DataFormat = DataFormat.Default)]
        public List<PBReward> rewards { get { return _rewards; } }

        private int _time = default(int);
        [ProtoMember(7, IsRequired = false, Name=@"time", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int time { get { return _time; } set { _time = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CMission")]
    public class S2CMission : IExtensible {
        private readonly List<S2CMissionInfo> _infos = new List<S2CMissionInfo>();
        [ProtoMember(1, Name=@"infos", DataFormat = DataFormat.Default)]
        public List<S2CMissionInfo> infos { get { return _infos; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Worked example: state 0, group 3 and id 7 encode as 0x10 0x03 0x18 0x07. state is skipped
    /// because it equals its default, group uses key 0x10 for tag 2, and id uses key 0x18 for tag
    /// 3.
    /// </summary>
    [Serializable, ProtoContract(Name=@"S2CMissionInfo")]
    public class S2CMissionInfo : IExtensible {
        private int _state = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state { get { return _state; } set { _state = value; } }

        private int _group = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"group", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int group { get { return _group; } set { _group = value; } }

        private int _id = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id { get { return _id; } set { _id = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CMissionRequire")]
    public class S2CMissionRequire : IExtensible {
        private int _type = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        /// <summary>
        /// Unlike arg2 and arg3, this argument is a string, written as length-delimited UTF-8 under
        /// tag 2. An empty string is skipped, and a null assigned here is not written either, so
        /// both arrive as string.Empty.
        /// </summary>
        private string _arg1 = string.Empty;
        [ProtoMember(2, IsRequired = false, Name=@"arg1", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string arg1 { get { return _arg1; } set { _arg1 = value; } }

        private int _arg2 = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"arg2", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg2 { get { return _arg2; } set { _arg2 = value; } }

        private int _arg3 = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"arg3", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arg3 { get { return _arg3; } set { _arg3 = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CMissionTypeRequire")]
    public class S2CMissionTypeRequire : IExtensible {
        private readonly List<S2CMissionRequire> _require = new List<S2CMissionRequire>();
        [ProtoMember(1, Name=@"require", DataFormat = DataFormat.Default)]
        public List<S2CMissionRequire> require { get { return _require; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CMissionTypeRequireList")]
    public class S2CMissionTypeRequireList : IExtensible {
        private readonly List<S2CMissionTypeRequire> _requires = new List<S2CMissionTypeRequire>();
        [ProtoMember(1, Name=@"requires", DataFormat = DataFormat.Default)]
        public List<S2CMissionTypeRequire> requires { get { return _requires; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CRefreshMission")]
    public class S2CRefreshMission : IExtensible {
        private readonly List<S2CDailyMissionInfo> _info = new List<S2CDailyMissionInfo>();
        [ProtoMember(1, Name=@"info", DataFormat = DataFormat.Default)]
        public List<S2CDailyMissionInfo> info { get { return _info; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
