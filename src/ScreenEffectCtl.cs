/*
 * On Start, picks at random one screen effect asset whose Function field equals EffectType, or
 * none at all. The chosen asset is loaded through the sibling ResourceMgr and put on the
 * ScreenEffect sort layer.
 */
using UnityEngine;

public class ScreenEffectCtl : MonoBehaviour
{
    public ScreenEffectType EffectType = ScreenEffectType.None;

    private ResourceMgr _Resource;
    private ResourceSortLayer _ResourceSortLayer;

    private System.Collections.Generic.List<ExlRow> _AssetList;//指定异型种类的资源集合

    void Start()
    {
        Init();
    }

    void Update()
    {

    }

    public void Init()
    {
        if (EffectType == ScreenEffectType.None)
        {
            return;
        }

        // The list is never cleared, so calling Init again appends the matching rows a second
        // time.
        if (null == _AssetList)
            _AssetList = new System.Collections.Generic.List<ExlRow>();

        int tempFun = -10;
        int tempFunid = (int)EffectType;

        for (int i = 0; i < ExlDataMgr.ResourcesData.GetRowCount(); i++)
        {
            ExlRow tempRow = ExlDataMgr.ResourcesData.GetRowByIndex(i);
            if (null == tempRow)
                continue;

            tempFun = int.Parse(tempRow.GetRowField(ExlField_Resources.Function).ToString());
            if (tempFun != tempFunid)
                continue;

            _AssetList.Add(tempRow);
        }

        // Random.Range with int arguments excludes the upper bound, so it returns 0 to Count+1,
        // and the two values at or past Count load nothing. With 3 matching rows, 2 of 5 outcomes
        // give no effect; with no rows, nothing ever loads.
        int pResourceId = UnityEngine.Random.Range(0, (_AssetList.Count + 2));
        if (pResourceId >= _AssetList.Count)
            return;

        LoadEffectAsset(_AssetList[pResourceId]);
    }

    public void LoadEffectAsset(int resId)
    {
        // Ids of 0 or below are ignored.
        if (resId <= 0)
        {
            return;
        }

        Resource.SetResAndInit(resId, 0, EResourceState.E_Normal);

        SetResourceSortLayer("ScreenEffect");
    }

    public void LoadEffectAsset(ExlRow line)
    {
        if (line == null)
        {
            return;
        }

        Resource.SetResAndInit(line, 0, EResourceState.E_Normal);

        SetResourceSortLayer("ScreenEffect");
    }

    public void SetResourceSortLayer(string tagLayer)
    {
        ResSortLayer.InitLayer(tagLayer);
    }

    public ResourceMgr Resource
    {
        get
        {
            // The component is looked up on first use and cached. If it is missing, the lookup
            // repeats on every access.
            if (null == _Resource)
                _Resource = GetComponent<ResourceMgr>();
            return _Resource;
        }
    }

    public ResourceSortLayer ResSortLayer
    {
        get
        {
            if (null == _ResourceSortLayer)
                _ResourceSortLayer = GetComponent<ResourceSortLayer>();
            return _ResourceSortLayer;
        }
    }
}
