/*
 * Shows one resource-detail row on this GameObject as an NGUI sprite, a sprite animation, a
 * texture, a particle prefab, a mesh-plane prefab or a UI animation prefab. SetResource reads the
 * row, stores its type, render and loop flags, and passes the row to the setter for that type. It
 * then applies the sorting layer and hides the object if the row's state differs from the
 * requested one. Component lookups are cached lazily. The particle path destroys the previous
 * children and resets the particle caches. After loading, SetDepth, SetScale, SetRotation,
 * SetColor and Active adjust the item according to the stored type.
 */
using UnityEngine;

/// <summary>
/// 特效，图片，动画管理
/// </summary>
public class ResourceItem : ComponentBase
{
    /// <summary>
    /// These fields can be assigned in the inspector; when one is unassigned, the matching property
    /// below falls back to GetComponent on this object.
    /// </summary>
    public UISprite _UIItemSprite;
    public UISpriteAnimation _UIItemAnimation;
    public UITexture _UIItemTexture;
    public ParticleScaler _ParticleScaler;

    /// <summary>
    /// Id of the detail row last applied; SetResource ignores a request for the id already stored
    /// here.
    /// </summary>
    private int _resDetailId;
    /// <summary>
    /// Depth offset from the row's Depth field. Sprite, animation and texture types add it to the
    /// caller's depth, while particle and plane types use it as a Z offset through SetDepth.
    /// </summary>
    private int _depth;

    public EResourceType _ResourceType; //类型


    /// <summary>
    /// Read from the row; SetPlaneTexture uses Unlit/Transparent Colored for 0 and Unlit/Additive
    /// for 1, and leaves the material unchanged for any other value.
    /// </summary>
    private int _AllowRenderAdditive;
    /// <summary>
    /// 是否允许渲染顺滑和叠加
    /// </summary>
    public int AllowRenderAdditive
    {
        get { return _AllowRenderAdditive; }
    }
    private OnClickEffectCallback _EffectCallBack;
    /// <summary>
    /// Separator shared by the comma-list parsers GetSize, GetColor, GetLoacalPosition and
    /// GetLoacalRotation.
    /// </summary>
    private char[] chars = new char[] { ',' };
    private int _ResId;

    public string _PrefabName;
    /// <summary>
    /// State read from the row; SetResource compares it with the requested state.
    /// </summary>
    public EResourceState _ItemState;
    private Renderer[] RenderList;
    /// <summary>
    /// Cached list of every ParticleSystem under this object, shared by SetColor and ParticleClear
    /// until SetParticleEffect resets it.
    /// </summary>
    private ParticleSystem[] ParticleList;

    /// <summary>
    /// 资源id
    /// </summary>
    public int ResId
    {
        get { return _ResId; }
        set { _ResId = value; }
    }
    public int ResDetailId
    {
        get { return _resDetailId; }
        set { _resDetailId = value; }
    }
    public UISprite UIItemSprite
    {
        get
        {
            if (_UIItemSprite == null)
            {
                _UIItemSprite = GetComponent<UISprite>();
            }
            return _UIItemSprite;
        }
    }



    public UISpriteAnimation UIItemAnimation
    {
        get
        {
            if (_UIItemAnimation == null)
            {
                _UIItemAnimation = GetComponent<UISpriteAnimation>();
            }
            return _UIItemAnimation;
        }
    }

    public UITexture UIItemTexture
    {
        get
        {
            if (_UIItemTexture == null)
            {
                _UIItemTexture = GetComponent<UITexture>();
            }
            return _UIItemTexture;
        }
    }

    public EResourceType ResourceType
    {
        get { return _ResourceType; }
        set { _ResourceType = value; }
    }
    private ParticleSystem _ParticleSystem;


    /// <summary>
    /// First ParticleSystem found through GetComponentInChild on this object; the cache is reset
    /// when SetParticleEffect loads a new effect.
    /// </summary>
    public ParticleSystem ParticleMgr
    {
        get
        {
            if (_ParticleSystem == null)
            {
                _ParticleSystem = GetComponentInChild<ParticleSystem>(this.gameObject);
            }
            return _ParticleSystem;
        }
    }
    private UIAnimationCtrl _UIAnimationCtrl;

