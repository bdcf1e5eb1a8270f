/*
 * Spawns up to nine reward icons for a battle result, shows and hides their effects on timers, and
 * removes them when the panel animation ends. ItemInit loads the two effect prefabs and calls
 * SetItemInfo to build one child per reward. It then schedules ShowMoresEffect and ColseMore by
 * name and arms an animation callback that runs PrenSetActive. The spawned ItemEffectsForBattle
 * components live in the GetResAndGoosMgr singleton's MoreItemsForBattle list, which every method
 * here reads or replaces. DestroyItemObjes therefore runs before each new list is built and again
 * on teardown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

[ExecuteInEditMode]
public class ItemMoresForBattle : MonoBehaviour
{
    /// <summary>
    /// Slot layouts indexed by reward count minus one: entry n holds the positions used when n+1
    /// rewards are shown, so it needs an entry for every count that can occur and entry n needs at
    /// least n+1 positions.
    /// </summary>
    public ItemStruct[] ItemEffectPosArr;

    Vector3 _oldPos = new Vector3();
    Vector3 _oldSca = new Vector3();
    public UIAnimationCtrl uiAnimationCtrl;

    private GameObject EffectUp;
    private GameObject EffectDown;
    private List<PBReward> _ItemLists;
    public GameObject PrentGameObject;

    /// <summary>
    /// Delay in seconds after ItemInit before ShowMoresEffect turns the effect objects on;
    /// effPlayEnd is the delay before ColseMore turns them off.
    /// </summary>
    [SerializeField]
    public float effPlayStart;
    [SerializeField]
    public float effPlayEnd;
    /// <summary>
    /// Passed to each spawned effect as BtendTime and to its SinlgeInit.
    /// </summary>
    [SerializeField]
    public float chindSurvive;

    /// <summary>
    /// Timer target from ItemInit; it only activates effect objects that are inactive, and does
    /// nothing once DestroyItemObjes has set the shared list to null.
    /// </summary>
    private void ShowMoresEffect()
    {
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
            {
                if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.activeSelf == false)
                {
                    Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Counterpart of ShowMoresEffect, scheduled at effPlayEnd; it also does nothing after teardown
    /// has nulled the list.
    /// </summary>
    private void ColseMore()
    {
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
            {
                if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.activeSelf == true)
                {
                    Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].EffectObj.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ItemInit(List<PBReward> ItemLists)
    {
        // Both prefabs are loaded before SetItemInfo, which picks EffectDown for type 7 rewards
        // and EffectUp for all others.
        EffectUp = GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffectsUp") as GameObject ;
        EffectDown = GameAssetCache.LoadPrefab("Prefabs/Items/ItemEffectsDown") as GameObject ;

        _ItemLists = ItemLists;
        SetItemInfo();
        // Invoke finds methods by name, so renaming ShowMoresEffect or ColseMore stops these
        // timers without an error; they are still scheduled when the reward list was empty.
        Invoke("ShowMoresEffect", effPlayStart);
        Invoke("ColseMore", effPlayEnd);
        
        if (uiAnimationCtrl != null)
        {
            uiAnimationCtrl.InitUIAnimations();
            uiAnimationCtrl.SetDepth(uiAnimationCtrl.depth);
            uiAnimationCtrl.IsLoop = false;
            uiAnimationCtrl.Play();
            // The single callback fires at TotalTime, the end of the non-looping animation, and
            // calls PrenSetActive on this object by name.
            uiAnimationCtrl.CallbackList = new UIAnimationCallback[1];
            uiAnimationCtrl.CallbackList[0] = new UIAnimationCallback();
            uiAnimationCtrl.CallbackList[0]._CallbackTime = uiAnimationCtrl.TotalTime;
            uiAnimationCtrl.CallbackList[0]._CallbackFunction = "PrenSetActive";
            uiAnimationCtrl.CallbackList[0]._CallbackTarget = this.gameObject;
        }
    }

    /// <summary>
    /// Teardown: CancelInvoke drops any pending show or close timer so it cannot touch removed
    /// effects, then the parent is hidden and every spawned item destroyed.
    /// </summary>
    public void PrenSetActive()
    {
        uiAnimationCtrl.Stop();
        CancelInvoke();
        if (PrentGameObject.activeSelf == true)
        {
            PrentGameObject.SetActive(false);
        }
        DestroyItemObjes();
    }

    private void SetItemInfo()
    {
        ///只支持最多9个道具
        int ItemCount = _ItemLists.Count <= 9 ? _ItemLists.Count : 9;
        if (ItemCount == 0)
        {
            return;
        }
        GameObject _obj;
        if (null != Singleton<GetResAndGoosMgr>.Instance.SingItemMoreForBattle)
        {
            Singleton<GetResAndGoosMgr>.Instance.SingItemMoreForBattle.gameObject.SetActive(true);
        }
        // Existing items are destroyed and the list replaced before spawning, so a second ItemInit
        // does not stack icons.
        DestroyItemObjes();
        Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle = new List<ItemEffectsForBattle>();

        for (int i = 0; i < ItemCount; i++)
        {
            _obj = NGUITools.AddChild(this.gameObject, _ItemLists[i].type == 7 ? EffectDown : EffectUp);
            
            ItemEffectsForBattle _itemEffect = _obj.GetComponent<ItemEffectsForBattle>();
            _itemEffect.BtendTime = chindSurvive;
            // Type 7 carries the item id in arg1; other types go through GetItemId, e.g. type 3
            // gives 10003.
            int _itemId = _ItemLists[i].type == 7 ? (int)_ItemLists[i].arg1 : GetItemId(_ItemLists[i].type);
            ExlRow _row = ExlDataMgr.Item.GetRowById(_itemId);
            // A reward with no item table row is destroyed and skipped, but its index i is still
            // used, so its slot stays empty and later rewards keep their own slots.
            if (_row == null)
            {
                DestroyImmediate(_obj);
                continue;
            }
            _itemEffect.ItemReward = _ItemLists[i];
            // The layout is chosen by total count: with 3 rewards, the reward at index 1 goes to
            // ItemEffectPosArr[2].PosArr[1], and its local transform is reset so it sits exactly
            // on the slot.
            _obj.transform.parent = ItemEffectPosArr[ItemCount - 1].PosArr[i].transform;
            _obj.transform.localPosition = new Vector3(0, 0, 0);
            _obj.transform.localScale = new Vector3(1, 1, 1);
            _obj.transform.localRotation = Quaternion.identity;
            _itemEffect.EffectsItemId = _itemId;
            _itemEffect.BgSpName = GameAssetCache.GetQualityTipBg((int)_row.GetRowField(ExlField_Item.ItemQuality));
            _itemEffect.IconTxName = _row.GetRowField(ExlField_Item.Res).ToString();
            _itemEffect.SinlgeInit(chindSurvive);
            _obj.SetActive(true);
            _itemEffect.SinlgeInit(chindSurvive);
            Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Add(_itemEffect);
        }
    }

    /// <summary>
    /// Maps reward types 1 to 4 to item ids 10001 to 10004; any other type gives -1, which
    /// SetItemInfo skips when the table has no row for it.
    /// </summary>
    int GetItemId(int type)
    {
        if (type == 1)
            return 10001;
        else if (type == 2)
            return 10002;
        else if (type == 3)
            return 10003;
        else if (type == 4)
            return 10004;
        else
            return -1;
    }

    void OnDisable()
    {
    }
    /// <summary>
    /// Destroys every tracked effect object at once and nulls the shared list; when the list is
    /// already null it does nothing.
    /// </summary>
    private void DestroyItemObjes()
    {
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle.Count; i++)
            {
                DestroyImmediate(Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle[i].gameObject);
            }
            Singleton<GetResAndGoosMgr>.Instance.MoreItemsForBattle = null;
        }
    }

    /// <summary>
    /// Keeps spawned effects in the shared list from outliving this component.
    /// </summary>
    void OnDestroy()
    {
        DestroyItemObjes();
    }
}
