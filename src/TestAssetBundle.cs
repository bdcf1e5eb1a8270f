/*
 * Test component that registers itself as Instance on Start and unpacks three LZMA-compressed
 * asset bundles in place with AssetBundleLoadManagerBase. It then loads each bundle from disk and
 * uses one named asset from it. A prefab is instantiated, a texture is put on the scene object
 * named Sphere, and a text asset is logged. Loaded bundles are kept in mResourcesMap by path.
 * StartWWW loads through Unity's WWW cache instead, and StartDelayRun runs an action after a
 * delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class TestAssetBundle : MonoBehaviour
{
    private static TestAssetBundle instance;
    
    public static TestAssetBundle Instance { get { return instance; } }
    
    //防止压缩报[Delete existing file Before write compression resource!]
    private string zipFilePath_prefab = "E:\\测试压缩\\prefab.ab";
    
    private string destFilePath_prefab = "E:\\测试压缩\\prefabOk.ab";
    
    private string zipFilePath_texture = "E:\\测试压缩\\texture.ab";
    
    private string destFilePath_texture = "E:\\测试压缩\\textureOk.ab";
    
    private string zipFilePath_Text = "E:\\测试压缩\\text.ab";
    
    private string destFilePath_Text = "E:\\测试压缩\\textOk.ab";
    /// <summary>
    /// Keyed by file path; Add throws on a repeated path, so each path can be loaded only once per
    /// component.
    /// </summary>
    private Dictionary<string, AssetBundle> mResourcesMap = new Dictionary<string, AssetBundle> ();

    public void StartTest ()
    {
        Debug.Log ("StartTest....");
        if (File.Exists(destFilePath_prefab))
        {
            File.Delete(destFilePath_prefab);
        }
        if (File.Exists(destFilePath_texture))
        {
            File.Delete(destFilePath_texture);
        }
        if (File.Exists(destFilePath_Text))
        {
            File.Delete(destFilePath_Text);
        }

        // Decompression must finish first, because LoadFromFile below opens these same paths,
        // which must hold the unpacked bundles by then.
        AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(zipFilePath_prefab);
        AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(zipFilePath_texture);
        AssetBundleLoadManagerBase.DecompressFileLZMA_DelInFile(zipFilePath_Text);
		StartCreateFromFile (zipFilePath_prefab);
        StartCreateFromFile(zipFilePath_texture);
        StartCreateFromFile(zipFilePath_Text);
    }

    private void StartCreateFromFile (string path)
	{
        Debug.Log("test StartCreateFromFile path == " + path);
		AssetBundle _AssetBundle = AssetBundle.LoadFromFile (path);
		mResourcesMap.Add (path, _AssetBundle);
        // The path decides which named asset is taken from the bundle.
        if (path.Equals(zipFilePath_prefab))
		{
            GameObject _GameObject = mResourcesMap[path].LoadAsset("CityBack", typeof(GameObject)) as GameObject;
            GameObject.Instantiate(_GameObject);
        }

        if (path.Equals(zipFilePath_texture))
        {
            Texture _Texture = mResourcesMap[path].LoadAsset("Car_zx_01", typeof(Texture)) as Texture;
            GameObject.Find("Sphere").GetComponent<MeshRenderer>().material.mainTexture = _Texture;
        }

        if (path.Equals(zipFilePath_Text))
        {
            TextAsset _TextAsset = mResourcesMap[path].LoadAsset("WorldData_0_16_0_16", typeof(TextAsset)) as TextAsset;
            Debug.Log("TextAsset == " + _TextAsset.text);
        }
	}

    private IEnumerator StartWWW(string path)
    {
        Debug.Log("test startWWW path == " + path);
        if (!File.Exists(path))
        {
            yield break;
        }
        // A null placeholder keeps the key present while the request is pending; on error it is
        // removed again.
        mResourcesMap.Add(path, null);
        int _version = 1;
        // With a fixed version of 1, a bundle already cached for this URL and version is taken
        // from the cache instead of being read again.
        WWW www = WWW.LoadFromCacheOrDownload("file:///" + path, _version);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("www读取错误！ 文件为 " + path);
            mResourcesMap.Remove(path);
        }
        else
        {

            Debug.Log("mResourcesMap添加 assetBundle key == " + path);
            mResourcesMap[path] = www.assetBundle;
        }
        // Waits one more frame before reading assets from the bundle.
        yield return 1;
        if (path.Equals(destFilePath_prefab))
        {
            GameObject go = mResourcesMap[path].LoadAsset("CityBack", typeof(GameObject)) as GameObject;

            GameObject.Instantiate(go);
        }

        if (path.Equals(destFilePath_texture))
        {
            Texture texture = mResourcesMap[path].LoadAsset("Car_zx_01", typeof(Texture)) as Texture;

            GameObject.Find("Sphere").GetComponent<MeshRenderer>().material.mainTexture = texture;
        }

        if (path.Equals(destFilePath_Text))
        {
            TextAsset t = mResourcesMap[path].LoadAsset("WorldData_0_16_16_32", typeof(TextAsset)) as TextAsset;

            Debug.Log("TextAsset == " + t.text);
        }
    }
    
    // Use this for initialization
    void Start ()
    {
        // Instance is set before StartTest so code reached from it can already use the singleton;
        // OnDestroy clears it.
        instance =this;
        StartTest ();
    }
    
    // Update is called once per frame
    void Update ()
    {
    }
    
    void OnDestroy ()
    {
        instance =null;
    }
    
    private void StartDelayRun (System.Action action, float delay, System.Action onFinish = null)
    {
        StartCoroutine (delayRun (action, delay, onFinish));
    }
    
    private IEnumerator delayRun (System.Action action, float delay, System.Action onFinish)
    {
        // Waits delay seconds of scaled time, then runs action and then onFinish, skipping
        // whichever is null.
        yield return new WaitForSeconds(delay);
        Debug.Log("in delayRun start action..");
        if (action != null)
        {
            action ();
        }
        if (onFinish != null)
        {
            onFinish ();
        }
    }
}
