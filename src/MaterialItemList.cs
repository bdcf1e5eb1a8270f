/*
 * Fills a grid with the silver cost and material entries of the recipe row held by
 * EquipMentMakingUI.LineRow when this component wakes. Init lists the recipe's four material IDs
 * and shows exact owned matches from EquipmentMakingList first. GetMaterial then lets an owned
 * material with the same MaterialID and a higher MaterialLevel stand in for a remaining entry, and
 * whatever is still unmatched is shown through InitMaterial. CraftBtn is only set by GetMaterial,
 * which runs only when some entry has no exact match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class MaterialItemList : MonoBehaviour
{
    public GameObject grid;

    public UIButton CraftBtn;

    private GameObject EquipMnetMaterialStr;

    private ExlRow Line;

    private GameObject obj;

    void Awake()
    {
        // Read once here, so EquipMentMakingUI.LineRow must be set before this component wakes.
        Line = EquipMentMakingUI.LineRow;

        EquipMnetMaterialStr = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentItemUI") as GameObject;

        Init();
    }


    public void Init()
    {
        int MaterialIndex = 0;

        // Field 13 is shown through InitSilver as the first grid entry.
        string silver = Line.GetRowField(13).ToString();
        obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
        EquipMentItemUI ss = obj.GetComponent<EquipMentItemUI>();

        ss.InitSilver(silver);

        List<int> ItemList = new List<int>();

        for (int i = 5; i < 12; i += 2) //材料编号;5-11    材料数量;6-12
        {
            string MaterialItem = Line.GetRowField(i).ToString();
            ItemList.Add(int.Parse(MaterialItem));    //存储所有的材料品质ID
        }
        
        // An exact match removes that ID from ItemList, so a repeated recipe ID needs one owned
        // item per copy; MaterialIndex counts a match even when its Material row is missing.
        foreach (var MaterialRes in Game.EquipmentMgr.EquipmentMakingList)
        {
            if (ItemList.Contains(MaterialRes.item_id))
            {
                MaterialIndex++;               
                ItemList.Remove(MaterialRes.item_id);

                ExlRow Materiline = ExlDataMgr.Material.GetRowById(MaterialRes.item_id);

                if (Materiline != null)
                {
                    obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                    EquipMentItemUI ss1 = obj.GetComponent<EquipMentItemUI>();
                    ss1.Init(Materiline);
                }
            }

        }

        // GetMaterial removes substituted IDs from this same list.
        if (ItemList.Count != 0)
        {
            GetMaterial(ItemList, MaterialIndex);
        }

        // After the exact and substitute passes, this loop shows only the materials still
        // unmatched; with four exact matches nothing remains.
        if (MaterialIndex < 4)
        {
            for (int i = 0; i < ItemList.Count; i++)
            {
                ExlRow Materiline = ExlDataMgr.Material.GetRowById(ItemList[i]);
                if (Materiline != null)
                {
                    obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                    EquipMentItemUI ss1 = obj.GetComponent<EquipMentItemUI>();
                    ss1.InitMaterial(Materiline);
                }
            }
        }
    }

    /// <summary>
    /// For each owned material, the first remaining entry with the same MaterialID and a lower
    /// level counts as a substitute; it is removed and shown only while index stays at or below 4.
    /// Example: starting at index 2, two substitutions reach 4 and enable CraftBtn.
    /// </summary>
    private void GetMaterial(List<int> ItemList, int index)
    {
        foreach (var MaterialRes in Game.EquipmentMgr.EquipmentMakingList)
        {
            ExlRow lineRow = ExlDataMgr.Material.GetRowById(MaterialRes.item_id);
            if (lineRow == null)
            {
                continue;
            }
            string GetMaterialId = lineRow.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
            string GetLevel1 = lineRow.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
            for (int i = 0; i < ItemList.Count; i++)
            {
                ExlRow row = ExlDataMgr.Material.GetRowById(ItemList[i]);
                if (row == null)
                {
                    continue;
                }
                string MaterialId = row.GetRowField(ExlField_EquipMaterial.MaterialID).ToString();
                string GetLevel2 = row.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
                if (GetMaterialId == MaterialId && int.Parse(GetLevel1) > int.Parse(GetLevel2))
                {
                    index++;
                    if (index <= 4)
                    {
                        ItemList.Remove(ItemList[i]);
                        obj = NGUITools.AddChild(grid, EquipMnetMaterialStr);
                        EquipMentItemUI ss1 = obj.GetComponent<EquipMentItemUI>();
                        ss1.Init(row);
                    }
                    // One owned item covers one entry only, so the scan stops after this match.
                    break;

                }
            }
        }

        // Exactly four counted materials enable crafting; any other count disables it.
        if (index == 4)
            CraftBtn.isEnabled = true;
        else
        {
            CraftBtn.isEnabled = false;
        }
    }
}
