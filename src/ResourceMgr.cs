/*
 * Manages a pool of ResourceItem children that together display one entry from the Resources
 * table, plus extra parts added by AddRes. SetRes hides every pooled item, applies the row's depth
 * and marks all items not working. SetResDetail then picks or creates an item for each
 * ResourcesDetail row belonging to the id, activates it and tags it with the id. The detail rows
 * found for each id are cached in _detailIdList, so later calls skip the table scan. Items are
 * reused by detail id first, then as an idle item of the same type and atlas, and are only created
 * when neither exists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ResourceMgr : MonoBehaviour
{
    /// <summary>
    /// When set, SetRes asks the UISortBehavior on this object to re-sort after the items are
    /// rebuilt.
    /// </summary>
    public bool IsSortRender = false;

    private UIPanel _UIPanel = null;//资源mgr ui panel
    /// <summary>
    /// Id of the current Resources row. SetRes(int) returns early when asked for this same id
    /// again.
    /// </summary>
    private int _ResId = 0;//资源表ID
    private List<ResourceItem> _ResourceItemList = new List<ResourceItem>();
    /// <summary>
    /// Maps a Resources id to the detail entries found for it on the first scan. Only DestroyAll
    /// clears it.
    /// </summary>
    private Dictionary<int, List<SResourceDetail>> _detailIdList = new Dictionary<int, List<SResourceDetail>>(); //资源id 表id
    private UISortBehavior _SortBehavior = null;
    /// <summary>
    /// Last value passed to SetScale and returned by GetCurrScale; it starts at 1.
    /// </summary>
    private float _CurrScale = 1f;//当前缩放系数

    /// <summary>
    /// This state is passed to each item's SetResource and filters which items SetResAllItemsActive
    /// changes.
    /// </summary>
    private EResourceState _ResState = EResourceState.E_None;//当前资源状态
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	    
	}

    /// <summary>
    /// 资源Id
    /// </summary>
    public int ResId { get { return _ResId; } }
    /// <summary>
    /// 设置资源，通过读取资源表并生成实例对象
    /// </summary>
    /// <param name="resId"></param>
    public void SetRes(int resId, int depth = 0, EResourceState resState = EResourceState.E_Normal)
    {
        // Ids at or below zero are ignored without changing any state.
        if (resId <= 0)
        {
            return;
        }
        // The state is stored before the same-id check, so a repeated call still updates it.
        _ResState = resState;
        if (_ResId == resId)
        {
            //相同资源不重复设置
            return;
        }
        _ResId = resId;
        // Switching ids destroys all child objects and empties the pool, so the new id's items are
        // created fresh. The detail cache is kept.
        if (this.transform.childCount > 0)
        {
            NGUITools.DestroyChildren(this.transform);
            if(null != _ResourceItemList)
            {
                _ResourceItemList.Clear();   
            }
        }
        SetRes(ExlDataMgr.ResourcesData.GetRowById(resId), depth, EResourceState.E_Normal);
    }

    /// <summary>
    /// 设置当前对象的资源的资源
    /// </summary>
    /// <param name="resId"></param>
    public void SetResAndInit(int resId, int depth, EResourceState resState = EResourceState.E_Normal)
    {
        // Unlike SetRes(int), this neither skips a repeated id nor destroys existing children, so
        // the current pool is reused for the new id.
        if (resId <= 0)
        {
            return;
        }
        _ResState = resState;
        _ResId = resId;
        SetRes(ExlDataMgr.ResourcesData.GetRowById(resId), depth, EResourceState.E_Normal);
    }

    public void SetResAndInit(ExlRow line, int depth, EResourceState resState = EResourceState.E_Normal)
    {
        if (null == line)
        {
            return;
        }

        _ResState = resState;
        // The ID cell is parsed from its string form, so a boxed int or a numeric string both
        // work.
        _ResId = System.Int32.Parse(line.GetRowField(ExlField_Resources.ID).ToString());
        SetRes(line, depth, EResourceState.E_Normal);
    }

    /// <summary>
    /// 设置资源
    /// </summary>
    /// <param name="row"></param>
    public void SetRes(ExlRow row, int depth = 0, EResourceState resState = EResourceState.E_Normal)
    {
        if (null == row)
        {
            return;
        }
        // The state must be set before SetResDetail passes it to each item. Hiding and un-working
        // every item first leaves any item the new id does not claim idle, so it can be reused
        // later.
        _ResState = resState;
        //所有资源项为不可见
        SetResItemsActive(false);
        //资源属性
        SetProperty(row, depth);
        //设置所有资源对象为不做轨迹移动
        SetWalkingAll(false);
        //资源类型
        SetResDetail(System.Int32.Parse(row.GetRowField(ExlField_Resources.ID).ToString()), depth);

        // Re-sorting happens only when IsSortRender is set and a UISortBehavior exists on this
        // object.
        if (IsSortRender && SortBehavior != null)
        {
            SortBehavior.ReUpdate();
        }
    }

    /// <summary>
    /// 为当前资源增加子资源(仅仅同类一个单独的纹理)
    /// </summary>
    /// <param name="resId"></param>
    public void AddRes(int resId, int depth)
    {
        // Adds another id's parts without hiding or un-working the current items, so both sets
        // stay visible. The stored _ResId is not changed.
        if (resId <= 0)
        {
            return;
        }
        SetResDetail(resId, depth);
    }

    /// <summary>
    /// 移除指定ID资源
    /// </summary>
    /// <param name="resId"></param>
    public void RemoveRes(int resId)
    {
        // Hides and un-works every item tagged with the id. The items stay in the pool for reuse
        // and are not destroyed.
        List<ResourceItem> list_pre = _ResourceItemList;
        lock (list_pre)
        {
            foreach (var item in _ResourceItemList)
            {
                if (item != null && resId == item.ResId)
                {
                    item.Working = false;
                    item.Active = false;
                }
            }
        }
    }

    /// <summary>
    /// 读取资源设置显示，一种资源类型
    /// </summary>
    /// <param name="resId"></param>
    /// <param name="depth"></param>
    public void SetResDetail(int resId, int depth)
    {
        // Cached path: this id was scanned before, so each stored detail entry is mapped back to
        // an item and reactivated without reading the table.
        if (_detailIdList.ContainsKey(resId))
        {
            int index = _detailIdList[resId].Count;
            //直接生成
            var list = _detailIdList[resId];
            for (int i = 0; i < index; i++)
            {
                var data = list[i];
                // Entries whose detail id is below 1 yield no item and are skipped.
                ResourceItem item = GetFreeResItem(data.Id, data.ResourceType);
                if (item == null)
                {
                    continue;
                }
                //激活
                item.Active = true;
                item.SetResource(data.Id, depth, _ResState);
                //强制粒子启动播放
                if (item.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                {
                    item.ParticlePlay();
                }
                //遍历状态
                item.Working = true;
                //设置当前对象的ResId
                item.ResId = resId;
            }
            return;
        }

        // First request for this id: every ResourcesDetail row is scanned and those whose
        // ResourcesId column matches are kept. For example, id 12 collects each detail row that
        // points at 12. The matches, even an empty list, are then cached under the id.
        int count = ExlDataMgr.ResourcesDetail.GetRowCount();
        List<SResourceDetail> detailList = new List<SResourceDetail>();
        for (int i = 0; i < count; i++)
        {
            var row = ExlDataMgr.ResourcesDetail.GetRowByIndex(i);
            if (row != null && System.Int32.Parse(row.GetRowField(ExlField_ResourcesDetail.ResourcesId).ToString()) == resId)
            {
                //获取空闲
                ResourceItem item = GetFreeResItem(row);
                // A row that yields no item is also left out of the cache.
                if(item == null)
                {
                    continue;
                }
                SResourceDetail data = new SResourceDetail();
                // The ResourcesId check above parses text, but these two columns are unboxed
                // directly and must already hold ints.
                data.Id = (int)row.GetRowField(ExlField_ResourcesDetail.ID);
                data.ResourceType = (EResourceType)(int)row.GetRowField(ExlField_ResourcesDetail.ResourcesType);
                //遍历状态
                item.Working = true;
                //激活对象
                item.Active = true;
                //设置资源
                item.SetResource(data.Id, depth, _ResState);
                //强制粒子启动播放
                if (item.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                {
                    item.ParticlePlay();
                }
                //设置当前对象的ResId
                item.ResId = resId;
                //设置列表信息
                detailList.Add(data);
            }
        }
        //添加映射
        _detailIdList.Add(resId, detailList);
    }

    /// <summary>
    /// 复制当前的资源
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public ResourceItem CopyResItemDetail(ResourceItem item)
    {
        if (item == null)
        {
            return null;
        }
        // The new child is shown at depth 1 with the same detail id and id tag. It is not added to
        // the pool, so the bulk setters and DestroyAll do not reach it.
        ResourceItem resItem = CreateResItem();
        resItem.SetResource(item.ResDetailId, 1, EResourceState.E_Normal);
        resItem.ResId = item.ResId;
        return resItem;
    }

    /// <summary>
    /// 资源属性
    /// </summary>
    /// <param name="row"></param>
    public void SetProperty(ExlRow row, int defaultDepth)
    {
        if(null == row)
        {
            return;
        }
        // Uses the row's Depth column and falls back to the caller's depth when that is zero or
        // negative. For example, a column value of 0 with a default of 5 gives depth 5.
        int depth = int.Parse(row.GetRowField(ExlField_Resources.Depth).ToString());
        if (depth <= 0)
        {
            depth = defaultDepth;
        }
        SetDepth(depth);
    }

    /// <summary>
    /// 层级
    /// </summary>
    /// <param name="depth"></param>
    public void SetDepth(int depth)
    {
        // Depth is applied in three places: the panel's depth, this object's local z, and each
        // pooled item except particle and plane-texture items, which are skipped.
        if (null != ResourceUIPanel && ResourceUIPanel.depth != depth)
        {
            ResourceUIPanel.depth = depth;
        }

		Vector3 pos = this.gameObject.transform.localPosition;
		pos.z = depth;
		this.gameObject.transform.localPosition = pos;

        //子资源
        foreach (var item in _ResourceItemList)
        {
            if (item.ResourceType == EResourceType.E_RES_PARTICLE_EFFECT ||
                item.ResourceType == EResourceType.E_RES_PLANE_TEXTURE)
            {
                continue;
            }
            item.SetDepth(depth);
        }
    }

    /// <summary>
    /// mask 渲染层级
    /// </summary>
    public UIPanel ResourceUIPanel
    {
        get
        {
            // Fetched once and cached. It is null when this object has no UIPanel, which SetDepth
            // checks for.
            if (_UIPanel == null)
            {
                _UIPanel = this.GetComponent<UIPanel>();
            }
            return _UIPanel;
        }
    }

    /// <summary>
    /// 获取空闲对象
    /// </summary>
    /// <returns></returns>
    ResourceItem GetFreeResItem(ExlRow row)
    {
        if (row == null)
        {
            return null;
        }
        // Both columns are parsed from their string form before the call is passed on to the
        // overload that takes an id and a type.
        int detailId = int.Parse(row.GetRowField(ExlField_ResourcesDetail.ID).ToString());
        EResourceType type = (EResourceType)int.Parse(row.GetRowField(ExlField_ResourcesDetail.ResourcesType).ToString());
        return GetFreeResItem(detailId, type);
    }

    ResourceItem GetFreeResItem(int detailId, EResourceType type)
    {
        List<ResourceItem> list_pre = _ResourceItemList;
        lock (list_pre)
        {
            if (detailId < 1)
            {
                return null;
            }
            // An item already showing this detail id is reused first, whether it is working or
            // not.
            ResourceItem item = GetResItem(detailId);
            if (item != null)
            {
                return item;
            }
            string atlas = string.Empty;
            // Otherwise, an idle item of the same type is reused if its ParticleName equals the
            // detail's atlas name. Items with an empty ParticleName never match.
            foreach (var pair in _ResourceItemList)
            {
                if (pair == null)
                {
                    continue;
                }
                if (pair.Working)
                {
                    continue;
                }
                atlas = ExlField_ResourcesDetail.GetAtlasName(detailId);
                if (pair.ResourceType == type && pair.ParticleName == atlas && !string.IsNullOrEmpty(pair.ParticleName))
                {
                    return pair;
                }
            }
            //如果在当前的缓冲中没有找到资源，则创建一个新的资源
            item = CreateResItem();
            //添加项目
            if (item != null)
            {
                // New items join the pool here, so later lookups and bulk setters see them.
                _ResourceItemList.Add(item);
            }
            return item;
        }
    }

    /// <summary>
    /// 获取资源项 //资源resDetail id
    /// </summary>
    /// <param name="detailId"></param>
    /// <returns></returns>
    public ResourceItem GetResItem(int detailId)
    {
        // Searches the pool linearly and returns the first item with this detail id. Ids below 1
        // return null.
        if (detailId < 1)
        {
            return null;
        }
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            if (item.ResDetailId == detailId)
            {
                return item;
            }
        }
        return null;
    }

    public ResourceItem GetResItemByResName(string name)
    {
        // Matches on the item's clipName. An empty name returns null at once.
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            if (item.clipName == name)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// 创建资源项
    /// </summary>
    /// <returns></returns>
    ResourceItem CreateResItem()
    {
        // The loaded prefab's layer is set to this object's layer before NGUITools.AddChild
        // instantiates it under this object.
        GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceItem", false, true, true) as GameObject;
        prefab.layer = this.gameObject.layer;
        return NGUITools.AddChild(this.gameObject, prefab).GetComponent<ResourceItem>();
    }

    /// <summary>
    /// 资源项显示
    /// </summary>
    /// <param name="active"></param>
    public void SetResItemsActive(bool active)
    {
        // Only hiding happens here: a true argument returns at once, so showing items is left to
        // SetResDetail and the other activation methods.
        if (active)
        {
            return;
        }
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            if (item.Active != active)
            {
                item.Active = active;
            }
        }
    }
    /// <summary>
    /// 设置是否显示，全部状态都进行.
    /// </summary>
    /// <param name="active"></param>
    public void SetResAllItemsActive(bool active)
    {
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }

            // Changes only items whose state matches the current state and whose id tag matches
            // the current id. For example, items added by AddRes under another id are left alone.
            if (item.Active != active && item._ItemState == _ResState)
            {
                //相同资源才会设置状态
                if (item.ResId == _ResId)
                {
                    item.Active = active;
                }
            }
        }
    }
    public bool Active
    {
        get { return this.gameObject.activeSelf; }
        set {
            // Setting false hides all items before this object is toggled. Setting true only
            // activates the object, because SetResItemsActive ignores true.
            SetResItemsActive(value);
            if (this.gameObject.activeSelf != value)
            {
                this.gameObject.SetActive(value);
            }
        }
    }

    public void SetActive(EResourceState state, bool active)
    {
        ResourceItem rItem;
        for (int i = 0; i < _ResourceItemList.Count;i++ )
        {
            rItem = _ResourceItemList[i];
            if (rItem == null)
            {
                continue;
            }

            // Toggles every pooled item in the given state, whatever its id tag or working flag.
            if (rItem._ItemState == state && rItem.Active != active)
            {
                rItem.Active = active;
            }
        }
    }

	public void SetDir( Vector3 dir )
	{
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            if (!item.Working)
            {
                continue;
            }
			// The vector replaces the local scale of each working item.
			item.transform.localScale = dir;
        }
	}

    /// <summary>
    /// 色彩
    /// </summary>
    /// <param name="color"></param>
    public void SetColor(Color color)
    {
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            // Only working items in the normal state are coloured.
            if (!item.Working || item._ItemState != EResourceState.E_Normal)
            {
                continue;
            }
            item.SetColor(color);
        }
    }

    /// <summary>
    /// 播放器粒子效果
    /// </summary>
    public void PlayParticle()
    {
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            if (!item.Working || item.ResourceType != EResourceType.E_RES_PARTICLE_EFFECT)
            {
                continue;
            }
            item.ParticlePlay();
        }
    }

    /// <summary>
    /// 资源旋转
    /// </summary>
    /// <param name="rotation"></param>
    public void SetRotation(float rotation)
    {
        foreach (var item in _ResourceItemList)
        {
            if (item.Working)
            {
                item.SetRotation(rotation);
            }
        }
    }

    public void SetRotation(Vector3 vRotation)
    {
        // Rotates this object itself, not the items.
        this.transform.localEulerAngles = vRotation;
    }
    /// <summary>
    /// 获取当前的比例系数
    /// </summary>
    /// <returns></returns>
    public float GetCurrScale()
    {
        return _CurrScale;
    }
    /// <summary>
    /// 设置系数，缩小和方法
    /// </summary>
    /// <param name="scale"></param>
    public void SetScale(float scale)
    {
        // The factor is stored even though items that are not working do not receive it.
        _CurrScale = scale;
        foreach (var item in _ResourceItemList)
        {
            if (item.Working)
            {
                item.SetScale(scale);
            }
        }
    }
    /// <summary>
    /// ResourceItem是否在循环移动
    /// </summary>
    /// <param name="walking"></param>
    public void SetWalkingAll(bool walking)
    {
        foreach (var item in _ResourceItemList)
        {
            if (item == null)
            {
                continue;
            }
            // Sets the working flag on every item. GetFreeResItem and the setters that filter on
            // working read this flag.
            item.Working = walking;
        }
    }
    /// <summary>
    /// 销毁所有
    /// </summary>
    public void DestroyAll()
    {
        // Asks each item to destroy itself, then empties both the pool and the detail cache, so
        // the next SetResDetail rescans the table.
        int count = _ResourceItemList.Count;
        for(int i = 0; i < count; i++)
        {
            ResourceItem item = _ResourceItemList[i];
            if (item == null)
            {
                continue;
            }
            item.DestroyAll();
        }
        _ResourceItemList.Clear();

        _detailIdList.Clear();
    }

    /// <summary>
    /// 层级渲染对象，用于该对象层次深度
    /// </summary>
    public UISortBehavior SortBehavior
    {
        get
        {
            // Fetched once and cached. It is null when absent, which SetRes checks for.
            if (_SortBehavior == null)
            {
                _SortBehavior = GetComponent<UISortBehavior>();
            }
            return _SortBehavior;
        }
    }
}
