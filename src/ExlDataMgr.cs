/*
 * Loads the game's data tables into one shared instance and exposes each table through a static
 * property. Init or InitBase must run first. Each load goes through InitExlData, which asks
 * GameDataLoader for an ExlDataAsset by resource path and keeps its ExlData, or null when no
 * usable asset comes back. Every static accessor reads a field of the Singleton instance, so it
 * returns null until that table has been loaded. GetText and GetTranslation build localized
 * strings on top of those tables, and GetDataByName picks a table by property name through
 * reflection.
 */
using UnityEngine;
using System;
using System.Reflection;


/// <summary>
/// Holds one ExlData per table. The fields stay null until Init, InitBase, InitText or
/// InitTranslation assigns them, and a later call replaces the stored reference.
/// </summary>
public class ExlDataMgr : Singleton<ExlDataMgr>
{
    /// <summary>
    /// Filled by InitText, which Init and InitBase both call first. GetText reads it through the
    /// Text property.
    /// </summary>
    private ExlData Exl_Text;
    private ExlData Exl_Troop;
    private ExlData Exl_SkillType;
    private ExlData Exl_Skill;
    /// <summary>
    /// Loaded from "Data/SlotsType" and exposed as Slots, so the asset name and the accessor name
    /// differ here.
    /// </summary>
    private ExlData Exl_Slots;
    private ExlData Exl_SlotsCount;

    /// <summary>
    /// The world and city tables from here down to Exl_Unlock are set only by Init, never by
    /// InitBase.
    /// </summary>
    private ExlData Exl_WorldLand;
    private ExlData Exl_WorldBuilding;
    private ExlData Exl_CitySpace;
    private ExlData Exl_CitySpaceType;
    private ExlData Exl_Building;

    /// <summary>
    /// Several building tables are stored without the UP suffix but loaded from and exposed under
    /// names that carry it, e.g. Exl_Stronghold comes from "Data/StrongholdUP" through
    /// StrongholdUP.
    /// </summary>
    private ExlData Exl_Stronghold;
    private ExlData Exl_Wall;
    private ExlData Exl_DockUP;
    private ExlData Exl_Academy;
    private ExlData Exl_LabImproved;
    private ExlData Exl_LabWarship;
    private ExlData Exl_Unlock;

    /// <summary>
    /// The event, rank and VIP tables are set only by Init. Exl_VIPRes is exposed as VipRes.
    /// </summary>
    private ExlData Exl_Event;
    private ExlData Exl_EventInfo;
    private ExlData Exl_EventData;
    private ExlData Exl_PtData;
    private ExlData Exl_RankReward;
    private ExlData Exl_VIPLimit;
    private ExlData Exl_VIPPt;
    private ExlData Exl_VIPRes;

    private ExlData Exl_WatchTower;
    private ExlData Exl_WeakGuide;
    private ExlData Exl_Hospital;
    private ExlData Exl_Villa;
    private ExlData Exl_StoreHouse;
    private ExlData Exl_Barracks;
    private ExlData Exl_MarketPlace;
    private ExlData Exl_Gymnos;
    private ExlData Exl_Embassy;
    private ExlData Exl_HallofWar;
    private ExlData Exl_Mine;
    private ExlData Exl_Quarry;
    private ExlData Exl_LoggingCamp;
    private ExlData Exl_Farm;

    /// <summary>
    /// Exl_WalkPeople is loaded from "Data/People", not from an asset named WalkPeople.
    /// </summary>
    private ExlData Exl_Walk;
    private ExlData Exl_WalkPeople;

    /// <summary>
    /// The item, pay and box tables are filled only by Init.
    /// </summary>
    private ExlData Exl_Item;
    private ExlData Exl_Pay;
    private ExlData Exl_PayReward;
    private ExlData Exl_ItemBox;
    private ExlData Exl_ItemGroup;

    private ExlData Exl_QuestType;
    private ExlData Exl_EmpireQuest;
    private ExlData Exl_Hero;
    private ExlData Exl_HeroImage;

    private ExlData Exl_CVSkill;
    private ExlData Exl_CVSkillType;
    private ExlData Exl_CVSkillValue;
    private ExlData Exl_CVLevel;
    private ExlData Exl_CVData;

    private ExlData Exl_AllianceLimit;
    private ExlData Exl_AllianceBuff;
    private ExlData Exl_AllianceGift;
    /// <summary>
    /// Loaded from "Data/GiftLv" and exposed as AllianceGiftLv.
    /// </summary>
    private ExlData Exl_AllianceGiftLv;
    private ExlData Exl_AllianceInfo;
    /// <summary>
    /// Loaded from "Data/InstantCost" and exposed as ItemInstantCost.
    /// </summary>
    private ExlData Exl_ItemInstantCost;
    /// <summary>
    /// Loaded by both InitBase and Init. InitBase reads row 102 of it right after loading, so it is
    /// one of the few tables that exist after InitBase alone.
    /// </summary>
    private ExlData Exl_GameConfig;

    private ExlData Exl_AllianceColor;
    private ExlData Exl_Chatroom;
    private ExlData Exl_ChatroomLimit;

    /// <summary>
    /// Exl_RoleStats and Exl_Stats are both loaded from the path "Data/Stats" through separate
    /// InitExlData calls, and are exposed as RoleStats and Stats.
    /// </summary>
    private ExlData Exl_RoleStats;
    /// <summary>
    /// Loaded from "Data/Boosts" and exposed as RoleBoosts.
    /// </summary>
    private ExlData Exl_RoleBoosts;

