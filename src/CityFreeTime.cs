/*
 * Sets up a UI row from a numeric type: it picks the text ids for a description label and a button
 * label, hides the button when a required building is not unlocked, and stores a tag. GotoClick
 * then routes on that tag. It may open a quest, lab, dock, factory or shipyard panel, guide to a
 * recommended building quest, or offer item 195 through ConfirmTeleport. FreeInit must run before
 * GotoClick or Update, because it sets _Tag, noLock, StratTime and _Queue2City, which they read.
 * For type 22, Update counts StratTime down every frame and calls FreeInit(22) again when it
 * reaches zero, which switches the row to the item path.
 */
using System.Collections.Generic;
using UnityEngine;

public class CityFreeTime : MonoBehaviour
{
    public UILabel _BuildingText;
    public UILabel _BtnLab;
    /// <summary>
    /// Set by FreeInit to the type, or remapped (7 to 31, 11 to 32, 12 to 33, 21 to 121, 22 to
    /// 122). GotoClick and Update branch on it, and 0 means the button does nothing.
    /// </summary>
    private int _Tag;
    /// <summary>
    /// Seconds remaining for the type 22 countdown. It is only read when _Tag is 122.
    /// </summary>
    private float StratTime;
    /// <summary>
    /// FreeInit only clears this, for types 2 and 9 when the matching building is unlocked, and
    /// nothing in this class sets it back to true. GotoClick requires it to be false for tags 2 and
    /// 6.
    /// </summary>
    private bool noLock = true;

    public UIButton BtnSpeed;
    private Color BuildingLabColor = Color.white;
    /// <summary>
    /// Building type that GotoClick searches for under tag 10. Only type 10 sets it (to 2), so
    /// otherwise it stays 0.
    /// </summary>
    private int _Queue2City;

