using UnityEngine;

/// <summary>
/// Table of the alliance permissions: one row per permission of the limits table (those with
/// show_1 set), its name and, for ranks 1 to 5, whether that rank has it. A row item carries a
/// label "Name" and marks "Rank1" .. "Rank5".
/// </summary>
public class AllianceViewPerTotal : ComponentBase
{
    public GameObject ListParent;
    public GameObject RowItem;
    public UIScrollView scrollview;

    public void InitViewPer()
    {
        if (ListParent == null || RowItem == null)
        {
            return;
        }
        NGUITools.ClearChildren(ListParent.transform, false);
        for (int i = 0; i < ExlDataMgr.AllianceLimit.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.AllianceLimit.GetRowByIndex(i);
            if (line == null || (int)line.GetRowField(ExlField_AllianceLimit.show_1) != 1)
            {
                continue;
            }
            GameObject row = NGUITools.AddChild(ListParent, RowItem);
            row.SetActive(true);
            UIDragScrollView drag = row.GetComponent<UIDragScrollView>();
            if (drag != null)
            {
                drag.scrollView = scrollview;
            }
            Transform name = row.transform.Find("Name");
            if (name != null)
            {
                name.GetComponent<UILabel>().text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsName).ToString());
            }
            int limitId = (int)line.GetRowField(ExlField_AllianceLimit.Limits);
            for (int rank = 1; rank <= 5; rank++)
            {
                Transform mark = row.transform.Find("Rank" + rank);
                if (mark != null)
                {
                    mark.gameObject.SetActive(ExlField_AllianceLimit.GetAllianceLimitRank(limitId, rank) > 0);
                }
            }
        }
        UIGrid grid = ListParent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }
}
