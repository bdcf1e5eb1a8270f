//*************************************************************************
//	创建日期:	2017-4-27
//	文件名称:	EquipmentComBiKindUI.cs
//	说    明:	装备类型列表界面
//*************************************************************************
using UnityEngine;
using System.Collections.Generic;



/// <summary>
/// Kind list under the forge: on Start it adds the title bar and one EquipMentRecipesListUI item
/// for each equipment id in range that has an equipment-table row.
/// </summary>
public class EquipmentComBiKindUI : MonoBehaviour {

    public GameObject grid;
    GameObject equipmentRecipesList;
    UIScrollView sView;

    
    private List<GameObject> childrenList = new List<GameObject>();

    // Use this for initialization
    void Start () {


        GameObject treasure = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        CommonUITitleSmall commonsUITitleSmall = NGUITools.AddChild(this.gameObject, treasure).GetComponent<CommonUITitleSmall>();
        commonsUITitleSmall.Init(ExlDataMgr.GetText(3229), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"));


        equipmentRecipesList = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentRecipesListUI") as GameObject;
        grid.transform.parent.GetComponent<UIScrollView>().RepositionLate();
        InitEquipmentKind();
    }

    // Update is called once per frame
    void Update () {
    
    }

    void InitEquipmentKind() {

        // Ids from IEI_Weapond up to 20005 are tried; ids without an equipment row get no item.
        for (int i = (int)net_pb.EquipInfoId.IEI_Weapond; i < 20006; i++) {
            ExlRow agreementRow = ExlDataMgr.Equipment.GetRowById(i);

            if (agreementRow != null ) {

                GameObject obj = NGUITools.AddChild(grid, equipmentRecipesList);

                // Only the first id gets the plain prefix, so in name order its item comes before
                // all "ZEquipmentList" items. d3 only pads below three digits, so 20003 gives
                // "ZEquipmentList20003".
                if (i > (int)net_pb.EquipInfoId.IEI_Weapond) {

                  
                    obj.name = "ZEquipmentList" + string.Format("{0:d3}", i);

                }
                else {
                    obj.name = "EquipmentList" + string.Format("{0:d3}", i);

                }
               



                childrenList.Add(obj);

                // Links each item's drag to the grid's parent scroll view, so dragging an item
                // scrolls the list.
                UIDragScrollView dragScrollView = obj.GetComponent<UIDragScrollView>();
                sView = grid.transform.parent.gameObject.GetComponent<UIScrollView>();
                dragScrollView.scrollView = sView;


                // Init receives the id so the item can open the making panel for that kind.
                EquipMentRecipesListUI equipmentRecipes = obj.GetComponent<EquipMentRecipesListUI>();
                equipmentRecipes.Init(agreementRow, i);



            }
        }
        // Requested again after the loop so the new items are included.
        grid.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
        Game.C2CGuide();

    }


    // 点击查看更多信息
    public void ClickMoreInformation() {
         CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(3218), ExlDataMgr.GetText(3215));

    }



}