    private ExlData Exl_Mail;
    /// <summary>
    /// Loaded from "Data/Resources" and exposed as ResourcesData.
    /// </summary>
    private ExlData Exl_ResourcesData;
    private ExlData Exl_ResourcesDetail;
    private ExlData Exl_Cue;
    private ExlData Exl_LevelupReward;
    private ExlData Exl_Chest;

    private ExlData Exl_Buff;
    private ExlData Exl_BottomBtn;
    /// <summary>
    /// Loaded in both InitBase and Init, so it is available after either one.
    /// </summary>
    private ExlData Exl_Effect;

    private ExlData Exl_Equipment;
    private ExlData Exl_DockArtiUP;

    private ExlData Exl_BehaviorAndScore;
    private ExlData Exl_PointsCorrespondingReward;

    private ExlData Exl_BaseUP;
    private ExlData Exl_RadarUP;
    private ExlData Exl_NuclearReactorUP;
    private ExlData Exl_OilRigUP;
    private ExlData Exl_PowerPlantUP;
    private ExlData Exl_FactoryUP;

    /// <summary>
    /// Exl_AirPlane is loaded from "Data/PlaneData", and the other plane tables likewise come from
    /// assets whose names start with Plane.
    /// </summary>
    private ExlData Exl_AirPlane;
    private ExlData Exl_PlaneLevel;
    private ExlData Exl_AirPlaneType;
    private ExlData Exl_AirPlaneMake;

    private ExlData Exl_EquipmentMake;
    private ExlData Exl_EquipmentPromote;
    private ExlData Exl_Gem;

    private ExlData Exl_WishingWell;
    private ExlData Exl_WishingChest;
    private ExlData Exl_GolddessBless;
    private ExlData Exl_GoddessChest;

    private ExlData Exl_Material;
    private ExlData Exl_Title;

    private ExlData Exl_Guide;
    private ExlData Exl_GuideDetail;

    private ExlData Exl_StartAnimation;

    private ExlData Exl_LevelLimit;
    /// <summary>
    /// The tables from here to Exl_WantedPirate are set only by Init. Exl_ResourceInfo is exposed
    /// as RescouseInfo.
    /// </summary>
    private ExlData Exl_More;
    private ExlData Exl_ResourceInfo;
    private ExlData Exl_Stats;
    private ExlData Exl_PushType;
    private ExlData Exl_StrategyID;
    private ExlData Exl_Strategy;
    private ExlData Exl_QuestArg;
    private ExlData Exl_MarchIcon;
    private ExlData Exl_Direction;
    private ExlData Exl_MarchAnimation;
    private ExlData Exl_PirateData;
    private ExlData Exl_PirateRnd;
    private ExlData Exl_WantedByDefault;
    private ExlData Exl_WantedPirate;

    /// <summary>
    /// Exl_Buffers is loaded from "Data/Buffer", without the trailing s.
    /// </summary>
    private ExlData Exl_Buffers;
    private ExlData Exl_Players;
    private ExlData Exl_Bullets;

    private ExlData Exl_Ship;
    private ExlData Exl_BBShipyardUP;
    private ExlData Exl_CCShipyardUP;
    private ExlData Exl_DDShipyardUP;
    private ExlData Exl_ShipWeapon;
    private ExlData Exl_AttackType;
    private ExlData Exl_SeaAnimal;
    private ExlData Exl_BuffData;
    /// <summary>
    /// Loaded from "Data/AnimationRes" and exposed as AnimRes.
    /// </summary>
    private ExlData Exl_AnimRes;
    private ExlData Exl_RssData;
    private ExlData Exl_PowerUp;


    /// <summary>
    /// Set by Init, InitBase and InitTranslation, so whichever of them ran last decides which
    /// loaded table is kept.
    /// </summary>
    private ExlData Exl_Translation;
    private ExlData Exl_Language;

    /// <summary>
    /// Loaded in both InitBase and Init.
    /// </summary>
    private ExlData Exl_LoadingInfo;
    private ExlData Exl_MinWonder;

    private ExlData Exl_LoginReward;
    /// <summary>
    /// Loaded from "Data/Sale" and exposed as SalePromotion.
    /// </summary>
    private ExlData Exl_SalePromotion;
    private ExlData Exl_BermudaAward;
    private ExlData Exl_IntegralData;
    private ExlData Exl_EverydayPush;

    /// <summary>
    /// Loads nothing. Every accessor returns null until one of the Init methods has run on the
    /// Singleton instance.
    /// </summary>
    public ExlDataMgr()
    {

    }

