/*
 * Builds one entry in the equipment crafting list and, when clicked, fills the shared
 * EquipmentComBinUI panel with that equipment's upgrade recipe. Init stores the equipment's
 * texture, ids and info and picks a glow effect. ClickRadioBtn takes the panel from the object
 * passed to Init and calls ShowEquipMentmaterial. That method reads the EquipmentPromote table and
 * matches its four required materials against Game.EquipmentMgr.EquipmentMakingList. Owned
 * materials go into panel slots 2 to 5 through SelectMaterialTone and missing ones through
 * GetMaterialToneGray. The chosen material ids, target quality and level are written onto the
 * panel and into the global Game.EquipmentMgr.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// 装备打造界面装备物品是否能够进行升级的具体实现列表，也包括进入装备打造界面时候的界面绑定
/// </summary>
public class EquipItemList : MonoBehaviour
{
    /// <summary>
    /// 装备的贴图
    /// </summary>
    public UITexture EquipmentTex;

    /// <summary>
    /// 是否可以进行强化的特效对象
    /// </summary>
    public GameObject Effect;

    /// <summary>
    /// 装备背景图
    /// </summary>
    public UITexture BackTexture;

    /// <summary>
    /// 装备是否被装备图标
    /// </summary>
    public UISprite DuiHaoSpr;

    /// <summary>
    /// 装备等级
    /// </summary>
    public UILabel lvLab;


    /// <summary>
    /// 当前界面的界面组对象
    /// </summary>
    GameObject EquipmentComBin;

    /// <summary>
    /// 当前显示的装备id
    /// </summary>
    int equipId;

    /// <summary>
    /// 装备的id
    /// </summary>
    int UpID;

    /// <summary>
    /// 装备贴图
    /// </summary>
    Texture texture;


    /// <summary>
    /// 为装备是否可以升级
    /// </summary>
    bool ifcanimprove;

    /// <summary>
    /// 装备的基本信息
    /// </summary>
    PBEquipInfo EquipInfoBackDrop;


    /// <summary>
    /// 装备界面组件对象
    /// </summary>
    EquipmentComBinUI CraftComBinUI;


    //在5个素材里往后跳的计数器
    int NextCount;

    //装备针对的物品阶级
    int qualityID;


    /// <summary>
    /// Required material ids from the matched promote rows that no owned item covers yet. It is
    /// cleared on each click and filled again by ShowEquipMentmaterial, so whatever is left at the
    /// end is drawn as missing.
    /// </summary>
    List<int> MaterialIDList = new List<int>();

    /// <summary>
    /// 特效节点
    /// </summary>
    private GameObject Effect1;

    /// <summary>
    /// Effect1 and Effect2 are prefabs loaded in Awake. Init adds Effect2 under Effect when the
    /// item can be upgraded outside the content state, and Effect1 when it can be upgraded inside
    /// it.
    /// </summary>
    private GameObject Effect2;

    /// <summary>
    /// Same component as CraftComBinUI. Both are set from EquipmentComBin on each click, so
    /// ShowEquipMentmaterial, SetInitial and the slot helpers only work after ClickRadioBtn has
    /// assigned them.
    /// </summary>
    private EquipmentComBinUI equipmentcombinui;

    private void Awake()
    {
        Effect1 = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentEffect1",false,true,true);
        Effect2 = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipmentEffect2", false, true, true);
    }

    /// <summary>
    /// 设置装备种类
    /// </summary>
    public void Init(PBItem equipMent,PBEquipInfo EquipInfo,bool ifCanInpriove,bool IsContentState,GameObject obj = null )
    {
        // Stored before the quality check at the end of Init, which can still force it to false.
        ifcanimprove = ifCanInpriove;

        // The children under Effect are replaced only when the item can be upgraded; otherwise
        // whatever was there stays. Example: true with IsContentState false adds Effect2, true
        // with true adds Effect1.
        if (ifCanInpriove && !IsContentState)
        {
            //可以强化状态
            NGUITools.ClearChildren(Effect.transform, false);
            NGUITools.AddChild(Effect, Effect2);
        }
        else if(ifCanInpriove)
        {//可以穿戴状态
            if (IsContentState)
            {
                NGUITools.ClearChildren(Effect.transform, false);
                NGUITools.AddChild(Effect, Effect1);
            }
                
        }

       

        EquipmentComBin = obj;
        EquipmentTex.mainTexture = Resources.Load(ExlField_EquipMent.GetRes(EquipInfo.equip_id)) as Texture;
        // The check mark shows only when EquipmentMgr.EquipmentCheck accepts this item id.
        if (Game.EquipmentMgr.EquipmentCheck(equipMent.item_id))
        {
            DuiHaoSpr.gameObject.SetActive(true);
        }
        else
        {
            DuiHaoSpr.gameObject.SetActive(false);
        }
        // Localized text 2000173 followed by the level number.
        lvLab.text = ExlDataMgr.GetText(2000173) + EquipInfo.level.ToString();

        // Cached so ShowEquipMentmaterial can show the equipment itself in slot 1.
        texture = EquipmentTex.mainTexture;
        equipId = EquipInfo.equip_id;
        UpID = equipMent.item_id;
        EquipInfoBackDrop = EquipInfo;

        // Quality 6 is the highest value this code maps. Such an entry is never treated as
        // upgradable and its effect is hidden, whatever the caller passed, so ClickRadioBtn takes
        // its reset path.
        if(EquipInfo.quality == 6)
        {
            ifcanimprove = false;
            Effect.SetActive(false);
        }

    }


    //装备点击界面
    void ClickRadioBtn()
    {
      
        //=====================================
        //添加音效
        AudioClip buttonSound = GameAssetCache.LoadAudioClip("MusicClient/anniu01", false, true, true);
        // The sound plays on every click, even when no panel object was given or forging is under
        // way.
        BackSoundMgr.Instance.SoundRes.PlayOneShot(buttonSound);
        //======================================

        if (EquipmentComBin != null)
        {

            // Cleared here because ShowEquipMentmaterial appends four ids for each matching row.
            if(MaterialIDList.Count != 0)
            {
                MaterialIDList.Clear();
            }


            equipmentcombinui = EquipmentComBin.GetComponent<EquipmentComBinUI>();

            CraftComBinUI = equipmentcombinui;

            // While the panel's ifForge is set, the click changes nothing on the panel.
            if (equipmentcombinui.ifForge)
            {
                return;
            }

            // Both paths draw the recipe. With false, ShowEquipMentmaterial disables both buttons
            // at its end.
            if (ifcanimprove)
            {
                ShowEquipMentmaterial(true);
            }
            else
            {
                if (EquipInfoBackDrop.quality == 6)
                {
                    // For quality 6 the slots, costs and stored material ids are first reset, then
                    // ShowEquipMentmaterial redraws slot 1 and any recipe it finds.
                    SetInitial();
                    ShowEquipMentmaterial(false);
                }
                else
                {
                    ShowEquipMentmaterial(false);
                }

                // EffectFang, switched on inside ShowEquipMentmaterial, is turned off again for
                // entries that cannot be upgraded.
                equipmentcombinui.EffectFang.SetActive(false);

            }

        }
    }



    void SetInitial()
    {
        // Returns the panel to an empty recipe: the manager's material ids 2 to 5 are set to 0,
        // all five icons are cleared, both cost labels read "0" and both buttons are disabled.
        Game.EquipmentMgr._EquipMaterialID2 = 0;
        Game.EquipmentMgr._EquipMaterialID3 = 0;
        Game.EquipmentMgr._EquipMaterialID4 = 0;
        Game.EquipmentMgr._EquipMaterialID5 = 0;

        equipmentcombinui.texture1.mainTexture = null;
        equipmentcombinui.texture2.mainTexture = null;
        equipmentcombinui.texture3.mainTexture = null;
        equipmentcombinui.texture4.mainTexture = null;
        equipmentcombinui.texture5.mainTexture = null;

        equipmentcombinui.JinBiMoneyLab.text = "0";
        equipmentcombinui.YinBiMoneyLab.text = "0";
        equipmentcombinui.LeftBtn.isEnabled = false;
        equipmentcombinui.RightBtn.isEnabled = false;
    }


    /// <summary>
    /// 根据物品的id判断物品的品质，返回道具背景贴图
    /// </summary>
    /// <param name="itemid"></param>
    /// <returns></returns>
    string ShowImageByQuality(int itemid)
    {
        // If the item row exists, its own quality is replaced by qualityID, so the background
        // follows the target quality set in ShowEquipMentmaterial. Example: an item of quality 2
        // with qualityID 4 gets the 04 background. With no row the quality stays 0, no case
        // matches, and null is returned.
        int itemQquality = 0;
        ExlRow line = ExlDataMgr.Item.GetRowById(itemid);
        if (line != null)
        {
            itemQquality = (int)line.GetRowField(ExlField_Item.ItemQuality);
            if (itemQquality != qualityID)
            {
                itemQquality = qualityID;
            }
        }

        string BackTextureName = null;
        switch (itemQquality)
        {
            case 1:

                BackTextureName = "Textures/CommonIcons/DJ-ditu01";

                break;
            case 2:

                BackTextureName = "Textures/CommonIcons/DJ-ditu02";

                break;
            case 3:

                BackTextureName = "Textures/CommonIcons/DJ-ditu03";

                break;
            case 4:

                BackTextureName = "Textures/CommonIcons/DJ-ditu04";

                break;
            case 5:

                BackTextureName = "Textures/CommonIcons/DJ-ditu05";

                break;
            case 6:

                BackTextureName = "Textures/CommonIcons/DJ-ditu06";

                break;
        }
        return BackTextureName;

    }
    /// <summary>
    /// 设置不够的装备药水材料
    /// </summary>
    /// <param name="NextIndex"></param>
    /// <param name="ItemID"></param>

    void GetMaterialToneGray(int NextIndex, int ItemID)
    {

        // Places one missing material into the rightmost free slots. NextIndex is the number of
        // missing ids, and NextCount (reset to 1 by ShowEquipMentmaterial) steps through them.
        // With 2 missing, the first call fills slot 4 and the second fills slot 5; with 3 missing,
        // slots 3, 4 and 5; with 4 or more, slots 2 to 5. Each filled slot also shows its
        // jinzhitexture overlay.
        string BackTextureName = ShowImageByQuality(ItemID);
        ExlRow line = ExlDataMgr.Material.GetRowById(ItemID);
        // An id with no Material row returns before NextCount advances, so the next missing id
        // takes that slot.
        if (line == null)
        {
            return;
        }

        // A single missing material always goes to slot 5 and leaves NextCount unchanged.
        if (NextIndex == 1)
        {
            Game.EquipmentMgr._EquipMaterialID5 = ItemID;

            CraftComBinUI.backdroptexture5.mainTexture = Resources.Load(BackTextureName) as Texture;
            CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
            CraftComBinUI.texture5.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;

        }
        else if (NextIndex == 2)
        {
            // The loop starts at NextCount and breaks on its first matching index, so each call
            // fills exactly one slot.
            for (int index = NextCount; index <= NextIndex; index++)
            {
                if (index == 1)
                {
                    Game.EquipmentMgr._EquipMaterialID4 = ItemID;

                    CraftComBinUI.backdroptexture4.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
                    CraftComBinUI.texture4.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
                else if (index == 2)
                {
                    Game.EquipmentMgr._EquipMaterialID5 = ItemID;

                    CraftComBinUI.backdroptexture5.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
                    CraftComBinUI.texture5.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
            }
        }
        else if (NextIndex == 3)
        {
            for (int index = NextCount; index <= NextIndex; index++)
            {
                if (index == 1)
                {
                    Game.EquipmentMgr._EquipMaterialID3 = ItemID;

                    CraftComBinUI.backdroptexture3.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture3.gameObject.SetActive(true);
                    CraftComBinUI.texture3.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;

                    NextCount++;
                    break;
                }
                else if (index == 2)
                {
                    Game.EquipmentMgr._EquipMaterialID4 = ItemID;

                    CraftComBinUI.backdroptexture4.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
                    CraftComBinUI.texture4.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
                else if (index == 3)
                {
                    Game.EquipmentMgr._EquipMaterialID5 = ItemID;

                    CraftComBinUI.backdroptexture5.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
                    CraftComBinUI.texture5.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;

                    NextCount++;
                    break;
                }



            }
        }
        else
        {
            for (int index = NextCount; index <= NextIndex; index++)
            {
                if (index == 1)
                {
                    Game.EquipmentMgr._EquipMaterialID2 = ItemID;

                    CraftComBinUI.backdroptexture2.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture2.gameObject.SetActive(true);
                    CraftComBinUI.texture2.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;

                    NextCount++;
                    break;
                }
                else if (index == 2)
                {
                    Game.EquipmentMgr._EquipMaterialID3 = ItemID;

                    CraftComBinUI.backdroptexture3.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture3.gameObject.SetActive(true);
                    CraftComBinUI.texture3.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
                else if (index == 3)
                {
                    Game.EquipmentMgr._EquipMaterialID4 = ItemID;
                    CraftComBinUI.backdroptexture4.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture4.gameObject.SetActive(true);
                    CraftComBinUI.texture4.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
                else
                {
                    // Index 4 and above land here, so every further call maps to slot 5.
                    Game.EquipmentMgr._EquipMaterialID5 = ItemID;

                    CraftComBinUI.backdroptexture5.mainTexture = Resources.Load(BackTextureName) as Texture;
                    CraftComBinUI.jinzhitexture5.gameObject.SetActive(true);
                    CraftComBinUI.texture5.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
                    NextCount++;
                    break;
                }
  
            }

        }

    }


    /// <summary>
    /// 设置装备足够的装备药水材料
    /// </summary>
    /// <param name="index"></param>
    /// <param name="itemid"></param>

    void SelectMaterialTone(int index, int itemid)
    {
        // Places a covered material. index is the running count of covered materials: 1 goes to
        // slot 2, 2 to slot 3, 3 to slot 4, and 4 or more to slot 5. The id is recorded in the
        // manager. No overlay is shown, since ShowEquipMentmaterial hid them all beforehand.
        string BackTextureName = ShowImageByQuality(itemid);

        ExlRow line = ExlDataMgr.Material.GetRowById(itemid);


        if (index == 1)
        {

            CraftComBinUI.backdroptexture2.mainTexture = Resources.Load(BackTextureName) as Texture;
            CraftComBinUI.texture2.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
            Game.EquipmentMgr._EquipMaterialID2 = itemid;
        }
        else if (index == 2)
        {
      

            CraftComBinUI.backdroptexture3.mainTexture = Resources.Load(BackTextureName) as Texture;
            CraftComBinUI.texture3.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
            Game.EquipmentMgr._EquipMaterialID3 = itemid;
        }
        else if (index == 3)
        {

            CraftComBinUI.backdroptexture4.mainTexture = Resources.Load(BackTextureName) as Texture;
            CraftComBinUI.texture4.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
            Game.EquipmentMgr._EquipMaterialID4 = itemid;
        }
        else
        {

            CraftComBinUI.backdroptexture5.mainTexture = Resources.Load(BackTextureName) as Texture;
            CraftComBinUI.texture5.mainTexture = Resources.Load(line.GetRowField(ExlField_Material.Res).ToString()) as Texture;
            Game.EquipmentMgr._EquipMaterialID5 = itemid;

        }

    }




    /// <summary>
    /// 获取装备需要的药水材料，
    /// </summary>
    /// <param name="upgradeState"></param>
    void ShowEquipMentmaterial(bool upgradeState)
    {
        // Reset so GetMaterialToneGray starts at the first of the missing slots.
        NextCount = 1;

        // Overlays and backgrounds are reset here. Slot icons 2 to 5 and the manager's material
        // ids are not cleared; they are only overwritten by what follows.
        equipmentcombinui.jinzhitexture2.gameObject.SetActive(false);
        equipmentcombinui.jinzhitexture3.gameObject.SetActive(false);
        equipmentcombinui.jinzhitexture4.gameObject.SetActive(false);
        equipmentcombinui.jinzhitexture5.gameObject.SetActive(false);

        equipmentcombinui.backdroptexture1.mainTexture = null;
        equipmentcombinui.backdroptexture2.mainTexture = null;
        equipmentcombinui.backdroptexture3.mainTexture = null;
        equipmentcombinui.backdroptexture4.mainTexture = null;
        equipmentcombinui.backdroptexture5.mainTexture = null;

        equipmentcombinui.EffectFang.SetActive(true);

        equipmentcombinui.texture1.gameObject.SetActive(true);
        equipmentcombinui.texture2.gameObject.SetActive(true);
        equipmentcombinui.texture3.gameObject.SetActive(true);
        equipmentcombinui.texture4.gameObject.SetActive(true);
        equipmentcombinui.texture5.gameObject.SetActive(true);



        // Slot 1 always shows the equipment itself.
        equipmentcombinui.texture1.mainTexture = texture;




        //由装备的品质判断显示什么品质的材料

        if (EquipInfoBackDrop.quality < 6)
        {
            // The target quality is one above the current one, capped at 6: quality 3 gives 4,
            // quality 6 stays 6. It also drives the background chosen by ShowImageByQuality.
            qualityID = EquipInfoBackDrop.quality + 1;
            equipmentcombinui.UpQualityUID = qualityID;
            Game.EquipmentMgr._MaterialQualityId = qualityID;
        }
        else
        {
            qualityID = 6;
            equipmentcombinui.UpQualityUID = 6;
            Game.EquipmentMgr._MaterialQualityId = 6;
        }

        // Number of required materials covered so far. It picks the slot in SelectMaterialTone,
        // and a value of 4 means the whole recipe is covered.
        int count = 0;
        int time = ExlDataMgr.EquipmentPromote.GetRowCount();


        ExlRow tem = null;

        // Rows are scanned for the current equipId at the current quality. If several rows match,
        // MaterialIDList and count carry over between them.
        for (int index = 0; index < time; index++)
        {
            tem = ExlDataMgr.EquipmentPromote.GetRowByIndex(index);
            if ((int)tem.GetRowField(ExlField_EquipMentPromote.EquipID) == equipId && (int)tem.GetRowField(ExlField_EquipMentPromote.NeedQuality) == EquipInfoBackDrop.quality)
            {

                int itemid1 = (int)tem.GetRowField(ExlField_EquipMentPromote.MaterialID_1);
                int itemid2 = (int)tem.GetRowField(ExlField_EquipMentPromote.MaterialID_2);
                int itemid3 = (int)tem.GetRowField(ExlField_EquipMentPromote.MaterialID_3);
                int itemid4 = (int)tem.GetRowField(ExlField_EquipMentPromote.MaterialID_4);
                MaterialIDList.Add(itemid1);
                MaterialIDList.Add(itemid2);
                MaterialIDList.Add(itemid3);
                MaterialIDList.Add(itemid4);

                //遍历玩家背包里面的装备材料信息
                foreach (PBItem tempitem in Game.EquipmentMgr.EquipmentMakingList)
                {
                    // First pass: exact id matches. Each hit removes one occurrence, so one owned
                    // item covers one entry.
                    if (MaterialIDList.Contains(tempitem.item_id))
                    {
                        count++;
                        MaterialIDList.Remove(tempitem.item_id);
                        SelectMaterialTone(count, tempitem.item_id);
                    }
                }

                // Second pass runs only for entries the exact match left uncovered.
                if (MaterialIDList.Count != 0)
                {
                    //对标签进行判断，判断相同类型的材料
                    foreach (PBItem tempitem in Game.EquipmentMgr.EquipmentMakingList)
                    {
                        ExlRow dline = ExlDataMgr.Material.GetRowById(tempitem.item_id);
                        if (dline == null)
                        {
                            continue;
                        }

                        // Material family and level come from the table as strings; levels are
                        // compared after int.Parse.
                        string materiaID = dline.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                        string materiaLvl = dline.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
                        for (int i = 0; i < MaterialIDList.Count; i++)
                        {
                            ExlRow itemMateriaRow = ExlDataMgr.Material.GetRowById(MaterialIDList[i]);
                            string MMaterialId = itemMateriaRow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                            string MMaterialLvl = itemMateriaRow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();

                            // An owned material of the same MaterialID with a strictly higher
                            // level substitutes for the required one. Example: required level 2
                            // and owned level 3 counts, but equal levels do not.
                            if (materiaID == MMaterialId && int.Parse(materiaLvl) > int.Parse(MMaterialLvl))
                            {
                                count++;
                                if (count <= 4)
                                {
                                    // One owned item covers one entry only, so the scan stops
                                    // after this match.
                                    MaterialIDList.Remove(MaterialIDList[i]);

                                    // The slot shows and records the required material's id, not
                                    // the owned item's.
                                    SelectMaterialTone(count, (int)itemMateriaRow.GetRowField(ExlField_EquipMaterial.ID));
                                }
                                break;
                            }
                        }
                    }
                    

                    //材料不够强化达到4个的话强化按钮无法安装
                    equipmentcombinui.LeftBtn.isEnabled = false;
                    // Any second pass leaves both buttons off, even if it covered everything; the
                    // count == 4 check below can turn them back on.
                    equipmentcombinui.RightBtn.isEnabled = false;

                }


                //遍历剩余材料的id不够的药水变成黑白
                if (MaterialIDList.Count != 0)
                {
                    // Nothing is removed inside this loop, so the same count is passed on every
                    // call and the slots land at the right end.
                    for (int i = 0; i < MaterialIDList.Count; i++)
                    {
                        GetMaterialToneGray(MaterialIDList.Count, MaterialIDList[i]);
                    }
                    equipmentcombinui.LeftBtn.isEnabled = false;
                    equipmentcombinui.RightBtn.isEnabled = false;
                }

                // Only a fully covered recipe enables the buttons and writes the cost labels;
                // otherwise the labels keep their earlier text.
                if (count == 4)
                {
                    equipmentcombinui.LeftBtn.isEnabled = true;
                    equipmentcombinui.RightBtn.isEnabled = true;

                    string it = GameCoinUtil.ToQianFenHaoString((int)tem.GetRowField(ExlField_EquipMentPromote.NeedSilver));

                    int ds = (int)tem.GetRowField(ExlField_EquipMentPromote.OriginalTime);

                    int boost = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(3);

                    // The time is shortened by boost 3: Dt = ds * 10000 / (10000 + boost),
                    // truncated. Example: 3600 with boost 2000 gives 3000, and boost 0 leaves it
                    // unchanged.
                    int Dt = (int)(((ds * 1d) * 10000) / (10000 + (boost)));

                    equipmentcombinui.YinBiMoneyLab.text = it;
                    // Without enough silver, RightBtn is disabled and the gold label adds the gold
                    // price of the full silver cost to the time price. LeftBtn is disabled if that
                    // sum exceeds the role's gold.
                    if ((int)tem.GetRowField(ExlField_EquipMentPromote.NeedSilver) > Game.LocalResMgr.GetLocalSilver())
                    {
                        equipmentcombinui.RightBtn.isEnabled = false;
                        equipmentcombinui.JinBiMoneyLab.text = GameCoinUtil.ToQianFenHaoString(ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, Dt) + ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)tem.GetRowField(ExlField_EquipMentPromote.NeedSilver)));

                        int Sum = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, Dt) + ExlField_ItemInstantCost.GetCostGold(CostTypes.SILVER, (int)tem.GetRowField(ExlField_EquipMentPromote.NeedSilver));
                        if (Sum > Game.Instance.ClientRoleInfo.gold)
                        {
                            equipmentcombinui.LeftBtn.isEnabled = false;
                        }

                    }
                    else
                    {
                        // With enough silver, the gold label shows only the time price, checked
                        // against the role's gold.
                        equipmentcombinui.JinBiMoneyLab.text = GameCoinUtil.ToQianFenHaoString(ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, Dt));
                        int Dtmoney = ExlField_ItemInstantCost.GetCostGold(CostTypes.TIME, Dt) ;
                        if (Dtmoney > Game.Instance.ClientRoleInfo.gold)
                        {
                            equipmentcombinui.LeftBtn.isEnabled = false;
                        }
                    }

                }


                // Runs after the cost checks, so a non-upgradable entry never leaves either button
                // enabled.
                if (!upgradeState)
                {
                    equipmentcombinui.LeftBtn.isEnabled = false;
                    equipmentcombinui.RightBtn.isEnabled = false;
                }

            }
        }

        // The icons are sized by MakePixelPerfect first, then material slots 2 to 5 are scaled to
        // 0.7.
        equipmentcombinui.texture1.MakePixelPerfect();
        equipmentcombinui.texture2.MakePixelPerfect();
        equipmentcombinui.texture3.MakePixelPerfect();
        equipmentcombinui.texture4.MakePixelPerfect();
        equipmentcombinui.texture5.MakePixelPerfect();

        equipmentcombinui.texture2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        equipmentcombinui.texture3.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        equipmentcombinui.texture4.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        equipmentcombinui.texture5.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);


        // These ids, the level and Isupgrade are written even when no promote row matched.
        equipmentcombinui.EquipInfoID = equipId;
        equipmentcombinui.EquipmentID = UpID;
        Game.EquipmentMgr.EquipLevel = EquipInfoBackDrop.level;
        equipmentcombinui.Isupgrade = true;

    }
}
