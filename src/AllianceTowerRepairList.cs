/*
 * Shows one ship type in the alliance tower repair list: name, type colour, owned count and how
 * many are chosen for healing, with a slider and plus/minus buttons that keep RepairNum between 0
 * and the owned count and show the total heal time. Init must run before the other handlers, since
 * they read MInfo, needtime and the owning AllianceTowerUI set there. Adding to the queue edits
 * the shared TroopToHeal list on the alliance manager, whose change event, subscribed while the
 * row is enabled, calls CheckHealNum to show the queued number. The heal-queue timer events
 * disable ChoiceBtn while a healing queue runs and enable it again when one finishes.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceTowerRepairList : MonoBehaviour
{
    const string Red = "[FF5353]";
    const string Green = "[9BFF7C]";

    public UISprite TypeGun;
    public UILabel TypeLabel;

    UnityEngine.Color Zhanlie = new UnityEngine.Color(1.0f,0.3254902267f,0.3254902267f,1);
    UnityEngine.Color Xunyang = new UnityEngine.Color(0.6078431606f,1,0.48627451062f,1);
    UnityEngine.Color Quzhu = new UnityEngine.Color(1,0.847058834f,0.38823530078f,1);


    public UILabel nameLabel;
    public UILabel AllNumTitle;
    public UILabel AllNum;
    public UILabel SelectNum;
    public UITexture Photo;
    public UIButton AddQueueBtn;

    public UISlider slider;
    public UILabel SelectTime;
    public UILabel SelectRepairNum;
    public UISprite OpenSprite;
    public UIButton ChoiceBtn;
    public UIPlayTween playtween;
    public GameObject SpecialEffect;
    [HideInInspector]
    public bool Opend = false;

    /// <summary>
    /// Seconds to heal one ship after the speed boost, set in Init.
    /// </summary>
    float needtime;
    float RepairSpeed;
    /// <summary>
    /// Server data for this row's ship; its id and count drive every lookup and cap below.
    /// </summary>
    S2CTroopInfo MInfo = null;
    bool CantMove = false;
    int AddedNum;
    [HideInInspector]
    public int RepairNum = 0;
    int AllRepairNum;
    /// <summary>
    /// Count this ship has in the shared heal list, or 0 if it has no entry.
    /// </summary>
    int AllToRepairNum;
    AllianceTowerUI allianceTowerUI;
    UIScrollView SV;
    int ShipID;
    bool isHavaMarch = false;
    bool isDockUI = true;

    /// <summary>
    /// Each subscription here is undone in OnDisable, so rows that are hidden or destroyed get no
    /// queue or heal callbacks.
    /// </summary>
    void OnEnable()
    {

        Game.AlliancesMgr.OnTroopHealChangeEvt += CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish += OnQueueTimeFinish;
        InitChoiceBtn();

    }

    void OnDisable()
    {

        Game.AlliancesMgr.OnTroopHealChangeEvt -= CheckHealNum;
        Singleton<Game>.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Singleton<Game>.Instance.QueueTimeFinish -= OnQueueTimeFinish;

    }
    
    private void QueueTimeUpdate(PBQueueTimeInfo info)
    {
       
        if (info.type == (int)QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = false;
        }
    }

        /// <summary>
        /// Any running healing queue disables the choice button, because the check is made against
        /// the current queue list each time the row is enabled.
        /// </summary>
        private void InitChoiceBtn()
    {
        
        foreach (var info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_HEALING)
            {
                ChoiceBtn.isEnabled = false;
                return;
            }
        }
        ChoiceBtn.isEnabled = true;
    }
    
    private void OnQueueTimeFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_HEALING)
        {
            ChoiceBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// If the ship id has no table row, the method returns before MInfo and the counts are set.
    /// </summary>
    public void Init(S2CTroopInfo info, UIScrollView sv, AllianceTowerUI _allianceTowerui, bool _isHavaMarch = false)
    {
        SV = sv;
        allianceTowerUI = _allianceTowerui;
        isHavaMarch = _isHavaMarch;
        ExlData Troop = ExlDataMgr.Ship;
        ShipID = info.id;
        ExlRow line = Troop.GetRowById(info.id);

        if (line == null)
        {
            return;
        }
        nameLabel.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_Ship.ShipName));
        TypeLabel.text = ExlDataMgr.GetTranslation((string)line.GetRowField(ExlField_Ship.ShipTypeName));
        SetTypeBg(info.id);
        // Heal time is scaled by the speed boost in units of 1/10000: HealTime 60 with a boost of
        // 2500 gives 60 * 10000 / 12500 = 48 seconds per ship.
        needtime = (int)line.GetRowField(ExlField_Ship.HealTime) * 10000.0f / (10000 +
                   Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)EBoostsBufferType.Speed_HealTimeBoosts));
        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);
        MInfo = info;
        string res = line.GetRowField(ExlField_Ship.Res).ToString();
        Photo.mainTexture = GameAssetCache.LoadTexture(res, true, true, true);
        // Without a march, the row shows the owned total and loads the heal selection; with one,
        // the count is shown as already selected and the totals are hidden.
        if (!isHavaMarch)
        {
            AllNumTitle.gameObject.SetActive(true);
            AllNum.gameObject.SetActive(true);
            AllNum.text = GameCoinUtil.CoinFormat(info.count);
            AddQueueBtn.isEnabled = true;
            AllRepairNum = info.count;
            CheckHealNum();
            ResetDate();
        }
        else
        {
            SelectNum.text = GameCoinUtil.CoinFormat(info.count);
            SelectNum.gameObject.SetActive(true);
            AllNumTitle.gameObject.SetActive(false);
            AllNum.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The type comes from the ship id modulo 3: id 7 gives 1 (zhanlie sprite and colour), id 8
    /// gives 2 (xunyang), id 9 gives 0 (quzhu).
    /// </summary>
    void SetTypeBg(int id)
    {
        if (id % 3 == 2)
        {
            TypeGun.spriteName = "TY-xunyangjianpao";
            TypeLabel.color = Xunyang;
        }
        else if (id % 3 == 1)
        {
            TypeGun.spriteName = "TY-zhanliejianpao";
            TypeLabel.color = Zhanlie;
        }
        else
        {
            TypeGun.spriteName = "TY-quzhujianpao";
            TypeLabel.color = Quzhu;
        }
    }

    /// <summary>
    /// Mirrors this ship's entry in the shared heal list: a nonzero count is shown, capped at
    /// AllRepairNum for display only, and with no entry everything falls back to 0 and the number
    /// is hidden.
    /// </summary>
    private void CheckHealNum()
    {
        foreach (var heal in Game.AlliancesMgr.TroopToHeal)
        {
            if (heal.id == MInfo.id)
            {
                if (heal.count != 0)
                {
                    AddedNum = heal.count;
                    if (heal.count < AllRepairNum)
                        SelectNum.text = GameCoinUtil.CoinFormat(heal.count);
                    else
                        SelectNum.text = GameCoinUtil.CoinFormat(AllRepairNum);
                    SelectNum.gameObject.SetActive(true);
                }
                else
                {
                    SelectNum.gameObject.SetActive(false);
                }

                AllNum.text = GameCoinUtil.CoinFormat(MInfo.count);
                // The raw queued count is kept even when it is above the owned count; only the
                // label is capped.
                AllToRepairNum = heal.count;
                return;
            }
        }
        AllToRepairNum = 0;
        SelectNum.text = "0";
        AddedNum = 0;
        SelectNum.gameObject.SetActive(false);
    }

    public void OnClickOpenSprite()
    {
        CantMove = false;
        // The arrow sprite name doubles as the open/closed state of the row.
        if (OpenSprite.spriteName == "TY-ANxiala_xia")
        {
            if (allianceTowerUI != null)
            {
                if (allianceTowerUI.IsHaveMarch)
                {
                    AddQueueBtn.isEnabled = false;
                }
                else { AddQueueBtn.isEnabled = true; }
            }
            // The owner is asked to close all repair rows before this one is marked open and its
            // selection reset.
            allianceTowerUI.closeAllRepairs();
            OpenSprite.spriteName= "TY-ANxiala_shang";
            Opend = true;
            ResetDate();
            allianceTowerUI.SetRes(ShipID);
        }
        else
        {
            OpenSprite.spriteName= "TY-ANxiala_xia";
            Opend = false;
            // Passing 0 to SetRes stands for no ship selected, in contrast to ShipID when opening.
            allianceTowerUI.SetRes(0);
        }
    }

    public void Playtween()
    {
        playtween.Play(true);
    }

    /// <summary>
    /// After the expand tween the scroll view must clip again; if it can't scroll vertically it is
    /// also repositioned so rows don't overlap.
    /// </summary>
    public void TweenFinish()
    {
        SV.ResetClipping();
        if (!SV.shouldMoveVertically)
        {
            SV.RepositionLate();
        }
    }
    //重置日期
    private void ResetDate()
    {
        // Starts the selection at the owner's MaxHeal for this ship, capped at the owned count;
        // the text is updated before the slider.
        RepairNum = AllianceTowerUI.Instance.MaxHeal(MInfo.id, MInfo.count, false, false);
        AllRepairNum = MInfo.count;
        if (RepairNum > MInfo.count)
        {
            RepairNum = MInfo.count;
        }
        SetSelectRepairNum();
        setSlider();
    }

    /// <summary>
    /// With nothing selected the effect is left as it is, whatever isactive asks.
    /// </summary>
    public void SetEffectActive(bool isactive)
    {
        if (RepairNum != 0)
            SpecialEffect.SetActive(isactive);
    }

    public void ClickAddToQueue()
    {
        // Drops this ship's old entry first, stopping right after the removal so the loop does not
        // go on over the changed list.
        foreach (var heal in Game.AlliancesMgr.TroopToHeal)
        {
            if (heal.id == MInfo.id)
            {
                Game.AlliancesMgr.TroopToHeal.Remove(heal);
                break;
            }
        }
        if (RepairNum > MInfo.count)
        {
            RepairNum = MInfo.count;
        }
        // The count is capped twice, by the owned count and then by what CheckTroopToHeal still
        // allows: RepairNum 50, owned 40, allowed 30 queues 30.
        int rest = AllianceTowerUI.Instance.CheckTroopToHeal(MInfo.id);
        if (rest < RepairNum)
        {
            RepairNum = rest;
        }
        if (RepairNum != 0)
        {
            C2SCureTroop healinfo = new C2SCureTroop();
            healinfo.id = MInfo.id;
            healinfo.count = RepairNum;
            // Zero or negative counts never enter the list, so removing the old entry alone clears
            // this ship from the queue.
            if (healinfo.count > 0)
            {
                Game.AlliancesMgr.TroopToHeal.Add(healinfo);
            }
        }
        // Runs even when nothing was added, so the manager also reacts to a removal.
        Game.AlliancesMgr.MonitorTroopHealChange();
    }

    /// <summary>
    /// Each press moves the selection by one, clamped to 0..AllRepairNum, and refreshes the text
    /// and then the slider.
    /// </summary>
    public void OnClickAddBtn()
    {
        RepairNum += 1;
        if (RepairNum > AllRepairNum)
        {
            RepairNum = AllRepairNum;
        }
        SetSelectRepairNum();
        setSlider();
    }
    public void OnClickCutBtn()
    {
        RepairNum -= 1;
        if (RepairNum < 0)
        {
            RepairNum = 0;
        }
        SetSelectRepairNum();
        setSlider();
    }

    public void SliderChange()
    {
        // Slider to count is rounded: value 0.5 with 40 owned gives 20; the slider itself is not
        // moved here, only the text and the owner's selection.
        RepairNum = Mathf.RoundToInt(slider.value * AllRepairNum);
        SetSelectRepairNum();
        allianceTowerUI.SetRes(ShipID);
    }

    private void setSlider()
    {
        // With nothing owned the slider rests at 0 instead of dividing by zero.
        if (AllRepairNum != 0)
            slider.value = (float)RepairNum / (float)AllRepairNum;
        else
            slider.value = 0.0f;
    }

    private void SetSelectRepairNum()
    {
        SelectRepairNum.text = GameCoinUtil.ToQianFenHaoString(RepairNum);
        // Total heal time is the per-ship time times the count, e.g. 48 * 20 = 960 seconds,
        // truncated to whole seconds.
        SelectTime.text = DateTimeExtend.ToSmartTimeFormatString((int)(needtime * RepairNum));
    }

    public void ClickPhoto()
    {
        ExlRow line = ExlDataMgr.Ship.GetRowById(MInfo.id);
        if (line == null)
        {
            return;
        }

        // The ship's country picks the banner passed with the ship detail to the common info
        // panel.
        int country = (int)line.GetRowField(ExlField_Ship.ShipCountry);

        CommonShipInfo.InitWarShipInfo(line.GetRowField(ExlField_Ship.ShipDetail).ToString(),
            ExlField_CVData.GetCountryBanner(country));
    }
}
