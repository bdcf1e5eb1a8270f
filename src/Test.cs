/*
 * Test scene component that spawns three rows of ResourceMgr objects and plays or mutes audio from
 * the function keys. Start loads the ResourceMgr prefab once, adds thirty children under this
 * object and sets each row's resource id. The rows are spaced 10 units apart on x and offset in y
 * and z so they do not overlap. Update reads F1 and F2 on every frame.
 */
using UnityEngine;

public class Test : ComponentBase
{
    public AudioSource Source;
    public AudioClip clip;

    public string TagName;
    private Test _Instance;
    private string _TagName;

    private ResourceMgr _Renderer;


    private void Awake()
    {
        _Instance = this;
    }

    /// <summary>
    /// Returns this component after Awake, or null before it; the backing field is per instance,
    /// not static.
    /// </summary>
    public Test Instance
    {
        get 
        {
            return _Instance;

        }
    }

    private void Start()
    {
        SetData();
    }

    private void SetData()
    {
        // The prefab is loaded once and reused for all thirty children; _Renderer ends up holding
        // only the last one set.
        GameObject go = GameAssetCache.LoadPrefab("Prefabs/ResourceMgr/ResourceMgr", false, true, true) as GameObject;

        //龙牙矿脉
        for (int i = 0; i < 10; i++)
        {
            GameObject _glod = NGUITools.AddChild(gameObject, go);
            _Renderer = _glod.GetComponentInChildren<ResourceMgr>();

            _Renderer.SetRes(60017, 0, EResourceState.E_Normal);

            Vector3 _vector = _glod.transform.localPosition;
            // The ten copies in a row sit at x offsets 0, 10, ... 90; this row keeps y and uses z
            // = 10.
            _vector.x += (float)i * 10;
            _vector.z = 10;
            _glod.transform.localPosition = _vector;
        }

        //丰饶之盐
        for (int i = 0; i < 10; i++)
        {
            GameObject _food = NGUITools.AddChild(gameObject, go);
            _Renderer = _food.GetComponentInChildren<ResourceMgr>();

            _Renderer.SetRes(60018, 0, EResourceState.E_Normal);
            Vector3 _vector = _food.transform.localPosition;
            _vector.x += (float)i * 10;
            // This row sits 20 units up at z = 20; the third row uses 40 and 30.
            _vector.y += 20;
            _vector.z = 20;

            _food.transform.localPosition = _vector;
        }

        //秘银晶锭
        for (int i = 0; i < 10; i++)
        {
            GameObject _mithrenStronghold = NGUITools.AddChild(gameObject, go);
            _Renderer = _mithrenStronghold.GetComponentInChildren<ResourceMgr>();

            _Renderer.SetRes(60019, 0, EResourceState.E_Normal);
            Vector3 _vector = _mithrenStronghold.transform.localPosition;
            _vector.x += (float)i * 10;
            _vector.y += 40;
            _vector.z = 30;

            _mithrenStronghold.transform.localPosition = _vector;
        }
    }

    /// <summary>
    /// Sets the layer on every descendant, depth first, but not on go itself.
    /// </summary>
    public void SetLayerAll(GameObject go, int layer)
    {
        int count = go.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            Transform _trans = go.transform.GetChild(i);
            _trans.gameObject.layer = layer;
            SetLayerAll(_trans.gameObject, layer);
        }
    }
        
    void Update()
    {
        // GetKey is true on every frame while F1 is held, so a new overlapping PlayOneShot starts
        // each frame.
        if(Input.GetKey(KeyCode.F1))
        {
            Source.PlayOneShot(clip);
        }

        if (Input.GetKey(KeyCode.F2))
        {
            // Disabling the source stops playback, and it stays off, since no key here turns it
            // back on.
            Source.enabled = false;
        }

    }

    private void Show()
    {
        Singleton<PluginMgr>.Instance.OpenAppDetail(string.Empty);
    }
}
