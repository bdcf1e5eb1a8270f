/*
 * Lists an equipment row's boosts. Awake takes the row from EquipMentMakingUI.EquipMentRow and
 * loads the item prefab, then Init adds one child under grid for each filled boost slot.
 */
using UnityEngine;

public class BootsItemList : MonoBehaviour
{
    public GameObject grid;
    private GameObject prefab;
    private ExlRow Line;
    private GameObject obj;

    void Awake()
    {
        Line = EquipMentMakingUI.EquipMentRow;

        prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentBootsAttrbuteListUI");

        Init();
    }

    public void Init()
    {
        int length = 5;
        int boostID;
        int boostNum;

        for (int i = 0; i < length; i++)
        {
            boostID = (int)Line.GetRowField(ExlField_EquipMent.BoostsID[i]);
            boostNum = (int)Line.GetRowField(ExlField_EquipMent.BoostsNUM[i]);

            // A boost ID of -1 marks an empty slot, so the five slots 0 to 4 can give anywhere
            // from zero to five children.
            if (boostID != -1)
            {
                obj = NGUITools.AddChild(grid, prefab);
                EquipMentSummaryStats list = obj.GetComponent<EquipMentSummaryStats>();
                list.InitRoleAttrbuteList(boostID, boostNum, i);
            }
        }
    }
}
