/*
 * Builds a two-column list of reward entries from a PBReward list, reusing children made from one
 * prefab across calls. Init walks the rewards in order and takes the next pooled child through
 * GetGameObj, which advances the shared index. It fills that child's label and icon and places it;
 * afterwards ClearUnuseItem destroys children left over from a longer earlier list. An optional
 * background sprite gets its bottom edge anchored below the last placed item.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using net_pb;

public class TroopsQuestItem : MonoBehaviour
{

    private GameObject prefab;

    private int index = 0;

    private int width = 140;

    private int height = -68;

    private bool isDanshu = true;

    /// <summary>
    /// Pool of created children keyed by their position in the list; index is the next key
    /// GetGameObj hands out.
    /// </summary>
    private Dictionary<int, GameObject> itemList = new Dictionary<int, GameObject>();

    private GameObject GetGameObj(GameObject prefab)
    {
        GameObject obj;
        if(itemList.ContainsKey(index))
        {
            obj = itemList[index];
            index++;
            return obj;
        }

        GameObject newObj = NGUITools.AddChild(this.gameObject, prefab);
        itemList.Add(index, newObj);
        index++;
        return newObj;
    }

    /// <summary>
    /// Removes children whose key is at or past index, that is, beyond the current reward count.
    /// Keys are gathered first because removing entries while enumerating a Dictionary throws.
    /// </summary>
    private void ClearUnuseItem()
    {
        List<int> keys = new List<int>();
        foreach(KeyValuePair<int, GameObject> obj in itemList)
        {
            int key = obj.Key;
            if(key >= index)
            {
                keys.Add(key);
            }
        }
        foreach(int key in keys)
        {
            GameObject obj = itemList[key];
            UnityEngine.Object.Destroy(obj);
            itemList.Remove(key);
        }
    }

    /// <summary>
    /// The first item of each row goes to x = -140, and the second goes to x = 140 and moves the
    /// next row 50 lower. Three rewards land at (-140,-68), (140,-68) and (-140,-118). Rewards with
    /// arg2 equal to 1 show the item name, and their item type is read so shields are drawn at 0.8
    /// scale. The object is active while building and inactive when Init returns.
    /// </summary>
    public void Init(List<PBReward> list, UISprite bg = null)
    {
        if(prefab == null)
        {
            prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Quest/QuestRewardItem", false, true, true);
        }
        index = 0;
        height = -68;
        width = 140;
        isDanshu = true;
        this.gameObject.SetActive(true);

        foreach(PBReward reward in list)
        {
            GameObject obj = GetGameObj(prefab);
            UILabel intLab = obj.GetComponentInChildren<UILabel>();
            string textStr = RewardTools.GetRewardText(reward);
            intLab.text = textStr;
            string path = string.Empty;
            string showname;
            int typeid = 0;
            
            if(reward.arg2 == 1)
            {
                path = RewardTools.GetRewardIconPathByArgs(reward, out showname);
                typeid = (int)ExlDataMgr.Item.GetRowById((int)reward.arg1).GetRowField(ExlField_Item.ItemType);
                intLab.text = showname;
            }
            else
            {
                path = RewardTools.GetRewardIconPath(reward);
            }
            UITexture icon = obj.GetComponentInChildren<UITexture>();
            icon.mainTexture = GameAssetCache.LoadTexture(path, true, true, true);

            if (typeid == (int)ItemTypeId.SHIELD)
            {
                icon.gameObject.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
            }

            Vector3 pos = Vector3.zero;
            if(isDanshu)
            {
                pos = new Vector3(-width, height, 0);
                isDanshu = false;
            }
            else
            {
                pos = new Vector3(width, height, 0);
                height -= 50;
                isDanshu = true;
            }
            obj.transform.localPosition = pos;
            if(bg != null)
            {
                // Each item re-anchors the background, so it ends 20 units below the last one
                // placed.
                bg.bottomAnchor.target = obj.transform;
                bg.bottomAnchor.relative = 0;
                bg.bottomAnchor.absolute = -20;
                bg.ResetAnchors();
                bg.UpdateAnchors();
            }
        }
        ClearUnuseItem();
        this.gameObject.SetActive(false);
    }
}
