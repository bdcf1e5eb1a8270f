/*
 * Lists the player's equipment in a scrollable grid, shows one crafting selection with its four
 * material slots, and sends normal or instant craft or advance requests. OnEnable subscribes to
 * Game.Instance equipment and queue events, then rebuilds the grid, takes the pending selection
 * from Game.EquipmentMgr, fills the slots from that recipe row, prices it, and finally checks for
 * a running forge queue. EquipCraft reads and then clears the manager's selection fields, so each
 * selection is applied once. Slot material IDs are kept in the manager's _EquipMaterialID2..5
 * fields, which the MaterailProperty buttons read back. While a QUEUE_FORGING entry exists, the
 * slots show that queue's arguments and the close button is disabled.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class EquipmentComBinUI : MonoBehaviour
{
    public UILabel YinBiMoneyLab;
    public UILabel JinBiMoneyLab;
    public UILabel YinBiCount;
    public UIButton LeftBtn;
    public UIButton RightBtn;
    public GameObject grid;
    public UIScrollView scrowview;

    public UITexture texture1;
    public UITexture texture2;
    public UITexture texture3;
    public UITexture texture4;
    public UITexture texture5;
    public UITexture backdroptexture1;
    public UITexture backdroptexture2;
    public UITexture backdroptexture3;
    public UITexture backdroptexture4;
    public UITexture backdroptexture5;
    public UITexture jinzhitexture2;
    public UITexture jinzhitexture3;
    public UITexture jinzhitexture4;
    public UITexture jinzhitexture5;
    public UIButton closeBtn;
    public UIButton RecipesBtn;
    public GameObject EffectFang;
    public GameObject EffectQuan;
    public GameObject explosionParent;

    private GameObject EffectExplosion;
    private GameObject EffectExplosion2;

    /// <summary>
    /// Cell size in pixels used by InitEquipmentComBin to lay items out six per row.
    /// </summary>
    private static readonly int Width = 104;
    private static readonly int Height = 104;
    public int EquipmentID;
    private int EquipIndex;
    public int EquipInfoID;
    public int InfoID;
    public int UpQualityUID;
    private string strRes;
    private string RequipRes;
    /// <summary>
    /// Recipe row copied from Game.EquipmentMgr.LineRow by EquipCraft; CraftEquipMaterial and
    /// InitSilverGold read it, and null means no recipe is selected.
    /// </summary>
    private ExlRow Line; 
    /// <summary>
    /// Chooses the request sent by the craft buttons: true sends an advance for EquipmentID, false
    /// a combine for InfoID.
    /// </summary>
    public bool Isupgrade;
    /// <summary>
    /// Stays true until the end of the first OnEnable, so the guide call there only happens on
    /// later enables.
    /// </summary>
    private bool ifFristin = true;

    private GameObject EquipItemListStr;

    /// <summary>
    /// Quality read from the forge queue arguments in InitMaterial; it picks the slot backgrounds
    /// and overrides UpQualityUID in ClickInfo when nonzero.
    /// </summary>
    private int Quality;

    public bool ifForge;
    /// <summary>
    /// Forging queue entry found by CheakQueueTime; InitMaterial reads its argument list.
    /// </summary>
    private PBQueueTimeInfo Equipinfo;

    void Awake()
    {
        ifForge = false;
        EffectFang.SetActive(false);
        EffectQuan.SetActive(true);
        
        
        // Both effect prefabs are loaded once here; CheakQueueTime and ClickNowCraft add copies of
        // them under explosionParent.
        EffectExplosion = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentSmallEffect") as GameObject;
        EffectExplosion2 = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentLongEffect") as GameObject;

        YinBiCount.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
        
        SetLabBtnState();


        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;        
        NGUITools.AddChild(gameObject, obj).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3223), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"), true);

        // Template instantiated once per listed equipment in InitEquipmentComBin.
        EquipItemListStr = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipItemList") as GameObject;
    }

    private void OnEnable()
    {
        // Each subscription is removed in OnDisable, so a hidden panel does not rebuild on
        // equipment or queue events.
        Game.Instance.EquipmentAdd += AddEquipMethod;
        Game.Instance.EquipmentDelete += EquipmentDelete;
        Game.Instance.EquipmentUpdate += UpdateEquipMent;
        Game.Instance.QueueTimeUpdate += QueueTimeUpdate;
        Game.Instance.QueueTimeFinish += QueueFinish;

        // Order matters: EquipCraft must run before CraftEquipMaterial and InitSilverGold because
        // it loads Line, and CheakQueueTime runs last so a running forge replaces the slot images
        // set from the recipe.
        InitEquipmentComBin();
        EquipCraft();
        CraftEquipMaterial();
        InitSilverGold();
        CheakQueueTime();

        if (UIGuideMgr.gettype() && !ifFristin)
        {
            Game.C2CGuide();
        }

        if (ifFristin)
        {
            ifFristin = false;
        }
    }

    private void OnDisable()
    {
        Game.Instance.EquipmentAdd -= AddEquipMethod;
        Game.Instance.EquipmentUpdate -= UpdateEquipMent;
        Game.Instance.EquipmentDelete -= EquipmentDelete;
        Game.Instance.QueueTimeUpdate -= QueueTimeUpdate;
        Game.Instance.QueueTimeFinish -= QueueFinish;
    }

    /// <summary>
    /// Any queue change refreshes the silver label and rechecks for a forging queue.
    /// </summary>
    void QueueTimeUpdate(PBQueueTimeInfo qInfo)
    {
        YinBiCount.text = GameCoinUtil.CoinFormat(Game.LocalResMgr.GetLocalSilver());
        CheakQueueTime();
    }

    /// <summary>
    /// Each QUEUE_FORGING entry found sets the forge state, loads the slots from its arguments,
    /// adds a long effect under explosionParent and disables the close button; QueueFinish removes
    /// those effects.
    /// </summary>
    void CheakQueueTime()
    {
        foreach (var info in Game.QueTimeMgr.QueueTimeList)
        {
            if (info.type == (int)QueueTimeType.QUEUE_FORGING)
            {
                ifForge = true;
                Equipinfo = info;
                InitMaterial();
                NGUITools.AddChild(explosionParent, EffectExplosion2);
                DealButtons(ifForge);
            }
        }
    }

    /// <summary>
    /// Only the forging queue ends the forge state here: effects are cleared, close is re-enabled
    /// and the slots and labels are reset through ClickEliminate.
    /// </summary>
    void QueueFinish(QueueTimeType type)
    {
        if (type == QueueTimeType.QUEUE_FORGING)
        {
            ifForge = false;
            NGUITools.ClearChildren(explosionParent.transform, false);
            DealButtons(ifForge);
            ClickEliminate();
        }
    }

    /// <summary>
    /// Close is disabled exactly while isForge is true.
    /// </summary>
    void DealButtons(bool isForge)
    {
        if (isForge)
        {
            closeBtn.isEnabled = false;
        }
        else
        {
            closeBtn.isEnabled = true;
        }
    }

    /// <summary>
    /// Add, delete and update events all rebuild the whole grid instead of changing a single entry.
    /// </summary>
    void AddEquipMethod(PBItem Equip)
    {
        InitEquipmentComBin();
    }

    void EquipmentDelete(int EquipId)
    {
        InitEquipmentComBin();
    }

    void UpdateEquipMent(PBItem Equip)
    {
        InitEquipmentComBin();
    }

    /// <summary>
    /// Takes the selection left on Game.EquipmentMgr and then clears those manager fields, so the
    /// next enable does not apply it again. A non-null IconRes shows the item icon, sets Isupgrade
    /// false so the craft buttons send a combine, and sets UpQualityUID to 1.
    /// </summary>
    private void EquipCraft()     
    {
        InfoID = Game.EquipmentMgr.EquipInfoID;
        Line = Game.EquipmentMgr.LineRow;
        strRes = Game.EquipmentMgr.IconRes;
        RequipRes = strRes;
        EquipInfoID = Game.EquipmentMgr.EquipInfoID;

        if (strRes != null)
        {
            backdroptexture1.mainTexture = null;
            Isupgrade = false;
            UpQualityUID = 1;
            texture1.mainTexture = Resources.Load(strRes) as Texture;
            EffectFang.SetActive(true);
        }
        Game.EquipmentMgr.EquipInfoID = 0;
        Game.EquipmentMgr.LineRow = null;
        Game.EquipmentMgr.IconRes = null;
    }

    private void InitEquipmentComBin()
    {
        // The grid is emptied first, so every call rebuilds it from EquipmentList.
        NGUITools.ClearChildren(grid.transform, false);

        // Local counter that hides the EquipIndex field; it counts each entry with an Equipment
        // row, including ones later skipped for a missing LevelLimit row.
        int EquipIndex = 0;
        foreach (var Equip in Game.EquipmentMgr.EquipmentList)
        {
            PBEquipInfo eqInfo = Equip.equip_info;
            ExlRow line = ExlDataMgr.Equipment.GetRowById(eqInfo.equip_id);
            if (line != null)
            {
                GameObject Item = NGUITools.AddChild(grid, EquipItemListStr);
                // Six columns, 104 px apart: x = (i % 6) * 104 - 208 - 52 and y = (i / 6) * -104 +
                // 52. For i = 7, column 1 gives x = 104 - 260 = -156 and row 1 gives y = -104 + 52
                // = -52.
                Item.transform.localPosition = new Vector3(EquipIndex % 6 * Width - 2 * Width - 52.0f,  EquipIndex / 6 * -Height + Height / 2, 0);
                EquipIndex++;

                UIDragScrollView drag = Item.GetComponent<UIDragScrollView>();
                // Links each item to the scroll view so dragging an item scrolls the list.
                drag.scrollView = scrowview;

                EquipItemList Eqlist = Item.GetComponent<EquipItemList>();

                bool ifTrueEquip = Game.EquipmentMgr.IsContentMaterial(eqInfo.equip_id, eqInfo.quality);
                int equipQuality = eqInfo.quality;
                int nowlevel = eqInfo.level;


                ExlRow qualityLine = ExlDataMgr.LevelLimit.GetRowById(equipQuality);

                if (qualityLine == null)
                {
                    continue;
                }

                // PromoteLevel for the item's quality is the level gate: at or above it the entry
                // gets a true first flag, and the second flag is true only if IsContentMaterial
                // also passed; below it both flags are false.
                int queueLevel = (int) qualityLine.GetRowField(ExlField_LevelLimit.PromoteLevel);
                if (nowlevel >= queueLevel && ifTrueEquip != false)
                {
                    Eqlist.Init(Equip, eqInfo, true, true, this.gameObject);
                }
                else if (nowlevel >= queueLevel)
                {
                    Eqlist.Init(Equip, eqInfo, true, false, this.gameObject);
                }
                else
                {
                    Eqlist.Init(Equip, eqInfo, false, false, this.gameObject);
                }
            }
        }
        // Called after all children are added so the scroll view lays out the full set.
        scrowview.RepositionLate();
    }

    public void ClickRecipeBtn()
    {
        GameObject equipRecipeUIObj = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentRecipesUI") as GameObject;
    }
             
    /// <summary>
    /// Resets slots, labels and the selected ID, but unlike ClearEliminate leaves the manager's
    /// slot material IDs and the grid untouched.
    /// </summary>
    public void ClickEliminate()
    {
        SetImageState();
        SetLabBtnState();
        EquipInfoID = 0;
        EffectFang.SetActive(false);
    }

    /// <summary>
    /// Also zeroes the four slot material IDs on the manager, so the MaterailProperty buttons open
    /// nothing afterwards, and rebuilds the grid.
    /// </summary>
    public void ClearEliminate()
    {
        EquipInfoID = 0;
        Game.EquipmentMgr._EquipMaterialID5 = 0;
        Game.EquipmentMgr._EquipMaterialID4 = 0;
        Game.EquipmentMgr._EquipMaterialID3 = 0;
        Game.EquipmentMgr._EquipMaterialID2 = 0;
        SetImageState();
        SetLabBtnState();
        EffectFang.SetActive(false);
        InitEquipmentComBin();
    }

    /// <summary>
    /// Slot IDs are zeroed first, so a recipe whose materials lack Material rows leaves the
    /// remaining slots at 0, which OpenMateaialProperty ignores.
    /// </summary>
    private void CraftEquipMaterial()
    {
        Game.EquipmentMgr._EquipMaterialID5 = 0;
        Game.EquipmentMgr._EquipMaterialID4 = 0;
        Game.EquipmentMgr._EquipMaterialID3 = 0;
        Game.EquipmentMgr._EquipMaterialID2 = 0;

        SetImageState();
        SetLabBtnState();
        EffectFang.SetActive(false);
        if (Line != null)
        {
            texture1.gameObject.SetActive(true);
            texture2.gameObject.SetActive(true);
            texture3.gameObject.SetActive(true);
            texture4.gameObject.SetActive(true);
            texture5.gameObject.SetActive(true);
            EffectFang.SetActive(true);

            List<int> ItemList = new List<int>();

            // i takes 5, 7, 9 and 11, giving exactly four material IDs; int.Parse throws if a
            // column does not hold an integer.
            for (int i = 5; i < 12; i += 2) //材料编号;5-11    材料数量;6-12
            {
                string MaterialItem = Line.GetRowField(i).ToString();
                ItemList.Add(int.Parse(MaterialItem));    //存储所有的材料品质ID
            }

            // index counts only materials with a Material row, so a missing row moves later
            // materials into earlier slots; index 1..4 maps to texture2..5 and
            // backdroptexture2..5.
            int index = 0;

            foreach (var Item in ItemList)
            {
                ExlRow row = ExlDataMgr.Material.GetRowById(Item);
                if (row != null)
                {
                    index++;                    
                    string MaterialRes = row.GetRowField(ExlField_EquipMaterial.Res).ToString();
                    GetmaterilIcon(index, MaterialRes);               //获取材料图标    
                    // Quality 0 is passed here and SelectMaterialTone turns it into 1, so a recipe
                    // preview uses the first background for every slot.
                    SelectMaterialTone(index, Item, 0);              //获取材料品质
                }
            }
        }
    }

    /// <summary>
    /// Fills the slots from the running forge queue instead of a recipe: argument 0 is the
    /// equipment info ID, 1 the quality and 3 the level, e.g. ["1201","3","7","15"] gives
    /// EquipInfoID 1201, Quality 3 and EquipLevel 15.
    /// </summary>
    private void InitMaterial()
    {
        SetImageState();
        EffectFang.SetActive(false);
        if (Equipinfo != null)
        {
            texture1.gameObject.SetActive(true);
            texture2.gameObject.SetActive(true);
            texture3.gameObject.SetActive(true);
            texture4.gameObject.SetActive(true);
            texture5.gameObject.SetActive(true);
            EffectFang.SetActive(true);
            string ForgInfoId = null;
            List<string> qid = Equipinfo.args.values;

            // Each of these loops runs at most once and only reads its position when the argument
            // list is long enough; with an empty list ForgInfoId stays null and the int.Parse
            // calls below throw.
            for (int i = 0; i < qid.Count; i++)
            {
                ForgInfoId = qid[i];
                EquipInfoID = int.Parse(qid[i]);
                break;
            }

            for (int i = 1; i < qid.Count; i++)
            {
                Quality = int.Parse(qid[i]);
                Game.EquipmentMgr._MaterialQualityId = Quality;
                break;
            }

            for (int i = 3; i < qid.Count; i++)
            {
                Game.EquipmentMgr.EquipLevel = int.Parse(qid[i]);
                break;
            }

            //UI LEFT

            string MounthRes = ExlField_EquipMent.GetRes(int.Parse(ForgInfoId));

            texture1.mainTexture = Resources.Load(MounthRes) as Texture;

            //UI RIGHT
            ExlRow line = ExlDataMgr.EquipmentMake.GetRowById(int.Parse(ForgInfoId));

            // With no EquipmentMake row for that ID the list stays empty and no material slot is
            // filled.
            List<int> ItemList = new List<int>();
            if (line != null)
            {
                for (int i = 5; i < 12; i += 2) //材料编号;5-11    材料数量;6-12
                {
                    string MaterialItem = line.GetRowField(i).ToString();
                    ItemList.Add(int.Parse(MaterialItem));    //存储所有的材料品质ID
                }
            }

            int index = 0;
            // Counting starts at 0 so the first material lands in slot 1 (texture2).
            GetMaterialResOrQuality(index, ItemList);
        }
    }

    /// <summary>
    /// Resets both cost labels to 0 and disables both craft buttons; InitSilverGold enables them
    /// again when a recipe is loaded.
    /// </summary>
    private void SetLabBtnState()
    {
        YinBiMoneyLab.text = "0";
        JinBiMoneyLab.text = "0";
        LeftBtn.isEnabled = false;
        RightBtn.isEnabled = false;
    }         

    /// <summary>
    /// Hides every slot icon and the four jinzhi images and clears every background; callers turn
    /// icons back on only when they have data.
    /// </summary>
    private void SetImageState()
    {
        jinzhitexture2.gameObject.SetActive(false);
        jinzhitexture3.gameObject.SetActive(false);
        jinzhitexture4.gameObject.SetActive(false);
        jinzhitexture5.gameObject.SetActive(false);

        texture1.gameObject.SetActive(false);
        texture2.gameObject.SetActive(false);
        texture3.gameObject.SetActive(false);
        texture4.gameObject.SetActive(false);
        texture5.gameObject.SetActive(false);

        backdroptexture1.mainTexture = null;
        backdroptexture2.mainTexture = null;
        backdroptexture3.mainTexture = null;
        backdroptexture4.mainTexture = null;
        backdroptexture5.mainTexture = null;

    }

    /// <summary>
    /// Maps quality 1..6 to a background texture and records the slot's material ID on the manager.
    /// Quality 0 becomes 1; any other value outside 1..6 leaves resPath null. index 1..3 picks
    /// slots 2..4 and every other index, including values above 4, goes to slot 5.
    /// </summary>
    private void SelectMaterialTone(int index, int itemid, int _qualityid)
    {
        if (_qualityid == 0)
        {
            _qualityid = 1;
        }
        string resPath = null;
        switch (_qualityid)
        {
            case 1:
                resPath = "Textures/CommonIcons/DJ-ditu01";
                break;
            case 2:
                resPath = "Textures/CommonIcons/DJ-ditu02";
                break;
            case 3:
                resPath = "Textures/CommonIcons/DJ-ditu03";
                break;
            case 4:
                resPath = "Textures/CommonIcons/DJ-ditu04";
                break;
            case 5:
                resPath =  "Textures/CommonIcons/DJ-ditu05";
                break;
            case 6:
                resPath = "Textures/CommonIcons/DJ-ditu06";
                break;
        }
       
        if (index == 1)
        {
            backdroptexture2.mainTexture = Resources.Load(resPath) as Texture;    
            Game.EquipmentMgr._EquipMaterialID2 = itemid;       
        }
        else if (index == 2)
        {
            backdroptexture3.mainTexture = Resources.Load(resPath) as Texture;
            Game.EquipmentMgr._EquipMaterialID3 = itemid;  
        }
        else if (index == 3)
        {
            backdroptexture4.mainTexture = Resources.Load(resPath) as Texture;
            Game.EquipmentMgr._EquipMaterialID4 = itemid;  
        }
        else
        {
            backdroptexture5.mainTexture = Resources.Load(resPath) as Texture;
            Game.EquipmentMgr._EquipMaterialID5 = itemid;
        }
    }

    /// <summary>
    /// Sets the icon for index 1..4 on texture2..5; any other index changes nothing.
    /// </summary>
    private void GetmaterilIcon(int index, string MaterialRes)
    {
        switch (index)
        {
            case 1:
                texture2.mainTexture = Resources.Load(MaterialRes) as Texture;
                break;
            case 2:
                texture3.mainTexture = Resources.Load(MaterialRes) as Texture;
                break;
            case 3:
                texture4.mainTexture = Resources.Load(MaterialRes) as Texture;
                break;
            case 4:
                texture5.mainTexture = Resources.Load(MaterialRes) as Texture;
                break;				        
        }
    }

    /// <summary>
    /// Prices the recipe in Line and decides which buttons stay enabled.
    /// </summary>
    private void InitSilverGold()
    {
        if (Line != null)
        {
            LeftBtn.isEnabled = true;
            RightBtn.isEnabled = true;
            string silver = Line.GetRowField(ExlField_EquipMentMaking.NeedSilver).ToString();
            int costTime = (int) Line.GetRowField(ExlField_EquipMentMaking.OriginalTime);
            int buff = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue((int)BoostsEnum.ECONOMICS_FORGE_SPEED);
            // Forge-speed boost works in parts per 10000 and the result is truncated: costTime 600
            // with buff 2000 gives 600 * 10000 / 12000 = 500.
            int actTime = (int) (costTime*1.0*10000/(10000 + buff));
            YinBiMoneyLab.text = GameCoinUtil.ToQianFenHaoString(long.Parse(silver));
            // When the role lacks the silver, RightBtn is disabled and the gold price adds the
            // gold cost of the full silver amount to the time cost; in both branches LeftBtn is
            // disabled if that price exceeds the role's gold.
            if (int.Parse(silver) > Game.LocalResMgr.GetLocalSilver())
            {
                RightBtn.isEnabled = false;
                JinBiMoneyLab.text = (ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, actTime) + ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, int.Parse(silver))).ToString();
                if (int.Parse(JinBiMoneyLab.text) > Game.Instance.ClientRoleInfo.gold)
                {
                    LeftBtn.isEnabled = false;
                }
            }
            else
            {
                JinBiMoneyLab.text = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, actTime).ToString();

                if (int.Parse(JinBiMoneyLab.text) > Game.Instance.ClientRoleInfo.gold)
                {
                    LeftBtn.isEnabled = false;
                }
            }
        }
    }

    /// <summary>
    /// Unlike CraftEquipMaterial, every ID advances index and its Material row is used directly, so
    /// each ID must have a row; the background comes from Quality set in InitMaterial.
    /// </summary>
    private void GetMaterialResOrQuality(int index, List<int> ItemList)
    {
        for (int i = 0; i < ItemList.Count; i++)
        {
            ExlRow lines = ExlDataMgr.Material.GetRowById(ItemList[i]);
            string MaterialId = lines.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            index++;
            string MaterialRes = lines.GetRowField(ExlField_EquipMaterial.Res).ToString();
            GetmaterilIcon(index, MaterialRes);               //获取材料图标
            SelectMaterialTone(index, ItemList[i], Quality);              //获取材料品质
        }
    }
    
    /// <summary>
    /// Does nothing until a selection or forge queue has set EquipInfoID; a nonzero Quality from
    /// the forge queue replaces UpQualityUID, otherwise the current UpQualityUID is sent.
    /// </summary>
    public void ClickInfo()
    {
        if (EquipInfoID != 0)
        {
            if (Quality != 0)
            {
                UpQualityUID = Quality;
            }


            GameObject uiObj = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentInforMation") as GameObject;
            GameObject item = NGUITools.AddChild(this.gameObject, uiObj);
            EquipMentInforMation obj = item.GetComponent<EquipMentInforMation>();
            obj.InitEquipMentInforMation(EquipInfoID, Game.EquipmentMgr.EquipLevel, UpQualityUID);
        }
    }

    /// <summary>
    /// Sends the request with a second argument of 0 (ClickNowCraft sends 1), then resets the
    /// buttons and cost labels at once while keeping the slot images.
    /// </summary>
    public void ClickNormalCraft()
    {
        if (Isupgrade)
        {
            GameSendMsg.C2SEquipmentAdvance(EquipmentID,0);
        }
        else
        {
            GameSendMsg.SendC2S_EQUIP_CONBINE(InfoID,0);
        }

        LeftBtn.isEnabled = false;
        RightBtn.isEnabled = false;
        JinBiMoneyLab.text = "0";
        YinBiMoneyLab.text = "0";
        AudioClip DJaudio = GameAssetCache.LoadAudioClip("Musics/buidmusic/tiejiangpu");
        BackSoundMgr.Instance.SoundRes.PlayOneShot(DJaudio);
    }

    /// <summary>
    /// Sends mode 1, adds the short effect under explosionParent and clears the slots immediately
    /// through ClickEliminate.
    /// </summary>
    public void ClickNowCraft()
    {
        if (Isupgrade)
        {
            GameSendMsg.C2SEquipmentAdvance(EquipmentID,1);
        }
        else
        {
            GameSendMsg.SendC2S_EQUIP_CONBINE(InfoID,1);
        }

        NGUITools.AddChild(explosionParent, EffectExplosion);
        AudioClip DJaudio = GameAssetCache.LoadAudioClip("Musics/buidmusic/tiejiangpu");
        BackSoundMgr.Instance.SoundRes.PlayOneShot(DJaudio);
              
        
        ClickEliminate();
    }

    public void ClickMoreInformation()
    {
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(3216), ExlDataMgr.GetText(3214));
    }  

    /// <summary>
    /// Buttons 1..4 read manager slots 2..5, matching the index offset used in SelectMaterialTone.
    /// </summary>
    public void MaterailProperty1()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID2);
    }
    public void MaterailProperty2()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID3);
    }
    public void MaterailProperty3()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID4);
    }
    public void MaterailProperty4()
    {
        OpenMateaialProperty(Game.EquipmentMgr._EquipMaterialID5);
    }

    /// <summary>
    /// The click sound plays even for an empty slot, but ID 0 opens nothing. A missing Material row
    /// still opens the window with a null name and description, and the window receives the
    /// manager's _MaterialQualityId set from the forge queue.
    /// </summary>
    private void OpenMateaialProperty(int _materialID)
    {
        AudioClip DJaudio = GameAssetCache.LoadAudioClip("MusicClient/anniu01");
        BackSoundMgr.Instance.SoundRes.PlayOneShot(DJaudio);
        if (_materialID != 0)
        {
            ExlRow line = ExlDataMgr.Material.GetRowById(_materialID);
            string Describe = null;
            string MaterialName = null;
            if (line != null)
            {

                Describe = line.GetRowField(ExlField_EquipMaterial.Describe).ToString();
                MaterialName = line.GetRowField(ExlField_EquipMaterial.Name).ToString();
            }
            ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation", 0);
            if(obj == null)
            {
                return;
            }
            GemMateralInformation jewel = (GemMateralInformation)obj;
            jewel.Init(_materialID, ExlDataMgr.GetText(3233), MaterialName, Describe, Game.EquipmentMgr._MaterialQualityId);
        }
    }
}
