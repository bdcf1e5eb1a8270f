/*
 * One entry in a menu built from table rows. Init stores the row and sets the translated label and
 * icon, using a language-specific texture when the icon field is "0". It also marks row ID 20 as
 * the lottery entry, which shows a count badge. While enabled, the entry refreshes its text on
 * language change and its badge on role data updates. A click plays the row's sound and opens the
 * screen or SDK action for its ID. SelectBuilding opens a building's panel when the city has it,
 * or shows why it cannot.
 */
using UnityEngine;

public class SetItemValue : MonoBehaviour
{
    public UILabel desc;

    public UITexture image;

    public GameObject NumAll;

    public UILabel NumLabel;

    /// <summary>
    /// Null until Init. While it is null, RefreshLanguage does nothing.
    /// </summary>
    ExlRow row;

    private net_pb.S2CBuildingInfo infoItem = null;

    /// <summary>
    /// True only after Init with ID 20. RefreshNum hides the badge for every other entry.
    /// </summary>
    bool IsLottery = false;

    void OnEnable()
    {
        // OnEnable can run before Init, while row is null and IsLottery is false. These first
        // refreshes then change no text and hide the badge.
        RefreshLanguage();
        RefreshNum();
        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
        Singleton<Game>.Instance.RoleDataUpdateTo += RefreshNum;
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
        Singleton<Game>.Instance.RoleDataUpdateTo -= RefreshNum;
    }
    private void RefreshNum()
    {
        if (IsLottery)
        {
            // The badge shows only when LotteryTicket is exactly 1 and MyLottery is at least 1.
            // For example, values 1 and 3 show "3", while 1 and 0 hide it.
            if (Singleton<Game>.Instance.RoleData[GameRoleValue.LotteryTicket] == 1 && Singleton<Game>.Instance.RoleData[GameRoleValue.MyLottery] >= 1)
            {
                NumAll.SetActive(true);
                NumLabel.text = Singleton<Game>.Instance.RoleData[GameRoleValue.MyLottery].ToString();
            }
            else
            {
                NumAll.SetActive(false);
            }
            
        }
        else
        {
            NumAll.SetActive(false);
        }
    }

