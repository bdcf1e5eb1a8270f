/*
 * Declares the protobuf-net message contracts that server-to-client packets are decoded into. They
 * cover quality timers, server and role lists, wish and wonder data, chest tables, payment offers
 * and rewards, CDN version and language data, and a continuous-reward state. Each class is a plain
 * data holder with no logic. protobuf-net reads and writes its members by tag number, and a
 * wrapper class such as S2CPays exists so that a whole list can travel as one message. Every class
 * keeps unknown fields in a private extension slot, so data from a newer peer survives a
 * decode-and-re-encode round trip.
 */
namespace net_pb
{
  /// <summary>
  /// The binary format carries only tag numbers, never the Name strings, so both ends must agree on
  /// each member's tag. Here all four ints are optional with a default of zero. protobuf-net skips
  /// a member whose value equals its DefaultValue, so a zero is never written, and a missing field
  /// decodes as zero. The receiver therefore cannot tell "sent as 0" from "not sent".
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CQualityInfo")]
  public class S2CQualityInfo : global::ProtoBuf.IExtensible
  {
    public S2CQualityInfo() {}
    
    private int _buyTime = default(int);
    /// <summary>
    /// TwosComplement writes the int as a plain varint. For example, 300 takes two bytes. A
    /// negative value such as -1 is sign-extended to 64 bits and takes ten bytes, so negative
    /// timestamps or counts are costly on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"buyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int buyTime
    {
      get { return _buyTime; }
      set { _buyTime = value; }
    }
    private int _qualityTime = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"qualityTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int qualityTime
    {
      get { return _qualityTime; }
      set { _qualityTime = value; }
    }
    private int _num = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _type = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Stays null until protobuf-net needs it. The library creates it when a decode meets a tag
    /// this class does not declare, and on the next encode it writes those unknown bytes back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit IExtensible implementation, so it is reachable only through the interface. The
    /// static helper returns the existing slot, or creates and stores one in the field when
    /// createIfMissing is true; otherwise it may return null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Carries two independent repeated lists, servers under tag 1 and roles under tag 2. Nothing in
  /// this class ties a role to a server or keeps the two lists the same length, so any pairing is
  /// up to the code that consumes them.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CServerList")]
  public class S2CServerList : global::ProtoBuf.IExtensible
  {
    public S2CServerList() {}
    
    /// <summary>
    /// Readonly with no setter, so the list is never null. protobuf-net adds decoded items to it
    /// through the getter. Decoding into an instance that already holds items appends rather than
    /// replaces, which follows the protobuf merge rule for repeated fields. An empty list writes
    /// nothing, so "empty" and "absent" look the same to the receiver.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBServerInfo> _servers = new global::System.Collections.Generic.List<PBServerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"servers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBServerInfo> servers
    {
      get { return _servers; }
    }

