/*
 * Drives the in-battle HUD: commander icons, levels and quality sprites for each side, taken from
 * CV or pirate table rows; life bars with threshold animations; the fight-progress label; floating
 * plane-name labels; the skip button; and the 1x/2x speed toggle. The component registers itself
 * as the static Instance in Awake. In Start it restores the play speed from PlayerPrefs and resets
 * the static life ratios. The attacker's last life ratio stays in the static AttackSilder, which
 * BattleResultUICtl reads to fill its life bar after the battle.
 */
using UnityEngine;

    public class BattleUICtl : MonoBehaviour
    {
        //进攻cv头部
        public UITexture TexAttackRoleIcon;
        //防御cv头部
        public UITexture TexDefenseRoleIcon;
        //进攻舰船等级，cv的等级
        public UILabel LabelAttackShipLevel;
        //防守舰船等级
        public UILabel LabelDefenseShipLevel;
        //进度比例num/总数
        public UILabel LabelFightNum;
        //进攻舰船生命值
        public UIProgressBar BarAttackRoleLife;
        //防御舰船生命值
        public UIProgressBar BarDefenseRoleLife;
        //进攻舰船品阶图片
        public UISprite SpriteAttackRoleLevel;
        //防守舰船品阶图片
        public UISprite SpriteDefenseRoleLevel;

        //1、白　2、蓝　3、紫　4、金
        public LevelSprite[] LevelSpritesName;
        
        /// <summary>
        /// Turned on by SetFightAttackNum once the fight number passes 1; read and set through
        /// ButtonSkipActive.
        /// </summary>
        public GameObject GoButtonSkip;
        /// <summary>
        /// At speed 2 this object is shown and PlaySpeed2Spite is hidden; at speed 1 it is the
        /// reverse.
        /// </summary>
        public GameObject PlaySpeed1Spite;
        public GameObject PlaySpeed2Spite;

        //飞机名字上飘label
        public UITweenPosLabel LabelTopPlaneName;
        public UITweenPosLabel LabelBottomPlaneName;

        /// <summary>
        /// Checked in array order by SetAttackShipLifeAnim; only the first entry whose Life exceeds
        /// the new ratio plays.
        /// </summary>
        public PlayRoleLifeAnim[] AttackRoleAnimCtrlList;
        public PlayRoleLifeAnim[] DefenseRoleAnimCtrlList;
        /// <summary>
        /// 文字弹出间隔
        /// </summary>
        public float PlaneNameDisTime = 0.02f;

        /// <summary>
        /// Set in Awake; the latest instance replaces any earlier one.
        /// </summary>
        static private BattleUICtl _Instance;
        TweenPosition _TweenAttackMark = null;
        TweenPosition _TweenPlaneName = null;
        int _PlaneNameIndex = -1;
        bool _PlaneNameDisBegin = false;
        string _BottomPlaneName;
        /// <summary>
        /// Last attacker life ratio from SetAttackShipLife, reset to 0 in Start;
        /// BattleResultUICtl.FightResult reads it to fill its life bar.
        /// </summary>
        public static float AttackSilder;
        /// <summary>
        /// The same for the defender, set by SetDefenseShipLife and reset in Start.
        /// </summary>
        public static float DefenseSilder;

        float TweenAttackMarkDuration = -10f;
        float TweenPlaneNameDuration=-10f;

        void Awake()
        {
            _Instance = this;
        }

        void Start()
        {
            BattleSceneCtl.Instance.PlaySpeed = PlayerPrefs.GetFloat(BattleSceneCtl.PlaySpeedName);
            // Stores the opposite of the saved speed because OnClickSpeed2Time then toggles it: a
            // saved 2 becomes 1 and toggles back to 2, while a saved 1, or the 0 returned when no
            // value is stored, becomes 2 and toggles to 1.
            BattleSceneCtl.Instance.PlaySpeed = BattleSceneCtl.Instance.PlaySpeed > 1f ? 1f : 2f;
            OnClickSpeed2Time();
            // Resetting both statics means a result shown before any life update reads 0.
            DefenseSilder = 0f;
            AttackSilder = 0f;

        }

        void Update()
        {

        }

        public static BattleUICtl Instance
        {
            get { return _Instance; }
        }

        #region 头部信息

        /// <summary>
        /// cvq进攻头部
        /// </summary>
        /// <param name="iconPath"></param>
        public void SetAttackRoleIcon(string iconPath)
        {
            if (TexAttackRoleIcon != null)
            {
                TexAttackRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
            }
        }

        /// <summary>
        /// cvq 防御头部
        /// </summary>
        /// <param name="iconPath"></param>
        public void SetDefenseRoleIcon(string iconPath)
        {
            if (TexDefenseRoleIcon != null)
            {
                TexDefenseRoleIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
            }
        }

        /// <summary>
        /// 进攻舰船等级
        /// </summary>
        /// <param name="level"></param>
        public void SetAttackShipLevel(int level)
        {
            if (LabelAttackShipLevel != null)
            {
                LabelAttackShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
            }
        }

        /// <summary>
        /// 防御舰船等级
        /// </summary>
        /// <param name="level"></param>
        public void SetDefenseShipLevel(int level)
        {
            if (LabelDefenseShipLevel != null)
            {
                LabelDefenseShipLevel.text = ExlDataMgr.GetText(159) + level.ToString();
            }
        }

        /// <summary>
        /// 设置当前战斗进度
        /// </summary>
        public void SetFightAttackNum(int num)
        {
            if (LabelFightNum != null)
            {
                // Shows the current fight number against the count of script entries in the server
                // result, formatted through text entry 2000001.
                LabelFightNum.text = string.Format(ExlDataMgr.GetText(2000001), num.ToString(), Game.S2CFightResult.script.Count.ToString());
            }

            // The skip button appears from the second fight step on; this method only ever turns
            // it on.
            if (num > 1 && !ButtonSkipActive)
            {
                ButtonSkipActive = true;
            }
        }



        /// <summary>
        /// 根据品阶获取精灵名字
        /// </summary>
        /// <param name="quality"></param>
        /// <returns></returns>
        private string GetSpriteNameByQuality(string quality)
        {
            if (LevelSpritesName == null)
            {
                return null;
            }
            // The first matching quality wins; null when no entry matches or no table is set.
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
        /// 进攻舰船cv品阶图片
        /// </summary>
        /// <param name="quality"></param>
        public void SetAttackRoleQuality(string quality)
        {
            if (SpriteAttackRoleLevel != null)
            {
                SpriteAttackRoleLevel.spriteName = GetSpriteNameByQuality(quality);
            }
        }

        /// <summary>
        /// 防守舰船cv品阶图片
        /// </summary>
        /// <param name="quality"></param>
        public void SetDefenseRoleQuality(string quality)
        {
            if (SpriteDefenseRoleLevel != null)
            {
                SpriteDefenseRoleLevel.spriteName = GetSpriteNameByQuality(quality);
            }
        }

        /// <summary>
        /// 设置进攻方舰船生命值
        /// </summary>
        /// <param name="lifeRatio"></param>
        public void SetAttackShipLife(float lifeRatio)
        {
            if (BarAttackRoleLife != null)
            {
                BarAttackRoleLife.value = lifeRatio;
            }
            // Kept in the static so the result panel can show the final attacker life after the
            // battle.
            AttackSilder = lifeRatio;
            SetAttackShipLifeAnim(lifeRatio);
        }

        public void SetAttackShipLifeAnim(float life)
        {
            if (AttackRoleAnimCtrlList == null)
            {
                return;
            }
            for (int i = 0; i < AttackRoleAnimCtrlList.Length; ++i)
            {
                // For example, with thresholds 0.75, 0.5 and 0.25 in that order and a ratio of
                // 0.6, the 0.75 entry plays and the loop stops; a ratio at or above every
                // threshold plays nothing.
                if (AttackRoleAnimCtrlList[i].Life > life)
                {
                    AttackRoleAnimCtrlList[i].AnimationCtrl.Play();
                   return;
                }
            }
        }

        /// <summary>
        /// 设置防守方舰船生命值
        /// </summary>
        /// <param name="lifeRatio"></param>
        public void SetDefenseShipLife(float lifeRatio)
        {
            if (BarDefenseRoleLife != null)
            {
                BarDefenseRoleLife.value = lifeRatio;
            }
            DefenseSilder = lifeRatio;
            SetDefenseShipLifeAnim(lifeRatio);
        }

        public void SetDefenseShipLifeAnim(float life)
        {
            if (DefenseRoleAnimCtrlList == null)
            {
                return;
            }
            for (int i = 0; i < DefenseRoleAnimCtrlList.Length; ++i)
            {
                // Same threshold rule as the attacker list: the first entry above the ratio plays,
                // then the loop stops.
                if (DefenseRoleAnimCtrlList[i].Life > life)
                {
                    DefenseRoleAnimCtrlList[i].AnimationCtrl.Play();
                    return;
                }
            }
        }

        /// <summary>
        /// 进攻方舰长基础信息
        /// </summary>
        /// <param name="cvId"></param>
        /// <param name="level"></param>
        public void SetAttackCVBaseInfo(int cvId, int level)
        {
            // Non-positive ids and ids missing from the CV table leave the header unchanged.
            if (cvId <= 0)
            {
                return;
            }
            ExlRow row = ExlDataMgr.CVData.GetRowById(cvId);
            if (row == null)
            {
                return;
            }
            SetAttackShipLevel(level);
            SetAttackRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
            SetAttackRoleIcon(row.GetRowField(ExlField_CVData.HeadRes).ToString());
        }

        /// <summary>
        /// 防御方舰长基础信息
        /// </summary>
        /// <param name="cvId"></param>
        /// <param name="level"></param>
        public void SetDefenseCVBaseInfo(int cvId, int level)
        {
            if (cvId <= 0)
            {
                return;
            }
            ExlRow row = ExlDataMgr.CVData.GetRowById(cvId);
            if (row == null)
            {
                return;
            }
            SetDefenseShipLevel(level);
            SetDefenseRoleQuality(row.GetRowField(ExlField_CVData.CVQuality).ToString());
            SetDefenseRoleIcon(row.GetRowField(ExlField_CVData.HeadRes).ToString());
        }

        /// <summary>
        /// 进攻方舰长基础信息指定海盗
        /// </summary>
        /// <param name="pirateId"></param>
        public void SetAttackPirateInfo(int pirateId)
        {
            if (pirateId <= 0)
            {
                return;
            } 
         
            // A pirate row supplies the icon and level directly; the quality comes from the CV row
            // that the pirate's CV_ID points to.
            ExlRow pRow = ExlDataMgr.PirateData.GetRowById(pirateId);
            if (pRow == null)
            {
                return;
            }
            SetAttackRoleIcon(pRow.GetRowField(ExlField_PirateData.PirateHead).ToString());
            // int.Parse throws if the table field is not a whole number.
            SetAttackShipLevel(int.Parse(pRow.GetRowField(ExlField_PirateData.CV_LV).ToString()));
            
            ExlRow cvRow = ExlDataMgr.CVData.GetRowById(int.Parse(pRow.GetRowField(ExlField_PirateData.CV_ID).ToString()));
            // A missing CV row leaves the quality sprite unchanged, while the icon and level are
            // already set.
            if (cvRow == null)
            {
                return;
            }
            SetAttackRoleQuality(cvRow.GetRowField(ExlField_CVData.CVQuality).ToString());
        }

        /// <summary>
        /// 防御方舰长基础信息指定海盗
        /// </summary>
        /// <param name="pirateId"></param>
        public void SetDefensePirateInfo(int pirateId)
        {
            if (pirateId <= 0)
            { 
                return;
            }

            // Same lookup order as SetAttackPirateInfo: icon and level from the pirate row,
            // quality from its CV row.
            ExlRow pRow = ExlDataMgr.PirateData.GetRowById(pirateId);
            if (pRow == null)
            {
                return;
            }
            SetDefenseRoleIcon(pRow.GetRowField(ExlField_PirateData.PirateHead).ToString());
            SetDefenseShipLevel(int.Parse(pRow.GetRowField(ExlField_PirateData.CV_LV).ToString()));
            
            ExlRow cvRow = ExlDataMgr.CVData.GetRowById(int.Parse(pRow.GetRowField(ExlField_PirateData.CV_ID).ToString()));
            if (cvRow == null)
            {
                return;
            }
            SetDefenseRoleQuality(cvRow.GetRowField(ExlField_CVData.CVQuality).ToString());
        }

        /// <summary>
        /// 跳过按钮
        /// </summary>
        public bool ButtonSkipActive
        {
            get
            {
                // Reports false when no skip object is assigned; the setter does nothing in that
                // case.
                if (GoButtonSkip == null)
                {
                    return false;
                }
                return GoButtonSkip.activeSelf;
            }
            set 
            {
                if (GoButtonSkip != null)
                {
                    GoButtonSkip.SetActive(value);
                }
            }
        }
        #endregion

        #region 演练本方飞机

        /// <summary>
        /// 设置攻击方的旗帜标志
        /// </summary>
        /// <param name="top"></param>
        public void SetAttackerMark(bool top)
        { 

        }


        /// <summary>
        /// 底部飞机飘名
        /// </summary>
        /// <param name="planeID">飞机id</param>
        /// <param name="name">飞机名字</param>
        /// <param name="icon">飞机图片</param>
        /// <param name="num">飞机数量</param>
        /// <param name="spriteIcon">本方敌方图片</param>
        public void SetBottomPlaneName(int planeID, string name, string icon, int num, string spriteIcon)
        {
            if (LabelBottomPlaneName == null)
            {
                return;
            }
            // Bottom labels pass 1 as the last argument to Begin, and top labels pass 0.
            LabelBottomPlaneName.Begin(planeID, name, icon, num, spriteIcon, 1);
        }

        /// <summary>
        /// 顶部飞机飘名
        /// </summary>
        /// <param name="planeID">飞机id</param>
        /// <param name="name">飞机名字</param>
        /// <param name="icon">飞机图片</param>
        /// <param name="num">飞机数量</param>
        /// <param name="spriteIcon">本方敌方图片</param>
        public void SetTopPlaneName(int planeID, string name, string icon, int num, string spriteIcon)
        {
            if (LabelTopPlaneName == null)
            {
                return;
            }
            LabelTopPlaneName.Begin(planeID, name, icon, num, spriteIcon, 0);
        }

        #endregion

        /// <summary>
        /// 点击跳过
        /// </summary>
        public void OnClickSkip()
        {
            // Ignored while the socket is closed; otherwise it loads the Loading scene bound for
            // the city, like the result panel's return button but without touching the back-button
            // stack.
            if (Singleton<Game>.Instance.SocketState == Game.ConnectState.Close)
            {
                return;
            }
            Singleton<LoadingMgr>.Instance.NextScene = GamePlayerConfig.CitySceneName;
            Application.LoadLevel("Loading");
            Singleton<Game>.Instance.IsCityScene = true;
        }

        /// <summary>
        /// 点击2倍速度
        /// </summary>
        private void OnClickSpeed2Time()
        {
            // Toggles between 1 and 2: any speed below 2 becomes 2, otherwise it becomes 1, and
            // the two speed sprites swap.
            if (BattleSceneCtl.Instance.PlaySpeed < 2f)
            {
                BattleSceneCtl.Instance.PlaySpeed = 2f;
                PlaySpeed1Spite.gameObject.SetActive(true);
                PlaySpeed2Spite.gameObject.SetActive(false);
            }
            else
            {
                BattleSceneCtl.Instance.PlaySpeed = 1f;
                PlaySpeed1Spite.gameObject.SetActive(false);
                PlaySpeed2Spite.gameObject.SetActive(true);
            }
        }


    }
