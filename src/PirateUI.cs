/*
 * Fills a world-map popup for a pirate tile and wires its buttons to attack, rally, share, detail
 * and collect actions. InitPirate looks up the pirate record for the tile, picks matching rows
 * from the world building and pirate data tables, builds a request (Res) aimed at the tile's land
 * coordinates, and calls SetDetail to show rewards. Res and PirateLine are set only by InitPirate
 * and later read by OnAttack, OnRally, DoRally and DeTail, so InitPirate must run before any
 * button is used. While enabled, the window closes itself whenever MoveInWorld fires.
 */
using System;
using net_pb;
using UnityEngine;

public class PirateUI : ComponentBase {

    public UILabel Title;
    public UILabel HeroName;
    public UILabel HeroDec;
    public UITexture HeroIcon;
    public UILabel PirateLocation;
    public UIButton DetailBtn;

    // 触发战斗与加入集结
    public UIButton RallyBtn;
    public UILabel RallyBtnLabel;
    public UIButton AttactBtn;

    // 获得的资源
    public UILabel OilLabel;
    public UILabel EleLabel;
    public UILabel ULabel;

    /// <summary>
    /// 获得的道具
    /// </summary>
    public PirateGetDetail[] GetDetail;

    private PBRss Res;
    private Color Blue = new Color(75.0f / 255.0f, 182.0f / 255.0f, 241.0f / 255.0f, 255.0f / 255.0f);

    private Vector3 position1 = new Vector3(-70, 0, 0);
    private Vector3 position2 = new Vector3(70, 0, 0);

    /// <summary>
    /// Hides the three resource blocks; SetDetail shows again only those whose amount is above
    /// zero.
    /// </summary>
    void InitAwake() {
        OilLabel.transform.parent.gameObject.SetActive(false);
        EleLabel.transform.parent.gameObject.SetActive(false);
        ULabel.transform.parent.gameObject.SetActive(false);
    }

    void OnEnable() {
        // Item slots start hidden on each enable because SetGetDetail fills the first inactive
        // slot; slots left active from an earlier pirate would otherwise stay visible and be
        // skipped.
        for (int i = 0; i < GetDetail.Length; i++) {
            GetDetail[i].gameObject.SetActive(false);
        }

        Game.Instance.MoveInWorld += FinishWindow;
    }

    void OnDisable(){
        Game.Instance.MoveInWorld -= FinishWindow;
    }

    public void FinishWindow() {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    public void CloseUIWindow() {
        WorldUIMain.Instance.CloseWindowsBase();
    }

    private WorldLandData PirateLandData;
    //初始化海盗信息
    public void InitPirate(WorldLandData landdata) {
        InitAwake();
        PriateFinger.ClosePirateFinger();
        PirateLandData = landdata;

        // The key joins the tile indices as digits with no separator, e.g. indices (12, 3) give
        // "Pirate123".
        PirateData temp = Game.PirateMgr.GetADictionary("Pirate" + landdata.xIndex + landdata.yIndex);
        if (temp == null) {

            // Returning here leaves the labels, Res and PirateLine unchanged.
            return;
        }
        int tlevel = temp.Level;
        int tnum = temp.num;

        // GetRowData returns the building row whose type equals the land type and whose level
        // range holds tlevel, after skipping tnum earlier matches.
        ExlRow row = GetRowData(landdata.Data.landType, tlevel, tnum);
        string name = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_WorldBuilding.WorldBuildingName).ToString());

        // Faction id mixes level and number: level 5 with number 2 gives 5 + 2 * 21 = 47.
        Title.text = ExlDataMgr.GetTranslation(ExlField_PirateData.GetPirateFactionByID(tlevel + tnum * 21));
        int x = landdata.xIndex;
        int y = landdata.yIndex;
        // The label shows view coordinates, while the request further down uses land coordinates
        // from TransformUnitToLand.
        WorldUnit wu = World.TransformUnitToViewUnit(x, y);
        PirateLocation.text = "(" + wu.x + "," + wu.y + ")";
        // Rally can be pressed only while the alliances manager reports AllianceState as true.
        if (Game.AlliancesMgr.AllianceState) {
            RallyBtn.isEnabled = true;
            RallyBtnLabel.color = Color.white;
        } else {
            RallyBtn.isEnabled = false;
            RallyBtnLabel.color = Color.gray;
        }
        // Same counting rule as GetRowData: the pirate row at level tlevel after skipping tnum
        // earlier rows with that level.
        PirateLine = FindInfoLine(tnum, tlevel);

