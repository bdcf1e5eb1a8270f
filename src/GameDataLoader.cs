/*
 * Loads data assets either through Resources.Load or from a local "data.ab" asset bundle. The
 * source is chosen by the global GameDataLoaderConfig.DataLoaderFlag together with this instance's
 * flag field. The bundle is opened lazily on first need and kept in mDataAB until SetDataAB
 * replaces it or it is unloaded.
 */
using System;
using System.Linq;
using UnityEngine;
using System.IO;
using System.Security.Cryptography;

/// <summary>
/// 资源加载器 -- 使用Resources.Load或者通过Resources.BundleLoad
/// </summary>
public class GameDataLoader : Singleton<GameDataLoader>
{
    /// <summary>
    /// Setting this to 2 forces bundle loading whatever DataLoaderFlag says.
    /// </summary>
    public int flag = 1;
    /// <summary>
    /// 读取资源助手
    /// </summary>
    private AssetBundle mDataAB = null;
    private BundleConfig bc = new BundleConfig();
   

    /// <summary>
    /// 设置 Data AB
    /// </summary>
    /// <param name="dataAB"></param>
    public void SetDataAB(AssetBundle dataAB)
    {
        // Unloading with true also destroys assets already loaded from the old bundle.
        if (mDataAB != null)
            mDataAB.Unload(true);

        mDataAB = dataAB;
    }
    private LocalBundleControl localDown = null;
    /// <summary>
    /// 读取资源
    /// </summary>
    public object Load(string filename)
    {
        // Created on first use; after an IOException it stays null, and creation is tried again on
        // the next Load.
        if (localDown == null)
        {
            try
            {
                localDown = new LocalBundleControl();
            }
            catch (System.IO.IOException e)
            {
                Debug.Log("error : " + e);
            }
        }

        // DataLoaderFlag 1 uses Resources unless flag is 2; DataLoaderFlag 0 or flag 2 uses the
        // bundle; any other combination returns null.
        if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2)
        {
            return Resources.Load(filename);
        }
        else if (GameDataLoaderConfig.DataLoaderFlag == 0 || flag == 2)
        {

            if (mDataAB == null)
            {
                try
                {
                    GUIDebugger.AddDebugString("-------wwww load  = data.ab");

                    if (File.Exists(BundleConfig.LOCAL_RESOURCE_PATH + "data.ab"))
                        mDataAB = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + "data.ab");
                    GUIDebugger.AddDebugString("-------wwww load begin = data.ab");
                    // With no bundle file, this call falls back to Resources, and the next Load
                    // tries to open the bundle again.
                    if (mDataAB == null)
                    {
                        GUIDebugger.AddDebugString("-------wwww load  error =    assetbundle = " + mDataAB + "    filename = " + filename);
                        return Resources.Load(filename);
                    }
                    GUIDebugger.AddDebugString("-------wwww load  end = data.ab    bundle name = " + mDataAB.name);
                }
                catch (System.IO.IOException e)
                {
                    Debug.Log("error : " + e);
                }
                // The Contains check runs only on the call that opens the bundle; later calls go
                // straight to LoadAsset.
                if (mDataAB.Contains(filename))
                {
                    return mDataAB.LoadAsset(filename);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                return mDataAB.LoadAsset(filename);
            }
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// 读取资源助手
    /// </summary>
    public object ResourceLoad(string filename)
    {
        return Resources.Load(filename);
    }

    public void UnloadDataBundle()
    {
        // In Resources mode there is no bundle to unload.
        if (GameDataLoaderConfig.DataLoaderFlag == 1 && flag != 2)
        {
            return;
        }
        if (mDataAB == null)
        {
            return;
        }
        mDataAB.Unload(true);
    }
}
