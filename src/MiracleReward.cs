/*
 * Shows a points-based reward panel with five reward tiers, a progress slider and a list of ways
 * to earn points. StartInit first builds the earn-way list from the IntegralData table. It then
 * gets the reward row in one of two ways. When MiracleStrct is true it subscribes to the score
 * reply, sends a request, and the reply supplies both the points and the BermudaAward row id.
 * Otherwise points are set to 0 and a row is picked by matching game start days and total power
 * against ranges. InitItem fills one PoinItem per reward level and passes the five thresholds to
 * SetSilder, which sets the slider and highlights the reached tiers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiracleReward : ComponentBase {
    [Serializable]
    public class PoinItem {
        public UILabel labelTargetPoint;
        public UISprite spriteTargetPoint;
        public UILabel lableTitle;
        public UILabel labelContent;
        public UILabel labelCount;
        public UISprite spItemBg;
        public UITexture spItemIcon;
        public UISprite spriteBg;

        private Color colorReach = new Color(255.0f/255.0f, 132.0f/255, 41.0f/255);
        private Color colorNotReach = new Color(70.0f/255, 70.0f/255, 70.0f/255);
        int itemId;
        int itemNum;
        string tipsStr = string.Empty;
        string nameStr = string.Empty;
        int tipsNum;

        public void InitItem(int itemId, int itemNum, long targetPoint, string labelContentStr) {
            this.itemId = itemId;
            // Ids 10001 to 10009 always show a count of 1, while tipsNum keeps the real amount for
            // the tip text. For example, itemId 10005 with itemNum 500 shows "X1" and formats the
            // tip with 500.
            this.itemNum = itemId > 10000 && itemId < 10011 && itemId != 10010 ? 1 : itemNum;
            tipsNum = itemNum;

            labelContent.text = labelContentStr;
            labelTargetPoint.text = targetPoint.ToString();
            labelCount.text = "X" + this.itemNum;

            ExlRow adRow = ExlDataMgr.Item.GetRowById(itemId);
            if (adRow != null) {
                tipsStr = ExlDataMgr.GetTranslation(adRow.GetRowField(ExlField_Item.ItemDescription).ToString());
                // A translated description of "0" is treated as no description, which makes
                // OnClickDown show the name-only tip.
                if (tipsStr == "0") {
                    tipsStr = string.Empty;
                }

                nameStr = ExlDataMgr.GetTranslation(adRow.GetRowField(ExlField_Item.ItemName).ToString());
                spItemBg.spriteName = GameAssetCache.GetQualityTipBg((int)adRow.GetRowField(ExlField_Item.ItemQuality));
                spItemIcon.mainTexture = GameAssetCache.LoadTexture(adRow.GetRowField(ExlField_Item.Res).ToString());

                // The existing LongPressEvent is reused, and both lists are cleared before adding,
                // so calling InitItem again leaves one press handler and one release handler.
                LongPressEvent longPressEvent = spItemIcon.GetComponent<LongPressEvent>();
                if (longPressEvent == null) {
                    longPressEvent = spItemIcon.gameObject.AddComponent<LongPressEvent>();
                }
                // If the item row is missing, none of this runs, so the icon keeps whatever
                // handlers it had before.
                longPressEvent.onPress.Clear();
                longPressEvent.onRelease.Clear();
                longPressEvent.onPress.Add(new EventDelegate(() => { OnClickDown(); }));
                longPressEvent.onRelease.Add(new EventDelegate(() => { OnClickUp(); }));
            }
        }

        public void OnChangeLanguage() {
            
        }

        public void OnClickDown() {
            // With no description, nameStr is used as a format string that takes the item amount,
            // and it is shown as the tip body with no title.
            if (tipsStr == string.Empty) {
                nameStr = string.Format(nameStr, tipsNum);
                DesTipMgr.OnenTip(string.Empty, nameStr, spItemBg.gameObject, new Vector3(10, -30));
            } else {
                DesTipMgr.OnenTip(nameStr, tipsStr, spItemBg.gameObject, new Vector3(0, -50), true);
            }
        }

        public void OnClickUp() {
            DesTipMgr.CloseTip();
        }

        public void SetColorReach(bool ifReached) {
            spriteTargetPoint.color = ifReached ? colorReach : colorNotReach;
        }
    }

    public GameObject btnTopHelp;
    public GameObject btnBottomHelp;

    GameObject titlePrefab;          //奖励道具的prefab
    public UILabel labelTitle;          //标题
    public UILabel labelPoint;          //当前总积分标题
    public UILabel labelGetPoint;       //获取积分途径的标题
    public UILabel labelPointNum;           //总积分
    public UISlider slider;            //积分进度条
    public List<PoinItem> pointItemList;
    public UIGrid TablePointWay;

    /// <summary>
    /// The 3000 start value is replaced on both paths of StartInit before it is shown.
    /// </summary>
    long myPoints = 3000;
    public bool MiracleStrct;
    public UIScrollView UIScrollView;
    private void Awake() {
    }

    // Use this for initialization
    void Start()
    {
        
    }

    void OnEnable() {
        
    }
    /// <summary>
    /// 奇迹打开的
    /// </summary>
    public void StartInit() {
        // The earn-way list is built on both paths, before any points are known.
        InitPointWayList();
        if (MiracleStrct)
        {
            // The handler is attached before the request is sent, so it is in place when the reply
            // is handled. OnDisable detaches it only while MiracleStrct is still true.
            Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event += OnC2S_WONDER_SEE_SCORE;
            GameSendMsg.C2S_WONDER_SEE_SCORE();
        }
        else
        {
            myPoints = 0;
            labelPointNum.text = myPoints.ToString();
            InitItem(9999);
        }
    }
    /// <summary>
    /// 开服活动的
    /// </summary>
    /// <param name="item"></param>
    void OnC2S_WONDER_SEE_SCORE(net_pb.PBIntKeyValue item)
    {
            // The reply's value is the player's score, and its key is used as the BermudaAward row
            // id.
            myPoints = item.value;
            labelPointNum.text = myPoints.ToString();
            InitItem(item.key);
            
        
    }

    void OnDisable() {
        if (MiracleStrct)
        {
            Singleton<Game>.Instance.S2CWONDER_SEE_SCORE_Event -= OnC2S_WONDER_SEE_SCORE;
        }
    }

    void OnDestroy() {
    }

    void OnChangeLanguage() {

    }

    #region delegate event
    /// <summary>
    /// Help tips read fixed text ids and are anchored to the matching button with the same offset.
    /// </summary>
    public void OnClickDownTopBtn() {
        string description = ExlDataMgr.GetText(2000211);
        DesTipMgr.OnenTip(string.Empty, description, btnTopHelp, new Vector3(-250, -70));
    }

    public void OnClickDownBottomBtn() {
        string description = ExlDataMgr.GetText(2000212);
        DesTipMgr.OnenTip(string.Empty, description, btnBottomHelp, new Vector3(-250, -70));
    }

    public void OnCloseTip() {
        DesTipMgr.CloseTip();
    }

    void InitPointWayList()
    {
        ActivityGetWayList tablePointWay = (GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityGetWayList") as GameObject).GetComponent<ActivityGetWayList>();
        int count = ExlDataMgr.IntegralData.GetRowCount();
        // Row i of IntegralData fills clone i, so the loop relies on the clone count matching the
        // table's row count.
        List<ActivityGetWayList> cloneList = CloneInner<ActivityGetWayList>(TablePointWay, count, tablePointWay);
        for (int i = 0; i < cloneList.Count; i++)
        {
            ExlRow exlRow = ExlDataMgr.IntegralData.GetRowByIndex(i);
            string way = exlRow.GetRowField(ExlField_IntegralData.GetWay).ToString();
            string getWayStr = ExlDataMgr.GetTranslation(way);
            string getPoint = exlRow.GetRowField(ExlField_IntegralData.GetPt).ToString();

            string id = exlRow.GetRowField(ExlField_IntegralData.ID).ToString();
            // Single-character ids get a leading zero, so "7" becomes "07" and sorts before "12"
            // when names are compared as strings.
            cloneList[i].gameObject.name = id.Length != 1 ? id : "0" + id;
            cloneList[i].Init(getWayStr, getPoint);
        }
        // The grid is repositioned only after every clone has been named and filled.
        TablePointWay.repositionNow = true;
        TablePointWay.Reposition();
    }

    void InitItem(int id)
    {
        ExlRow exlRow = null;

        // On the MiracleStrct path the row comes straight from the server id, and no range is
        // checked.
        if (MiracleStrct)
        {
            exlRow = ExlDataMgr.BermudaAward.GetRowById(id);
        }
        else
        {
            long roleTotalPower = Singleton<Game>.Instance.GetTotalPower();
            int activeDays = Singleton<Game>.Instance.GameStartDays;
            // Rows are checked in table order and the first match wins. Each field must split into
            // exactly two parts, or the row is skipped. Bounds are inclusive, and an upper bound
            // of -1 means no limit. For example, AreaStart "1,7" with PowerRange "0,-1", 3 days
            // and 50000 power fails the first test, because 50000 <= -1 is false, but matches the
            // second. int.Parse throws on non-numeric text.
            for (int i = 0; i < ExlDataMgr.BermudaAward.GetRowCount(); i++)
            {
                ExlRow row = ExlDataMgr.BermudaAward.GetRowByIndex(i);
                if (row == null) continue;
                string[] dayStrs = row.GetRowField(ExlField_BermudaAward.AreaStart).ToString().Split(',');
                string[] powerStrs = row.GetRowField(ExlField_BermudaAward.PowerRange).ToString().Split(',');
                if (dayStrs.Length != 2 || powerStrs.Length != 2)
                {
                    continue;
                }
                if (activeDays >= int.Parse(dayStrs[0]) && activeDays <= int.Parse(dayStrs[1]) &&
                    roleTotalPower >= long.Parse(powerStrs[0]) && roleTotalPower <= long.Parse(powerStrs[1]))
                {
                    exlRow = row;
                    break;
                }
                else if (long.Parse(powerStrs[1]) == -1 && roleTotalPower >= long.Parse(powerStrs[0]) && activeDays >= int.Parse(dayStrs[0]) && activeDays <= int.Parse(dayStrs[1]))
                {
                    exlRow = row;
                    break;
                }
                else if (int.Parse(dayStrs[1]) == -1 && activeDays >= int.Parse(dayStrs[0])&& roleTotalPower >= long.Parse(powerStrs[0]) && roleTotalPower <= long.Parse(powerStrs[1]))
                {
                    exlRow = row;
                    break;
                }
                else if (long.Parse(powerStrs[1]) == -1 && int.Parse(dayStrs[1]) == -1 && roleTotalPower >= long.Parse(powerStrs[0]) && activeDays >= int.Parse(dayStrs[0]))
                {
                    exlRow = row;
                    break;
                }
            }
        }


        

        if (exlRow != null)
        {
            // Level 4 maps to the first threshold and level 0 to the last. pointItemList is
            // indexed by level, so it needs an entry for every level present.
            List<ExlField_BermudaAward.RewardInfoResult> arr = ExlField_BermudaAward.GetResultByRow(exlRow);
            long target1 = 0, target2 = 0, target3 = 0, target4 = 0, target5 = 0;
            if (arr != null)
            {
                arr.ForEach(item => {
                    if (item.level == 4)
                    {
                        target1 = item.targetPoint;
                    }
                    else if (item.level == 3)
                    {
                        target2 = item.targetPoint;
                    }
                    else if (item.level == 2)
                    {
                        target3 = item.targetPoint;
                    }
                    else if (item.level == 1)
                    {
                        target4 = item.targetPoint;
                    }
                    else if (item.level == 0)
                    {
                        target5 = item.targetPoint;
                    }
                    pointItemList[item.level].InitItem(item.id, item.num, item.targetPoint, item.nameStr);
                });

                // Levels missing from the result keep a threshold of 0.
                SetSilder(target1, target2, target3, target4, target5);
            }
        }

        // The scroll view is reset after 0.1 seconds, whether or not a reward row was found.
        CallDelay(() =>
        {
            UIScrollView.ResetPosition();
        }, 0.1f);
    }

    /// <summary>
    /// Each tier fills one fifth of the slider. The thresholds are expected to rise from target1 to
    /// target5. For example, with targets 100, 200, 400, 800 and 1600 and 300 points, the third
    /// branch gives (300-200)/(400-200)/5+0.4 = 0.5, and tiers 4 and 3 are highlighted.
    /// </summary>
    void SetSilder(long target1, long target2, long target3, long target4, long target5) {
        if (myPoints < target1) {
            slider.value = (float)myPoints / (target1 * 5);
            SetReachedColor(null);
        } else if (myPoints < target2) {
            slider.value = (myPoints - target1) / ((float)target2 - (float)target1) / 5 + 0.2f;
            SetReachedColor(new int[]{ 4 });
        } else if (myPoints < target3) {
            slider.value = (myPoints - target2) / ((float)target3 - (float)target2) / 5 + 0.4f;
            SetReachedColor(new int[] { 4, 3 });
        } else if (myPoints < target4) {
            slider.value = (myPoints - target3) / ((float)target4 - (float)target3) / 5 + 0.6f;
            SetReachedColor(new int[] { 4, 3, 2 });
        } else if (myPoints < target5) {
            slider.value = (myPoints - target4) / ((float)target5 - (float)target4) / 5 + 0.8f;
            SetReachedColor(new int[] { 4, 3, 2, 1 });
        } else {
            slider.value = 1;
            SetReachedColor(new int[] { 4, 3, 2, 1, 0 });
        }
    }

    /// <summary>
    /// All tiers are cleared first, then only the listed level indexes are colored. A null array
    /// leaves every tier unreached.
    /// </summary>
    void SetReachedColor(int[] array) {
        pointItemList.ForEach(item => { item.SetColorReach(false); });
        if (array != null) {
            for (int i = 0; i < array.Length; i++) {
                pointItemList[array[i]].SetColorReach(true);
            }
        }
    }
    #endregion
}
