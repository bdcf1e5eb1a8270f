/*
 * Defines the protobuf messages that describe a battle: the teams and their members, a
 * round-by-round script of attribute and buff changes, per-side rewards and experience, and troop
 * counts. S2CFightResult is the root of the script path. It holds one S2CFightTeam per side, a
 * list of S2CFightScript rounds made of S2COneFightScript actions, and a PBFightResult outcome
 * with one PBFightSideResult per side. The actions are built from S2CFightMemberChange entries
 * that hold S2CFightMemberAttribChange items. S2CFightDetails, S2CFightFighter and S2CFightHelper
 * carry count totals separately, and every class keeps unknown fields through IExtensible and has
 * no logic beyond storing values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    [Serializable, ProtoContract(Name=@"PBFightSideResult")]
    public class PBFightSideResult : IExtensible {
        /// <summary>
        /// A null reference is simply not written, and reading a message without field 1 leaves
        /// rewards null, so callers must check it before use.
        /// </summary>
        private PBRewardList _rewards = null;
        [ProtoMember(1, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRewardList rewards { get { return _rewards; } set { _rewards = value; } }

        /// <summary>
        /// Written as a plain varint; protobuf-net skips a field that equals its DefaultValue, so
        /// an exp of 0 is not sent and the reader keeps the initializer's 0. For that reason the
        /// initializer and the DefaultValue must stay equal.
        /// </summary>
        private int _exp = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp { get { return _exp; } set { _exp = value; } }

        /// <summary>
        /// While reading, protobuf-net stores fields it does not recognize in extensionObject and
        /// writes them back when serializing, so a message passed through unchanged keeps fields
        /// this class does not declare. With createIfMissing false, the call returns null when
        /// nothing was stored.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"PBFightResult")]
    public class PBFightResult : IExtensible {
        /// <summary>
        /// false is the default, so a false result is never written and a reader that sees no field
        /// 1 gets false; the wire cannot tell an explicit false from an absent one.
        /// </summary>
        private bool _result = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool result { get { return _result; } set { _result = value; } }

        /// <summary>
        /// attacker and defender use the same PBFightSideResult type, and either may be null when
        /// the sender leaves it out.
        /// </summary>
        private PBFightSideResult _attacker = null;
        [ProtoMember(2, IsRequired = false, Name=@"attacker", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBFightSideResult attacker { get { return _attacker; } set { _attacker = value; } }

        private PBFightSideResult _defender = null;
        [ProtoMember(3, IsRequired = false, Name=@"defender", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBFightSideResult defender { get { return _defender; } set { _defender = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightDetails")]
    public class S2CFightDetails : IExtensible {
        /// <summary>
        /// Repeated fields are get-only and start as empty lists: protobuf-net adds decoded items
        /// into the existing list, so the list is never null, and merging a second message into the
        /// same instance appends rather than replaces.
        /// </summary>
        private readonly List<S2CFightTroops> _attacker = new List<S2CFightTroops>();
        [ProtoMember(1, Name=@"attacker", DataFormat = DataFormat.Default)]
        public List<S2CFightTroops> attacker { get { return _attacker; } }

        /// <summary>
        /// Only the number 2 goes on the binary wire; the Name string matters only where the schema
        /// name is used, so keep both as they are when renaming the property.
        /// </summary>
        private readonly List<S2CFightTroops> _defenser = new List<S2CFightTroops>();
        [ProtoMember(2, Name=@"defenser", DataFormat = DataFormat.Default)]
        public List<S2CFightTroops> defenser { get { return _defenser; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightFighter")]
    public class S2CFightFighter : IExtensible {
        private PBPoint _point = null;
        [ProtoMember(1, IsRequired = false, Name=@"point", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBPoint point { get { return _point; } set { _point = value; } }

        /// <summary>
        /// pirateId and roleId are separate fields; both default to 0 and a 0 is not sent, so a
        /// reader cannot tell an unset id from an id of 0.
        /// </summary>
        private int _pirateId = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pirateId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pirateId { get { return _pirateId; } set { _pirateId = value; } }

        private long _roleId = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        /// <summary>
        /// String fields start as string.Empty to match DefaultValue(""), so an empty name is not
        /// written and an absent one reads back as empty rather than null.
        /// </summary>
        private string _allanceTag = string.Empty;
        [ProtoMember(4, IsRequired = false, Name=@"allanceTag", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string allanceTag { get { return _allanceTag; } set { _allanceTag = value; } }

        private string _name = string.Empty;
        [ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string name { get { return _name; } set { _name = value; } }

        /// <summary>
        /// boosts is a nested message left null when the sender omits it.
        /// </summary>
        private PBIntMap _boosts = null;
        [ProtoMember(6, IsRequired = false, Name=@"boosts", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBIntMap boosts { get { return _boosts; } set { _boosts = value; } }

        /// <summary>
        /// total and lost are parallel repeated PBIntKeyValue lists; nothing here links an entry in
        /// one to an entry in the other, so any pairing is left to the reader.
        /// </summary>
        private readonly List<PBIntKeyValue> _total = new List<PBIntKeyValue>();
        [ProtoMember(7, Name=@"total", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> total { get { return _total; } }

        private readonly List<PBIntKeyValue> _lost = new List<PBIntKeyValue>();
        [ProtoMember(8, Name=@"lost", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> lost { get { return _lost; } }

        private PBRewardList _rewards = null;
        [ProtoMember(9, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRewardList rewards { get { return _rewards; } set { _rewards = value; } }

        private int _airCraftId = default(int);
        [ProtoMember(10, IsRequired = false, Name=@"airCraftId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int airCraftId { get { return _airCraftId; } set { _airCraftId = value; } }

        private int _level = default(int);
        [ProtoMember(11, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private int _exp = default(int);
        [ProtoMember(12, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp { get { return _exp; } set { _exp = value; } }

        /// <summary>
        /// currentHp is a long varint here, while S2CFightTeam sends its hp as a 4-byte float; the
        /// two are separate fields and no conversion happens in this code.
        /// </summary>
        private long _currentHp = default(long);
        [ProtoMember(13, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long currentHp { get { return _currentHp; } set { _currentHp = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightHelper")]
    public class S2CFightHelper : IExtensible {
        /// <summary>
        /// Uses the same total and lost layout as S2CFightFighter, but at fields 1 and 2 instead of
        /// 7 and 8, so the two messages are not interchangeable on the wire even though the lists
        /// match.
        /// </summary>
        private readonly List<PBIntKeyValue> _total = new List<PBIntKeyValue>();
        [ProtoMember(1, Name=@"total", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> total { get { return _total; } }

        private readonly List<PBIntKeyValue> _lost = new List<PBIntKeyValue>();
        [ProtoMember(2, Name=@"lost", DataFormat = DataFormat.Default)]
        public List<PBIntKeyValue> lost { get { return _lost; } }

        private long _roleId = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long roleId { get { return _roleId; } set { _roleId = value; } }

        private PBRewardList _rewards = null;
        [ProtoMember(4, IsRequired = false, Name=@"rewards", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBRewardList rewards { get { return _rewards; } set { _rewards = value; } }

        /// <summary>
        /// loyalty is a signed varint; a negative value is allowed and costs ten bytes on the wire,
        /// since TwosComplement sign-extends instead of zigzag-encoding.
        /// </summary>
        private long _loyalty = default(long);
        [ProtoMember(5, IsRequired = false, Name=@"loyalty", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long loyalty { get { return _loyalty; } set { _loyalty = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightMember")]
    public class S2CFightMember : IExtensible {
        /// <summary>
        /// troopId, pos, num and level all default to 0 and are omitted when 0, so a member at pos
        /// 0 sends no pos field and is read back at pos 0 from the initializer.
        /// </summary>
        private int _troopId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int troopId { get { return _troopId; } set { _troopId = value; } }

        private int _pos = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos { get { return _pos; } set { _pos = value; } }

        private int _num = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num { get { return _num; } set { _num = value; } }

        private int _level = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightMemberAttribChange")]
    public class S2CFightMemberAttribChange : IExtensible {
        /// <summary>
        /// Every field here is optional with a zero default, so an entry that only sets miss to
        /// true is written as that one field, and the reader sees type, attribId and the rest as 0.
        /// </summary>
        private bool _miss = default(bool);
        [ProtoMember(1, IsRequired = false, Name=@"miss", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool miss { get { return _miss; } set { _miss = value; } }

        private int _type = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type { get { return _type; } set { _type = value; } }

        private int _attribId = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"attribId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attribId { get { return _attribId; } set { _attribId = value; } }

        private int _attribValue = default(int);
        [ProtoMember(4, IsRequired = false, Name=@"attribValue", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attribValue { get { return _attribValue; } set { _attribValue = value; } }

        /// <summary>
        /// numChange is a signed int: 1 encodes in one byte, but -1 takes ten because the negative
        /// value is sign-extended to 64 bits before varint encoding.
        /// </summary>
        private int _numChange = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"numChange", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int numChange { get { return _numChange; } set { _numChange = value; } }

        private int _buffDataId = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"buffDataId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int buffDataId { get { return _buffDataId; } set { _buffDataId = value; } }

        private bool _camouflage = default(bool);
        [ProtoMember(7, IsRequired = false, Name=@"camouflage", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool camouflage { get { return _camouflage; } set { _camouflage = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightMemberChange")]
    public class S2CFightMemberChange : IExtensible {
        /// <summary>
        /// newBuffer and oldBuffer are repeated ints written unpacked, one tag and varint per
        /// element, because IsPacked is not set on them.
        /// </summary>
        private readonly List<S2CFightMemberAttribChange> _attChange = new List<S2CFightMemberAttribChange>();
        [ProtoMember(1, Name=@"attChange", DataFormat = DataFormat.Default)]
        public List<S2CFightMemberAttribChange> attChange { get { return _attChange; } }

        private readonly List<int> _newBuffer = new List<int>();
        [ProtoMember(2, Name=@"newBuffer", DataFormat = DataFormat.TwosComplement)]
        public List<int> newBuffer { get { return _newBuffer; } }

        private readonly List<int> _oldBuffer = new List<int>();
        [ProtoMember(3, Name=@"oldBuffer", DataFormat = DataFormat.TwosComplement)]
        public List<int> oldBuffer { get { return _oldBuffer; } }

        /// <summary>
        /// A false isAttacker and a pos of 0 are both unsent, so a change with those values carries
        /// only its lists on the wire.
        /// </summary>
        private bool _isAttacker = default(bool);
        [ProtoMember(4, IsRequired = false, Name=@"isAttacker", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isAttacker { get { return _isAttacker; } set { _isAttacker = value; } }

        private int _pos = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos { get { return _pos; } set { _pos = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightResult")]
    public class S2CFightResult : IExtensible {
        /// <summary>
        /// protobuf-net keeps repeated items in the order they were written, so the order of script
        /// as read is the sender's round order.
        /// </summary>
        private S2CFightTeam _attaker = null;
        [ProtoMember(1, IsRequired = false, Name=@"attaker", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CFightTeam attaker { get { return _attaker; } set { _attaker = value; } }

        private S2CFightTeam _defender = null;
        [ProtoMember(2, IsRequired = false, Name=@"defender", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CFightTeam defender { get { return _defender; } set { _defender = value; } }

        private readonly List<S2CFightScript> _script = new List<S2CFightScript>();
        [ProtoMember(3, Name=@"script", DataFormat = DataFormat.Default)]
        public List<S2CFightScript> script { get { return _script; } }

        /// <summary>
        /// result is null when absent, so code reading result.result or its sides must check it
        /// first.
        /// </summary>
        private PBFightResult _result = null;
        [ProtoMember(4, IsRequired = false, Name=@"result", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public PBFightResult result { get { return _result; } set { _result = value; } }

        /// <summary>
        /// roleLoy is a repeated PBLongIntKeyValue list; protobuf-net does nothing to keep keys
        /// unique, so duplicates are kept as sent.
        /// </summary>
        private readonly List<PBLongIntKeyValue> _roleLoy = new List<PBLongIntKeyValue>();
        [ProtoMember(5, Name=@"roleLoy", DataFormat = DataFormat.Default)]
        public List<PBLongIntKeyValue> roleLoy { get { return _roleLoy; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightScript")]
    public class S2CFightScript : IExtensible {
        /// <summary>
        /// round is an int with 0 as its default, so a round numbered 0 sends no round field and
        /// still reads back as 0.
        /// </summary>
        private int _round = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"round", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int round { get { return _round; } set { _round = value; } }

        /// <summary>
        /// Each round holds changes in three lists: bufferSummary at field 2, oneScript actions at
        /// field 3 and bufferEnd at field 4. The two buffer lists share the S2CFightMemberChange
        /// type, so only the field number tells them apart.
        /// </summary>
        private readonly List<S2CFightMemberChange> _bufferSummary = new List<S2CFightMemberChange>();
        [ProtoMember(2, Name=@"bufferSummary", DataFormat = DataFormat.Default)]
        public List<S2CFightMemberChange> bufferSummary { get { return _bufferSummary; } }

        private readonly List<S2COneFightScript> _oneScript = new List<S2COneFightScript>();
        [ProtoMember(3, Name=@"oneScript", DataFormat = DataFormat.Default)]
        public List<S2COneFightScript> oneScript { get { return _oneScript; } }

        private readonly List<S2CFightMemberChange> _bufferEnd = new List<S2CFightMemberChange>();
        [ProtoMember(4, Name=@"bufferEnd", DataFormat = DataFormat.Default)]
        public List<S2CFightMemberChange> bufferEnd { get { return _bufferEnd; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightTeam")]
    public class S2CFightTeam : IExtensible {
        /// <summary>
        /// member and roleId are independent repeated fields; roleId is written unpacked, with one
        /// tag and varint per long.
        /// </summary>
        private readonly List<S2CFightMember> _member = new List<S2CFightMember>();
        [ProtoMember(1, Name=@"member", DataFormat = DataFormat.Default)]
        public List<S2CFightMember> member { get { return _member; } }

        private readonly List<long> _roleId = new List<long>();
        [ProtoMember(2, Name=@"roleId", DataFormat = DataFormat.TwosComplement)]
        public List<long> roleId { get { return _roleId; } }

        /// <summary>
        /// hp and currentHp are 32-bit floats sent as fixed 4-byte values; a float holds whole
        /// numbers exactly only up to 16,777,216, so a value such as 16,777,217 arrives as
        /// 16,777,216.
        /// </summary>
        private float _hp = default(float);
        [ProtoMember(3, IsRequired = false, Name=@"hp", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float hp { get { return _hp; } set { _hp = value; } }

        private float _currentHp = default(float);
        [ProtoMember(4, IsRequired = false, Name=@"currentHp", DataFormat = DataFormat.FixedSize)]
        [DefaultValue(default(float))]
        public float currentHp { get { return _currentHp; } set { _currentHp = value; } }

        private int _prieId = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"prieId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int prieId { get { return _prieId; } set { _prieId = value; } }

        private int _level = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int level { get { return _level; } set { _level = value; } }

        /// <summary>
        /// addExp and exp are longs, unlike the int exp in PBFightSideResult and S2CFightFighter,
        /// so values past 2,147,483,647 fit here but not there.
        /// </summary>
        private long _addExp = default(long);
        [ProtoMember(7, IsRequired = false, Name=@"addExp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long addExp { get { return _addExp; } set { _addExp = value; } }

        private long _exp = default(long);
        [ProtoMember(8, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long exp { get { return _exp; } set { _exp = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightTroops")]
    public class S2CFightTroops : IExtensible {
        /// <summary>
        /// role_name starts as string.Empty to match its DefaultValue; the three totals are longs
        /// sent as varints and are never recomputed from info, so they are only as consistent as
        /// the sender made them.
        /// </summary>
        private string _role_name = string.Empty;
        [ProtoMember(1, IsRequired = false, Name=@"role_name", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string role_name { get { return _role_name; } set { _role_name = value; } }

        private long _originTotal = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"originTotal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long originTotal { get { return _originTotal; } set { _originTotal = value; } }

        private long _woundedTotal = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"woundedTotal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long woundedTotal { get { return _woundedTotal; } set { _woundedTotal = value; } }

        private long _killedTotal = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"killedTotal", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long killedTotal { get { return _killedTotal; } set { _killedTotal = value; } }

        /// <summary>
        /// info keeps one S2CFightTroopsInfo per entry as sent; repeated troopIds stay as separate
        /// entries, since nothing here merges them.
        /// </summary>
        private readonly List<S2CFightTroopsInfo> _info = new List<S2CFightTroopsInfo>();
        [ProtoMember(5, Name=@"info", DataFormat = DataFormat.Default)]
        public List<S2CFightTroopsInfo> info { get { return _info; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2CFightTroopsInfo")]
    public class S2CFightTroopsInfo : IExtensible {
        /// <summary>
        /// origin, wounded and killed are counts for one troopId; each stays 0 and is not sent
        /// unless the sender sets it.
        /// </summary>
        private int _troopId = default(int);
        [ProtoMember(1, IsRequired = false, Name=@"troopId", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int troopId { get { return _troopId; } set { _troopId = value; } }

        private long _origin = default(long);
        [ProtoMember(2, IsRequired = false, Name=@"origin", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long origin { get { return _origin; } set { _origin = value; } }

        private long _wounded = default(long);
        [ProtoMember(3, IsRequired = false, Name=@"wounded", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long wounded { get { return _wounded; } set { _wounded = value; } }

        private long _killed = default(long);
        [ProtoMember(4, IsRequired = false, Name=@"killed", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long killed { get { return _killed; } set { _killed = value; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [Serializable, ProtoContract(Name=@"S2COneFightScript")]
    public class S2COneFightScript : IExtensible {
        /// <summary>
        /// attaker is a single S2CFightMemberChange while defender is a list, so one action carries
        /// one acting entry and any number of defender entries, including none.
        /// </summary>
        private S2CFightMemberChange _attaker = null;
        [ProtoMember(1, IsRequired = false, Name=@"attaker", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public S2CFightMemberChange attaker { get { return _attaker; } set { _attaker = value; } }

        private readonly List<S2CFightMemberChange> _defender = new List<S2CFightMemberChange>();
        [ProtoMember(2, Name=@"defender", DataFormat = DataFormat.Default)]
        public List<S2CFightMemberChange> defender { get { return _defender; } }

        /// <summary>
        /// This bufferSummary belongs to a single action and is separate from the round-level
        /// bufferSummary in S2CFightScript, though both use the same type.
        /// </summary>
        private readonly List<S2CFightMemberChange> _bufferSummary = new List<S2CFightMemberChange>();
        [ProtoMember(3, Name=@"bufferSummary", DataFormat = DataFormat.Default)]
        public List<S2CFightMemberChange> bufferSummary { get { return _bufferSummary; } }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
