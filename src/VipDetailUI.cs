/*
 * Shows the VIP details for one level in a panel that slides between three positions. VIPUI holds
 * two of these and swaps them. ShowDetaiel hides all pooled VIPItemLine rows, then adds rows for
 * free time, each filled boost slot, the discount and three text lines, all read from the level's
 * VIPLimit row, and re-lays out the grid. Move sets the TweenPosition endpoints for a state from 1
 * to 4 and plays it, opening BackPanel until the tween calls MoveOver. Awake loads the row prefab
 * that GetDetailObj instantiates.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// VIP购买详情UI
/// </summary>
public class VipDetailUI : MonoBehaviour
{

    public TweenPosition Tp;
    public GameObject DetailParent;
    public UIScrollView Sv;

    private GameObject detailObj;
    private int Level;

    /// <summary>
    /// A pool of rows that are never destroyed. SetDetailFalse hides them all, and GetDetailObj
    /// reactivates them in list order before creating new ones.
    /// </summary>
    private List<VIPItemLine> DetailList = new List<VIPItemLine>();

    /// <summary>
    /// Off-screen left, center and off-screen right. VIPUI checks |x| ≥ 320 to tell a parked panel
    /// from a centered one.
    /// </summary>
    private Vector3 Left = new Vector3(-640f, 0f, 0f);
    private Vector3 Center = new Vector3(0f, 0f, 0f);
    private Vector3 Right = new Vector3(640f, 0f, 0f);

    /// <summary>
    /// Awakes this instance.
    /// </summary>
    private void Awake()
    {
        detailObj = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItemLine", false, true) as GameObject;
        
    }

    /// <summary>
    /// Gets the detail object.
    /// </summary>
    /// <returns>The detail object.</returns>
    private VIPItemLine GetDetailObj()
    {
        // Returns the first inactive row, activated. A new child is created only when every pooled
        // row is in use.
        foreach (VIPItemLine line in DetailList)
        {
            if (!line.gameObject.activeSelf)
            {
                line.gameObject.SetActive(true);
                return line;
            }
        }
        VIPItemLine NewLine = NGUITools.AddChild(DetailParent, detailObj).GetComponent<VIPItemLine>();
        DetailList.Add(NewLine);

        return NewLine;
    }

    /// <summary>
    /// moves the specified state.
    /// </summary>
    /// <param name="state">State.</param>
    public void Move(int state)
    {
        // The states are 1 (left→center), 2 (center→right), 3 (center→left) and 4 (right→center).
        // Any other value keeps the previous endpoints and replays them.
        switch (state)
        {
            case 1:
                Tp.from = Left;
                Tp.to = Center;
                break;
            case 2:
                Tp.from = Center;
                Tp.to = Right;
                break;
            case 3:
                Tp.from = Center;
                Tp.to = Left;
                break;
            case 4:
                Tp.from = Right;
                Tp.to = Center;
                break;
        }
        // BackPanel stays open for the length of the tween. MoveOver is named as a string
        // callback, so renaming it would leave BackPanel open.
        BackPanel.Open();
        Tp.callWhenFinished = "MoveOver";
        Tp.eventReceiver = gameObject;
        // Resetting before playing restarts the tween from `from` even if a previous slide has not
        // finished.
        Tp.ResetToBeginning();
        Tp.PlayForward();
    }

    /// <summary>
    /// Moves the over.
    /// </summary>
    private void MoveOver()
    {
        BackPanel.Close();
    }

    /// <summary>
    /// Shows the detaiel.
    /// </summary>
    /// <param name="ThisLevel">This level.</param>
    public void ShowDetaiel(int ThisLevel)
    {
        // A repeat request for the level already shown changes nothing. Level starts at 0, so a
        // first request for level 0 is also skipped.
        if (Level == ThisLevel)
        {
            return;
        }
        Level = ThisLevel;
        SetDetailFalse();
        GetDetailObj().Init(1, ExlDataMgr.GetText(2617),
            (DateTimeExtend.ToSmartTimeFormatString((int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.FreeTime))),
            false);

        // The VIPLimit row has 20 boost slots. An ID of −1 marks an empty slot. Each filled slot
        // gets row type i + 5, from 5 to 24.
        int maxcount = 20;
        for (int i = 0; i < maxcount; i++)
        {
            int ID = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.BoostID[i]);
            int NUM = (int)ExlDataMgr.VIPLimit.GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.NUM[i]);
            if (ID != -1)
            {
                ExlRow row = ExlDataMgr.RoleBoosts.GetRowById(ID);
                string attributTypename = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_RoleBoosts.BoostsName).
                    ToString());
                // Integer division drops fractions: a NUM of 1550 shows as "+15%".
                GetDetailObj().Init(i + 5, attributTypename, ("+" + NUM / 100 + "%"), false);
            }
        }
        // Float division keeps fractions here: a value of 1550 shows as "15.5%".
        GetDetailObj().Init(17, ExlDataMgr.GetText(4102), ((int)ExlDataMgr.VIPLimit.
            GetRowById(ThisLevel).GetRowField(ExlField_VIPLimit.DiscountPumpingTimes) / 100f)+"%", false);

        GetDetailObj().Init(2, string.Empty, ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).
            GetRowField(ExlField_VIPLimit.Text_1).ToString()), true);
        GetDetailObj().Init(3, string.Empty, ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).
            GetRowField(ExlField_VIPLimit.Text_2).ToString()), true);
        GetDetailObj().Init(4, string.Empty, ExlDataMgr.GetTranslation(ExlDataMgr.VIPLimit.GetRowById(ThisLevel).
            GetRowField(ExlField_VIPLimit.Text_3).ToString()), true);

        // The grid is repositioned after rows have been shown and hidden, and the scroll view is
        // then repositioned late so it sees the new layout.
        DetailParent.GetComponent<UIGrid>().Reposition();
        Sv.RepositionLate();
    }


    /// <summary>
    /// Sets the detail false.
    /// </summary>
    private void SetDetailFalse()
    {
        foreach (VIPItemLine line in DetailList)
        {
            line.gameObject.SetActive(false);
        }
    }

}
