/*
 * Sets up a radar level-difference panel from either a pirate record (the mail path) or a world
 * watch-tower record. Each init overload stores the source, the march type and the target text,
 * then passes the record to levelDiffInfo. InitInfo then reads the current watch-tower level, and
 * SetShowInfo picks the panel variant, title colour and background sprites from the march type and
 * the level band. While the component is enabled, it listens for watch-tower removal events and
 * closes the LevelDifference window when the removed entry's type matches the bound march type.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class RadarLevelDiffPanel : ComponentBase
{
    /// <summary>
    /// These are compared with strict less-than, so levels 0–5, 6–10 and 11–15 form separate bands.
    /// LEVEL_TWENTY_ONE is compared with &lt;=, so the last attack band is 16–21, and higher levels
    /// match no attack branch.
    /// </summary>
    private const int LEVEL_FORE = 6;
    private const int LEVEL_ELEVEN = 11;
    private const int LEVEL_FIFTEEN = 16;
    private const int LEVEL_TWENTY_ONE = 21;


    /// <summary>
    /// These are background sprite names: the first is used for attack, scouting and returning
    /// marches, the second for resource and troop support marches.
    /// </summary>
    private const string RedGongji = "TY-hongsebeigongjitishidi";
    private const string GreenYuanzhu = "TY-lvseyuanzhutishidi";

    public LevelDiffInfo levelDiffInfo;

    public LevelDiffPanel levelDiffPanel;

    /// <summary>
    /// Holds the march type that SetShowInfo switches on; 0 matches no case and is the value
    /// restored when the panel is removed.
    /// </summary>
    int _marchType = 0;

    int _RaderLevel = 0;
    string _aimInfo;
    static RadarLevelDiffPanel Single;
    /// <summary>
    /// True when the bound data is an S2CWatchInfo; the attack branches use it to choose between
    /// _WatchInfo and _Piratewatch when building the ship list.
    /// </summary>
    private bool isPlayerInfo = true;
    PirateAnimationData _Piratewatch;
    S2CWatchInfo _WatchInfo;
    void Start()
    {
        Single = this;
    }

    void OnEnable()
    {
        // The handler is added in OnEnable and removed in OnDisable, so subscriptions stay
        // balanced across enable cycles and a disabled panel gets no removal events.
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt += RemoveWatchTowerItem;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OnWatchTowerInfoRmEvt -= RemoveWatchTowerItem;
    }

    /// <summary>
    /// 移除面板
    /// </summary>    
    private void RemoveWatchTowerItem(S2CWatchInfo watch)
    {
        // Events whose type differs from the bound march type are ignored, so removing some other
        // watch entry leaves this panel open.
        if (_marchType == watch.type)
        {
            isPlayerInfo = false;
            _WatchInfo = null;
            _Piratewatch = null;
            _marchType = 0;
            WorldUIMain.Instance.CloseUIWindow(RadarPanelData.PanelType.LevelDifference);
        }
    }

    /// <summary>
    /// 邮件显示面板调用；
    /// </summary>
    public void RadarLevelDiffPanelInit(PirateAnimationData watch,int type, string aimInfo)
    {
        // On the mail path _WatchInfo is cleared and isPlayerInfo is false, so the attack branches
        // build ship data from _Piratewatch instead.
        isPlayerInfo = false;
        _WatchInfo = null;
        _Piratewatch = watch;
        _aimInfo = aimInfo;
        _marchType = type;
        levelDiffInfo.SetDataStrctLevelDiffInfo(watch);
         
        InitInfo();
    }

    /// <summary>
    /// 世界雷达显示;
    /// </summary>    
    public void RadarLevelDiffPanelInit(S2CWatchInfo watch,int type ,string aimInfo)
    {
        // On the world path _Piratewatch is cleared, so only the server watch info feeds the ship
        // and troop lists.
        isPlayerInfo = true;
        _Piratewatch = null;        
        _WatchInfo = watch;
        _aimInfo = aimInfo;
        _marchType = type;
        levelDiffInfo.SetDataStrctLevelDiffInfo(watch);

        InitInfo();
    }

    /// <summary>
    /// 通用层级初始化
    /// </summary>    
    void InitInfo()
    {        
        // The level is read fresh on every init, so the same record shows more detail after the
        // watch tower is upgraded.
        _RaderLevel = Game.CityMgr.GetWatchTowerLevel();
        levelDiffInfo.levelDiffInfoInit(_marchType, _RaderLevel, _aimInfo);

        // SetShowInfo runs last because its switch reads _marchType and _RaderLevel, which are set
        // just above.
        SetShowInfo();
    }

    /// <summary>
    /// 显示内容
    /// </summary>
    void SetShowInfo()
    {
        // A march type outside 1–5 matches no case and changes nothing on the panel.
        switch (_marchType)
        {
            case 1: //攻击类型;
                // The title colour and the five-panel background are set before the level checks,
                // so they apply in every band.
                levelDiffPanel.SetRedBgTitleColor();                
                levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
                
                // Example: radar level 12 fails < 6 and < 11, passes < 16, and lands in the third
                // branch.
                if (_RaderLevel < LEVEL_FORE)//6                
                {                
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < LEVEL_ELEVEN) //11
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < LEVEL_FIFTEEN) //16
                {                    
                    levelDiffInfo.ShowFifteenAttackInfo();
                    levelDiffPanel.ShowfifteenAttackPanel();
                    if (isPlayerInfo)
                    {
                        levelDiffPanel.RadarActtrkShipList.Init(1, this._RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    }
                    else
                    {
                        if (_Piratewatch !=null)
                        {
                            S2CAirCraftCarrierMini airCraft = new S2CAirCraftCarrierMini();
                            // The pirate table key is level + 21 * num; for example, level 3 and
                            // num 2 give 3 + 42 = 45. The same key feeds all four lookups.
                            airCraft.infoId = ExlField_PirateData.GetCVIdByPirateId(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            airCraft.level = ExlField_PirateData.GetCVLvByPirateId(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            airCraft.currentHp = ExlField_PirateData.GetCVHp(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            List<S2CGridWarShip> troopInfo = ExlField_PirateData.GetCVTroopList(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
							levelDiffPanel.RadarActtrkShipList.Init(1, this._RaderLevel, airCraft, troopInfo);
                            // Only the pirate path sets fifteenCenterBg in this band; the player
                            // path keeps whatever sprite it already had.
                            levelDiffPanel.fifteenCenterBg.spriteName = RedGongji;
                        }     
                    }                    
                }
                else if (_RaderLevel <= LEVEL_TWENTY_ONE)  //21;
                {
                    levelDiffPanel.fifteenCenterBg.spriteName = RedGongji;
                    levelDiffInfo.ShowFifteenAttackInfo();
                    levelDiffPanel.ShowfifteenAttackPanel();
                    if (isPlayerInfo)
                    {
                        levelDiffPanel.RadarActtrkShipList.Init(1, this._RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    }
                    else
                    {
                        if (_Piratewatch != null)
                        {
                            S2CAirCraftCarrierMini airCraft = new S2CAirCraftCarrierMini();
                            airCraft.infoId = ExlField_PirateData.GetCVIdByPirateId(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            airCraft.level = ExlField_PirateData.GetCVLvByPirateId(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            airCraft.currentHp = ExlField_PirateData.GetCVHp(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            List<S2CGridWarShip> troopInfo = ExlField_PirateData.GetCVTroopList(_Piratewatch.PVEInfo.level + 21 * _Piratewatch.PVEInfo.num);
                            levelDiffPanel.RadarActtrkShipList.Init(1, this._RaderLevel, airCraft, troopInfo);
                            levelDiffPanel.fifteenCenterBg.spriteName = RedGongji;
                        }
                    }                    
                }
                break;
            // For resource marches, any level of 11 or above shows the resource support panel,
            // with no upper bound.
            case 2://资源堆集类型;
                levelDiffPanel.SetGreenBgTitleColor();                
                levelDiffPanel.fiveCenterBg.spriteName = GreenYuanzhu;

                if (_RaderLevel < LEVEL_FORE)//6                
                {                    
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < LEVEL_ELEVEN) //11
                {                    
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                {                    
                    levelDiffPanel.elevenResourceSuppInfoCenterBg.spriteName = GreenYuanzhu;
                    levelDiffInfo.ShowelevenResourceSupppInfo();
                    levelDiffPanel.ShowelevenResourceSuppPanel();
                }
                break;
            case 3://侦查类型;
                // Scouting never changes the title colour, and every level from 6 up shows the
                // same eleven-level info.
                levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
                
                if (_RaderLevel < LEVEL_FORE)//6                
                {                    
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                { 
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();                    
                }
                break;
            case 4://部队驻扎类型;       
                levelDiffPanel.fiveCenterBg.spriteName = GreenYuanzhu;
                levelDiffPanel.SetGreenBgTitleColor();
                
                if (_RaderLevel < LEVEL_FORE)//6                
                {                    
                    levelDiffInfo.ShowFiveInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else if (_RaderLevel < LEVEL_ELEVEN)
                {
                    levelDiffInfo.ShowelevenInfo();
                    levelDiffPanel.ShowfivePanel();
                }
                else
                {                    
                    levelDiffPanel.elevenResourceSuppInfoCenterBg.spriteName = GreenYuanzhu;
                    // At level 11 and above, the carrier and troop list come straight from
                    // _WatchInfo.hint.troopInfo.
                    levelDiffPanel.RadarTroopShipList.Init(4, this._RaderLevel, _WatchInfo.hint.troopInfo.airCraft, _WatchInfo.hint.troopInfo.typeTroop);
                    
                    levelDiffInfo.ShowElevenTroopSuppInfo();
                    levelDiffPanel.ShowelelevenTroopSuppPanel();
                }
                break;
            case 5://部队返回；
                levelDiffPanel.SetRedBgTitleColor();
                levelDiffPanel.fiveCenterBg.spriteName = RedGongji;
                // For returning marches the level is not checked; the trace time is always shown
                // in the five panel.
                levelDiffInfo.ShowAddTraceTime();
                levelDiffPanel.ShowfivePanel();
                break;
        }       
    }
}
