using UnityEngine;
using System.Collections.Generic;

/**
 * 资源管理器
 * 图片材质管理
 */ 
public class MaterialMgr : Singleton<MaterialMgr>
{
    /// <summary>
    /// Cache keyed by the name passed to ObtainTextureMaterial, so a short name and the full
    /// path to the same texture are cached as two separate entries.
    /// </summary>
    private Dictionary<string, Material> _TexMaterialList = new Dictionary<string, Material>();  //直接加载图片材质
    
    public void RemoveAll() 
    {
        foreach(Material mat in _TexMaterialList.Values) {
            if(mat != null && mat.mainTexture != null) {
                // Entries whose material or texture is null are skipped here, but Clear below
                // still drops them from the cache.
                Resources.UnloadAsset (mat.mainTexture);
                mat.shader = null;
                mat.mainTexture = null;
            }
        }
        _TexMaterialList.Clear();

        // A forced collection runs after every full clear, so calling this often stalls frames.
        System.GC.Collect();
    }

    public void RemoveTextureMaterial(string name)
    {
        Material mat;
        if (_TexMaterialList.TryGetValue(name, out mat))
        {
            Resources.UnloadAsset(mat.mainTexture);
            mat.shader = null;
            mat = null;
            _TexMaterialList.Remove(name);
        }
    }

	/// <summary>
	/// 获取图片材质
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="isFullPath">如果该属性为true,name必须是完全路径</param>
	/// <param name="shaderName">具体shader</param>
	public Material ObtainTextureMaterial(string name, bool isFullPath = false, string shaderName = "Unlit/Transparent Colored")
    {
        // A cached entry is returned whatever shaderName is passed, so the first request for a
        // name fixes its shader.
        if (_TexMaterialList.ContainsKey(name))
        {
            return _TexMaterialList[name];
        }

        Shader shader = Shader.Find(shaderName);
        Material mat = new Material(shader);
        if (isFullPath)
        {
            mat.mainTexture = GameAssetCache.LoadTexture(name, true, true, true);
        }
        else
        {
            mat.mainTexture = GameAssetCache.LoadTexture("Textures/UI/Icon/" + name, true, true, true);
        }
        // Add cannot throw on a duplicate here because the key was checked above on the same call
        // path.
        _TexMaterialList.Add(name, mat);
        return mat;
    }
}
