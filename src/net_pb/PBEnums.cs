/*
 * Declares the integer codes that protobuf messages carry for chat channels, rewards, equipment
 * slots, map tiles, marches, queues, alliance actions and similar choices, plus one plain class of
 * march-state constants. Each enum's ProtoContract and ProtoEnum names tie it to the schema, while
 * the number on each member is what travels on the wire. Renaming a member is therefore harmless,
 * but changing a number breaks agreement with the other side. Several enums give more than one
 * name to one number; those names are aliases of a single value, not separate states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

// ReSharper disable InconsistentNaming
namespace net_pb {
    /// <summary>
    /// Only enums that declare a 0 member have a named default; for this one and most others here,
    /// an enum field never assigned holds (BuildingMissionType)0, which matches no member, and the
    /// enum type itself does not reject it.
    /// </summary>
    [ProtoContract(Name=@"BuildingMissionType")]
    public enum BuildingMissionType {
        [ProtoEnum(Name=@"CURE_TROOP_ONCE")]
        CURE_TROOP_ONCE = 1,
    }

    [ProtoContract(Name=@"BuildResOptionType")]
    public enum BuildResOptionType {
        [ProtoEnum(Name=@"BuildInit")]
        BuildInit = 1,
    }

    [ProtoContract(Name=@"Constant_pb")]
    public enum Constant_pb {
        [ProtoEnum(Name=@"HP")]
        HP = 1,
    }

    [ProtoContract(Name=@"E_BOOSTS_TYPE")]
    public enum E_BOOSTS_TYPE {
        [ProtoEnum(Name=@"ATTACK_CITY")]
        ATTACK_CITY = 1,
        [ProtoEnum(Name=@"OTHER_UNABLEIN")]
        OTHER_UNABLEIN = 2,
    }

    [ProtoContract(Name=@"E_DataKey")]
    public enum E_DataKey {
        // role data keys past the battle stats (AttrIndex) and the other keys (RoleDataType, BooleanField, m_PlayerProperty)
        [ProtoEnum(Name=@"game_cure_cue_state")]
        game_cure_cue_state = 220,
    }

    [ProtoContract(Name=@"EPBChatDisplayType")]
    public enum EPBChatDisplayType {
        /// <summary>
        /// Text is the only member in this file with the value 0, so a fresh EPBChatDisplayType
        /// field already reads as Text without being set.
        /// </summary>
        [ProtoEnum(Name=@"Text")]
        Text = 0,
    }

    [ProtoContract(Name=@"EPBChatType")]
    public enum EPBChatType {
        [ProtoEnum(Name=@"PBType_Kingdom")]
        PBType_Kingdom = 1,
        [ProtoEnum(Name=@"PBType_Alliance")]
        PBType_Alliance = 2,
        [ProtoEnum(Name=@"PBType_Peer")]
        PBType_Peer = 3,
    }

    [ProtoContract(Name=@"EPBRewardType")]
    public enum EPBRewardType {
        /// <summary>
        /// Reward kinds run from 1 to 9 without gaps; any value outside that range, such as the 0
        /// of an unset field, has no name here.
        /// </summary>
        [ProtoEnum(Name=@"RwCoin")]
        RwCoin = 1,
        [ProtoEnum(Name=@"RwMetal")]
        RwMetal = 2,
        [ProtoEnum(Name=@"RwElec")]
        RwElec = 3,
        [ProtoEnum(Name=@"RwOil")]
        RwOil = 4,
        [ProtoEnum(Name=@"RwFood")]
        RwFood = 5,
        [ProtoEnum(Name=@"RwExp")]
        RwExp = 6,
        [ProtoEnum(Name=@"RwGoods")]
        RwGoods = 7,
        [ProtoEnum(Name=@"RwHonnor")]
        RwHonnor = 8,
        [ProtoEnum(Name=@"RwPower")]
        RwPower = 9,
    }

    [ProtoContract(Name=@"EquipInfoId")]
    public enum EquipInfoId {
        /// <summary>
        /// Slot ids start at 20001 rather than 0 or 1, so turning one into a zero-based position
        /// means subtracting 20001; for example, IEI_Boots 20004 gives 3.
        /// </summary>
        [ProtoEnum(Name=@"IEI_Weapond")]
        IEI_Weapond = 20001,
        [ProtoEnum(Name=@"IEI_Armor")]
        IEI_Armor = 20002,
        [ProtoEnum(Name=@"IEI_Helmet")]
        IEI_Helmet = 20003,
        [ProtoEnum(Name=@"IEI_Boots")]
        IEI_Boots = 20004,
        [ProtoEnum(Name=@"IEI_Shield")]
        IEI_Shield = 20005,
    }

    [ProtoContract(Name=@"ERssState")]
    public enum ERssState {
        [ProtoEnum(Name=@"Occupied")]
        Occupied = 1,
        [ProtoEnum(Name=@"Monster")]
        Monster = 2,
    }

    // PBMarchInfo.state as the client compares it (WorldMarchMgr, WorldMarchItemUI, MarchQueueMore, AllianceTowerUI):
    // 1 marching, 2 scouting, 3 trading, 4 camped, 5 occupying/gathering, 6 returning, 7 rally waiting/war,
    // 8 garrisoned, 11 rally marching, 12 countdown, 13 waiting to leave, 100 finished
    [ProtoContract(Name=@"MarchState")]
    public enum MarchState {
        /// <summary>
        /// MarchState gives the value 6 three names and the values 8, 1 and 7 two each, so
        /// (MarchState)6 compares equal to MARCH_STATE_RETREATING, MILITARY_STATE_GATHERRETURN and
        /// MARCH_RESULT alike. ToString returns just one of the aliases, and a switch cannot hold
        /// two aliases as separate cases.
        /// </summary>
        [ProtoEnum(Name=@"MARCH_STATE_RETREATING")]
        MARCH_STATE_RETREATING = 6,
        [ProtoEnum(Name=@"MILITARY_STATE_RETREAT_FINISH")]
        MILITARY_STATE_RETREAT_FINISH = 100,
        [ProtoEnum(Name=@"MILITARY_STATE_CAMP")]
        MILITARY_STATE_CAMP = 4,
        [ProtoEnum(Name=@"MILITARY_STATE_CAMPRETURN")]
        MILITARY_STATE_CAMPRETURN = 5,
        [ProtoEnum(Name=@"MILITARY_STATE_GATHERRETURN")]
        MILITARY_STATE_GATHERRETURN = 6,
        [ProtoEnum(Name=@"MILITARY_STATE_GARRISON")]
        MILITARY_STATE_GARRISON = 8,
        [ProtoEnum(Name=@"MILITARY_STATE_MARCH")]
        MILITARY_STATE_MARCH = 1,
        [ProtoEnum(Name=@"MILITARY_STATE_RALLY_WAIT")]
        MILITARY_STATE_RALLY_WAIT = 7,
        [ProtoEnum(Name=@"MILITARY_STATE_RALLY_MARCH")]
        MILITARY_STATE_RALLY_MARCH = 11,
        [ProtoEnum(Name=@"MarchStateGarrison")]
        MarchStateGarrison = 8,
        [ProtoEnum(Name=@"MarchStateMarch")]
        MarchStateMarch = 1,
        [ProtoEnum(Name=@"MARCH_RESULT")]
        MARCH_RESULT = 6,
        /// <summary>
        /// MILITARY_STATE_RALLY_WAIT and MARCH_BATTLE share 7, the same number that
        /// PBMarchStateType.RALLY_MARCH and PBMarchState.MARCH_BATTLE use; comparing across these
        /// enums needs a cast to int, since C# does not compare different enum types directly.
        /// </summary>
        [ProtoEnum(Name=@"MARCH_BATTLE")]
        MARCH_BATTLE = 7,
    }

    [ProtoContract(Name=@"PBAllianceOP")]
    public enum PBAllianceOP {
        // sent as C2SAllianceOperate.opt_type: AllianceOPT.OPT_CHANGE_NAME and OPT_CHANGEINFO
        [ProtoEnum(Name=@"APBedit_alliance")]
        APBedit_alliance = 9,
        [ProtoEnum(Name=@"APBedit_description")]
        APBedit_description = 14,
    }

    [ProtoContract(Name=@"PBBagTabType")]
    public enum PBBagTabType {
        /// <summary>
        /// Declaration order does not matter on the wire; AirChip is 6 and AirMakeMaterial is 4
        /// whatever their order here.
        /// </summary>
        [ProtoEnum(Name=@"AirChip")]
        AirChip = 6,
        [ProtoEnum(Name=@"AirMakeMaterial")]
        AirMakeMaterial = 4,
    }

    [ProtoContract(Name=@"PBMailGroupType")]
    public enum PBMailGroupType {
        [ProtoEnum(Name=@"EMailGroupAlliance")]
        EMailGroupAlliance = 12,
    }

    [ProtoContract(Name=@"PBMarchState")]
    public enum PBMarchState {
        /// <summary>
        /// PBMarchState repeats MarchState's numbering under other names: MARCH_GO equals MARCHING
        /// at 1, and RETURNING, MARCH_BACK and MARCH_RETURN are all 6, so they cannot be told apart
        /// once read.
        /// </summary>
        [ProtoEnum(Name=@"MARCHING")]
        MARCHING = 1,
        [ProtoEnum(Name=@"RETURNING")]
        RETURNING = 6,
        [ProtoEnum(Name=@"ARRIVED")]
        ARRIVED = 8,
        [ProtoEnum(Name=@"MARCH_GO")]
        MARCH_GO = 1,
        [ProtoEnum(Name=@"MARCH_BACK")]
        MARCH_BACK = 6,
        [ProtoEnum(Name=@"MARCH_RETURN")]
        MARCH_RETURN = 6,
        [ProtoEnum(Name=@"MARCH_PAUSE")]
        MARCH_PAUSE = 4,
        [ProtoEnum(Name=@"MARCH_BATTLE")]
        MARCH_BATTLE = 7,
        [ProtoEnum(Name=@"MARCH_GATHER")]
        MARCH_GATHER = 5,
    }

    /// <summary>
    /// Unlike the enums above, PbMarchState is a plain class of int constants with no protobuf
    /// attributes, so it is not a message type, and its values compare with int state fields
    /// without a cast. The numbers match the march states listed above MarchState, e.g. WaitToStart
    /// 13 and Run4Assemble 11.
    /// </summary>
    public class PbMarchState {
        public const int WaitToStart = 13;
        public const int GoToTarget = 1;
        public const int Occupied = 5;
        public const int Back = 6;
        public const int Assemble = 7;
        public const int Run4Assemble = 11;
    }

    [ProtoContract(Name=@"PBMarchStateType")]
    public enum PBMarchStateType {
        [ProtoEnum(Name=@"RALLY_MARCH_FORWARD")]
        RALLY_MARCH_FORWARD = 1,
        [ProtoEnum(Name=@"RALLY_MARCH")]
        RALLY_MARCH = 7,
    }

    /// <summary>
    /// The rallies' march types, numbered as WorldMarchEnum (6 city, 8 pirate, 9 wonder, 15 landmark).
    /// </summary>
    [ProtoContract(Name=@"PBMarchType")]
    public enum PBMarchType {
        [ProtoEnum(Name=@"marchCityRally")]
        marchCityRally = 6,
        [ProtoEnum(Name=@"marchPVERally")]
        marchPVERally = 8,
        [ProtoEnum(Name=@"marchMonsterAttack")]
        marchMonsterAttack = 15,
        [ProtoEnum(Name=@"marchQijiRally")]
        marchQijiRally = 9,
    }

    /// <summary>
    /// The queues the client runs itself (ClientControlMgr): building 1, and a make's shipyard queue by ShipId % 3 as
    /// QueueTimeType numbers it: 1 battleships (7), 2 cruisers (11), 0 destroyers (12).
    /// </summary>
    [ProtoContract(Name=@"PBQueueType")]
    public enum PBQueueType {
        [ProtoEnum(Name=@"BuildingQueue")]
        BuildingQueue = 1,
        [ProtoEnum(Name=@"EquipQueue")]
        EquipQueue = 11,
        [ProtoEnum(Name=@"CVMakeQueue")]
        CVMakeQueue = 12,
        [ProtoEnum(Name=@"SpecialSoldierQueue")]
        SpecialSoldierQueue = 7,
    }

    /// <summary>
    /// PBRss.type as the screens compare it (WorldArmSendFormationUI, QueueTimeMarchInfo): 5 city,
    /// 6 alliance building, 7 to 10 resources, 101 little wonder.
    /// </summary>
    [ProtoContract(Name=@"PBResType")]
    public enum PBResType {
        [ProtoEnum(Name=@"RES_CITY")]
        RES_CITY = 5,
        [ProtoEnum(Name=@"RES_STATIONED")]
        RES_STATIONED = 2,
        [ProtoEnum(Name=@"RES_JUNCTION")]
        RES_JUNCTION = 3,
        [ProtoEnum(Name=@"RES_ELECTRIC")]
        RES_ELECTRIC = 7,
        [ProtoEnum(Name=@"RES_URANIUM")]
        RES_URANIUM = 10,
        [ProtoEnum(Name=@"RES_ALLIANCE_BUILDING")]
        RES_ALLIANCE_BUILDING = 6,
        [ProtoEnum(Name=@"RES_LITTLE_WONDER")]
        RES_LITTLE_WONDER = 101,
    }

    [ProtoContract(Name=@"PBRssState")]
    public enum PBRssState {
        /// <summary>
        /// PBRssState counts from 1 to 4 while ERssState uses 1 and 2 under different names; both
        /// are plain integers on the wire, so the field's declared type alone decides which meaning
        /// applies.
        /// </summary>
        [ProtoEnum(Name=@"STATE_STATIONED")]
        STATE_STATIONED = 1,
        [ProtoEnum(Name=@"STATE_OCCUPY_OVER")]
        STATE_OCCUPY_OVER = 2,
        [ProtoEnum(Name=@"STATE_FIGHT")]
        STATE_FIGHT = 3,
        [ProtoEnum(Name=@"STATE_OCCUPY")]
        STATE_OCCUPY = 4,
    }

    [ProtoContract(Name=@"RoleData")]
    public enum RoleData {
        // a role data key, as E_DataKey's: the bought building queue time's end, the login's RoleDataType.ROLE_DATA_QUEUE_END_TIME
        [ProtoEnum(Name=@"ITEM_TIME")]
        ITEM_TIME = 210,
    }

    [ProtoContract(Name=@"S2C_AirCraftCarrier_Fleet_State")]
    public enum S2C_AirCraftCarrier_Fleet_State {
        /// <summary>
        /// Fleet states start at 1, leaving 0 as the reading of an unset field.
        /// </summary>
        [ProtoEnum(Name=@"S2CSTATE_CV_COOLDOWN")]
        S2CSTATE_CV_COOLDOWN = 1,
        [ProtoEnum(Name=@"S2CSTATE_CV_LOST")]
        S2CSTATE_CV_LOST = 2,
    }

    [ProtoContract(Name=@"S2CAllianceAction")]
    public enum S2CAllianceAction {
        // sent as C2SAllianceOperate.opt_type: AllianceOPT.OPT_LEAVE and OPT_DISMISS
        [ProtoEnum(Name=@"AA_LEAVE")]
        AA_LEAVE = 13,
        [ProtoEnum(Name=@"AA_DISMISS")]
        AA_DISMISS = 12,
    }

    [ProtoContract(Name=@"SpCopyType")]
    public enum SpCopyType {
        [ProtoEnum(Name=@"SPT_BlacksmithPromotion")]
        SPT_BlacksmithPromotion = 1,
    }

    [ProtoContract(Name=@"EnumAsset")]
    public enum EnumAsset {
        // a queue's type (EquipMentMakingListUI): the forging queue, QueueTimeType.QUEUE_FORGING
        [ProtoEnum(Name=@"ET_EquipmentMaking")]
        ET_EquipmentMaking = 9,
    }

    [ProtoContract(Name=@"EnumQualityType")]
    public enum EnumQualityType {
        [ProtoEnum(Name=@"EQT_White")]
        EQT_White = 1,
    }
}
