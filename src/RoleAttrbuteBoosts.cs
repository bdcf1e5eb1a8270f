/*
 * Builds a fixed list of boost rows once, in Start, for a standalone boosts panel under a small
 * common title bar. Each RoleBoosts row whose If_Show is exactly 1 gets a new row object with its
 * drag scrolling bound to the scroll view on BoostsParents' parent. The counter i sets both the
 * two-digit name suffix and the stripe parity. Rows are created each time and never pooled.
 */
using UnityEngine;

public class RoleAttrbuteBoosts : MonoBehaviour {
    public GameObject BoostsParents;
    void Awake()
    {
        GameObject obj = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
        GameObject title = NGUITools.AddChild(gameObject, obj);
        title.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1556), 0, false);
    }

	void Start () {
        InitRoleAttrbuteBoosts();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void InitRoleAttrbuteBoosts() {
        // The prefab is loaded once here and instantiated for every shown row.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/RoleAttrbutePrefab/RoleAttrbuteList", false, true) as GameObject;
        int i = 1;
        for (int index = 0; index <= ExlDataMgr.RoleBoosts.GetRowCount(); index++)
        {
            ExlRow row = ExlDataMgr.RoleBoosts.GetRowByIndex(index);
            if (row != null)
            {
                int ifshow = (int)row.GetRowField(ExlField_RoleBoosts.If_Show);
                if (ifshow == 1)
                {
                    int boostType = (int)row.GetRowField(ExlField_RoleBoosts.BoostType);
                    GameObject go = NGUITools.AddChild(BoostsParents, prefab);
                    go.name = "Boosts" + boostType.ToString() + string.Format("{0:d2}", i);
                    UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
                    // BoostsParents' parent must carry the UIScrollView, otherwise dragging a row
                    // cannot scroll the list.
                    dragScrollView.scrollView = BoostsParents.transform.parent.gameObject.GetComponent<UIScrollView>();
                    RoleAttrbuteList attli = go.GetComponent<RoleAttrbuteList>();
                    attli.InitRoleAttrbuteList(row, i, 2);
                    i++;
                }
            }
        }
        BoostsParents.gameObject.GetComponent<UITable>().Reposition();
	}
}
