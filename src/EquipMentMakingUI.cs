//*************************************************************************
//	创建日期:	2017-4-27
//	文件名称:	EquipMentMakingUI.cs
//	说    明:	制造列表界面
//*************************************************************************
using UnityEngine;


/// <summary>
/// Making-list panel: InitEquipMentMaking rebuilds its title bar and adds one EquipMentMakingListUI
/// row for each equipment id whose making-table type name equals the chosen name, stacked down the
/// grid.
/// </summary>
public class EquipMentMakingUI : ComponentBase {

  
    public GameObject grid;
    GameObject EquipMentMakingListUI;
    UIScrollView sView;
    private string   EquipMentName;

    /// <summary>
    /// Overwritten on each id that has rows in both tables, so after a build they hold the last
    /// such pair, which is not necessarily a listed one.
    /// </summary>
    public static   ExlRow LineRow;
    public static   ExlRow EquipMentRow;

    private   GameObject obj;
    /// <summary>
    /// Vertical step between rows; it is negative so each row sits below the previous one.
    /// </summary>
    private  static readonly float Height = -610f;
    public void InitEquipMentMaking(string EquipmnetName) {

        EquipMentName = EquipmnetName;

     

        // The panel is kept between openings: the earlier opening's title bar and rows go first.
        NGUITools.DestroyChildren(grid.transform);
        // Destroy only takes effect at the end of the frame, so the old title bar is detached
        // first to leave this panel's hierarchy at once.
        CommonUITitleSmall earlier = GetComponentInChildren<CommonUITitleSmall>();
        if (earlier != null) {
            earlier.transform.parent = null;
            Destroy(earlier.gameObject);
        }

        GameObject treasure = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall") as GameObject;
        CommonUITitleSmall commonsUITitleSmall = NGUITools.AddChild(this.gameObject, treasure).GetComponent<CommonUITitleSmall>();
        commonsUITitleSmall.Init(ExlDataMgr.GetText(3230), ExlField_StrategyId.GetUIToStrategyId("ForgeUI"));

        EquipMentMakingListUI = GameAssetCache.LoadPrefab("Prefabs/EquipMentUI/EquipMentMakingItemListUI") as GameObject;



        int index = 0;

        // Ids without a row in both the making and equipment tables are skipped.
        for (int i = (int)net_pb.EquipInfoId.IEI_Weapond; i < 20023; ++i) {
            ExlRow agreementRow = ExlDataMgr.EquipmentMake.GetRowById(i);
            ExlRow EquipMentRow = ExlDataMgr.Equipment.GetRowById(i);

            if (agreementRow == null || EquipMentRow == null) {
                continue;
            }

            LineRow       = agreementRow;
            EquipMentMakingUI.EquipMentRow  = EquipMentRow;



            // Only rows whose EquipTypeName matches the name from the kinds list are added. index
            // counts added rows, not ids, so skipped ids leave no gaps in the column.
            if (EquipMentName == agreementRow.GetRowField(ExlField_EquipMentMaking.EquipTypeName).ToString()) {
                obj = NGUITools.AddChild(grid, EquipMentMakingListUI);
                obj.transform.localPosition = new Vector3(0, LocalPostion(index), 0);
                index = index + 1;

                 
                
                EquipMentMakingListUI equipmentMakingListUI = obj.GetComponent<EquipMentMakingListUI>();
                equipmentMakingListUI.Init(agreementRow, EquipMentRow ,i);

            }
        }
        Game.C2CGuide();
    }

    /// <summary>
    /// Row y position: index 2 gives 2 * -610 = -1220, and index 0 gives 0.
    /// </summary>
    float LocalPostion(int index) {
        float Btnpostion = 0;
        if (index == 0) {
            return Btnpostion = 0;
        }
        return Btnpostion = index * Height;
    }
}