    public void FreeInit(int type = 0)
    {
        // 123/207/255 is the same blue as the [7BCFFF] markup used in Update. The type 22 running
        // branch overrides it with white.
        BuildingLabColor = new Color(123.0f / 255, 207.0f / 255, 1 , 1);
        this._BuildingText.color = BuildingLabColor;
        
        _Tag = type;
        // The button is shown by default, and each locked branch below hides it again.
        BtnSpeed.gameObject.SetActive(true);

        if (type == 2)
        {
            // Only type 2 guards against a null CityMgr, and this early return also skips the
            // shared label layout at the end. Types 9, 7, 11, 12 read CityMgr without this check.
            if (Game.CityMgr == null)
            {
                return;
            }
            // Stops at the first building of type 6 with unlock 1. If none is found, noLock stays
            // true and the locked text 6001 is shown.
            foreach (var buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == 6 && buildingInfo.unlock == 1)
                {
                    noLock = false;
                    break;
                }
            }

            if (!noLock)
            {
                _BuildingText.text = ExlDataMgr.GetText(6020);
                AddAutoTextText(_BuildingText,6020);
                _BtnLab.text = ExlDataMgr.GetText(6021);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6001);
                AddAutoTextText(_BuildingText,6001);
                BtnSpeed.gameObject.SetActive(false);
            }
        }

        // Types 3, 5 and 4 set text only. _Tag keeps the type, which GotoClick maps to the daily,
        // VIP and alliance quest routes.
        if (type == 3)
        {
            _BuildingText.text = ExlDataMgr.GetText(6022);
            AddAutoTextText(_BuildingText,6022);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }
        
        if (type == 5)
        {
            _BuildingText.text = ExlDataMgr.GetText(6024);
            AddAutoTextText(_BuildingText,6024);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }
        
        if (type == 4)
        {
            _BuildingText.text = ExlDataMgr.GetText(6026);
            AddAutoTextText(_BuildingText,6026);
            _BtnLab.text = ExlDataMgr.GetText(6023);
        }

        
        // Same pattern as type 2 but for building type 9. noLock is shared, so an unlock found by
        // either type stays recorded.
        if (type == 9)
        {
            foreach (var buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == 9 && buildingInfo.unlock == 1)
                {
                    noLock = false;
                    break;
                }
            }

            if (!noLock)
            {
                _BuildingText.text = ExlDataMgr.GetText(6015);
                AddAutoTextText(_BuildingText,6015);
                _BtnLab.text = ExlDataMgr.GetText(6016);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6014);
                AddAutoTextText(_BuildingText,6014);
                BtnSpeed.gameObject.SetActive(false);
            }
        }
        
        if (type == 10)
        {
            _BuildingText.text = ExlDataMgr.GetText(6017);
            AddAutoTextText(_BuildingText,6017);
            _BtnLab.text = ExlDataMgr.GetText(6018);
            // Makes GotoClick, under tag 10, open the dock for the building whose type is 2.
            _Queue2City = 2;
        }
        
        
        if (type == 7)
        {
            // Uses a local flag instead of noLock. On unlock, _Tag becomes 31 so GotoClick opens
            // the BB shipyard. When locked, _Tag stays 7, which GotoClick has no branch for, and
            // the button is hidden.
            bool state = true;
            foreach (var buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == 31 && buildingInfo.unlock == 1)
                {
                    state = false;
                    _Tag = 31;
                    break;
                }
            }

            if (!state)
            {
                _BuildingText.text = ExlDataMgr.GetText(6006);
                AddAutoTextText(_BuildingText,6006);
                _BtnLab.text = ExlDataMgr.GetText(6007);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6005);
                AddAutoTextText(_BuildingText,6005);
                BtnSpeed.gameObject.SetActive(false);
            }
        }

        if (type == 11)
        {
            // Same pattern as type 7, for building type 32 and the CC shipyard.
            bool state = true;
            foreach (var buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == 32 && buildingInfo.unlock == 1)
                {
                    state = false;
                    _Tag = 32;
                    break;
                }
            }

            if (!state)
            {
                _BuildingText.text = ExlDataMgr.GetText(6009);
                AddAutoTextText(_BuildingText,6009);
                _BtnLab.text = ExlDataMgr.GetText(6010);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6008);
                AddAutoTextText(_BuildingText,6008);
                BtnSpeed.gameObject.SetActive(false);
            }
        }

        if (type == 12)
        {
            // Same pattern as type 7, for building type 33 and the DD shipyard.
            bool state = true;
            foreach (var buildingInfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildingInfo.type == 33 && buildingInfo.unlock == 1)
                {
                    state = false;
                    _Tag = 33;
                    break;
                }
            }

            if (!state)
            {
                _BuildingText.text = ExlDataMgr.GetText(6012);
                AddAutoTextText(_BuildingText,6012);
                _BtnLab.text = ExlDataMgr.GetText(6013);
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6011);
                AddAutoTextText(_BuildingText,6011);
                BtnSpeed.gameObject.SetActive(false);
            }
        }

        if (type == 21)
        {
            //跳转到城区
            _Tag = 121;
            // Tag 121 sends GotoClick to the recommended building quest.
            _BtnLab.text = ExlDataMgr.GetText(6002);
            _BuildingText.text = ExlDataMgr.GetText(6000);
            AddAutoTextText(_BuildingText,6000);
        }


        if (type == 22)
        {
            // Reset first so that a missing QueueTimeUI counts as expired.
            StratTime = 0;
            if (QueueTimeUI.Instance != null)
            {
                // For example, if freenscount is 1000 and the server term is 940, StratTime is 60,
                // so the running branch is taken.
                StratTime = QueueTimeUI.Instance.freenscount - Game.GetServerTimeSeconds() / 1000;
            }

            if (StratTime > 0)
            {
                _BtnLab.text = ExlDataMgr.GetText(6002);
                // The label text is not set here. Update writes the countdown text on the next
                // frame.
                _BuildingText.color = Color.white;
            }
            else
            {
                _BuildingText.text = ExlDataMgr.GetText(6001);
                AddAutoTextText(_BuildingText,6001);
                _BtnLab.text = ExlDataMgr.GetText(6003);
            }
            // Both branches share tag 122. GotoClick re-checks StratTime to choose between the
            // quest guide and the item window.
            _Tag = 122;
        }
        // Shared layout for every type except the type 2 early return: the label is shifted left,
        // fixed at 290 wide, and shrinks its content to fit.
        _BuildingText.transform.localPosition = new Vector3(-50f, 0, 0);
        _BuildingText.width = 290;
        _BuildingText.overflowMethod = UILabel.Overflow.ShrinkContent;
    }

    /// <summary>
    /// Reuses an AutoText already on the label or adds one, then stores the text id. Repeated
    /// FreeInit calls overwrite the same component's index rather than stacking components.
    /// </summary>
    private void AddAutoTextText(UILabel label , int id)
    {
        AutoText autoText = label.GetComponent<AutoText>();
        if (null == autoText)
        {
            autoText = label.gameObject.AddComponent<AutoText>();
        }
        autoText.index = id;
    }
    

    /// <summary>
    /// 前往加速
    /// </summary>
    public void GotoClick()
    {
        // The tag checks below are separate ifs, not else-ifs, but each tag value matches only one
        // of them.
        if (_Tag == 0)
        {
            return;
        }

        if (_Tag == 3)
        {
            // Opens the quest panel and switches it to the daily tab. The cast assumes the panel
            // component is a QuestMainUIMgr.
            ComponentBase questMain =
                WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", OpenPanelMode.MODE_CENTER);
            if (questMain == null)
            {
                return;
            }

            QuestMainUIMgr mainUIMgr = (QuestMainUIMgr) questMain;
            mainUIMgr.OnDailyQuestBtnClick();
        }

        if (_Tag == 5)
        {
            // With VIP active, the quest panel opens on the VIP tab. Otherwise the separate VIP
            // quests window opens.
            if (Game.VIPMgr.GetifActive())
            {
                ComponentBase questMain =
                    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", OpenPanelMode.MODE_CENTER);
                if (questMain == null)
                {
                    return;
                }

                QuestMainUIMgr mainUIMgr = (QuestMainUIMgr) questMain;
                mainUIMgr.OnVIPQuestBtnClick();
            }
            else
            {
                WorldUIMain.Instance.OpenUIWindowBase("Prefabs/VIP/VIPQuests", OpenPanelMode.MODE_CENTER);
            }
        }

        if (_Tag == 4)
        {
            // Members of an alliance get the alliance quest tab. Others get the join tip prefab,
            // added as a child of CenterCityUI.
            if (Game.AlliancesMgr.AllianceState)
            {
                ComponentBase questMain =
                    WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Quest/QuestMainPanel", OpenPanelMode.MODE_CENTER);
                if (questMain == null)
                {
                    return;
                }

                QuestMainUIMgr mainUIMgr = (QuestMainUIMgr) questMain;
                mainUIMgr.OnAllianceQuestBtnClick();
            }
            else if (!Game.AlliancesMgr.AllianceState)
            {
                GameObject allianceJoinTipPrefab =
                    (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
                GameObject AllianceJoin = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, allianceJoinTipPrefab);
            }
        }

        // Tag 2 is gated by noLock. The loop does not break, so the lab panel is opened and
        // initialised for each building of type 6 in the list.
        if (_Tag == 2 && !noLock)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == 6)
                {
                    ComponentBase laboratory =
                        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI",
                            OpenPanelMode.MODE_CENTER);
                    if (laboratory == null)
                    {
                        return;
                    }

                    StrengthenAcademyUI academyUI = (StrengthenAcademyUI) laboratory;
                    academyUI.Init(buildinginfo);
                }
            }
        }
        
        if (_Tag == 6 && !noLock)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Tag)
                {
                    ComponentBase laboratory =
                        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/LabImproved/LabImprovedUI",
                            OpenPanelMode.MODE_CENTER);
                    if (laboratory == null)
                    {
                        return;
                    }

                    StrengthenAcademyUI academyUI = (StrengthenAcademyUI) laboratory;
                    academyUI.Init(buildinginfo);
                }
            }
        }

        // Tag 10 has no unlock check. The dock calls run in the order StartOpenRepair, Init,
        // OpenRepair around the building's data.
        if (_Tag == 10)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Queue2City)
                {
                    ComponentBase laboratory =
                        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Dock/DockUI",
                            OpenPanelMode.MODE_CENTER);
                    if (laboratory == null)
                    {
                        return;
                    }

                    DockUI dockUI = (DockUI) laboratory;
                    dockUI.StartOpenRepair();
                    dockUI.Init(buildinginfo);
                    dockUI.OpenRepair();
                }
            }
        }

        // Opens the factory panel for building type 9, then switches it to the air chip view.
        if (_Tag == 9)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Tag)
                {
                    ComponentBase factory =
                        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Factory/FactoryUI",
                            OpenPanelMode.MODE_CENTER);
                    if (factory == null)
                    {
                        return;
                    }

                    AirPlaneUI airplaneUI = (AirPlaneUI) factory;
                    airplaneUI.Init(buildinginfo);
                    airplaneUI.GoToAirChip();
                }
            }
        }

        // Only tag 31 returns after the first match. Tags 32 and 33 keep looping over the
        // remaining buildings.
        if (_Tag == 31)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Tag)
                {
                    ComponentBase shipFactory = WorldUIMain.Instance.OpenCommonUIPanelBase(
                        "Prefabs/Shipyard/BBShipyardUI", OpenPanelMode.MODE_CENTER);
                    if (shipFactory == null)
                    {
                        return;
                    }

                    ShipFactoryUI _BBui = (ShipFactoryUI) shipFactory;
                    _BBui.Init(buildinginfo);

                    return;
                }
            }
        }

        if (_Tag == 32)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Tag)
                {
                    ComponentBase shipFactory = WorldUIMain.Instance.OpenCommonUIPanelBase(
                        "Prefabs/Shipyard/CCShipyardUI", OpenPanelMode.MODE_CENTER);
                    if (shipFactory == null)
                    {
                        return;
                    }

                    ShipFactoryUI _CCui = (ShipFactoryUI) shipFactory;
                    _CCui.Init(buildinginfo);
                }
            }
        }

        if (_Tag == 33)
        {
            foreach (var buildinginfo in Game.CityMgr.MainCityInfo.building_info)
            {
                if (buildinginfo.type == _Tag)
                {
                    ComponentBase shipFactory = WorldUIMain.Instance.OpenCommonUIPanelBase(
                        "Prefabs/Shipyard/DDShipyardUI", OpenPanelMode.MODE_CENTER);
                    if (shipFactory == null)
                    {
                        return;
                    }

                    ShipFactoryUI _DDui = (ShipFactoryUI) shipFactory;
                    _DDui.Init(buildinginfo);
                }
            }
        }

        if (_Tag == 121)
        {
            // Closes the last panel before guiding. A quest id of 0 or less pushes message -127003
            // instead.
            WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
            int QuestIndex = Game.QuestMgr.GetBuildingRecommonedQuestId();
            if (QuestIndex > 0)
            {
                AjustQuest.Instance.Guide(QuestIndex);
            }
            else
            {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-127003, false);
            }
        }

        if (_Tag == 122)
        {
            // While the countdown is running this behaves like tag 121. Once it has expired, it
            // opens the item window for item 195 with ConfirmTeleport as the confirm callback.
            if (StratTime > 0)
            {
                WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
                int QuestIndex = Game.QuestMgr.GetBuildingRecommonedQuestId();
                if (QuestIndex > 0)
                {
                    AjustQuest.Instance.Guide(QuestIndex);
                    
                }
                else
                {
                    Singleton<MessageTotalMgr>.Instance.PushMessage(-127003, false);
                }
            }
            else
            {
                ComponentBase gotoItemPanel = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle");
                if (gotoItemPanel == null)
                {
                    return;
                }

                ItemSingle itemSingle = (ItemSingle) gotoItemPanel;
                itemSingle.InitItemSingle(195,  ConfirmTeleport, null, "Use Item", 0, "Target");
            }
        }
    }

    /// <summary>
    /// 确认传送
    /// </summary>
    /// <param name="data"></param>
    private void ConfirmTeleport(System.Object data)
    {
      
        // The new list is replaced at once by SpecialItem. It is only scanned for item 195.
        List<net_pb.PBItem> PBItemSpecialList = new List<net_pb.PBItem>();

        PBItemSpecialList = Game.ItemsMgr.SpecialItem;
        
        bool useItem = false;
        
        // The loop does not stop on a match. useItem only records whether item 195 is present
        // anywhere in the list.
        for (int i = 0; i < PBItemSpecialList.Count; i++)
        {
            if (PBItemSpecialList[i].item_id == 195)
            {
                useItem = true;
            }
        }

        // If the item is not owned, a buy-and-use request is sent. If it is owned, a plain use
        // request is sent. Both show LittleLoading with 10 first, and the window closes either
        // way.
        if (!useItem)
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SItemBuyAndUse(195, 1);// buy use item id and num
        }
        else
        {
            LittleLoading.Open(10);
            GameSendMsg.C2SItemUSe(195 , 1);//seng use item req item_id ,num
        }
        WorldUIMain.Instance.CloseUIWindow();
    }

    private void Update()
    {
        // Only type 22 counts down. StratTime is refreshed every frame, and once it runs out
        // FreeInit(22) sets the expired text and button.
        if (_Tag == 122)
        {
            if (StratTime > 0)
            {
                int tSeconds = 0;
                if (QueueTimeUI.Instance != null)
                {
                    // The time is recomputed from the source each frame rather than decremented,
                    // then truncated to int. For example, 60.4 minus a delta of 0.016 gives
                    // 60.384, which becomes 60. A null QueueTimeUI gives 0, which ends the
                    // countdown.
                    tSeconds = (int) (QueueTimeUI.Instance.freenscount - Game.GetServerTimeSeconds() / 1000 - RealTime.deltaTime);
                }
                StratTime = tSeconds;
                if (StratTime <= 0)
                {
                    // FreeInit(22) recomputes StratTime and normally lands in the expired branch
                    // (text 6001, button 6003). _Tag stays 122, but with StratTime at or below 0
                    // this block is skipped afterwards.
                    FreeInit(22);
                    return;
                }
                // Wraps text 6004 in NGUI colour markup, then appends the remaining seconds
                // formatted by ToDayHourMinuteSecondString.
                _BuildingText.text = "[7BCFFF]" + ExlDataMgr.GetText(6004) + " [-]" +
                                     tSeconds.ToDayHourMinuteSecondString();
            }
        }
    }
}
