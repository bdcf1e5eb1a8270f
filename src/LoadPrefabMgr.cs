/// <summary>
/// Instantiates the prefab named by PrefabName as a child of this object, at Start when IsStartLoad
/// is set or whenever LoadPrefab is called, keeping the prefab's own local position. An empty name
/// or a failed load does nothing.
/// </summary>
public class LoadPrefabMgr : UnityEngine.MonoBehaviour
{
    public string PrefabName;
    public bool IsStartLoad;

    private void Start()
    {
        if (this.IsStartLoad)
        {
            LoadPrefab();
        }
    }

    private void Update()
    {
    }

    public void LoadPrefab()
    {
        if (string.IsNullOrEmpty(PrefabName))
        {
            return;
        }

        UnityEngine.GameObject prefab = GameAssetCache.LoadPrefab(PrefabName, false, true, true) as UnityEngine.GameObject;
        if (prefab == null)
        {
            return;
        }
        UnityEngine.GameObject obj = NGUITools.AddChild(this.gameObject, prefab);
        obj.transform.localPosition = prefab.transform.localPosition;
        prefab = null;
    }
}