    /// <summary>
    /// Loads every table in one pass. This includes the five that InitBase also loads, so calling
    /// Init after InitBase replaces those references. Unlike InitBase, it neither raises the
    /// init-start event nor sets Global.Bi_data_Log. A missing asset leaves its field null with no
    /// error here, and the failure only shows when code reads that table through its accessor.
    /// </summary>
    public void Init()
    {
        // Goes through the same InitText that InitBase uses, so Exl_Text is filled the same way on
        // both paths.
        InitText();
        Exl_Language = InitExlData("Data/Language");
        //关卡进度，加载进度
        Exl_LoadingInfo = InitExlData("Data/LoadingInfo");
        //世界场景
        Exl_WorldLand = InitExlData("Data/WorldLand");                                                  //世界土地数
        Exl_CitySpace = InitExlData("Data/cityspace");
        Exl_CitySpaceType = InitExlData("Data/cityspacetype");
        Exl_WorldBuilding = InitExlData("Data/WorldBuilding");                                          //荒野建筑数
        Exl_Building = InitExlData("Data/Building");                                                    //建筑数据
        // The field has no UP suffix, while the asset path and the StrongholdUP accessor do.
        Exl_Stronghold = InitExlData("Data/StrongholdUP");                                              //要塞升级
        Exl_Wall = InitExlData("Data/WallUP");                                                          //城墙升级
        Exl_DockUP = InitExlData("Data/DockUP");                                                        //船坞升级
        Exl_Academy = InitExlData("Data/AcademyUP");                                                    //学院升级
        Exl_LabImproved = InitExlData("Data/LabImprovedUP");                                            //实验室升级
        Exl_LabWarship = InitExlData("Data/LabWarshipUP");                                              //军舰实验室
        Exl_Unlock = InitExlData("Data/Unlock");                                                        //解锁数据

        Exl_Event = InitExlData("Data/Event");
        Exl_EventInfo = InitExlData("Data/EventInfo");
        Exl_EventData = InitExlData("Data/EventData");
        Exl_PtData = InitExlData("Data/PtData");
        Exl_RankReward = InitExlData("Data/RankReward");
        Exl_VIPLimit = InitExlData("Data/VIPLimit");
        Exl_VIPPt = InitExlData("Data/VIPPt");
        Exl_VIPRes = InitExlData("Data/VIPRes");

        Exl_WatchTower = InitExlData("Data/WatchTowerUP");                                              //瞭望塔数据
        Exl_WeakGuide = InitExlData("Data/WeakGuide");
        Exl_Hospital = InitExlData("Data/HospitalUP");                                                  //医院数据
        Exl_Villa = InitExlData("Data/VillaUP");                                                        //别墅数据
        Exl_StoreHouse = InitExlData("Data/StorehouseUP");                                              //仓库数据
        Exl_Barracks = InitExlData("Data/BarracksUP");                                                  //军营数据
        Exl_MarketPlace = InitExlData("Data/MarketplaceUP");                                            //商店数据
        Exl_Gymnos = InitExlData("Data/GymnosUP");                                                      //体育馆数据
        Exl_Embassy = InitExlData("Data/EmbassyUP");                                                    //大使馆数据
        Exl_HallofWar = InitExlData("Data/HallOfWarUP");                                                  //竞技场数据 
        Exl_Mine = InitExlData("Data/MineUP");                                                          //金矿数据
        Exl_Quarry = InitExlData("Data/QuarryUP");                                                      //石料厂数据
        Exl_LoggingCamp = InitExlData("Data/LoggingCampUP");                                            //木材场数据
        Exl_Farm = InitExlData("Data/FarmUP");                                                          //农场数据
        // The asset is "Data/SlotsType", but the field and accessor are named Slots.
        Exl_Slots = InitExlData("Data/SlotsType");                                                      //建造队列类型
        Exl_SlotsCount = InitExlData("Data/SlotsCount");                                                //建造队列个数
        Exl_Skill = InitExlData("Data/Skill");                                                          //技能数据表
        Exl_SkillType = InitExlData("Data/SkillType");                                                  //技能类型
        Exl_Troop = InitExlData("Data/Troop");                                                          //兵种数据

        Exl_Item = InitExlData("Data/Item");
        Exl_Pay = InitExlData("Data/Pay");
        Exl_PayReward = InitExlData("Data/PayReward");
        Exl_ItemBox = InitExlData("Data/ItemBox");
        Exl_ItemGroup = InitExlData("Data/ItemGroup");


        Exl_Walk = InitExlData("Data/Walk");                                                            //野外行走表
        // The field and accessor say WalkPeople, but the asset path is "Data/People".
        Exl_WalkPeople = InitExlData("Data/People");                                                    //野外行走人物数据表
        Exl_QuestType = InitExlData("Data/QuestType");                                                  //任务类型
        Exl_EmpireQuest = InitExlData("Data/EmpireQuest");                                              //帝国任务数据
        Exl_Hero = InitExlData("Data/Hero");                                                            //英雄表
        Exl_HeroImage = InitExlData("Data/HeroImage");                                                  //英雄形象表

        Exl_CVSkill = InitExlData("Data/CVSkill");                                                      //指挥官技能数据   
        Exl_CVSkillType = InitExlData("Data/CVSkillType");                                              //指挥官技能类型数据 
        Exl_CVSkillValue = InitExlData("Data/CVSkillValue");                                            //指挥官技能信息
        Exl_CVData = InitExlData("Data/CVData");                                                        //指挥官天赋点数据
        Exl_CVLevel = InitExlData("Data/CVLevel");                                                      //指挥官升级数据

        Exl_AllianceLimit = InitExlData("Data/AllianceLimit");                                          //联盟上限数据
        Exl_AllianceBuff = InitExlData("Data/AllianceBuff");                                            //联盟BUFF数据
        Exl_AllianceGift = InitExlData("Data/AllianceGift");
        // The asset path is "Data/GiftLv", while the accessor is AllianceGiftLv.
        Exl_AllianceGiftLv = InitExlData("Data/GiftLv");
        Exl_AllianceInfo = InitExlData("Data/AllianceInfo");
        // The asset path is "Data/InstantCost", while the accessor is ItemInstantCost.
        Exl_ItemInstantCost = InitExlData("Data/InstantCost");                                          //道具总额外元宝数
        Exl_GameConfig = InitExlData("Data/GameConfig");                                                //游戏配置数据

        Exl_AllianceColor = InitExlData("Data/AllianceColor");                                          //联盟标志颜色
        Exl_ChatroomLimit = InitExlData("Data/ChatroomLimit");                                          //聊天室世界表情等级限制
        Exl_Chatroom = InitExlData("Data/Chatroom");                                                    //公共聊天室表情数据

        // RoleStats reads "Data/Stats" here, and Stats reads the same path again further down.
        Exl_RoleStats = InitExlData("Data/Stats");
        Exl_RoleBoosts = InitExlData("Data/Boosts");

        Exl_Mail = InitExlData("Data/Mail");
        Exl_ResourcesData = InitExlData("Data/Resources");
        Exl_ResourcesDetail = InitExlData("Data/ResourcesDetail");

        Exl_Cue = InitExlData("Data/Cue");                                                              //气泡框
        Exl_LevelupReward = InitExlData("Data/LevelupReward");
        Exl_Chest = InitExlData("Data/Chest");

        Exl_Buff = InitExlData("Data/Buff");                                                            //BUFF调试数据表
        Exl_BottomBtn = InitExlData("Data/BottomBtn");                                                  //底部按钮排序
        Exl_Effect = InitExlData("Data/Effect");                                                        //建筑升级效果属性

        //装备相关
        Exl_Equipment = InitExlData("Data/Equipment");
        Exl_EquipmentMake = InitExlData("Data/EquipmentMake");
        Exl_EquipmentPromote = InitExlData("Data/EquipmentPromote");
        Exl_Gem = InitExlData("Data/Gem");

        // The accessor is AirPlane, while the asset is "Data/PlaneData".
        Exl_AirPlane = InitExlData("Data/PlaneData");		                                            //预定义飞机属性表
        Exl_AirPlaneType = InitExlData("Data/PlaneType");	                                            //飞机类型表
        Exl_AirPlaneMake = InitExlData("Data/PlaneMake");	                                            //飞机打造费用表
        Exl_PlaneLevel = InitExlData("Data/PlaneLevel");                                                //飞机等级

        //建筑相关
        Exl_BaseUP = InitExlData("Data/BaseUP");                                                        //基地升级
        Exl_RadarUP = InitExlData("Data/RadarUP");                                                      //雷达升级
        Exl_NuclearReactorUP = InitExlData("Data/NuclearReactorUP");                                        //核工厂
        Exl_OilRigUP = InitExlData("Data/OilRigUP");                                                    //石油钻井平台升级
        Exl_PowerPlantUP = InitExlData("Data/PowerPlantUP");                                            //火力发电机升级
        Exl_FactoryUP = InitExlData("Data/FactoryUP");                                                  //工厂升级
        Exl_DockArtiUP = InitExlData("Data/DockArtiUP");                                                //造船厂升级

        Exl_BehaviorAndScore = InitExlData("Data/BehaviorAndScore");                                    //大逃杀总分
        Exl_PointsCorrespondingReward = InitExlData("Data/PointsCorrespondingReward");                  //分数对应奖励

        //许愿盘装备相关  
        Exl_WishingWell = InitExlData("Data/WishingWell");                                              //许愿池奖励
        Exl_WishingChest = InitExlData("Data/WishingChest");                    //许愿盘其他宝箱
        Exl_GolddessBless = InitExlData("Data/GoddessBless");                                           //女神祝福
        Exl_GoddessChest = InitExlData("Data/GoddessChest");               //女神宝箱

        Exl_Material = InitExlData("Data/Material");
        Exl_Title = InitExlData("Data/Title");

        Exl_Guide = InitExlData("Data/Guide");
        Exl_GuideDetail = InitExlData("Data/GuideDetail");

        Exl_StartAnimation = InitExlData("Data/StartAnimation");

        Exl_LevelLimit = InitExlData("Data/LevelLimit");
        Exl_More = InitExlData("Data/More");
        Exl_ResourceInfo = InitExlData("Data/ResourceInfo");
        // Same asset path as Exl_RoleStats above, loaded again into a second field.
        Exl_Stats = InitExlData("Data/Stats");
        Exl_PushType = InitExlData("Data/PushType");
        Exl_StrategyID = InitExlData("Data/StrategyID");
        Exl_Strategy = InitExlData("Data/Strategy");
        Exl_QuestArg = InitExlData("Data/QuestArg");
        Exl_MarchIcon = InitExlData("Data/MarchIcon");
        Exl_Direction = InitExlData("Data/Direction");
        Exl_MarchAnimation = InitExlData("Data/MarchAnimation");
        Exl_PirateData = InitExlData("Data/PirateData");
        Exl_PirateRnd = InitExlData("Data/PirateRnd");
        Exl_WantedByDefault = InitExlData("Data/WantedByDefault");
        Exl_WantedPirate = InitExlData("Data/WantedPirate");

        // The asset is "Data/Buffer" and the accessor is Buffers.
        Exl_Buffers = InitExlData("Data/Buffer");
        Exl_Players = InitExlData("Data/Players");
        Exl_Bullets = InitExlData("Data/Bullets");

        Exl_Ship = InitExlData("Data/Ship"); 					                                       //炮船属性
        Exl_BBShipyardUP = InitExlData("Data/BBShipyardUP");                                           // 战列舰升级
        Exl_CCShipyardUP = InitExlData("Data/CCShipyardUP");                                           //巡洋舰升级
        Exl_DDShipyardUP = InitExlData("Data/DDShipyardUP");                                           //驱逐舰升级
        Exl_ShipWeapon = InitExlData("Data/ShipWeapon");              	                               //武器属性
        Exl_AttackType = InitExlData("Data/AttackType"); 			                                   //攻击属性
        Exl_SeaAnimal = InitExlData("Data/SeaAnimal");		                                           //怪物属性
        Exl_BuffData = InitExlData("Data/BuffData"); 		                                            //NPC_BUFF
        // The asset is "Data/AnimationRes" and the accessor is AnimRes.
        Exl_AnimRes = InitExlData("Data/AnimationRes");      		                                        //朝向动作表
        Exl_RssData = InitExlData("Data/RssData");				                                        //资源挑战公式（战斗数据）
        Exl_PowerUp = InitExlData("Data/PowerUp");	                                                    //战斗力权重表

        Exl_Translation = InitExlData("Data/Translation");
        Exl_MinWonder = InitExlData("Data/MinWonder");

        Exl_LoginReward = InitExlData("Data/LoginReward");
        // The asset is "Data/Sale" and the accessor is SalePromotion.
        Exl_SalePromotion = InitExlData("Data/Sale");                                                   //促销表（哆啦A梦的口袋）

        Exl_BermudaAward = InitExlData("Data/BermudaAward");                                           //大逃杀排行奖励

        Exl_IntegralData = InitExlData("Data/IntegralData");                                            //大逃杀积分奖励

        Exl_EverydayPush = InitExlData("Data/EverydayPush");                                            //每日礼拜推送关卡表

        // Every load in Init happens before this call. A table added to Init belongs above it so
        // that it is read in the same pass as the rest.
        Singleton<GameDataLoader>.Instance.UnloadDataBundle();
    }

