/*
 * Shows up to nine reward icons from a PBReward list, using ItemEffects children pooled in
 * GetResAndGoosMgr.MoreItems and placed at slot positions chosen by the reward count. ItemInit
 * stores the list and prefab, lays out the items, and schedules the effect show and hide through
 * Invoke. When uiAnimationCtrl is set, it also plays the animation once and hides PrentGameObject
 * when it ends. OnDisable restores the InitVecObje transform saved during ItemInit, and OnDestroy
 * destroys the pooled children and clears the shared list.
 */
using System;
using System.Collections.Generic;
using net_pb;
using UnityEngine;

[Serializable]
public class ItemStruct
{
    /// <summary>
    /// Slot positions for one layout; element n-1 of ItemEffectPosArr must hold at least n
    /// positions.
    /// </summary>
    public GameObject[] PosArr;
}

[ExecuteInEditMode]
public class ItemMores : MonoBehaviour
{
    public ItemStruct[] ItemEffectPosArr;

    public GameObject IconMain;

    public UIAnimationCtrl uiAnimationCtrl;

    public string BgSpName;

    public string IconTxName;

    private GameObject _Pre;

    private List<PBReward> _ItemLists;

    public GameObject PrentGameObject;

    public GameObject InitVecObje;

    [SerializeField]
    public float effPlayStart;

    [SerializeField]
    public float effPlayEnd;

    [SerializeField]
    public float chindSurvive;

    private Vector3 _oldPos = new Vector3();

    private Vector3 _oldSca = new Vector3();

    /// <summary>
    /// Set only when uiAnimationCtrl exists, so OnDisable restores nothing otherwise.
    /// </summary>
    private bool _hasOldTransform;

    /// <summary>
    /// Invoked by name from ItemInit; activates the effect object of every pooled item, including
    /// ones beyond the current reward count.
    /// </summary>
    private void ShowMoresEffect()
    {
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
            {
                if (!Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.activeSelf)
                {
                    Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.SetActive(true);
                }
            }
        }
    }

    private void ColseMore()
    {
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
            {
                if (Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.activeSelf)
                {
                    Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].EffectObj.gameObject.SetActive(false);
                }
            }
        }
    }

    public void ItemInit(List<PBReward> ItemLists, GameObject Pre)
    {
        this._ItemLists = ItemLists;
        this._Pre = Pre;
        this.SetItemInfo();
        // The string names must match the method names exactly.
        base.Invoke("ShowMoresEffect", this.effPlayStart);
        base.Invoke("ColseMore", this.effPlayEnd);
        if (this.uiAnimationCtrl != null)
        {
            this._oldPos = this.InitVecObje.transform.localPosition;
            this._oldSca = this.InitVecObje.transform.localScale;
            this._hasOldTransform = true;
            this.uiAnimationCtrl.IsLoop = false;
            this.uiAnimationCtrl.Play();
            // Replaces the callback list with one entry at the animation's TotalTime that calls
            // PrenSetActive on this object.
            this.uiAnimationCtrl.CallbackList = new UIAnimationCallback[1];
            this.uiAnimationCtrl.CallbackList[0] = new UIAnimationCallback();
            this.uiAnimationCtrl.CallbackList[0]._CallbackTime = this.uiAnimationCtrl.TotalTime;
            this.uiAnimationCtrl.CallbackList[0]._CallbackFunction = "PrenSetActive";
            this.uiAnimationCtrl.CallbackList[0]._CallbackTarget = base.gameObject;
        }
    }

    /// <summary>
    /// Cancels any pending show or hide invoke before hiding the parent.
    /// </summary>
    public void PrenSetActive()
    {
        this.uiAnimationCtrl.Stop();
        base.CancelInvoke();
        if (this.PrentGameObject.activeSelf)
        {
            this.PrentGameObject.SetActive(false);
        }
    }

    private void SetItemInfo()
    {
        int num = this._ItemLists.Count;
        if (num == 0)
        {
            return;
        }
        if (Singleton<GetResAndGoosMgr>.Instance.SingItemMore != null)
        {
            Singleton<GetResAndGoosMgr>.Instance.SingItemMore.gameObject.SetActive(true);
        }
        // Caps at nine; for example, 12 rewards show 9 and use layout ItemEffectPosArr[8].
        if (num > 9)
        {
            num = 9;
        }
        // The pool is created on first use with num children. Later it grows only when the reward
        // list outnumbers the pool, by num minus the pool size; for example, 12 rewards and a pool
        // of 4 add 5. Pooled items beyond num are left as they were.
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItems == null)
        {
            Singleton<GetResAndGoosMgr>.Instance.MoreItems = new List<ItemEffects>();
            if (num > 0)
            {
                for (int i = 0; i < num; i++)
                {
                    ItemEffects itemEffect = NGUITools.AddChild(base.gameObject, this._Pre).GetComponent<ItemEffects>();
                    itemEffect.BtendTime = this.chindSurvive;
                    Singleton<GetResAndGoosMgr>.Instance.MoreItems.Add(itemEffect);
                }
            }
        }
        else if (this._ItemLists.Count > Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count)
        {
            int num2 = num - Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count;
            for (int j = 0; j < num2; j++)
            {
                ItemEffects itemEffect2 = NGUITools.AddChild(base.gameObject, this._Pre).GetComponent<ItemEffects>();
                itemEffect2.BtendTime = this.chindSurvive;
                Singleton<GetResAndGoosMgr>.Instance.MoreItems.Add(itemEffect2);
            }
        }
        for (int k = 0; k < num; k++)
        {
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].BtendTime = this.chindSurvive;
            // arg1 carries the item id; a missing row skips the slot and keeps that pooled item's
            // earlier data.
            ExlRow itemRow = ExlDataMgr.Item.GetRowById((int)this._ItemLists[k].arg1);
            if (itemRow == null)
            {
                continue;
            }
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].ItemReward = this._ItemLists[k];
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].gameObject.transform.localPosition = this.ItemEffectPosArr[num - 1].PosArr[k].transform.localPosition;
            if (itemRow != null)
            {
                Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].EffectsItemId = (int)this._ItemLists[k].arg1;
                Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].BgSpName = GameAssetCache.GetQualityTipBg((int)itemRow.GetRowField(ExlField_Item.ItemQuality));
                Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].IconTxName = itemRow.GetRowField(ExlField_Item.Res).ToString();
            }
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].SinlgeInit(this.chindSurvive, false, false, null);
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].gameObject.SetActive(true);
            Singleton<GetResAndGoosMgr>.Instance.MoreItems[k].SinlgeInit(this.chindSurvive, false, false, null);
        }
    }

    private void OnDisable()
    {
        if (!this._hasOldTransform)
        {
            return;
        }
        this.InitVecObje.gameObject.transform.localPosition = this._oldPos;
        this.InitVecObje.gameObject.transform.localScale = this._oldSca;
    }

    private void OnDestroy()
    {
        // The list is set to null afterwards so the next ItemInit rebuilds the pool.
        if (Singleton<GetResAndGoosMgr>.Instance.MoreItems != null)
        {
            for (int i = 0; i < Singleton<GetResAndGoosMgr>.Instance.MoreItems.Count; i++)
            {
                UnityEngine.Object.DestroyImmediate(Singleton<GetResAndGoosMgr>.Instance.MoreItems[i].gameObject);
            }
            Singleton<GetResAndGoosMgr>.Instance.MoreItems = null;
        }
    }
}