        // 战斗请求数据
        WorldUnit wunit = World.TransformUnitToLand(x, y);
        HeroIcon.mainTexture = GameAssetCache.LoadTexture(PirateLine.GetRowField(ExlField_PirateData.PirateHead).ToString());
        // Res carries the target point in land coordinates; OnAttack and OnAttack2 turn it back
        // with TransformLandToUnit.
        Res = new PBRss();
        Res.type = 11;
        PBPoint point = new PBPoint();
        point.x = wunit.x;
        point.y = wunit.y;
        Res.point = point;
        SetDetail(PirateLine);
    }

    ExlRow PirateLine;
    // 设置海盗信息
    private void SetDetail(ExlRow line) {
        HeroName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.PirateName).ToString());
        int quality = (int)line.GetRowField(ExlField_PirateData.PirateQua);
        HeroName.color = Color.white;
        HeroDec.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PirateData.Description).ToString());

        // ResNum3 feeds OilLabel, ResNum2 EleLabel and ResNum1 ULabel.
        int item1 = (int)line.GetRowField(ExlField_PirateData.ResNum1);
        int item2 = (int)line.GetRowField(ExlField_PirateData.ResNum2);
        int item3 = (int)line.GetRowField(ExlField_PirateData.ResNum3);
        OilLabel.text = GameCoinUtil.ToQianFenHaoString(item3);
        EleLabel.text = GameCoinUtil.ToQianFenHaoString(item2);
        ULabel.text = GameCoinUtil.ToQianFenHaoString(item1);
        // num counts shown blocks, each placed 70 units right of the one before. With oil and U
        // shown and no Ele, oil sits at x = 0 and U at x = 70; item slots then continue from num.
        int num = 0;
        if (item3 > 0) {
            OilLabel.transform.parent.gameObject.SetActive(true);
            OilLabel.transform.parent.transform.localPosition = new Vector3(70 * num, 0, 0);
            num++;
        } else {
            OilLabel.transform.parent.gameObject.SetActive(false);
        }

        if (item2 > 0) {
            EleLabel.transform.parent.gameObject.SetActive(true);
            EleLabel.transform.parent.transform.localPosition = new Vector3(70 * num, 0, 0);
            num++;
        } else {
            EleLabel.transform.parent.gameObject.SetActive(false);
        }

        if (item1 > 0) {
            ULabel.transform.parent.gameObject.SetActive(true);
            ULabel.transform.parent.transform.localPosition = new Vector3(70 * num, 0, 0);
            num++;
        } else {
            ULabel.transform.parent.gameObject.SetActive(false);
        }

        string pros = string.Empty;
        string ItemPro = string.Empty;
        // Drop component ids are shown first, then at most one item for each drop group.
        AddAirItem(line.GetRowField(ExlField_PirateData.DropComponent).ToString());
        for (int i = 0; i < ExlField_PirateData.DrapNum; i++) {
            pros = line.GetRowField(ExlField_PirateData.Pro[i]).ToString();
            ItemPro = line.GetRowField(ExlField_PirateData.DropItem[i]).ToString();
            JudgeAllPro(pros, ItemPro);
        }

        // Active item slots follow the resource blocks with the same 70-unit spacing.
        for (int i = 0; i < GetDetail.Length; i++) {
            if (GetDetail[i].gameObject.activeSelf) {
                GetDetail[i].transform.localPosition = new Vector3(70 * num, 0, 0);
                num++;
            }
        }
    }


    private void AddAirItem(string item) {
        // Each comma-separated entry must parse as an integer, or int.Parse throws; ids of zero or
        // below are ignored by SetGetDetail.
        string[] items = item.Split(',');
        for (int i = 0; i < items.Length; i++) {
            SetGetDetail(int.Parse(items[i]));
        }
    }

    /// <summary>
    /// Sums the comma-separated chances. Only when the sum reaches 1000 is an item shown: the one
    /// at the last non-zero chance. Chances "500,500,0" with items "7,8,9" sum to 1000 and show
    /// item 8. The item list needs an entry for each chance it selects.
    /// </summary>
    private void JudgeAllPro(string pros, string DragItems) {
        int allPro = 0;
        string[] pro = pros.Split(',');
        string[] ProStr = DragItems.Split(',');
        for (int i = 0; i < pro.Length; i++) {
            allPro = allPro + int.Parse(pro[i]);
        }

        if (allPro >= 1000) {
            for (int i = pro.Length - 1; i >= 0; i--) {
                if (int.Parse(pro[i]) != 0) {
                    SetGetDetail(int.Parse(ProStr[i]));
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Fills the first inactive slot; when every slot is already active, the id is dropped.
    /// </summary>
    private void SetGetDetail(int id) {
        if (id <= 0) {
            return;
        }
        for (int i = 0; i < GetDetail.Length; i++) {
            if (!GetDetail[i].gameObject.activeSelf) {
                GetDetail[i].gameObject.SetActive(true);
                GetDetail[i].InitPirateGetDetail(id);
                return;
            }
        }
    }

    private ExlRow FindInfoLine(int num, int level) {
        // Rows that GetRowByIndex returns as null are skipped. With num 2 the third row at that
        // level is returned, and null is returned when fewer than num + 1 rows match.
        for (int i = 0; i <= ExlDataMgr.PirateData.GetRowCount(); i++) {
            ExlRow line = ExlDataMgr.PirateData.GetRowByIndex(i);
            if (line != null) {
                if ((int)line.GetRowField(ExlField_PirateData.Pirate_LV) == level) {
                    if (num == 0) {
                        return line;
                    } else {
                        num--;
                    }
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Returns null when fewer than piratenum + 1 rows have this type and a level range that holds
    /// the level.
    /// </summary>
    private ExlRow GetRowData(int type, int level, int piratenum) {
        for (int i = 0; i < ExlDataMgr.WorldBuilding.GetRowCount(); i++) {
            ExlRow row = ExlDataMgr.WorldBuilding.GetRowByIndex(i);
            int type1 = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuildingType);
            int lv_min = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuilding_Min);
            int lv_max = (int)row.GetRowField(ExlField_WorldBuilding.WorldBuilding_Max);
            if (type1 == type && level <= lv_max && level >= lv_min) {
                if (piratenum == 0) {
                    return row;
                } else {
                    piratenum--;
                }
            }
        }
        return null;
    }


    public void Collect() {
        WorldUIMain.Instance.CloseWindowsBase();

        // Passes the tile indices and the faction title shown in this window.
        WorldUIMain.Instance.OnCollect(PirateLandData.xIndex, PirateLandData.yIndex, Title.text);
    }


    /// <summary>
    /// 海盗分享按钮
    /// </summary>
    public void ShareBtn() {
        // Shares the tile in view coordinates together with text entry 3966.
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUnit wu = World.TransformUnitToViewUnit(PirateLandData.xIndex, PirateLandData.yIndex);
        int x = wu.x;
        int y = wu.y;
        int randomID = 1;
        int message = 1;
        string pirateword = ExlDataMgr.GetText(3966);
        GameSendMsg.C2SShareLand(randomID, pirateword, message, x, y);// 发送链接
    }

    public void DeTail() {
        ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Pirate/PirateDetailUI");
        (panel as PirateDetailUI).InitPirateDetailUI(PirateLine);
    }


    /// <summary>
    /// 进入战斗
    /// </summary>
    public void OnAttack() {
        // If a march of type 21 on this tile is flying, battle-flying or coming back, a message is
        // shown and no attack is sent.
        PBMarchInfo Infolist = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y, 0,true);
        if (Infolist != null && Infolist.marchType == 21) {
            if (Infolist.state == ExlField_CommandState.Fly || Infolist.state == ExlField_CommandState.BattleFly || Infolist.state == ExlField_CommandState.CommeBack) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120028);
                return;
            }
        }
        WorldUnit wu = World.TransformLandToUnit(Res.point.x, Res.point.y);
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUIMain.Instance.OnWorldAttack(Res, wu.x, wu.y);
    }


    /// <summary>
    /// Same close-and-attack steps as the end of OnAttack, without the march-state check; the
    /// object parameter is not read.
    /// </summary>
    private void OnAttack2(object obj) {
        WorldUnit wu = World.TransformLandToUnit(Res.point.x, Res.point.y);
        WorldUIMain.Instance.CloseWindowsBase();
        WorldUIMain.Instance.OnWorldAttack(Res, wu.x, wu.y);
    }

    /// <summary>
    /// 加入集结
    /// </summary>
    public void OnRally() {
        // Checks run in order: dock level, march state of type 20, dock unlocked, existing rally.
        // The first failing check shows its message and stops.
        int artiDocklevel = Game.CityMgr.BuildLevel(BuildingType.ArtiDock);
        // The required level is argument 1 of config entry 118; int.Parse throws if it is not
        // numeric.
        int needLevel = int.Parse(ExlField_GameConfig.GetArg1(118));
        if (artiDocklevel < needLevel) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120001, false, needLevel);
            return;
        }

        PBMarchInfo Infolist = Game.MyMarchListMgr.GetBattleMarchByMarchType(Res.point.x, Res.point.y,0, true);
        if (Infolist != null && Infolist.marchType == 20) {
            if (Infolist.state == ExlField_CommandState.Fly || Infolist.state == ExlField_CommandState.CommeBack) {
                Singleton<MessageTotalMgr>.Instance.PushMessage(-120027);
                return;
            }
        }

        bool get = Game.CityMgr.IfUnlock(BuildingType.ArtiDock);
        if (get == false) {
            ErrorBox.InitErrorBox(ExlDataMgr.GetText(1204));
            return;
        }

        // A new rally is refused while HaveRally reports one already in place.
        if (Game.MyMarchListMgr.HaveRally()) {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-120030);
            return;
        }
        DoRally(null);
    }


    /// <summary>
    /// This window closes first so the rally window opens in its place, built from the same Res.
    /// </summary>
    private void DoRally(object obj) {
        WorldUIMain.Instance.CloseWindowsBase();
        // 打开下一个窗口
        ComponentBase panel = WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldRallyUI");
        (panel as WorldRallyUI).Init(Res, false, true);
    }

}