    /// <summary>
    /// Lighter startup load. It raises Game.OnExlDataInitStartEvt, loads only Texts, LoadingInfo,
    /// GameConfig, Effect and Translation, and then sets Global.Bi_data_Log from the config table.
    /// Every other accessor keeps returning null until Init runs.
    /// </summary>
    public void InitBase()
    {
        // Raised before any table is loaded here, so its handlers run while these fields are still
        // unset or still hold an earlier load.
        Game.OnExlDataInitStartEvt();

        InitText();
        Exl_LoadingInfo = InitExlData("Data/LoadingInfo");

        // Must be loaded before the read below, which reaches this table through the GameConfig
        // property.
        Exl_GameConfig = InitExlData("Data/GameConfig");
        Exl_Effect = InitExlData("Data/Effect");
        Exl_Translation = InitExlData("Data/Translation");
        // Reads Arg1 of GameConfig row 102 as text and parses it as an int. If the table failed to
        // load, GetRowById is called on null and throws NullReferenceException. If the text is not
        // an integer, int.Parse throws FormatException. In either case the flag is left as it was.
        int adjustLog = int.Parse(GameConfig.GetRowById(102).GetRowField(ExlField_GameConfig.Arg1).ToString());
        // Any positive value turns the flag on: "1" gives true, while "0" or "-1" gives false.
        if (adjustLog > 0)
        {
            Global.Bi_data_Log = true;
        }
        else
        {
            Global.Bi_data_Log = false;
        }

    }