    /// <summary>
    /// 刷新语言
    /// </summary>
    private void RefreshLanguage()
    {
        if (row != null)
        {
            desc.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_More.Name).ToString());
            // An icon field of "0" means a language-dependent icon. The saved language is checked
            // first, and the device language is used when that check gives null or empty.
            if (row.GetRowField(ExlField_More.Icon).ToString() == "0")
            {
                string currentLanguage = Global.checkLanguage(PlayerPrefs.GetString("SystemLanguage"));
                if (currentLanguage == null || currentLanguage == string.Empty)
                {
                    currentLanguage = Global.checkLanguage(Application.systemLanguage.ToString());
                }
                else
                {
                    currentLanguage = Global.checkLanguage(PlayerPrefs.GetString("SystemLanguage"));
                }
                // The texture name for that language comes from the language table and is loaded
                // as the icon.
                string language_name = ExlField_Language.getResByLanguageName(currentLanguage).ToString();
                image.mainTexture = GameAssetCache.LoadTexture(language_name, true, true, true);
            }
            else
            {
                image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_More.Icon).ToString(), true, true, true);
            }
        }
    }
    /// <summary>
    /// 初始化更多界面的条目
    /// </summary>
    /// <param name="row"></param>
    public void Init(ExlRow row)
    {
        this.row = row;
        // RefreshNum runs right away because OnEnable's refresh may have come before IsLottery was
        // set.
        if ((int)row.GetRowField(ExlField_More.ID) == 20)
        {
            IsLottery = true;
            RefreshNum();
        }
        desc.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_More.Name).ToString());
        // This icon path gets a fixed offset and a 56×56 size, and the language icon below is set
        // to 50×50. Other icons keep the widget's own size.
        if (row.GetRowField(ExlField_More.Icon).ToString() == "Textures/CommonIcons/ANicom-jinbi")
        {
            image.transform.localPosition = new Vector3(-5, 5, 0);
            image.width = 56;
            image.height = 56;
        }
        if (row.GetRowField(ExlField_More.Icon).ToString() == "0") 
        {
            string currentLanguage = Global.checkLanguage(PlayerPrefs.GetString("SystemLanguage"));
            if (currentLanguage == null || currentLanguage == string.Empty)
            {
                currentLanguage = Global.checkLanguage(Application.systemLanguage.ToString());
            }
            else
            {
                currentLanguage = Global.checkLanguage(PlayerPrefs.GetString("SystemLanguage"));
            }
            string language_name = ExlField_Language.getResByLanguageName(currentLanguage).ToString();
            image.mainTexture = GameAssetCache.LoadTexture(language_name, true, true, true);
            image.width = image.height = 50;
        }
        else
        {
           
            image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_More.Icon).ToString(), true, true, true);
        }
    }
    /// <summary>
    /// 点击每个item对应模块作出反应
    /// </summary>
    void OnClick()
    {
        // The row's sound plays before the action, whatever the ID.
        SelectAudio(row);
        // IDs without a case, such as 3 to 8, fall to default, which shows text 3302 with one
        // button.
        switch ((int)row.GetRowField(ExlField_More.ID))
        {
            case 1: //属性
                Singleton<Game>.Instance.IsAllianceToAttr = false;
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0);
                    break;
            case 2: //排行榜
                // IsOpenRank is set before the panel opens. Init is then called on the RankingUI
                // component of the returned panel.
                Game.RankingMgr.IsOpenRank = true;
                var ranking = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Ranking/RankingPanel", 0);
                ranking.GetComponent<RankingUI>().Init();
                break;
            case 9: //添加盟友
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/PlayerAddAllianceSearchPanel/PlayerAddAllianceSearchPanel", false);
                break;
            case 10://用户中心
                FunPlus_SDK.Instance.openFunplusUserCenterPanel();
                break;
            case 11: // 拉黑管理
                ComponentBase chatBlockManage = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Chat/ChatBlockManage", false);
                ((ChatBlockManage)chatBlockManage).Init();
                break;
            case 12: //推送
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/PushNotificationPrefab/PushNotificationPanel", false);
                break;
            case 13: //音乐音量控制
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/MusicVolumeControl/MusicVolumeControlPanel", false);
                break;
            case 14: //战斗音量控制
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/More/BattleVolumeControlPanel", false);
                break;
            case 15: //二次确认控制
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/More/ReconfirmControlPanel", false);
                break;
            case 16: //游戏语言选择
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Language/Language", 0);
                break;
            case 17: //激活码
                WorldUIMain.Instance.OpenWindowsBase("Prefabs/ExchangeCode/ExchangeCodeUI", false);
                break;
            case 18: //客服
                FunPlus_SDK.Instance.OpenHelpShift();
                break;
            case 19: //切换服务器
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/SwitchServer/SwitchServerPanel",0);
                break;
            case 20: //大吉大利
                OpenLottery();
                break;
            default:
                MessageCase msgClick = new MessageCase();
                msgClick.ShowSingleBtn(ExlDataMgr.GetText(3302));
                break;
        }
    }

    private void OpenLottery()
    {
        // A LotteryTicket value of 0 blocks the lottery. If the CVBase level is below the
        // configured LottoryLevel, a lock message carrying that level is pushed; otherwise a
        // ticket-lock message is pushed. Any nonzero value opens the lottery UI and calls
        // InitLottery.
        if (Singleton<Game>.Instance.RoleData[GameRoleValue.LotteryTicket] == 0)
        {
            int _level = int.Parse(ExlField_GameConfig.GetArg2((int)GameParameter.LottoryLevel));
            if (Game.CityMgr.BuildLevel(BuildingType.CVBase) < _level)
                Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.MessagePushType.LuckyDrawLock,false,new object[] {34,1,_level}) ;
            else
                  Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalMgr.MessagePushType.LuckyDrawTicketLock, false, new object[] {});
        }
        else
        {
            var go = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Lottery/LotteryUI",0);
            if (go != null)
            {
                var lottery = (LotteryUI)go;
                lottery.InitLottery();
            }
        }
    }

    //根据是否有这个建筑进行功能跳转
    private void SelectBuilding(BuildingType type)
    {
        string uiPath = null;
        ComponentBase uiObj = null;
        MessageCase messageCase = new MessageCase();
        // A building at level 1 in state 2 gets only a message: text 3303 formatted with the type
        // name and its GetTextsByType text.
        infoItem = HasBuildInfo(type);
        if (infoItem != null)
        {
            if (infoItem.level == 1 && infoItem.state == 2)
            {
                messageCase.ShowSingleBtn(string.Format(ExlDataMgr.GetText(3303),type.ToString(),GetTextsByType(type)));
            }
            else
            {
                // A type missing from cityBuildingDict leaves uiPath null, so nothing closes or
                // opens.
                MoreUI.cityBuildingDict.TryGetValue((BuildingType)infoItem.type, out uiPath);
                if (!string.IsNullOrEmpty(uiPath))
                {
                    WorldUIMain.Instance.CloseAllUIPanel();
                    uiObj = WorldUIMain.Instance.OpenCommonUIPanelBase(uiPath, 0);
                    if (uiObj == null)
                    {
                        return;
                    }
                    // Each building type casts the panel to its own class and calls its init with
                    // the building info. The ship factories, RaffleAction and any unlisted type
                    // open the panel without an init call.
                    switch ((BuildingType)infoItem.type)
                    {
                        case BuildingType.Villa:
                        case BuildingType.Mine:
                        case BuildingType.Quarry:
                        case BuildingType.Loggingcamp:
                        case BuildingType.Farm:
                            ((ResourceBuildingMgr)uiObj).Init(infoItem);
                            break;
                        case BuildingType.Barracks:
                            ((DockyardUI)uiObj).Init(infoItem);
                            break;
                        case BuildingType.Marketplace:
                            ((MarketplaceUI)uiObj).InitMarketplace(infoItem);
                            break;
                        case BuildingType.ArmTower:
                            ((HallOfWarUI)uiObj).InitHallWarUI(infoItem);
                            break;
                        case BuildingType.BattleshipFactory:
                            break;
                        case BuildingType.CruiserShipFactory:
                            break;
                        case BuildingType.DestoryShipFactory:
                            break;
                        case BuildingType.Radar:
                            ((WatchTowerMain)uiObj).Init(infoItem);
                            break;
                        case BuildingType.WarshipLab:
                            ((WarshipAcademyUI)uiObj).Init(infoItem);
                            break;
                        case BuildingType.ImprovedLab:
                            ((StrengthenAcademyUI)uiObj).Init(infoItem);
                            break;
                        case BuildingType.RaffleAction:
                            break;
                        case BuildingType.CVBase:
                            ((CVBaseUI)uiObj).InitStrongholdUI(infoItem);
                            break;
                        case BuildingType.Dock:
                            ((DockUI)uiObj).Init(infoItem);
                            break;
                        case BuildingType.Storehouse:
                            ((StoreHouseUI)uiObj).InitStoreHouse(infoItem);
                            break;
                    }
                }
            }
        }
        else
        { 
            // A building the city lacks shows text 3304, formatted with the translated building
            // name from the building table and its GetTextsByType text.
            messageCase.ShowSingleBtn(string.Format(ExlDataMgr.GetText(3304),ExlDataMgr.GetTranslation(ExlDataMgr.Building.GetField((int)type, ExlField_Building.BuildingName).ToString()),GetTextsByType(type),null));
        }
    }
    //有没有这个建筑
    private net_pb.S2CBuildingInfo HasBuildInfo(BuildingType type)
    {
        // Returns the first building in the main city with a matching type, or null when none
        // matches, including when the list is empty.
        foreach (var build in Game.CityMgr.MainCityInfo.building_info)
        {
            if (type == (BuildingType)build.type)
            {
                return build;
            }
        }
        return null;
    }
    //根据建筑类型获取建筑名字
    private string GetTextsByType(BuildingType type)
    {
        // Only Barracks, Dock and ImprovedLab have extra text; every other type returns an empty
        // string.
        switch (type)
        {
            case BuildingType.Barracks:
                return ExlDataMgr.GetText(3305);
            case BuildingType.Dock: 
                return ExlDataMgr.GetText(3306);
            case BuildingType.ImprovedLab: 
                return ExlDataMgr.GetText(3307);
            default:
                return string.Empty;
        }
    }

    private void SelectAudio(ExlRow row)
    {
        // With no row, no sound plays.
        if (row != null)
        {
            // The music column may be empty or missing; a null clip simply plays nothing.
            AudioClip ac = GameAssetCache.LoadAudioClip(row.FieldList[ExlField_More.Music].ToString(), false, true, true);
            if (ac != null) BackSoundMgr.Instance.SoundRes.PlayOneShot(ac);
        }
    }

}