    public UIAnimationCtrl AnimationCtrl
    {
        get
        {
            if (_UIAnimationCtrl == null)
            {
                _UIAnimationCtrl = GetComponentInChild<UIAnimationCtrl>(this.gameObject);
            }
            return _UIAnimationCtrl;
        }
    }
    private MeshRenderer _Renderer;
    /// <summary>
    /// Cached MeshRenderer from the instantiated plane prefab; the setter allows replacing the
    /// cached one.
    /// </summary>
    public MeshRenderer MeshRender
    {
        get
        {
            if (_Renderer == null)
            {
                _Renderer = GetComponentInChild<MeshRenderer>(this.gameObject);
            }
            return _Renderer;
        }
        set { _Renderer = value; }
    }


    /// <summary>
    /// UI粒子特效
    /// </summary>
    public ParticleScaler ParticleScale
    {
        get
        {
            if (_ParticleScaler == null)
            {
                _ParticleScaler = GetComponent<ParticleScaler>();
            }
            return _ParticleScaler;
        }

        set { _ParticleScaler = value; }
    }
    /// <summary>
    /// 是否工作
    /// </summary>
    public bool Working;

    /// <summary>
    /// 是否播放
    /// </summary>
    public bool IsPlay;
    public string clipName;


    private Color _OldColor = Color.black;
    /// <summary>
    /// Base particle scale from the row's Size field; SetScale adds its argument to this value.
    /// </summary>
    private float _Scale = 1;
    /// <summary>
    /// Added to the angle passed to SetRotation.
    /// </summary>
    private float _Rotation;

    private string _ParticleName;
    /// <summary>
    /// 粒子名字
    /// </summary>
    public string ParticleName
    {
        get
        {
            return _ParticleName;
        }
    }

    /// <summary>
    /// True when the row's Loop field is 0.
    /// </summary>
    private bool _IsNoLoop = false;

    private void Update()
    {
        if (!_IsNoLoop || ResourceType != EResourceType.E_RES_2D_ANIMATION)
        {
            return;
        }
    }

    /// <summary>
    /// 设置资源
    /// </summary>
    public void SetResource(int detailId, int depth, EResourceState state = EResourceState.E_Normal)
    {
        // Ids below 1 are ignored, and so is the id already applied, so calling again with the
        // same id but another depth or state changes nothing.
        if (detailId < 1)
        {
            return;
        }
        if (detailId == ResDetailId)
        {
            return;
        }
        // The id is stored before the row lookup, so an id with no row is still remembered and a
        // repeat call with it returns early.
        ResDetailId = detailId;
        ExlRow resRow = ExlDataMgr.ResourcesDetail.GetRowById(detailId);
        if (resRow == null)
        {
            return;
        }
        // This field is cast rather than parsed, so the table must hold it as a boxed int; the
        // other fields go through ToString and int.Parse.
        ResourceType = (EResourceType)(int)resRow.GetRowField(ExlField_ResourcesDetail.ResourcesType);
        _AllowRenderAdditive = int.Parse(resRow.GetRowField(ExlField_ResourcesDetail.AllowRenderAdditive).ToString());
        _IsNoLoop = (int.Parse(resRow.GetRowField(ExlField_ResourcesDetail.Loop).ToString()) == 0);
        _ItemState = (EResourceState)int.Parse(resRow.GetRowField(ExlField_ResourcesDetail.ResourcesState).ToString());
        // Types without a case here get only the sorting layer and the state check below.
        switch (ResourceType)
        {
            case EResourceType.E_RES_ATLAS_SPRITE: //精灵图片
                SetSprite(resRow, depth);
                break;
            case EResourceType.E_RES_TEXTURE: //贴图
                SetTexture(resRow, depth);
                break;
            case EResourceType.E_RES_ANIMATION:  //动画
                SetAnimation(resRow, depth);
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT: //粒子
                SetParticleEffect(resRow);
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                SetPlaneTexture(resRow);
                break;
            case EResourceType.E_RES_UI_ANIMATION:
                SetUIAnimation(resRow);
                break;
        }

        // Runs after the type setter so that renderers in a newly instantiated prefab also get the
        // layer.
        SetRendererSortingLayerName(resRow.GetRowField(ExlField_ResourcesDetail.SortingLayerName).ToString());

        // The content stays loaded and is only hidden through the Active setter when the row's
        // state differs from the one requested.
        if (_ItemState != state)
        {
            this.Active = false;
        }
    }