    private readonly global::System.Collections.Generic.List<PBUserRole> _roles = new global::System.Collections.Generic.List<PBUserRole>();
    [global::ProtoBuf.ProtoMember(2, Name=@"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBUserRole> roles
    {
      get { return _roles; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Declares tags 1 and 4 only. If a peer sends tags 2 or 3, they are not mapped to any member and
  /// end up in the extension slot. Renumbering reward would break compatibility with a peer that
  /// still uses tag 4.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CNewWishInfo")]
  public class S2CNewWishInfo : global::ProtoBuf.IExtensible
  {
    public S2CNewWishInfo() {}
    
    /// <summary>
    /// IsRequired makes protobuf-net always write this member, even when it is zero. A location of
    /// 0 is therefore present on the wire, unlike the optional ints elsewhere in this file.
    /// </summary>
    private int _location;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"location", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int location
    {
      get { return _location; }
      set { _location = value; }
    }
    /// <summary>
    /// Optional nested message with a null default. While it is null nothing is written under tag
    /// 4, so the receiver sees null and must check before reading any of its members.
    /// </summary>
    private PBReward _reward = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PBReward reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Both members are marked required. wonderPoint has no initializer, so a fresh instance holds
  /// null until it is assigned or decoded.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMinWonderInfo")]
  public class S2CMinWonderInfo : global::ProtoBuf.IExtensible
  {
    public S2CMinWonderInfo() {}
    
    /// <summary>
    /// Required int: written even when zero, using the same varint rules as the other
    /// TwosComplement members.
    /// </summary>
    private int _wonderId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wonderId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wonderId
    {
      get { return _wonderId; }
      set { _wonderId = value; }
    }
    private PBPoint _wonderPoint;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"wonderPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PBPoint wonderPoint
    {
      get { return _wonderPoint; }
      set { _wonderPoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Wrapper that lets a list of S2CMinWonderInfo travel as one message. Each element is written as
  /// its own length-delimited entry under tag 1, in list order, and on decode the entries are
  /// appended in the order they arrive.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CMinWonderInfos")]
  public class S2CMinWonderInfos : global::ProtoBuf.IExtensible
  {
    public S2CMinWonderInfos() {}
    
    private readonly global::System.Collections.Generic.List<S2CMinWonderInfo> _minWonders = new global::System.Collections.Generic.List<S2CMinWonderInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"minWonders", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CMinWonderInfo> minWonders
    {
      get { return _minWonders; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// List wrapper with the same shape as S2CMinWonderInfos. Each S2CTunTable is encoded as a
  /// separate tag-1 entry, and an empty table list produces an empty message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTunTables")]
  public class S2CTunTables : global::ProtoBuf.IExtensible
  {
    public S2CTunTables() {}
    
    private readonly global::System.Collections.Generic.List<S2CTunTable> _tunTable = new global::System.Collections.Generic.List<S2CTunTable>();
    [global::ProtoBuf.ProtoMember(1, Name=@"tunTable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CTunTable> tunTable
    {
      get { return _tunTable; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// All four ints are required, so each is always written. A row whose values are all zero still
  /// costs at least two bytes per member: a tag byte plus a one-byte varint.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTunTable")]
  public class S2CTunTable : global::ProtoBuf.IExtensible
  {
    public S2CTunTable() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Used as the name stands. It is a plain required int, and this class gives no meaning to any
    /// particular value.
    /// </summary>
    private int _ifchest;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ifchest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ifchest
    {
      get { return _ifchest; }
      set { _ifchest = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _commonNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"commonNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int commonNum
    {
      get { return _commonNum; }
      set { _commonNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// List wrapper for S2CTurnChest entries under tag 1. Decoding appends to the readonly list, so
  /// reuse a fresh instance per packet unless merging is intended.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTurnChests")]
  public class S2CTurnChests : global::ProtoBuf.IExtensible
  {
    public S2CTurnChests() {}
    
    private readonly global::System.Collections.Generic.List<S2CTurnChest> _turnChest = new global::System.Collections.Generic.List<S2CTurnChest>();
    [global::ProtoBuf.ProtoMember(1, Name=@"turnChest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CTurnChest> turnChest
    {
      get { return _turnChest; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Mixes three required scalar members with two repeated lists of PBIntKeyValue. The lists are
  /// kept separate under tags 4 and 5, and each keeps its own element order. Nothing here links an
  /// entry in showGold to an entry at the same index in showGoldHigh.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CTurnChest")]
  public class S2CTurnChest : global::ProtoBuf.IExtensible
  {
    public S2CTurnChest() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    /// <summary>
    /// Required string. protobuf-net writes it as a length-prefixed UTF-8 byte run, so multi-byte
    /// characters lengthen the message by more than their character count.
    /// </summary>
    private string _chestRes;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"chestRes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string chestRes
    {
      get { return _chestRes; }
      set { _chestRes = value; }
    }
    /// <summary>
    /// Never null because of the readonly initializer. Zero items means nothing is written under
    /// tag 4.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _showGold = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(4, Name=@"showGold", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> showGold
    {
      get { return _showGold; }
    }

    /// <summary>
    /// Independent from showGold. Items decoded under tag 5 go only into this list, even if they
    /// repeat keys found in showGold.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PBIntKeyValue> _showGoldHigh = new global::System.Collections.Generic.List<PBIntKeyValue>();
    [global::ProtoBuf.ProtoMember(5, Name=@"showGoldHigh", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PBIntKeyValue> showGoldHigh
    {
      get { return _showGoldHigh; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// List wrapper for S2CPay entries. Note that the member named pay here is a list of messages,
  /// while S2CPay has its own string member also called pay.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPays")]
  public class S2CPays : global::ProtoBuf.IExtensible
  {
    public S2CPays() {}
    
    private readonly global::System.Collections.Generic.List<S2CPay> _pay = new global::System.Collections.Generic.List<S2CPay>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CPay> pay
    {
      get { return _pay; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Holds twelve members, all marked required, so every one of them is written on each encode,
  /// including ints that are zero. Several members carry text (goodsId, pay, bounsDTs, res), and
  /// this class never parses it; any structure inside those strings is interpreted by the consuming
  /// code.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPay")]
  public class S2CPay : global::ProtoBuf.IExtensible
  {
    public S2CPay() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _goodsId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private int _dealType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dealType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dealType
    {
      get { return _dealType; }
      set { _dealType = value; }
    }
    /// <summary>
    /// A string member that shares its name with the list in S2CPays but is unrelated to it. Tag 4
    /// within this message.
    /// </summary>
    private string _pay;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pay
    {
      get { return _pay; }
      set { _pay = value; }
    }
    private int _getgold;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"getgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int getgold
    {
      get { return _getgold; }
      set { _getgold = value; }
    }
    private int _getGift;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"getGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int getGift
    {
      get { return _getGift; }
      set { _getGift = value; }
    }
    private int _limit;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int limit
    {
      get { return _limit; }
      set { _limit = value; }
    }
    /// <summary>
    /// Used as the name stands; bounsf and bounsd are separate required ints under tags 8 and 9,
    /// and this class applies no relation between them.
    /// </summary>
    private int _bounsf;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"bounsf", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bounsf
    {
      get { return _bounsf; }
      set { _bounsf = value; }
    }
    private int _bounsd;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"bounsd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bounsd
    {
      get { return _bounsd; }
      set { _bounsd = value; }
    }
    /// <summary>
    /// Required text under tag 10. No format is enforced here, so whatever string the sender sets
    /// is passed through as-is.
    /// </summary>
    private string _bounsDTs;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"bounsDTs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string bounsDTs
    {
      get { return _bounsDTs; }
      set { _bounsDTs = value; }
    }
    private int _hot;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"hot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hot
    {
      get { return _hot; }
      set { _hot = value; }
    }
    private string _res;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string res
    {
      get { return _res; }
      set { _res = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// List wrapper for S2CPayReward under tag 1. The list preserves the order in which elements
  /// arrive on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPayRewards")]
  public class S2CPayRewards : global::ProtoBuf.IExtensible
  {
    public S2CPayRewards() {}
    
    private readonly global::System.Collections.Generic.List<S2CPayReward> _payReward = new global::System.Collections.Generic.List<S2CPayReward>();
    [global::ProtoBuf.ProtoMember(1, Name=@"payReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CPayReward> payReward
    {
      get { return _payReward; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Tags 1 to 25 are all required and always written. Only tags 26 and 27 (saleIcon and payGroup)
  /// are optional. Several fields such as startingTime, rewardTs and rewardStatus arrive as raw
  /// strings, with no parsing done in this class.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CPayReward")]
  public class S2CPayReward : global::ProtoBuf.IExtensible
  {
    public S2CPayReward() {}
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _goodsId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goodsId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string goodsId
    {
      get { return _goodsId; }
      set { _goodsId = value; }
    }
    private int _dealType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"dealType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dealType
    {
      get { return _dealType; }
      set { _dealType = value; }
    }
    private string _pay;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pay", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string pay
    {
      get { return _pay; }
      set { _pay = value; }
    }
    /// <summary>
    /// Required int under tag 5, written even when zero. Its meaning is not defined in this class.
    /// </summary>
    private int _effect;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int effect
    {
      get { return _effect; }
      set { _effect = value; }
    }
    private int _specialGoods;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"specialGoods", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int specialGoods
    {
      get { return _specialGoods; }
      set { _specialGoods = value; }
    }
    private string _heading;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"heading", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string heading
    {
      get { return _heading; }
      set { _heading = value; }
    }
    private string _payShould;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"payShould", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string payShould
    {
      get { return _payShould; }
      set { _payShould = value; }
    }
    private int _getgold;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"getgold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int getgold
    {
      get { return _getgold; }
      set { _getgold = value; }
    }
    private int _getGift;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"getGift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int getGift
    {
      get { return _getGift; }
      set { _getGift = value; }
    }
    /// <summary>
    /// Unlike S2CNewWishInfo.reward, which is a nested message, this member is a plain required
    /// string.
    /// </summary>
    private string _reward;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    /// <summary>
    /// Kept as a string, so callers must convert it themselves. This class does no date or time
    /// handling.
    /// </summary>
    private string _startingTime;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"startingTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string startingTime
    {
      get { return _startingTime; }
      set { _startingTime = value; }
    }
    private string _rewardTs;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"rewardTs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rewardTs
    {
      get { return _rewardTs; }
      set { _rewardTs = value; }
    }
    private string _res;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string res
    {
      get { return _res; }
      set { _res = value; }
    }
    private string _carrierR;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"carrierR", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string carrierR
    {
      get { return _carrierR; }
      set { _carrierR = value; }
    }
    private int _rewardType;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardType
    {
      get { return _rewardType; }
      set { _rewardType = value; }
    }
    /// <summary>
    /// rewardCnd and rewardCndnum are separate required ints under tags 17 and 18. This class does
    /// not validate them against each other.
    /// </summary>
    private int _rewardCnd;
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"rewardCnd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardCnd
    {
      get { return _rewardCnd; }
      set { _rewardCnd = value; }
    }
    private int _rewardCndnum;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"rewardCndnum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardCndnum
    {
      get { return _rewardCndnum; }
      set { _rewardCndnum = value; }
    }
    private int _rewardHour;
    [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"rewardHour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardHour
    {
      get { return _rewardHour; }
      set { _rewardHour = value; }
    }
    private int _rewardLimit;
    [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"rewardLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardLimit
    {
      get { return _rewardLimit; }
      set { _rewardLimit = value; }
    }
    private string _rewardStatus;
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"rewardStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rewardStatus
    {
      get { return _rewardStatus; }
      set { _rewardStatus = value; }
    }
    private string _rewardText;
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"rewardText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string rewardText
    {
      get { return _rewardText; }
      set { _rewardText = value; }
    }
    private int _rewardSpecial;
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"rewardSpecial", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardSpecial
    {
      get { return _rewardSpecial; }
      set { _rewardSpecial = value; }
    }
    private int _rewardOrder;
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"rewardOrder", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardOrder
    {
      get { return _rewardOrder; }
      set { _rewardOrder = value; }
    }
    private int _rewardBonus;
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"rewardBonus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rewardBonus
    {
      get { return _rewardBonus; }
      set { _rewardBonus = value; }
    }
    /// <summary>
    /// Optional with a zero default. A saleIcon of 0 is not written, and a message that lacks tag
    /// 26 decodes as 0. A value of 2, for example, costs two bytes: the tag byte plus a one-byte
    /// varint.
    /// </summary>
    private int _saleIcon = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"saleIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int saleIcon
    {
      get { return _saleIcon; }
      set { _saleIcon = value; }
    }
    /// <summary>
    /// Same optional-zero rule as saleIcon, under tag 27. A sender that does not know this member
    /// never writes it, and the receiver sees 0.
    /// </summary>
    private int _payGroup = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"payGroup", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int payGroup
    {
      get { return _payGroup; }
      set { _payGroup = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Pairs a language string with a dir string, both required. Instances are carried inside
  /// S2CCDNVersion.languages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCDNLanguage")]
  public class S2CCDNLanguage : global::ProtoBuf.IExtensible
  {
    public S2CCDNLanguage() {}
    
    private string _language;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string language
    {
      get { return _language; }
      set { _language = value; }
    }
    private string _dir;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  /// <summary>
  /// Holds five required strings, a repeated list of S2CCDNLanguage entries under tag 6, and two
  /// optional strings under tags 7 and 8. The class does not compare mustVersion with canVersion;
  /// any ordering or comparison of version strings is done by the consumer.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CCDNVersion")]
  public class S2CCDNVersion : global::ProtoBuf.IExtensible
  {
    public S2CCDNVersion() {}
    
    private string _mustVersion;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mustVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string mustVersion
    {
      get { return _mustVersion; }
      set { _mustVersion = value; }
    }
    private string _canVersion;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"canVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string canVersion
    {
      get { return _canVersion; }
      set { _canVersion = value; }
    }
    private string _androidDir;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"androidDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string androidDir
    {
      get { return _androidDir; }
      set { _androidDir = value; }
    }
    private string _iosDir;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"iosDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string iosDir
    {
      get { return _iosDir; }
      set { _iosDir = value; }
    }
    private string _windowsDir;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"windowsDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string windowsDir
    {
      get { return _windowsDir; }
      set { _windowsDir = value; }
    }
    /// <summary>
    /// Readonly list, never null. Decoding appends one S2CCDNLanguage per tag-6 entry, so duplicate
    /// language entries are kept as separate items.
    /// </summary>
    private readonly global::System.Collections.Generic.List<S2CCDNLanguage> _languages = new global::System.Collections.Generic.List<S2CCDNLanguage>();
    [global::ProtoBuf.ProtoMember(6, Name=@"languages", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<S2CCDNLanguage> languages
    {
      get { return _languages; }
    }

    /// <summary>
    /// Optional with an empty-string default and an initializer of "". An empty value is skipped on
    /// write, and an absent tag decodes as "", so an absent field never becomes null through
    /// decoding.
    /// </summary>
    private string _androidInfo = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"androidInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string androidInfo
    {
      get { return _androidInfo; }
      set { _androidInfo = value; }
    }
    /// <summary>
    /// Same rule as androidInfo under tag 8. It starts as "", and sending "" is the same as not
    /// sending it.
    /// </summary>
    private string _iosInfo = "";
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"iosInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string iosInfo
    {
      get { return _iosInfo; }
      set { _iosInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Holds three required members, always written. isUnlock is a bool encoded as a one-byte varint:
  /// 0 for false, 1 for true.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CContinueRewardInfo")]
  public class S2CContinueRewardInfo : global::ProtoBuf.IExtensible
  {
    public S2CContinueRewardInfo() {}
    
    /// <summary>
    /// Required, so even false is written: one tag byte plus a zero byte, two bytes in all.
    /// </summary>
    private bool _isUnlock;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isUnlock", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isUnlock
    {
      get { return _isUnlock; }
      set { _isUnlock = value; }
    }
    /// <summary>
    /// Required int under tag 2, written even when zero. Its units are not defined in this class.
    /// </summary>
    private int _beginTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"beginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beginTime
    {
      get { return _beginTime; }
      set { _beginTime = value; }
    }
    private int _receiveId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"receiveId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int receiveId
    {
      get { return _receiveId; }
      set { _receiveId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
