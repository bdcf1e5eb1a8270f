/*
 * Shows the end-of-battle panel. FightResult() reads the server result in Game.S2CFightResult,
 * picks the attacker or defender data for the local player, and hands commander, experience,
 * losses, honor and rewards to the FightResult overload, which fills the labels, sprites and
 * reward items and then activates the panel. The panel hides itself in Awake and is reachable
 * through the static Instance. After the position tweens start, PlayTweenScale or PlayAnimation
 * sets StartAddExp, and Update then counts the gained-experience label from 0 up to AddExpNum over
 * CountDown seconds. Reward items are kept in _ItemList; SetReward hides all of them before
 * SetItem adds new ones from a prefab loaded on first use.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

    /// <summary>
    /// Pairs a quality string with the sprite to show for it; GetSpriteNameByQuality returns the
    /// first entry whose SQuality matches exactly.
    /// </summary>
    [Serializable]
    public class LevelSprite
    {
        //品阶
        public string SQuality;
        //SpriteName
        public string SpriteName;
    }

    /// <summary>
    /// Pairs a life-ratio threshold with an animation; BattleUICtl plays the first entry in its
    /// list whose Life is above the current ratio.
    /// </summary>
    [Serializable]
    public class PlayRoleLifeAnim
    {
        //生命值 0.0f ~ 1.0f
        public float Life = 0f;
        public UIAnimationCtrl AnimationCtrl;
    }

/// <summary>
/// Each Awake overwrites the static _intance, so Instance returns the most recently awoken panel.
/// </summary>
public class BattleResultUICtl : ComponentBase
{
    /// <summary>
    /// Progress of the experience count-up, from 0 to 1; Update multiplies AddExpNum by it to get
    /// the label value.
    /// </summary>
    private float CurrentTime;
    /// <summary>
    /// Set by PlayTweenScale or PlayAnimation and cleared by Update once CurrentTime reaches 1.
    /// </summary>
    private bool StartAddExp;
    /// <summary>
    /// Experience gained by the local side, set in FightResult() before the count-up can start.
    /// </summary>
    private long AddExpNum;

    public GameObject GOWin;
    public GameObject GOFail;
    public UIButton UpButton;                                                       // 升级按钮
    public UIWidget FailWidget;
    public Color FailColor;

    public UITexture TextureShipIcon;
    public UILabel LabelShipLevel;
    public UISprite SpriteShipQuality;
    /// <summary>
    /// Searched by GetSpriteNameByQuality; a quality with no entry gives a null sprite name.
    /// </summary>
    public LevelSprite[] LevelSpritesName;

    public UILabel LabelShipAddExp;
    public UILabel LabelExpDetail;
    public UIProgressBar ProgressBarLife;
    public UILabel LabelShipLoss;
    public UILabel LabelShipPower;  
    public UILabel LabelShipHonor;
    
    public GameObject HonorValueObj;        
    public GameObject GetItemParent;

    public TweenPosition TP1;
    public TweenPosition TP2;
    public TweenScale TS1;
    public TweenScale TS2;
    /// <summary>
    /// Seconds the experience count-up takes; at 0, Update jumps straight to the full value on the
    /// first frame.
    /// </summary>
    public float CountDown = 0f;

    /// <summary>
    /// Loaded on first use by SetItem and reused for every later item.
    /// </summary>
    GameObject _ItemPrefab= null;
    /// <summary>
    /// Every reward item created so far; they stay under GetItemParent and are hidden, not
    /// destroyed, when SetReward runs again.
    /// </summary>
    List<ItemChestList> _ItemList = null;
    private static BattleResultUICtl _intance;
    /// <summary>
    /// Used for gains: positive power or honor, and a loss count of zero or more; negative values
    /// are shown in red.
    /// </summary>
    private Color GreenColor = new Color(154f / 255f, 1f, 124f / 255f);

    // Use this for initialization
    void Awake()
    {
        _intance = this;
        StartAddExp = false;
        CurrentTime = 0f;

        // The panel stays hidden until the FightResult overload has filled every field and
        // activates it.
        this.gameObject.SetActive(false);

    }

    void Start()
    {
    }

    void Update()
    {
        if (StartAddExp)
        {
            // For example, with CountDown 2 and AddExpNum 200, after one second CurrentTime is 0.5
            // and the label reads 100.
            if (CurrentTime < 1f && CountDown != 0f)
            {
                CurrentTime += RealTime.deltaTime / CountDown;
            }
            else
            {
                // Clamping to exactly 1 makes the last frame show the full AddExpNum rather than a
                // fraction or an overshoot.
                CurrentTime = 1f;
                StartAddExp = false;
            }

            LabelShipAddExp.text = ((long)(AddExpNum * CurrentTime)).ToString();
        }
    }

    /// <summary>
    /// 战斗结果
    /// </summary>
    /// <param name="win"></param>
    public void SetResult(bool win)
    {
        // The level-up button is offered only after a loss; FailWidget takes FailColor on a loss
        // and white on a win.
        if (win)
        {
            GOWin.SetActive(true);
            GOFail.SetActive(false);

            UpButton.gameObject.SetActive(false);
            FailWidget.color = Color.white;
        }
        else
        {
            GOWin.SetActive(false);
            GOFail.SetActive(true);
            FailWidget.color = FailColor;
            UpButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 舰船损失数量
    /// </summary>
    /// <param name="loss"></param>
    public void SetShipLoss(int loss)
    {
        if (LabelShipLoss != null)
        {
            LabelShipLoss.gameObject.SetActive(true);
            LabelShipLoss.text = loss.ToString();

            // GetShipMissing returns zero or a negative count, so no losses show green and any
            // loss shows red.
            if (loss >= 0)
            {
                LabelShipLoss.color = GreenColor;
            }
            else
            {
                LabelShipLoss.color = Color.red;
            }
        }
    }

    /// <summary>
    /// 舰船战力
    /// </summary>
    /// <param name="val"></param>
    public void SetShipPower(int val)
    {
        // Zero hides the label; FightResult() always passes 0, so on that path the power label
        // stays hidden.
        if (val == 0)
        {
            if (LabelShipPower != null)
            {
                LabelShipPower.gameObject.SetActive(false);
            }
            return;
        }
        if (LabelShipPower != null)
        {
            LabelShipPower.gameObject.SetActive(true);
            LabelShipPower.text = val.ToString();

            if (val > 0)
            {
                LabelShipPower.color = GreenColor;
            }
            else
            {
                LabelShipPower.color = Color.red;
            }
        }
    }

    /// <summary>
    /// 军衔
    /// </summary>
    /// <param name="honor"></param>
    public void SetShipHonor(int honor)
    {
        // Zero hides the whole honor row; SetReward later checks whether this row is active to
        // decide where it sits.
        if (honor == 0)
        {
            if (HonorValueObj != null)
            {
                HonorValueObj.SetActive(false);
            }
            return;
        }
        if (HonorValueObj != null)
        {
            HonorValueObj.gameObject.SetActive(true);
            if (LabelShipHonor != null)
            {
                LabelShipHonor.text = honor.ToString();
                if (honor > 0)
                {
                    LabelShipHonor.color = GreenColor;
                }
                else
                {
                    LabelShipHonor.color = Color.red;
                }
            }
        }
    }

    /// <summary>
    /// 舰船等级
    /// </summary>
    /// <param name="level"></param>
    public void SetShipLevel(int level)
    {
        if (LabelShipLevel != null)
        {
            LabelShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
        }
    }

    /// <summary>
    /// 根据品阶获取精灵名字
    /// </summary>
    /// <param name="quality"></param>
    /// <returns></returns>
    string GetSpriteNameByQuality(string quality)
    {
        // Returns null when no table is set or no entry matches, which leaves the sprite without a
        // name.
        if (LevelSpritesName == null)
        {
            return null;
        }
        foreach (var it in LevelSpritesName)
        {
            if (it.SQuality == quality)
            {
                return it.SpriteName;
            }
        }
        return null;
    }

    /// <summary>
    /// 舰船的经验
    /// </summary>
    /// <param name="totalExp"></param>
    /// <param name="currExp"></param>
    /// <param name="addExp"></param>
    void SetShipExp(string totalExp, string currExp, string addExp)
    {
        if (LabelExpDetail != null)
        {
            LabelExpDetail.text = currExp + "/" + totalExp;
        }
        if (LabelShipAddExp != null)
        {
            // Starts the gained-experience label at 0 so the count-up in Update begins from
            // nothing.
            LabelShipAddExp.text = "0";
        }
    }

    /// <summary>
    /// cv品阶图片
    /// </summary>
    /// <param name="quality"></param>
    public void SetShipQuality(string quality)
    {
        if (SpriteShipQuality != null)
        {
            SpriteShipQuality.spriteName = GetSpriteNameByQuality(quality);
        }
    }

    /// <summary>
    /// cvq 图片
    /// </summary>
    /// <param name="iconPath"></param>
    public void SetShipIcon(string iconPath)
    {
        if (TextureShipIcon != null)
        {
            TextureShipIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
        }
    }

    /// <summary>
    /// 生命值
    /// </summary>
    /// <param name="totalLife"></param>
    /// <param name="life"></param>
    public void SetShipLife(float totalLife, float life)
    {
        // A zero total would divide by zero, so the bar is left unchanged; otherwise, for example,
        // 300 of 1200 gives 0.25.
        if (ProgressBarLife == null || totalLife == 0f)
        {
            return;
        }
        ProgressBarLife.value = life / totalLife;
    }

    /// <summary>
    /// 设置旗舰过载百分值
    /// </summary>
    /// <param name="HpSilderValue"></param>
    public void SetShipLifeOverLoad(float HpSilderValue)
    {
        // Takes a ratio that is already normalised; FightResult() passes BattleUICtl.AttackSilder,
        // the last life ratio set for the attacker during the battle.
        ProgressBarLife.value = HpSilderValue;
    }

    /// <summary>
    /// 设置战斗结果
    /// </summary>
    public void FightResult()
    {
        // Nothing is shown until a result has arrived.
        if (Game.S2CFightResult == null)
        {
            return;
        }
        // Side code of the local player: 2 takes the defender data, 3 marks a rally, and any other
        // value takes the attacker data.
        int _bAttacker = BattleSceneCtl.Instance.JudgeMyselfIsType();
        bool isWin = Game.S2CFightResult.result.result;
        PBRewardList rewards = null;
        bool isRally = _bAttacker == 3 ? true : false;
        long cvId = 0;
        int level = 0;
        float totalLife = 0f;
        float life = 0f;
        string totalExp = string.Empty;
        string exp = string.Empty;
        string expDetail = string.Empty;
        int missign = 0;
        int power = 0;
        int honor = GetHonor(Singleton<Game>.Instance.ClientRoleInfo.role_id);

        //判断是否是防守,  进攻flag为false，剩余为true
        if (_bAttacker == 2)
        {
            // The result flag is inverted on the defender side so that isWin describes the local
            // player.
            isWin = !isWin;
            rewards = Game.S2CFightResult.result.defender.rewards;
            // The commander id comes from the first member, so member must hold at least one
            // entry.
            cvId = Game.S2CFightResult.defender.member[0].troopId;
            level = Game.S2CFightResult.defender.level;
            totalLife = Game.S2CFightResult.defender.hp;
            life = Game.S2CFightResult.defender.currentHp;
            AddExpNum = Game.S2CFightResult.defender.addExp;
            long x = Game.S2CFightResult.defender.exp;
            exp = x.ToString();
            int v = Game.S2CFightResult.result.defender.exp;
            expDetail = v.ToString();
            missign = GetShipMissing(_bAttacker != 2, Game.S2CFightResult.defender.member);
        }
        else
        {
            rewards = Game.S2CFightResult.result.attacker.rewards;
            cvId = Game.S2CFightResult.attaker.member[0].troopId;
            level = Game.S2CFightResult.attaker.level;
            totalLife = Game.S2CFightResult.attaker.hp;
            life = Game.S2CFightResult.attaker.currentHp;
            AddExpNum = Game.S2CFightResult.attaker.addExp;
            exp = Game.S2CFightResult.attaker.exp.ToString();
            expDetail = Game.S2CFightResult.result.attacker.exp.ToString();
            missign = GetShipMissing(_bAttacker != 2, Game.S2CFightResult.attaker.member);
        }
        SetShipLifeOverLoad(BattleUICtl.AttackSilder);
        // Maximum experience for the commander's level, found through the quality stored in the
        // commander's CV row.
        totalExp = ExlField_CVLevel.GetMaxExpToStringByLv(ExlField_CVData.GetQuality((int)cvId), level);
        FightResult(isWin, isRally, cvId, level, totalExp,
             exp, expDetail, totalLife, life, missign, power, honor, rewards);

        // Hides the scale-tween object and plays both position tweens; PlayTweenScale continues
        // the sequence.
        PlayTweenPosition();

        if (Game.AndroidBackBtnMgr != null)
        {
            // Registers OnClickButtonReturn, so the Android back button leaves the panel the same
            // way as the return button.
            Game.AndroidBackBtnMgr.PushUI(this, OnClickButtonReturn);
        }
    }

    void PlayTweenPosition()
    {
        TS1.gameObject.SetActive(false);
        TP1.PlayForward();
        TP2.PlayForward();
    }

    public void PlayTweenScale()
    {
        // On a win, the scale tween plays first; on a loss, the experience count-up starts at
        // once.
        if (GOWin.activeSelf)
        {
            TS1.gameObject.SetActive(true);
            TS1.PlayForward();
        }
        else
        {
            StartAddExp = true;
        }
    }

    public void PlayAnimation()
    {
        StartAddExp = true;
    }


    private int GetHonor(long roleId)
    {
        // Returns 0 for a non-positive role id, a missing honor list, or a role with no entry.
        if (roleId <= 0 || Game.S2CFightResult.roleLoy == null)
        {
            return 0;
        }
        for (int i = 0; i < Game.S2CFightResult.roleLoy.Count; i++)
        {
            if (Game.S2CFightResult.roleLoy[i].key == roleId)
            {
                return Game.S2CFightResult.roleLoy[i].value;
            }
        }
        return 0;
    }

    public int GetShipMissing(bool isAttack, List<S2CFightMember> list)
    {
        if (list == null)
        {
            return 0;
        }
        int missing = 0;
        // Members are matched to players by using pos as an index into the bottom-left player
        // array; pos 0 is skipped.
        PlayerCtl[] players = BattleSceneCtl.Instance._LeftBottomPlayer;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pos == 0)
            {
                continue;
            }
            // For example, a member that started with 10 ships and has 7 left adds -3, so the
            // total is the negative number of ships lost.
            missing -= list[i].num - players[list[i].pos].CurrNum;
        }
        return missing;
    }


    /// <summary>
    /// 战斗结果
    /// </summary>
    /// <param name="win"></param>
    public void FightResult(bool win, bool isRally, long cvId, int cvLevel, string totalExp, string exp, string addExp, float totalLife, float life, int shipMissing, int power, int honor, PBRewardList rewardList)
    {
        SetResult(win);
        // Icon and quality are set only when the commander row exists; level, experience and the
        // rest are set regardless.
        ExlRow _cvRow = ExlDataMgr.CVData.GetRowById((int)cvId);

        if (_cvRow != null)
        {
            SetShipIcon(_cvRow.GetRowField(ExlField_CVData.HeadRes).ToString());
            SetShipQuality(_cvRow.GetRowField(ExlField_CVData.CVQuality).ToString());
        }
        SetShipLevel(cvLevel);
        SetShipExp(totalExp, exp, addExp);
        SetShipLoss(shipMissing);
        SetShipPower(power);
        SetShipHonor(honor);
        if (rewardList != null)
        {
            // Sorts the rewards in place by ascending type, which fixes the order in which
            // SetReward gives them display positions.
            rewardList.reward.Sort((PBReward item1, PBReward item2) =>
            {
                return item1.type - item2.type;
            }
            );
            SetReward(rewardList.reward);
        }
        else
        {
            SetReward(null);
        }

        // Activating last means the panel appears only after all labels and items are filled.
        this.gameObject.SetActive(true);
    }


    /// <summary>
    /// 设置奖励
    /// </summary>
    /// <param name="rewardList"></param>
    public void SetReward(List<PBReward> rewardList)
    {
        int hornor = 0;
        int exp = 0;
        int money = 0;

        // Hides the items from any earlier result before new ones are added.
        SetItemListActive(false);
        if (rewardList != null)
        {
            
            // Display index of the next item, passed to PlayTween; only non-zero experience, honor
            // and gold entries, and every ITEM entry, advance it.
            int count = 0;
            for (int i = 0; i < rewardList.Count; i++)
            {
                if(rewardList[i]==null)
                    continue;

                switch (rewardList[i].type)
                {
                    //经验类型
                    case (int)eMailItemType.EXP:
                        exp = (int)rewardList[i].arg1;
                        if (rewardList[i].arg1 != 0)
                        {
                            SetItem(EnumItemID.ShipExp, (int)rewardList[i].arg1, count);
                            count++;
                        }

                        break;
                    //军衔 
                    case (int)eMailItemType.HONOR:
                        hornor = (int)rewardList[i].arg1;
                        if (rewardList[i].arg1 != 0)
                        {
                            SetItem(EnumItemID.Hornor, (int)rewardList[i].arg1, count);
                            count++;
                        }
                        break;
                    //金币
                    case (int)eMailItemType.GOLD:
                        money = (int)rewardList[i].arg1;
                        if (rewardList[i].arg1 != 0)
                        {
                            SetItem(EnumItemID.Gold, (int)rewardList[i].arg1, count);
                            count++;
                        }
                        

                        break;
                    //道具
                    case (int)eMailItemType.ITEM:
                        // For item rewards, arg1 holds the item id and arg2 its amount.
                        SetItem((int)rewardList[i].arg1, rewardList[i].arg2, count);
                        count++;
                        break;
                }

            }

            // When no item was counted or the honor row is hidden, the honor row is moved to a
            // fixed y of -146.
            if (count <= 0 || !HonorValueObj.activeSelf)
            {
                if (HonorValueObj != null)
                {
                    HonorValueObj.transform.localPosition = new Vector3(HonorValueObj.transform.localPosition.x, -146f, HonorValueObj.transform.localPosition.z);
                }
            }
        }
    }

    /// <summary>
    /// 设置获得物品
    /// </summary>
    /// <param name="id"></param>
    /// <param name="num"></param>
    /// <param name="count"></param>
    public void SetItem( int itemId, int num, int count)
    {
        // Non-positive item ids create no item.
        if(itemId <= 0)
            return;

        if (_ItemList != null)
        {
            for (int i = 0; i < _ItemList.Count; i++)
            {
                if (_ItemList[i].gameObject.activeSelf)
                {
                    continue;
                }
                _ItemList[i].InitLevelUpRewardUIListForBattle(itemId, num, string.Empty);
                _ItemList[i].PlayTween(count);
            }
        }

        if (_ItemPrefab == null)
        {
            // Loaded once and cached in _ItemPrefab for later calls.
            _ItemPrefab = GameAssetCache.LoadPrefab("Prefabs/Battle/ItemPrefab", false, true, true) as GameObject;
        }

        if (_ItemPrefab == null)
        {
            return;
        }

        // Each call adds a new child under GetItemParent and records it in _ItemList, so a later
        // SetReward can hide it.
        GameObject obj = NGUITools.AddChild(GetItemParent, _ItemPrefab);

        ItemChestList _curItem = obj.GetComponent<ItemChestList>();
        _curItem.InitLevelUpRewardUIListForBattle(itemId, num, ItemCountArg(itemId, num));

        _curItem.PlayTween(count);

        if (_ItemList == null)
        {
            _ItemList = new List<ItemChestList>();
        }
        _ItemList.Add(_curItem);
    }

    string ItemCountArg(int itemID, int num)
    {
        // Currency rewards show a sign, "-" for zero or less and "+" otherwise; other items show
        // "x" before their count.
        if (itemID == EnumItemID.ShipExp ||
            itemID == EnumItemID.Hornor ||
            itemID == EnumItemID.Gold)
        {
            return num <= 0 ? "-" : "+";
        }
        return "x";
    }

    void SetItemListActive(bool active)
    {
        if (_ItemList == null)
        {
            return;
        }
        for (int i = 0; i < _ItemList.Count; i++)
        {
            // Only items whose state differs from the requested one are changed.
            if (_ItemList[i].gameObject.activeSelf == active)
            {
                continue;
            }
            _ItemList[i].gameObject.SetActive(active);
        }
    }

    public static BattleResultUICtl Instance
    {
        get { return _intance; }
    }

    /// <summary>
    /// 返回
    /// </summary>
    void OnClickButtonReturn()
    {
        // Does nothing while the socket is closed.
        if (Singleton<Game>.Instance.SocketState == Game.ConnectState.Close)
        {
            return;
        }
        // Leaves through the Loading scene with the city as the next scene, then pops this panel's
        // back-button entry.
        Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
        Application.LoadLevel("Loading");
        Singleton<Game>.Instance.IsCityScene = true;
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }

    /// <summary>
    /// 升级
    /// </summary>
    public void OnclickUpButton()
    {

        // Loads the power-up panel on each click and adds it as a child of the result panel.
        GameObject _upPrefab = GameAssetCache.LoadPrefab("Prefabs/PowerUp/PowerUpUI", false, true, true) as GameObject;
        GameObject _upPrefabObject = NGUITools.AddChild(gameObject, _upPrefab);

    }

    /// <summary>
    /// 重播
    /// </summary>
    public void OnclickRePlay()
    {
        if (Singleton<Game>.Instance.SocketState == Game.ConnectState.Close)
        {
            return;
        }
        // Replays by loading the Loading scene with BattleScene as its target; unlike the return
        // path, it does not set IsCityScene.
        Singleton<LoadingMgr>.Instance.NextScene = "BattleScene";
        Application.LoadLevel("Loading");
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }

    }



}