    /// <summary>
    /// 设置层级名字
    /// </summary>
    public void SetRendererSortingLayerName(string sortingLayerName)
    {
        // An empty value or "0" keeps the sorting layers already set on the renderers.
        if (string.IsNullOrEmpty(sortingLayerName) || sortingLayerName == "0")
        {
            return;
        }

        // Every Renderer under this object gets the same layer, including particle renderers.
        RenderList = GetComponentsInChild<Renderer>(this.gameObject);
        if (RenderList == null)
        {
            return;
        }
        Renderer tmpRender = null;
        for (int i = 0; i < RenderList.Length; i++)
        {
            tmpRender = RenderList[i];
            tmpRender.sortingLayerName = sortingLayerName;
        }
    }

    /// <summary>
    /// 设置精灵图片
    /// </summary>
    public void SetSprite(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        // Only the sprite stays active; the texture and animation components on this object are
        // disabled so they neither draw nor advance.
        UIItemTexture.enabled = false;
        UIItemAnimation.enabled = false;
        UIItemSprite.atlas = LoadAtlas(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
        UIItemSprite.spriteName = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        // Example: a caller depth of 10 and a row Depth of 2 give widget depth 12.
        UIItemSprite.depth = depth + _depth;
        //设置颜色
        UIItemSprite.color = GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());
        //设置位置
        transform.localPosition = GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        transform.localRotation = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());