    //关卡加载界面文字
    public static ExlData LoadingInfo
    {
        // Like the accessors below, it reads its field through Singleton<ExlDataMgr>.instance and
        // returns whatever the last load stored there, null included.
        get { return Singleton<ExlDataMgr>.instance.Exl_LoadingInfo; }
    }

	//语言设置
	public static ExlData Language
	{
		// Set only by Init, so it stays null after InitBase alone.
		get { return Singleton<ExlDataMgr>.instance.Exl_Language; }
    }

    //翻译
    public static ExlData Translation
    {
        // Holds the result of the latest Init, InitBase or InitTranslation. GetTranslation does
        // not read this accessor; it looks texts up through ExlField_Translation.GetText.
        get { return Singleton<ExlDataMgr>.instance.Exl_Translation; }
    }

    public static ExlData Bullets
	{
		// Loaded only by Init, from "Data/Bullets".
		get{return Singleton<ExlDataMgr>.instance.Exl_Bullets;}
	}

    public static ExlData Players
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Players; }
    }

    public static ExlData Buffers
    {
        // Named Buffers but backed by "Data/Buffer". GetDataByName must be given the accessor
        // name, not the asset name.
        get { return Singleton<ExlDataMgr>.instance.Exl_Buffers; }
    }

    //建筑升级效果属性
    public static ExlData Effect
    {
        // One of the tables that InitBase also loads, so it is usable before Init.
        get { return Singleton<ExlDataMgr>.instance.Exl_Effect; }
    }

    //BUFF调试表
    public static ExlData Buff
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Buff; }
    }

    //底部按钮排序
    public static ExlData BottomBtn
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_BottomBtn; }
    }

    public static ExlData Chest
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Chest; }
    }

    public static ExlData LevelupReward
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_LevelupReward; }
    }

    //气泡表
    public static ExlData Cue
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Cue; }
    }

    public static ExlData Mail
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Mail;
        }
    }

    public static ExlData RoleStats
    {
        get
        {
            // Backed by "Data/Stats", the same asset path as the Stats accessor further down.
            return Singleton<ExlDataMgr>.instance.Exl_RoleStats;
        }
    }

    //角色属性
    public static ExlData RoleBoosts
    {
        get
        {
            // Backed by "Data/Boosts".
            return Singleton<ExlDataMgr>.instance.Exl_RoleBoosts;
        }
    }

    public static ExlData AllianceColor
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AllianceColor;
        }
    }

    //游戏配置数据
    public static ExlData GameConfig
    {
        get
        {
            // Read by InitBase itself right after loading, and available after either Init method.
            return Singleton<ExlDataMgr>.instance.Exl_GameConfig;
        }
    }

    public static ExlData AllianceGift
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AllianceGift;
        }
    }

    public static ExlData AllianceGiftLv
    {
        get
        {
            // Backed by "Data/GiftLv".
            return Singleton<ExlDataMgr>.instance.Exl_AllianceGiftLv;
        }
    }

    public static ExlData AllianceInfo
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AllianceInfo;
        }
    }

    //联盟上限数据
    public static ExlData AllianceLimit
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AllianceLimit;
        }
    }

    //联盟BUFF数据
    public static ExlData AllianceBuff
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AllianceBuff;
        }
    }

    public static ExlData CVSkillValue
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CVSkillValue;
        }
    }

    public static ExlData CVSkillType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CVSkillType;
        }
    }

    //指挥官技能
    public static ExlData CVSkill
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CVSkill;
        }
    }

    //指挥官等级属性  
    public static ExlData CVData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CVData;
        }
    }

    //指挥官升级属性  
    public static ExlData CVLevel
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CVLevel;
        }
    }

    public static ExlData Hero
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Hero;
        }
    }

    public static ExlData HeroImage
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_HeroImage;
        }
    }

    public static ExlData EmpireQuest
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_EmpireQuest;
        }
    }

    //飞机属性数据
    public static ExlData AirPlane
    {
        get
        {
            // Backed by "Data/PlaneData".
            return Singleton<ExlDataMgr>.instance.Exl_AirPlane;
        }
    }

    public static ExlData PlaneLevel
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PlaneLevel;
        }
    }

    //飞机类型
    public static ExlData AirPlaneType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AirPlaneType;
        }
    }

    //飞机制造
    public static ExlData AirPlaneMake
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AirPlaneMake;
        }
    }

    //基地升级数据
    public static ExlData BaseUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_BaseUP;
        }
    }

    public static ExlData DockArtiUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_DockArtiUP;
        }
    }

    public static ExlData BehaviorAndScore
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_BehaviorAndScore;
        }
    }

    public static ExlData PointsCorrespondingReward
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PointsCorrespondingReward;
        }
    }

    //雷达升级数据
    public static ExlData RadarUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_RadarUP;
        }
    }

    //石油钻井平台升级
    public static ExlData OilRigUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_OilRigUP;
        }
    }

    //火力发电机升级
    public static ExlData PowerPlantUP
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_PowerPlantUP; }
    }

    //核工厂升级
    public static ExlData NuclearReactorUP
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_NuclearReactorUP; }
    }

    //工厂
    public static ExlData FactoryUP
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_FactoryUP; }
    }

    //任务类型
    public static ExlData QuestType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_QuestType;
        }
    }

    //野外行走
    public static ExlData Walk
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Walk;
        }
    }

    //野外行走人物数据
    public static ExlData WalkPeople
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WalkPeople;
        }
    }

    public static ExlData ResourcesData
    {
        // Backed by "Data/Resources".
        get { return Singleton<ExlDataMgr>.instance.Exl_ResourcesData; }
    }

    public static ExlData ResourcesDetail
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_ResourcesDetail; }
    }

    //道具即时花费数据
    public static ExlData ItemInstantCost
    {
        get
        {
            // Backed by "Data/InstantCost".
            return Singleton<ExlDataMgr>.instance.Exl_ItemInstantCost;
        }
    }

    //道具组数据
    public static ExlData ItemGroup
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_ItemGroup;
        }
    }

    //道具宝箱数据
    public static ExlData ItemBox
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_ItemBox;
        }
    }

    //道具数据
    public static ExlData Item
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Item;
        }
    }

    //充值表
    public static ExlData Pay
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Pay;
        }
    }

    public static ExlData PayReward
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PayReward;
        }
    }

    //兵种数据
    public static ExlData Troop
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Troop;
        }
    }

    //技能类型数据表
    public static ExlData SkillType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_SkillType;
        }
    }

    //技能数据
    public static ExlData Skill
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Skill;
        }
    }

    //Slots数据
    public static ExlData Slots
    {
        get
        {
            // Returns the table loaded from "Data/SlotsType".
            return Singleton<ExlDataMgr>.instance.Exl_Slots;
        }
    }

    //SlotsCount数据
    public static ExlData SlotsCount
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_SlotsCount;
        }
    }

    //农场数据
    public static ExlData FarmUP
    {
        get
        {
            // Reads Exl_Farm. Since GetDataByName matches property names, "FarmUP" or "farmup"
            // finds this table, while "Farm" does not.
            return Singleton<ExlDataMgr>.instance.Exl_Farm;
        }
    }

    //木材场数据
    public static ExlData LoggingCampUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_LoggingCamp;
        }
    }

    //石料厂数据
    public static ExlData QuarryUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Quarry;
        }
    }

    //金矿数据
    public static ExlData MineUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Mine;
        }
    }

    //竞技场数据
    public static ExlData HallofWarUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_HallofWar;
        }
    }

    //大使馆数据
    public static ExlData EmbassyUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Embassy;
        }
    }

    //体育馆数据
    public static ExlData GymnosUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Gymnos;
        }
    }

    //商店数据
    public static ExlData MarketPlaceUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_MarketPlace;
        }
    }

    //军营数据
    public static ExlData BarracksUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Barracks;
        }
    }

    //仓库数据
    public static ExlData StoreHouseUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_StoreHouse;
        }
    }

    //别墅数据
    public static ExlData VillaUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Villa;
        }
    }

    //医院数据
    public static ExlData HospitalUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Hospital;
        }
    }

    //瞭望塔数据
    public static ExlData WatchTowerUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WatchTower;
        }
    }

    public static ExlData WeakGuide
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_WeakGuide; }
    }

    public static ExlData AcademyUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Academy;
        }
    }

    public static ExlData LabImprovedUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_LabImproved;
        }
    }

    public static ExlData LabWarshipUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_LabWarship;
        }
    }

    public static ExlData Unlock
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Unlock;
        }
    }

    public static ExlData Event
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Event;
        }
    }
    public static ExlData EventInfo
    {
        get 
        { 
            return Singleton<ExlDataMgr>.instance.Exl_EventInfo; 
        }
    }

    public static ExlData EventData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_EventData;
        }
    }

    public static ExlData PtData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PtData;
        }
    }

    public static ExlData RankReward
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_RankReward;
        }
    }

    public static ExlData VIPLimit
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_VIPLimit;
        }
    }

    /// <summary>
    /// Differs only in casing from the field Exl_VIPRes. GetDataByName also accepts "VIPRes"
    /// because it ignores case.
    /// </summary>
    public static ExlData VipRes
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_VIPRes;
        }
    }

    public static ExlData VIPPt
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_VIPPt;
        }
    }

    public static ExlData ChatroomLimit
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_ChatroomLimit;
        }
    }

    public static ExlData Chatroom
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Chatroom;
        }
    }

    public static ExlData WallUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Wall;
        }
    }
    public static ExlData DockUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_DockUP;
        }
    }
    //要塞升级数据
    public static ExlData StrongholdUP
    {
        get
        {
            // Reads Exl_Stronghold, loaded from "Data/StrongholdUP".
            return Singleton<ExlDataMgr>.instance.Exl_Stronghold;
        }
    }

    public static ExlData CitySpace
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CitySpace;
        }
    }

    public static ExlData CitySpaceType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CitySpaceType;
        }
    }

    public static ExlData Building
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Building;
        }
    }

    public static ExlData WorldLand
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WorldLand;
        }
    }

    public static ExlData WorldBuilding
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WorldBuilding;
        }
    }

    public static ExlData Text
    {
        get
        {
            // Goes through Singleton's Instance member, the same one Init and InitExlData use to
            // reach GameDataLoader, while the neighboring accessors read instance.
            return Singleton<ExlDataMgr>.Instance.Exl_Text;
        }
    }

    public static ExlData Equipment
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Equipment; }
    }

    public static ExlData EquipmentMake
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_EquipmentMake; }
    }

    public static ExlData EquipmentPromote
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_EquipmentPromote; }
    }

    public static ExlData Gem
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Gem; }
    }


    //许愿池奖励数据
    public static ExlData WishingWell
    {
        // Set only by Init. The wishing and goddess tables below are too.
        get { return Singleton<ExlDataMgr>.instance.Exl_WishingWell; }
    }

    //许愿盘装备相关  
    //许愿盘其他宝箱
    public static ExlData WishingChest
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_WishingChest; }
    }

    //女神祝福
    public static ExlData GolddessBless
    {
        // The accessor name is used as written, while the asset is "Data/GoddessBless".
        // GetDataByName("GoddessBless") would therefore not reach this table, but "GolddessBless"
        // would.
        get { return Singleton<ExlDataMgr>.instance.Exl_GolddessBless; }
    }

    //女神宝箱
    public static ExlData GoddessChest
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_GoddessChest; }
    }

    public static ExlData Material
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Material; }
    }

    public static ExlData Title
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Title; }
    }

    public static ExlData Guide
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_Guide; }
    }

    public static ExlData StartAnimation
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_StartAnimation; }
    }

    public static ExlData GuideDetail
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_GuideDetail; }
    }

    //关卡限制数据
    public static ExlData LevelLimit
    {
        get { return Singleton<ExlDataMgr>.instance.Exl_LevelLimit; }
    }

    public static ExlData More
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_More;
        }
    }

    public static ExlData RescouseInfo
    {
        get
        {
            // The asset and field say ResourceInfo, but the accessor is RescouseInfo.
            // GetDataByName("ResourceInfo") finds no matching property.
            return Singleton<ExlDataMgr>.instance.Exl_ResourceInfo;
        }
    }

    public static ExlData PushType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PushType;
        }
    }

    public static ExlData Stats
    {
        get
        {
            // Backed by "Data/Stats", like RoleStats, but through a separate field and load.
            return Singleton<ExlDataMgr>.instance.Exl_Stats;
        }
    }

    public static ExlData StrategyID
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_StrategyID;
        }
    }

    public static ExlData Strategy
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Strategy;
        }
    }

    //任务参数表
    public static ExlData QuestArg
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_QuestArg;
        }
    }

    //行军图片朝向表
    public static ExlData MarchIcon
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_MarchIcon;
        }
    }

    //朝向表
    public static ExlData Direction
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Direction;
        }
    }

    //行军高亮闪烁标识索引表
    public static ExlData MarchAnimation
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_MarchAnimation;
        }
    }

    public static ExlData PirateData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PirateData;
        }
    }

    public static ExlData PirateRnd
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PirateRnd;
        }
    }

    public static ExlData WantedByDefault
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WantedByDefault;
        }
    }

    public static ExlData WantedPirate
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_WantedPirate;
        }
    }

    public static ExlData Ship
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_Ship;
        }
    }

    public static ExlData BBShipyardUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_BBShipyardUP;
        }
    }

    public static ExlData CCShipyardUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_CCShipyardUP;
        }
    }

    public static ExlData DDShipyardUP
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_DDShipyardUP;
        }
    }

    public static ExlData ShipWeapon
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_ShipWeapon;
        }
    }

    public static ExlData AttackType
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_AttackType;
        }
    }

    public static ExlData SeaAnimal
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_SeaAnimal;
        }
    }

    public static ExlData BuffData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_BuffData;
        }
    }

    //朝向动作表
    public static ExlData AnimRes
    {
        get
        {
            // Backed by "Data/AnimationRes".
            return Singleton<ExlDataMgr>.instance.Exl_AnimRes;
        }
    }

    public static ExlData RssData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_RssData;
        }
    }

    //战斗力权重表
    public static ExlData PowerUp
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_PowerUp;
        }
    }

    public static ExlData MinWonder
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_MinWonder;
        }
    }

    public static ExlData BermudaAward
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_BermudaAward;
        }
    }

    public static ExlData IntegralData
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_IntegralData;
        }
    }

    public static ExlData LoginReward
    {
        get
        {
            return Singleton<ExlDataMgr>.instance.Exl_LoginReward;
        }
    }

    /// <summary>
    /// 哆啦A梦的口袋促销表格 
    /// </summary>
    public static ExlData SalePromotion
    {
        get
        {
            // Backed by "Data/Sale".
            return Singleton<ExlDataMgr>.instance.Exl_SalePromotion;
        }
    }

    public static ExlData EverydayPush
    {
        // The last table Init loads before it calls UnloadDataBundle.
        get { return Singleton<ExlDataMgr>.instance.Exl_EverydayPush; }
    }

    /// <summary>
    /// Loads one table by resource path and unwraps the ExlData it carries. The `as` cast yields
    /// null both when Load returns null and when it returns an object of another type. The method
    /// then returns null instead of throwing, so a missing table only shows up later as a null
    /// accessor.
    /// </summary>
    private ExlData InitExlData(string name)
    {
        ExlDataAsset cfg = Singleton<GameDataLoader>.Instance.Load(name) as ExlDataAsset;
        if (cfg == null)
        {
            return null;
        }
        // The table handed out by the accessors is whatever GetExlData returns for this asset.
        return cfg.GetExlData();
    }

    /// <summary>
    /// Public so the text table can be reloaded on its own. Init and InitBase both call it before
    /// loading anything else.
    /// </summary>
    public void InitText()
    {
        Exl_Text = InitExlData("Data/Texts");
    }

    /// <summary>
    /// Reloads only the translation table and replaces Exl_Translation. Every other field is left
    /// untouched.
    /// </summary>
    public void InitTranslation()
    {
        Exl_Translation = InitExlData("Data/Translation");
    }

    /// <summary>
    /// Looks up the mText column of row id in the text table. This throws NullReferenceException if
    /// Texts has not been loaded.
    /// </summary>
    public static string GetText(int id)
    {
        // A null field passes the cast, but a non-string value makes it throw
        // InvalidCastException.
        return (string)Text.GetField(id, ExlField_Text.mText);
    }

    /// <summary>
    /// Replaces each "{id}" placeholder with the translation text for that id and returns the new
    /// string. "Hi {12}!" becomes "Hi " followed by text 12 and then "!". Placeholders with a
    /// non-positive id or with no text found are left as they are.
    /// </summary>
    public static string GetTranslation(string context)
    {
        // Empty input and the values "0" and "-1" are returned as given, null included, before any
        // parsing.
        if (string.IsNullOrEmpty(context) || context == "0" || context == "-1")
        {
            return context;
        }

        // Splitting on '}' leaves each placeholder's id at the end of a piece. "Hi {12} and {7}!"
        // gives "Hi {12", " and {7" and "!".
        var contexts = context.Split('}');
        if (contexts == null)
        {
            return null;
        }

        int id = 0;
        // Each piece is handled on its own. A piece with no '{', such as the trailing "!", yields
        // -1 and is skipped.
        for (int i=0;i<contexts.Length;++i)
        {
            id = GetTranslationId(contexts[i]);

            // Ids of zero or below are skipped, so a "{0}" placeholder survives unchanged in the
            // result.
            if (id <= 0)
            {
                continue;
            }

            // The text comes from ExlField_Translation.GetText, not from the Translation accessor
            // in this class.
            var text = ExlField_Translation.GetText(id);
            // With no text for the id, the placeholder stays in the output as written.
            if (text == null)
            {
                continue;
            }

            // Replace swaps every occurrence of "{id}". In "{12} x {12}", the first piece fills
            // both places, and the second piece finds nothing left to change. The pieces were
            // split from the original string, so braces inside inserted text are not parsed as new
            // ids. A later Replace can still change them if they match an id found further on.
            context = context.Replace("{" + id + "}", text);
        }

        // Returns the string after all replacements, or the input unchanged when no piece produced
        // a usable id.
        return context;
    }

    /// <summary>
    /// Returns the integer that follows the first '{' in a piece, or -1 when the piece has no '{'.
    /// "Hi {12" gives 12. A piece like "{name" makes int.Parse throw FormatException, which
    /// propagates out of GetTranslation, and "a{b{3" parses only "b" and throws the same way.
    /// </summary>
    private static int GetTranslationId(string context)
    {
        if (string.IsNullOrEmpty(context) || context == "0" || context == "-1" || !context.Contains("{"))
        {
            return -1 ;
        }

        
        
        
        // Index 1 always exists here, because the check above guarantees at least one '{' and so
        // at least two parts.
        return int.Parse( context.Split('{')[1]);
    }
    
    

    //通过数据表名获取类实例

    public static ExlData GetDataByName(string name)
    {
        // Returns the table whose public static accessor has the given name, found through
        // reflection instead of a switch. Type.GetType finds ExlDataMgr by its bare name because
        // the class is declared in the global namespace of this assembly.
        Type clsType = Type.GetType("ExlDataMgr");
        
        // IgnoreCase lets "item" or "ITEM" reach the Item property. The name must be a public
        // static property, not a field or asset path, so "FarmUP" works while "Farm", "Exl_Farm"
        // or "Data/FarmUP" do not.
        BindingFlags bf = BindingFlags.Public | BindingFlags.Static | BindingFlags.GetProperty | BindingFlags.IgnoreCase;
        
        // The getter is invoked with no target because the property is static. A name that matches
        // no property makes InvokeMember throw rather than return null. The `as` cast turns any
        // non-ExlData result into null.
        ExlData data = clsType.InvokeMember(name, bf, Type.DefaultBinder, null, null) as ExlData;
        if (data == null)
        {
            // Reached when the property exists but its table is still null, for example when
            // InitBase ran but Init did not, or when the asset was missing.
            GameDebug.LogError("Please Ensure The Method Name is Equal To The EXL Name");
        }
        // May return null after logging, so callers still need to check the result.
        return data;
    }
    
}
