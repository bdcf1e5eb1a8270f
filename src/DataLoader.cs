using UnityEngine;

/// <summary>
/// 资源加载器 -- 使用Resources.Load
/// </summary>
public class DataLoader : Singleton<DataLoader>
{
    /// <summary>
    /// 读取资源助手
    /// </summary>
    private AssetBundle mDataAB = null;

    /// <summary>
    /// 读取资源助手
    /// </summary>
    public object Load(string filename)
    {
        return Resources.Load(filename);
    }

    /// <summary>
    /// 设置 Data AB
    /// </summary>
    /// <param name="dataAB"></param>
    public void SetDataAB(AssetBundle dataAB)
    {
        // Unloads the previous bundle along with its loaded assets before replacing it.
        if (mDataAB != null)
            mDataAB.Unload(true);
        mDataAB = dataAB;
    }
}