        //设置大小
        Vector3 sSize = GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());

        // GetSize returns (1,1,1) for an empty or "0" field, so this native-size fallback runs
        // only when the table gives "0,0"; the sprite's width and height in the atlas are then
        // used.
        if (sSize.x == 0 && sSize.y == 0)
        {
            UISpriteData spriteData = UIItemSprite.atlas.GetSprite(UIItemSprite.spriteName); //根据图片名字获取图片资讯
            if (spriteData != null)
            {
                sSize.x = spriteData.width;
                sSize.y = spriteData.height;
            }
        }
        UIItemSprite.height = (int)sSize.y;
        UIItemSprite.width = (int)sSize.x;
    }

    /// <summary>
    /// 设置动画
    /// </summary>
    public void SetAnimation(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        UIItemTexture.enabled = false;
        UIItemSprite.enabled = true;
        // Both the sprite and the animation are enabled, since UISpriteAnimation advances frames
        // by changing this UISprite's sprite name.
        UIItemAnimation.enabled = true;
        UIItemSprite.atlas = LoadAtlas(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
        UIItemSprite.spriteName = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        UIItemSprite.depth = depth + _depth;
        //设置颜色
        UIItemSprite.color = GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());
        //设置位置
        transform.localPosition = GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        //设置大小
        Vector3 sSize = GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());
        // There is no native-size fallback here, so an empty or "0" Size gives a 1x1 widget.
        UIItemSprite.height = (int)sSize.y;
        UIItemSprite.width = (int)sSize.x;


        /*****************************************动画********************************************************/

        UIItemAnimation.framesPerSecond = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Frame).ToString());
        // The sprite name also serves as the frame prefix, so the frames are the atlas sprites
        // whose names begin with it.
        UIItemAnimation.namePrefix = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        // A Loop value of 1 loops and any other value plays once; ResetToBeginning restarts from
        // the first frame so a reused item does not resume partway through.
        UIItemAnimation.loop = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Loop).ToString()) == 1;
        UIItemAnimation.ResetToBeginning();


        /*****************************************动画********************************************************/
    }

    /// <summary>
    /// 设置贴图
    /// </summary>
    public void SetTexture(ExlRow row, int depth)
    {
        if (row == null)
        {
            return;
        }
        UIItemSprite.enabled = false;
        UIItemAnimation.enabled = false;
        // For textures the Atlas field holds the texture path; an empty value or "0" gives no
        // texture.
        UIItemTexture.mainTexture = LoadTexture(row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString());
        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        UIItemTexture.depth = depth + _depth;
        //设置颜色
        UIItemTexture.color = GetColor(row.GetRowField(ExlField_ResourcesDetail.SetColor).ToString());
        //设置位置
        transform.localPosition = GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        transform.localRotation = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        //设置大小
        Vector3 sSize = GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());

        //贴图大小
        if (sSize.x == 0 && sSize.y == 0)
        {
            // A "0,0" Size uses the loaded texture's pixel dimensions.
            sSize.x = UIItemTexture.mainTexture.width;
            sSize.y = UIItemTexture.mainTexture.height;
        }


        UIItemTexture.height = (int)sSize.y;
        UIItemTexture.width = (int)sSize.x;
    }

    /// <summary>
    /// 设置粒子
    /// </summary>
    public void SetParticleEffect(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        // Null checks are needed here because a particle item may carry none of these widgets.
        if (UIItemTexture != null)
            UIItemTexture.enabled = false;
        if (UIItemSprite != null)
            UIItemSprite.enabled = false;
        if (UIItemAnimation != null)
            UIItemAnimation.enabled = false;

        // Here the Atlas field holds the prefab path of the effect.
        _ParticleName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        GameObject prefab = GameAssetCache.LoadPrefab(_ParticleName, true, true, true) as GameObject;
        if (prefab == null)
        {
            return;
        }
        // The previous effect's instance is removed and the cached lookups cleared, so they find
        // the new one.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            // Children are removed from the last index down, because DestroyImmediate takes each
            // child out of the list at once.
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
        _ParticleSystem = null;
        ParticleList = null;
        // Layers are set on the prefab's descendants before instantiation, so the new instance
        // renders on this object's layer.
        SetLayerAll(prefab, this.gameObject.layer);
        GameObject obj = NGUITools.AddChild(this.gameObject, prefab);
        obj.transform.localPosition = new Vector3(0, 0, 0);

        //粒子不存在的制作
        if (ParticleMgr == null)
        {
            return;
        }

        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());
        // With 0 as the argument, z becomes the row's Depth.
        SetDepth(0);
        // Size is a single number here rather than a comma list: "1.5" scales by 1.5, and a
        // non-numeric, zero or negative value falls back to 1.
        if (!float.TryParse(row.GetRowField(ExlField_ResourcesDetail.Size).ToString(), out _Scale))
        {
            _Scale = 1;
        }
        if (_Scale <= 0)
        {
            _Scale = 1;
        }
        // With 0 as the argument, the scaler gets exactly the row's Size value.
        SetScale(0);
        transform.localRotation = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        // Restarts the effect from empty so it keeps no particles from an earlier play.
        ParticlePlay();
    }

    //添加一个子节点
    public GameObject AddChild(GameObject parent, GameObject prefab)
    {
        if (prefab == null)
        {
            return null;
        }
        // After NGUITools.AddChild places the instance, the prefab's own local rotation, scale and
        // position are copied back onto it.
        GameObject go = NGUITools.AddChild(parent, prefab);
        go.transform.localRotation = prefab.transform.localRotation;
        go.transform.localScale = prefab.transform.localScale;
        go.transform.localPosition = prefab.transform.localPosition;
        return go;
    }

    /// <summary>
    /// 设置计划贴图  行军背景
    /// </summary>
    public void SetPlaneTexture(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        if (UIItemTexture != null)
            UIItemTexture.enabled = false;
        if (UIItemSprite != null)
            UIItemSprite.enabled = false;
        if (UIItemAnimation != null)
            UIItemAnimation.enabled = false;
        // The Atlas field holds the prefab path here as well; the prefab needs a MeshRenderer
        // somewhere under it.
        _PrefabName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        GameObject prefab = GameAssetCache.LoadPrefab(_PrefabName, true, true, true) as GameObject;
        if (prefab == null)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);
        GameObject obj = AddChild(this.gameObject, prefab);
        obj.transform.localPosition = new Vector3(0, 0, 0);

        if (MeshRender == null)
        {
            // Without a mesh there is nothing to display, so the item is hidden.
            Active = false;
            return;
        }

        string textureStr = row.GetRowField(ExlField_ResourcesDetail.SpriteName).ToString();
        // SpriteName holds the texture name for the material. An empty value or "-1" keeps the
        // prefab's material and returns before size, rotation, position and depth are applied.
        if (string.IsNullOrEmpty(textureStr) || textureStr == "-1")
        {
            return;
        }
        // Returns early when the material already has that name, which also skips the transform
        // setup below.
        if (MeshRender.sharedMaterial != null && MeshRender.sharedMaterial.name == textureStr)
        {
            return;
        }

        if (_AllowRenderAdditive == 0)
        {
            // Assigning sharedMaterial installs the material from MaterialMgr without creating a
            // per-renderer copy.
            MeshRender.sharedMaterial = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial(textureStr, true, "Unlit/Transparent Colored");
        }
        else if (_AllowRenderAdditive == 1)
        {
            MeshRender.sharedMaterial = Singleton<MaterialMgr>.Instance.ObtainTextureMaterial(textureStr, true, "Unlit/Additive");
        }

        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());

        //设置大小
        Vector3 sSize = GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());

        // Size scales the instantiated child and not this object, so a later SetScale on this
        // object multiplies with it.
        obj.transform.localScale = sSize;
        obj.transform.localRotation = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        transform.localPosition = GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        // Sets this object's z to the row's Depth.
        SetDepth(0);
    }



    /// <summary>
    /// 设置UI动画
    /// </summary>
    public void SetUIAnimation(ExlRow row)
    {
        if (row == null)
        {
            return;
        }
        if (UIItemTexture != null)
            UIItemTexture.enabled = false;
        if (UIItemSprite != null)
            UIItemSprite.enabled = false;
        if (UIItemAnimation != null)
            UIItemAnimation.enabled = false;
        // The Atlas field holds the path of the UI animation prefab.
        _PrefabName = row.GetRowField(ExlField_ResourcesDetail.Atlas).ToString();
        GameObject prefab = GameAssetCache.LoadPrefab(_PrefabName, true, true, true) as GameObject;
        if (prefab == null)
        {
            return;
        }
        SetLayerAll(prefab, this.gameObject.layer);
        GameObject obj = AddChild(this.gameObject, prefab);
        obj.transform.localPosition = new Vector3(0, 0, 0);

        if (AnimationCtrl == null)
        {
            // When the prefab contains no UIAnimationCtrl, size, rotation, position and depth are
            // left unset.
            return;
        }

        _depth = int.Parse(row.GetRowField(ExlField_ResourcesDetail.Depth).ToString());

        //设置大小
        Vector3 sSize = GetSize(row.GetRowField(ExlField_ResourcesDetail.Size).ToString());

        obj.transform.localScale = sSize;
        obj.transform.localRotation = GetLoacalRotation(row.GetRowField(ExlField_ResourcesDetail.LocalRotation).ToString());
        transform.localPosition = GetLoacalPosition(row.GetRowField(ExlField_ResourcesDetail.LocalPosition).ToString());
        SetDepth(_depth);
    }

    //设置图层
    public void SetLayerAll(GameObject go, int layer)
    {
        // Recurses through all descendants of go; the layer of go itself is not changed.
        int count = go.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform tf = go.transform.GetChild(i);
            tf.gameObject.layer = layer;
            SetLayerAll(tf.gameObject, layer);
        }
    }

    /// <summary>
    /// 设置颜色 (粒子特效染色)
    /// </summary>
    public void SetColor(Color color)
    {
        // The 2D animation and 2D sprite types, and any type without a case, are left unchanged.
        switch (_ResourceType)
        {
            case EResourceType.E_RES_2D_ANIMATION:
                break;
            case EResourceType.E_RES_2D_SPRITE:
                break;
            case EResourceType.E_RES_PARTICLE_EFFECT:
                // The list is cached on first use; SetParticleEffect clears it when it loads a new
                // effect.
                if (ParticleList == null)
                {
                    ParticleList = GetComponentsInChild<ParticleSystem>(this.gameObject);
                }

                if (ParticleList != null)
                {
                    for (int i = 0; i < ParticleList.Length; i++)
                    {
                        // Each system is stopped and replayed so that particles emitted from now
                        // on use the new start color.
                        ParticleList[i].startColor = color;
                        ParticleList[i].Stop();
                        ParticleList[i].Play();
                    }
                }

                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                if (MeshRender == null)
                {
                    return;
                }
                // Reading Renderer.material gives this renderer its own material instance, so
                // other renderers sharing the original material keep their color.
                MeshRender.material.color = color;
                break;
        }
    }
    /// <summary>
    /// 设置层级
    /// </summary>
    public void SetDepth(int depth)
    {
        // Only particle and plane types respond; their depth is the local Z, the caller's value
        // plus the row's Depth. Example: a row Depth of 5 and SetDepth(10) give z = 15.
        switch (_ResourceType)
        {
            case EResourceType.E_RES_PARTICLE_EFFECT:
                //粒子特效的层级就是Z坐标
                Vector3 localPos = transform.localPosition;
                localPos.z = depth + _depth;
                transform.localPosition = localPos;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                Vector3 localPos2 = transform.localPosition;
                localPos2.z = depth + _depth;
                transform.localPosition = localPos2;
                break;
        }
    }
    /// <summary>
    /// 设置大小
    /// </summary>
    public void SetScale(float scale)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_PARTICLE_EFFECT:
                // The argument is added to the base: with a row Size of 1.5, SetScale(0) gives 1.5
                // and SetScale(0.5) gives 2.
                ParticleScale.ParticleScale = scale + _Scale;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                // For planes the argument is an absolute uniform scale for this object and is not
                // added to anything.
                Vector3 localScale = transform.localScale;
                localScale.x = scale;
                localScale.y = scale;
                localScale.z = scale;
                transform.localScale = localScale;
                break;
        }
    }
    /// <summary>
    /// 设置旋转
    /// </summary>
    public void SetRotation(float rotation)
    {
        switch (_ResourceType)
        {
            case EResourceType.E_RES_PARTICLE_EFFECT:
                Vector3 locEulerAngles = transform.localEulerAngles;
                // Only the Z euler angle changes, set to the argument plus _Rotation; the X and Y
                // angles are kept.
                locEulerAngles.z = rotation + _Rotation;
                transform.localEulerAngles = locEulerAngles;
                break;
            case EResourceType.E_RES_PLANE_TEXTURE:
                Vector3 locEulerAngles2 = transform.localEulerAngles;
                locEulerAngles2.z = rotation + _Rotation;
                transform.localEulerAngles = locEulerAngles2;
                break;
        }
    }

    /// <summary>
    /// 处理大小
    /// </summary>
    public Vector3 GetSize(string sSize)
    {
        // Format "w,h" or "w,h,d"; for example, "200,100" gives (200,100,1). An empty value, "0"
        // or any other part count returns (1,1,1), and a non-numeric part makes float.Parse throw.
        Vector3 v = new Vector3(1, 1, 1);
        if (string.IsNullOrEmpty(sSize) || sSize == "0")
        {
            return v;
        }
        var strs = sSize.Split(chars);
        if (strs == null)
        {
            return v;
        }
        if (strs.Length == 2)
        {
            v.x = float.Parse(strs[0]);
            v.y = float.Parse(strs[1]);
            v.z = 1;
        }
        else if (strs.Length == 3)
        {
            v.x = float.Parse(strs[0]);
            v.y = float.Parse(strs[1]);
            v.z = float.Parse(strs[2]);
        }
        return v;
    }


    /// <summary>
    /// 处理颜色
    /// </summary>
    public Color GetColor(string sColor)
    {
        // Format "r,g,b,a" with each channel from 0 to 255; "255,128,0,255" gives (1, about 0.502,
        // 0, 1). An empty value, "0" or anything other than four parts gives white.
        Color v = Color.white;
        if (string.IsNullOrEmpty(sColor) || sColor == "0")
        {
            return v;
        }
        var strs = sColor.Split(chars);
        if (strs != null)
        {
            if (strs.Length == 4)
            {
                v.r = float.Parse(strs[0]) / 255;
                v.g = float.Parse(strs[1]) / 255;
                v.b = float.Parse(strs[2]) / 255;
                v.a = float.Parse(strs[3]) / 255;
            }
        }
        return v;
    }

    /// <summary>
    /// 处理位置
    /// </summary>
    public Vector2 GetLoacalPosition(string sLocPos)
    {
        // Format "x,y"; any other input gives the origin. The result is a Vector2, so assigning it
        // to localPosition sets z to 0; in the plane setter the later SetDepth call sets z again.
        Vector3 v = Vector3.zero;
        if (string.IsNullOrEmpty(sLocPos) || sLocPos == "0")
        {
            return v;
        }
        var strs = sLocPos.Split(chars);
        if (strs != null)
        {
            if (strs.Length == 2)
            {
                v.x = float.Parse(strs[0]);
                v.y = float.Parse(strs[1]);
            }
        }
        return v;
    }

    /// <summary>
    /// 处理旋转
    /// </summary>
    public Quaternion GetLoacalRotation(string sLocRotation)
    {
        // Format "x,y" gives the X and Y euler angles in degrees, with Z always 0; an empty value,
        // "0" or another part count gives no rotation. Both paths set eulerAngles, so the all-zero
        // starting quaternion is never returned as it is.
        Quaternion q;
        q.w = 0;
        q.x = 0;
        q.y = 0;
        q.z = 0;
        Vector3 v = Vector3.zero;
        if (string.IsNullOrEmpty(sLocRotation) || sLocRotation == "0")
        {
            q.eulerAngles = v;
            return q;
        }
        var strs = sLocRotation.Split(chars);
        if (strs != null)
        {
            if (strs.Length == 2)
            {
                v.x = float.Parse(strs[0]);
                v.y = float.Parse(strs[1]);
            }
        }
        q.eulerAngles = v;
        return q;
    }


    /// <summary>
    /// 加载图集
    /// </summary>
    public UIAtlas LoadAtlas(string atlas)
    {
        // An empty value or "0" means no atlas and returns null.
        if (!string.IsNullOrEmpty(atlas) && atlas != "0")
        {
            return GameAssetCache.LoadAtlas(atlas, false,true,true);
        }
        return null;
    }

    /// <summary>
    /// 加载贴图
    /// </summary>
    public Texture LoadTexture(string texture)
    {
        // An empty value or "0" means no texture and returns null.
        if (!string.IsNullOrEmpty(texture) && texture != "0")
        {
            return GameAssetCache.LoadTexture(texture, true, true, true);
        }
        return null;
    }
    /// <summary>
    /// 激活显示或 非激活
    /// </summary>
    public bool Active
    {
        get
        {
            return this.gameObject.activeSelf;
        }
        set
        {
            // A change of state toggles the GameObject. Setting the state it already has instead
            // replays or stops a particle effect, so setting Active to true restarts the effect on
            // an item that is already visible.
            if (this.gameObject.activeSelf != value)
            {
                this.gameObject.SetActive(value);
            }
            else
            {
                if (ResourceType == EResourceType.E_RES_PARTICLE_EFFECT)
                {
                    if (ParticleMgr != null)
                    {
                        if (value)
                        {
                            ParticlePlay();
                        }
                        else
                        {
                            ParticleStop();
                        }
                    }
                    else
                    {

                        // No particle system was found, so the child count and the first child's
                        // name are logged.
                        if (this.transform.childCount > 0)
                        {

                            Debug.Log("count = " + this.transform.childCount + "  " + gameObject.transform.GetChild(0).gameObject.name);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 播放粒子
    /// </summary>
    public void ParticlePlay()
    {
        if (ParticleMgr == null || ResourceType != EResourceType.E_RES_PARTICLE_EFFECT)
        {
            return;
        }
        // Stopping and clearing with children before Play restarts the whole effect hierarchy from
        // empty.
        ParticleMgr.Stop(true);
        ParticleClear();
        ParticleMgr.Play(true);
    }

    /// <summary>
    /// 清除粒子
    /// </summary>
    public void ParticleClear()
    {
        if (ParticleList == null)
        {
            ParticleList = GetComponentsInChild<ParticleSystem>(this.gameObject);
        }
        for (int i = 0; i < ParticleList.Length; i++)
        {
            ParticleList[i].Clear(true);
        }

    }

    /// <summary>
    /// 关闭粒子
    /// </summary>
    public void ParticleStop()
    {
        if (ResourceType != EResourceType.E_RES_PARTICLE_EFFECT)
        {
            return;
        }
        // Stops emission on the whole hierarchy and clears the particles already alive, so the
        // effect disappears at once.
        ParticleMgr.Stop(true);
        ParticleClear();
    }

    /// <summary>
    /// 销毁
    /// </summary>
    public void DestroyAll()
    {
        // The loaded atlas and texture assets are unloaded before the GameObject is destroyed
        // immediately, so the item must not be used after this call.
        if (UIItemSprite != null && UIItemSprite.atlas != null)
        {
            Resources.UnloadAsset(UIItemSprite.atlas);
        }
        if (UIItemTexture != null && UIItemTexture.mainTexture != null)
        {
            Resources.UnloadAsset(UIItemTexture.mainTexture);
        }
        DestroyImmediate(this.gameObject);
    }
}
