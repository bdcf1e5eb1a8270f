/*
 * Shows two kinds of pooled NGUI widgets over a unit: short floating text animations and a centred
 * row of status icons. Both come from one pool, _AnimList, where an item is reused when it is
 * inactive and was built from the same prefab name. New text items go under GContextParent and new
 * icons under GIconParent. Playing text items are tracked so each new one pushes older ones
 * upward, and an animation callback frees finished ones. Icons are keyed by icon name and re-laid
 * out by IconSort whenever the set changes.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One pooled widget instance plus the parts this class drives; InitPos and the base depths are
/// captured once at creation so reuse can reset position and add depth offsets without drift.
/// </summary>
public class BufferEffectUIItem
{
    public string           Name;
    public UIAnimationCtrl  AnimCtrl;
    public UITexture        TextureIcon;
	public UISprite 		SpriteIcon;
    public UISpriteAnimation SpriteAnimation;
    public GameObject       gameObject;
    public Vector3          InitPos;
    public int              Width;
    public int              SpriteBaseDepth;
    public int              TextureBaseDepth;
    
    private bool            _IsActive = false;
    public bool             IsActive
    {
        get
        {
            return _IsActive;
        }
        // Shows or hides the animation, texture and sprite child objects, not the root gameObject;
        // the pool treats an inactive item as free.
        set
        {
            _IsActive = value;
            if (AnimCtrl != null && AnimCtrl.gameObject.activeSelf != value)
                AnimCtrl.gameObject.SetActive(value);
            if (TextureIcon != null && TextureIcon.gameObject.activeSelf != value)
                TextureIcon.gameObject.SetActive(value);
            if (SpriteIcon != null && SpriteIcon.gameObject.activeSelf != value)
                SpriteIcon.gameObject.SetActive(value);
        }
    }
}

public class BufferEffectUI : ComponentBase
{
    public GameObject       GContextParent;
    public GameObject       GIconParent;

    /// <summary>
    /// _AnimList holds every item ever created, while _CurrAnimList holds only text items currently
    /// shown, oldest first.
    /// </summary>
    private List<BufferEffectUIItem>    _AnimList;
    private List<BufferEffectUIItem>    _CurrAnimList;
    private Dictionary<string, GameObject>              _PrefabList;
    private Dictionary<string, BufferEffectUIItem>      _IconList;
    private int             _CurrIconCount = 0;
    private BufferEffectUIItem  _CurrItem;
    /// <summary>
    /// _Padding is the horizontal gap between icons and _Height the upward step applied to older
    /// text items per new one.
    /// </summary>
    private float           _Padding = 6;
    private float           _Height = 25;
    
   // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {

    }
    
    public void InitPos(Vector3 vect)
    {
        vect = BattleSceneCtl.Pos3DToUIPos(vect);
        transform.position = vect;
    }
    public void SetContext(string context, Color color, string anim, int size, int depth = 0)
    {
		// An empty text or animation name, or the text values "0" and "-1", means there is nothing
		// to show.
		if (string.IsNullOrEmpty (anim)||string.IsNullOrEmpty(context) || context == "0" || context == "-1")
			return;
        _CurrItem = GetFreeItem(anim);
        if (_CurrItem == null)
            return;
        // A reused item may have been pushed up earlier, so it is reset to where the prefab placed
        // it.
        _CurrItem.gameObject.transform.localPosition = _CurrItem.InitPos;
        _CurrItem.AnimCtrl.NoSetStruct = true;
        _CurrItem.AnimCtrl.SetLabelContext(context, color, size, depth);
        _CurrItem.AnimCtrl.IsLoop = false;
        _CurrItem.AnimCtrl.Stop();
        _CurrItem.AnimCtrl.Play();
        // The first callback slot is overwritten so AnimationCallback on this object runs, looked
        // up by name, when the animation reaches TotalTime; renaming that method would stop
        // finished items from being freed.
        if (_CurrItem.AnimCtrl.CallbackList == null || _CurrItem.AnimCtrl.CallbackList.Length == 0)
            _CurrItem.AnimCtrl.CallbackList = new UIAnimationCallback[1];
        _CurrItem.AnimCtrl.CallbackList[0] = new UIAnimationCallback();
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackFunction = "AnimationCallback";
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackTarget = this.gameObject;
        _CurrItem.AnimCtrl.CallbackList[0]._CallbackTime = _CurrItem.AnimCtrl.TotalTime;
        _CurrItem.IsActive = true;
        // Runs before the new item joins _CurrAnimList, so each older visible item rises by
        // _Height while the new one stays at InitPos; after three calls with none finished, the
        // first label sits 50 units above the newest.
        ProcessContextPos(0);
        if (_CurrAnimList == null)
            _CurrAnimList = new List<BufferEffectUIItem>();
        _CurrAnimList.Add(_CurrItem);
    }
    private void ProcessContextPos(float height)
    {
        if (_CurrAnimList == null)
            return;
        Vector3 vect = Vector3.zero;
        for (int i = 0; i < _CurrAnimList.Count; ++i)
        {
            if (_CurrAnimList[i].gameObject == null || !_CurrAnimList[i].gameObject.activeSelf)
                continue;
            vect = _CurrAnimList[i].gameObject.transform.localPosition;
            vect.y += _Height;
            _CurrAnimList[i].gameObject.transform.localPosition = vect;
        }
    }
    
    private void AnimationCallback()
    {
        // Scans the whole pool, not just one item: every item whose controller has stopped playing
        // is hidden, which frees it for GetFreeItem, and is dropped from the rising stack.
        for (int i = 0; i < _AnimList.Count; ++i)
        {
            if (_AnimList[i].AnimCtrl == null || _AnimList[i].AnimCtrl.isPlaying)
                continue;
            _AnimList[i].IsActive = false;
            _CurrAnimList.Remove(_AnimList[i]);
        }
    }
    
    public void SetIcon(string prefabName, string sIconAtlas, string sIcon, string sSize, int depth = 0)
    {
        if (string.IsNullOrEmpty(prefabName))
            return;
		// An icon name already present is only shown again and counted; its size, depth and sprite
		// are not reapplied.
		if(_IconList != null && _IconList.ContainsKey(sIcon))
		{
			_IconList[sIcon].IsActive = true;
			_CurrIconCount ++;
			IconSort ();
			return;
		}
        BufferEffectUIItem item = GetFreeItem(prefabName, true);
        if (item == null)
            return;
        Vector2 vect2Size = FString.GetVector2(sSize);
        item.Width = (int)vect2Size.x;
        if (item.SpriteIcon != null)
        {
			item.SpriteIcon.atlas = GameAssetCache.LoadAtlas (sIconAtlas,false,true,true);
            // Size values "0" and "-1" keep the prefab's dimensions; Width is then read back from
            // the widget so IconSort uses the size actually applied.
            if (!string.IsNullOrEmpty(sIconAtlas) && sSize != "0" && sSize != "-1")
                item.SpriteIcon.SetDimensions((int)vect2Size.x, (int)vect2Size.y);
            // Depth is added to the depth the item was created with, so reuse does not stack it.
            item.SpriteIcon.depth = item.SpriteBaseDepth + depth;
            item.Width = item.SpriteIcon.width;
            if (string.IsNullOrEmpty(sIcon) || sIcon == "0" || sIcon == "-1")
                item.SpriteIcon.spriteName = string.Empty;
            else
                item.SpriteIcon.spriteName = sIcon;
            if (item.SpriteAnimation != null)
                item.SpriteAnimation.RebuildSpriteList();
        }
        else if (item.TextureIcon != null)
        {
            // The texture is loaded only when the name differs, so repeated icons from the same
            // texture skip the load.
            if (item.TextureIcon.mainTexture.name != sIconAtlas)
            {
                item.TextureIcon.mainTexture = GameAssetCache.LoadTexture (sIconAtlas,true,true,true);
                item.TextureIcon.name = sIconAtlas;
            }
            if (!string.IsNullOrEmpty(sIconAtlas) && sSize != "0" && sSize != "-1")
                item.TextureIcon.SetDimensions((int)vect2Size.x, (int)vect2Size.y);
            item.TextureIcon.depth = item.TextureBaseDepth + depth;
            item.Width = item.TextureIcon.width;
        }
        item.IsActive = true;
        if (_IconList == null)
            _IconList = new Dictionary<string, BufferEffectUIItem>();
        // Entries are keyed by sIcon, not by prefab, so requests with the same icon name share one
        // entry.
        if (!_IconList.ContainsKey(sIcon))
            _IconList.Add(sIcon, item);
        _CurrIconCount ++;
        IconSort();
    }
    
    public void RemoveIcon(string sIcon)
    {
        if (_IconList == null || !_IconList.ContainsKey(sIcon))
            return;
        // The item stays in the pool, hidden, so a later request for the same prefab can reuse it.
        _IconList[sIcon].IsActive = false;
        _IconList.Remove(sIcon);
        _CurrIconCount --;
        IconSort();
    }
    
    public void RemoveAllIcon()
    {
        if (_IconList == null)
            return;
        foreach (var curInfo in _IconList)
        {
            curInfo.Value.IsActive = false;
        }
        _IconList.Clear();
        _CurrIconCount = 0;
    }

    private BufferEffectUIItem GetFreeItem(string prefabName, bool isIcon = false)
    {
        if (string.IsNullOrEmpty(prefabName) || prefabName == "0" || prefabName == "-1")
            return null;
        BufferEffectUIItem item = null;
        if (_AnimList == null)
            _AnimList = new List<BufferEffectUIItem>();
        for (int i = 0; i < _AnimList.Count; ++i)
        {
            item = _AnimList[i];
            // The first inactive item with a matching prefab name is returned; text and icon items
            // share the pool and are told apart only by name.
            if (item.IsActive || item.Name != prefabName)
                continue;
            return item;
        }
        item = new BufferEffectUIItem();
        GameObject goPrefab = GetPrefab(prefabName);
        item.Name = prefabName;
        GameObject go = null;
        if (!isIcon)
            go = NGUITools.AddChild(GContextParent, goPrefab);
        else
            go = NGUITools.AddChild(GIconParent, goPrefab);
        item.AnimCtrl = GetComponentInChild<UIAnimationCtrl>(go);
        item.TextureIcon = GetComponentInChild<UITexture>(go);
        item.SpriteIcon = GetComponentInChild<UISprite>(go);
        // Base depths come from the freshly instantiated prefab, so the depth argument of SetIcon
        // is always an offset from them.
        if (item.SpriteIcon != null)
            item.SpriteBaseDepth = item.SpriteIcon.depth;
        if (item.TextureIcon != null)
            item.TextureBaseDepth = item.TextureIcon.depth;
        item.SpriteAnimation = GetComponentInChild<UISpriteAnimation>(go);
        item.gameObject = go;
        item.InitPos = go.transform.localPosition;
        _AnimList.Add(item);
        return item;
    }
    
    private GameObject GetPrefab(string prefabName)
    {
        if (_PrefabList != null && _PrefabList.ContainsKey(prefabName))
            return _PrefabList[prefabName];
        if (_PrefabList == null)
            _PrefabList = new Dictionary<string, GameObject>();
        // Each prefab is loaded once per component and kept for later instances.
        _PrefabList.Add(prefabName, GameAssetCache.LoadPrefab(prefabName,false,true,true) as GameObject);
        return _PrefabList[prefabName];
    }
    
    private void IconSort()
    {
        if (_IconList == null)
            return;
        // Centres the active icons around x = 0 in dictionary enumeration order, keeping y and z.
        // With widths 20 and 30 and padding 6, totalWidth is 50 because padding is not counted.
        // The first icon goes to -25, and iniPos moves by 10 + 6 to -9. It then moves by 15,
        // placing the second icon at 6.
        float totalWidth = 0f;
        foreach (var curInfo in _IconList)
        {
            if (curInfo.Value.gameObject == null || !curInfo.Value.IsActive)
                continue;
            totalWidth += curInfo.Value.Width;
        }
        float iniPos = -totalWidth / 2f;
        int i = 0;
        foreach (var curInfo in _IconList)
        {
            if (curInfo.Value.gameObject == null || !curInfo.Value.IsActive)
                continue;
            if (i > 0)
                iniPos += curInfo.Value.Width / 2f;
            curInfo.Value.gameObject.transform.localPosition = new Vector3(iniPos, curInfo.Value.gameObject.transform.localPosition.y, curInfo.Value.gameObject.transform.localPosition.z);
            iniPos += curInfo.Value.Width / 2f + _Padding;
            i ++;
        }
    }
}
