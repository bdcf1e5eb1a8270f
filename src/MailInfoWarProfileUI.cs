/*
 * Shows the player's profile values against the enemy's. Init merges the two key/value lists into
 * one WarProfileInfo per key, sorted by key, and hides every row under the table. It then reuses
 * or creates a MailInfoWarProfileList row for each entry where either side is non-zero. Rows are
 * pooled in totalPro and count as free when inactive, so calling Init again reuses the same
 * objects instead of adding more. The row prefab is loaded in Awake and loaded again if it is
 * missing.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class MailInfoWarProfileUI : ComponentBase
{
    public UITable ListParent;

    /// <summary>
    /// The row prefab, loaded in Awake and loaded again inside Init whenever it is null.
    /// </summary>
    private GameObject warProfileList;

    /// <summary>
    /// The merged entries for the current Init call; the list is cleared and rebuilt on each call.
    /// </summary>
    private List<WarProfileInfo> tempPrfileList = new List<WarProfileInfo>();

    /// <summary>
    /// Every row created so far. A row is reused when its GameObject is inactive and is never
    /// removed from this list.
    /// </summary>
    private List<MailInfoWarProfileList> totalPro = new List<MailInfoWarProfileList>();

    private void Awake()
    {
        warProfileList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarProfileList", false, true, true);
    }

    public void Init(List<PBIntKeyValue> myProfile, List<PBIntKeyValue> enemyProfile)
    {
        AddToProfileList(myProfile, enemyProfile);

        int index = 0;

        if (tempPrfileList == null)
        {
            return;
        }

        // Hiding all children of the table marks every pooled row as free for GetFreeProfileList
        // before any row is filled.
        for (int cids = 0; cids < ListParent.transform.childCount; cids++)
        {
            ListParent.transform.GetChild(cids).gameObject.SetActive(false);
        }


        for (int i = 0; i < tempPrfileList.Count; i++)
        {
            if (warProfileList == null)
            {
                warProfileList = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoWarProfileList", false, true, true);
            }

            if (tempPrfileList[i] != null)
            {
                // An entry with both values at 0 gets no row and does not advance index, so the
                // alternating backgrounds count only shown rows.
                if (tempPrfileList[i].MyValue != 0 || tempPrfileList[i].EnemyValue != 0)
                {
                    MailInfoWarProfileList profile = GetFreeProfileList();
                    profile.gameObject.name = "profile" + index;
                    profile.InitList(tempPrfileList[i], index);
                    index++;
                }
            }
        }

        // Runs once after all rows are filled. The table's parent must carry a UIScrollView, and
        // its position is reset to the start.
        ListParent.Reposition();
        ListParent.transform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    /// Activates and returns the first inactive pooled row. Only when no pooled row is free does it
    /// add a new child of ListParent from the prefab and add it to the pool.
    /// </summary>
    private MailInfoWarProfileList GetFreeProfileList()
    {
        for (int i = 0; i < totalPro.Count; i++)
        {
            if (totalPro[i] != null)
            {
                if (!totalPro[i].gameObject.activeSelf)
                {
                    totalPro[i].gameObject.SetActive(true);
                    return totalPro[i];
                }
            }
        }

        GameObject aGo = NGUITools.AddChild(ListParent.gameObject, warProfileList);
        MailInfoWarProfileList pro = aGo.GetComponent<MailInfoWarProfileList>();
        totalPro.Add(pro);

        return pro;
    }

    /// <summary>
    /// A key from myProfile sets MyValue and a key from enemyProfile sets EnemyValue; a key found
    /// on only one side keeps 0 on the other. Example: mine {5:10} and enemy {5:7, 3:4} become [3:
    /// 0/4, 5: 10/7] after the sort.
    /// </summary>
    private void AddToProfileList(List<PBIntKeyValue> myProfile,List<PBIntKeyValue> enemyProfile)
    {
        if (tempPrfileList == null)
        {
            return;
        }

        if (tempPrfileList.Count > 0)
        {
            tempPrfileList.Clear();
        }

        for (int i = 0; i < myProfile.Count; i++)
        {
            bool isHavedInList = false;
            if (isHaveIdInProfileList(myProfile[i].key))
            {
                isHavedInList = true;
            }

            if (!isHavedInList)
            {
                WarProfileInfo info = new WarProfileInfo();
                info.ProfildId = myProfile[i].key;
                info.MyValue = myProfile[i].value;
                info.EnemyValue = 0;
                tempPrfileList.Add(info);
            }
            else
            {
                // A key repeated within myProfile overwrites MyValue with the later value.
                SetTempProfileList(myProfile[i].key, 1, myProfile[i].value);
            }
        }
        for (int i = 0; i < enemyProfile.Count; i++)
        {
            bool isHavedInList = false;
            if (isHaveIdInProfileList(enemyProfile[i].key))
            {
                isHavedInList = true;
            }

            if (!isHavedInList)
            {
                WarProfileInfo info = new WarProfileInfo();
                info.ProfildId = enemyProfile[i].key;
                info.MyValue = 0;
                info.EnemyValue = enemyProfile[i].value;
                tempPrfileList.Add(info);
            }
            else
            {
                // The key was already added, either from myProfile or earlier in enemyProfile, so
                // only EnemyValue is replaced and MyValue is kept.
                SetTempProfileList(enemyProfile[i].key, 2, enemyProfile[i].value);
            }
        }

        // Sorted in ascending ProfildId order, which is the order the rows are shown in.
        tempPrfileList.Sort(SortPrfileList );
    }

    private int SortPrfileList(WarProfileInfo a, WarProfileInfo b)
    {
        if (a.ProfildId > b.ProfildId)
        {
            return 1;
        }
        if (a.ProfildId < b.ProfildId)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Linear search by ProfildId over the merged list.
    /// </summary>
    private bool isHaveIdInProfileList(int id)
    {
        if (tempPrfileList == null)
        {
            return false;
        }

        for (int i = 0; i < tempPrfileList.Count; i++)
        {
            if (tempPrfileList[i].ProfildId == id)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 设置已有条目的我方(1)或敌方(2)数值。
    /// </summary>
    private void SetTempProfileList(int id, int type, int value)
    {
        for (int i = 0; i < tempPrfileList.Count; i++)
        {
            if (tempPrfileList[i].ProfildId == id)
            {
                // Stops at the first entry with a matching id. A type other than 1 or 2 changes
                // nothing, and an unknown id changes nothing.
                if (type == 1)
                {
                    tempPrfileList[i].MyValue = value;
                }
                else if (type == 2)
                {
                    tempPrfileList[i].EnemyValue = value;
                }

                break;
            }
        }
    }

    public void OnClickClose()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
