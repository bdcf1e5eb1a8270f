/*
 * Loads assets by a Resources-relative path. For non-UI assets it tries the locally downloaded
 * update bundles first and falls back to Resources.Load. All typed Load* wrappers funnel into
 * Load, which checks a static path-keyed cache, then LoadFromBundle (one .ab file per asset under
 * LOCAL_RESOURCE_PATH), then AssetBundleLoadManager's directory bundles, then Resources. The Get*
 * helpers only map quality numbers to sprite names or colors. Nothing in this class removes cache
 * entries, so cached assets stay for the whole run.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// 资源加载缓存 -- 使用Resources.Load或者本地的资源AssetBundle
/// isCache: 加载后留在缓存里，下次直接取; isUI: UI资源总是在Resources里; unloadBundle: 取出资源后卸载它的AssetBundle
/// </summary>
public class GameAssetCache
{
	/// <summary>
	/// Turns a Resources path into the bundle's asset name. For example, "UI/Icon" becomes
	/// "Assets/Resources/UI/Icon", read from LOCAL_RESOURCE_PATH + "Assets/Resources/UI/Icon.ab".
	/// </summary>
	private const string BUNDLE_ASSET_ROOT = "Assets/Resources/";

	//路径, 缓存的资源
	private static Dictionary<string, Object> mAssetCache = new Dictionary<string, Object>();

	/// <summary>
	/// Created on the first bundle lookup and shared by all loads.
	/// </summary>
	private static LocalBundleControl mLocalBundle = null;

	public static Object LoadPrefab(string path, bool isCache = false, bool isUI = true, bool unloadBundle = true)
	{
		return Load(path, null, isCache, isUI, unloadBundle);
	}

	public static T LoadPrefab<T>(string path) where T : Object
	{
		// Uses the defaults: not cached, and isUI true, so this always loads from Resources (or
		// the cache).
		return LoadPrefab(path) as T;
	}

	/// <summary>
	/// Textures are the only loader that caches by default.
	/// </summary>
	public static Texture2D LoadTexture(string path, bool isCache = true, bool isUI = true, bool unloadBundle = true)
	{
		return Load(path, typeof(Texture2D), isCache, isUI, unloadBundle) as Texture2D;
	}

	public static AudioClip LoadAudioClip(string path, bool isCache = false, bool isUI = true, bool unloadBundle = true)
	{
		return Load(path, typeof(AudioClip), isCache, isUI, unloadBundle) as AudioClip;
	}

	/// <summary>
	/// 图集是挂着UIAtlas的prefab
	/// </summary>
	public static UIAtlas LoadAtlas(string path, bool isCache = false, bool isUI = true, bool unloadBundle = true)
	{
		// No type is passed, so the result can be a prefab carrying UIAtlas or an atlas object
		// itself; it is null when it is neither.
		Object obj = Load(path, null, isCache, isUI, unloadBundle);
		GameObject go = obj as GameObject;
		if (go != null)
		{
			return go.GetComponent<UIAtlas>();
		}
		return obj as UIAtlas;
	}

	public static ShakeAsset LoadShakeAsset(string path, bool isCache = false, bool isUI = true, bool unloadBundle = true)
	{
		return Load(path, typeof(ShakeAsset), isCache, isUI, unloadBundle) as ShakeAsset;
	}

	public static AnimationCurveAsset LoadAnimationCurve(string path, bool isCache = false, bool isUI = true, bool unloadBundle = true)
	{
		return Load(path, typeof(AnimationCurveAsset), isCache, isUI, unloadBundle) as AnimationCurveAsset;
	}

	/// <summary>
	/// 物品品质的底框 1白 2绿 3蓝 4紫 5金
	/// </summary>
	public static string GetQualityTipBg(int quality)
	{
		// Quality values outside 1 to 5 give an empty name.
		switch (quality)
		{
			case 1:
				return "FJ-tongyong_bai";
			case 2:
				return "FJ-tongyong_lv";
			case 3:
				return "FJ-tongyong_lan";
			case 4:
				return "FJ-tongyong_zi";
			case 5:
				return "FJ-tongyong_jin";
		}
		return string.Empty;
	}

	public static string GetQualityBgItem(int quality)
	{
		return GetQualityTipBg(quality);
	}

	/// <summary>
	/// 技能品质的底框 (同CVSkillBox.setSkillQua)
	/// </summary>
	public static string GetQualityBg(int quality)
	{
		// The same quality number picks a different sprite here than in GetQualityTipBg: for
		// example, 2 gives FJ-tongyong_lan here but FJ-tongyong_lv there. Values outside 1 to 6
		// give an empty name.
		switch (quality)
		{
			case 1:
				return "FJ-tongyong_hong";
			case 2:
				return "FJ-tongyong_lan";
			case 3:
				return "FJ-tongyong_lv";
			case 4:
				return "FJ-tongyong_jin";
			case 5:
				return "FJ-tongyong_bai";
			case 6:
				return "FJ-tongyong_zi";
		}
		return string.Empty;
	}

	/// <summary>
	/// 技能品质的角框 (同CVSkillBox.setSkillQua)
	/// </summary>
	public static string GetQualityFrame(int quality)
	{
		// Follows the same 1 to 6 order as GetQualityBg, so the background and corner frame of one
		// skill match; other values give an empty name.
		switch (quality)
		{
			case 1:
				return "FJ-hongsejiao_01";
			case 2:
				return "FJ-lansejiao_01";
			case 3:
				return "FJ-lvsejiao_01";
			case 4:
				return "FJ-jinsejiao_01";
			case 5:
				return "FJ-baisejiao_01";
			case 6:
				return "FJ-zisejiao_01";
		}
		return string.Empty;
	}

	/// <summary>
	/// 航母品质的颜色 (同DockMgr.GetQualityColor)
	/// </summary>
	public static Color GetQualityPlaneBgColor(int quality)
	{
		return Game.DockMgr.GetQualityColor(quality);
	}

	/// <summary>
	/// Gives the same color as GetQualityPlaneBgColor for every quality.
	/// </summary>
	public static Color GetQualityPlaneBoundColor(int quality)
	{
		return Game.DockMgr.GetQualityColor(quality);
	}

	/// <summary>
	/// 海盗在世界上的标记图片 (WorldBuilding表里第num个海盗的图片)
	/// </summary>
	public static string GetPirateMarkIcon(int num)
	{
		return ExlField_WorldBuilding.GetPirateRes(1, num);
	}

	private static Object Load(string path, System.Type type, bool isCache, bool isUI, bool unloadBundle)
	{
		if (string.IsNullOrEmpty(path))
		{
			return null;
		}
		Object obj = null;
		// The cache key is the path alone. A cached path is returned for any later call, whatever
		// its type or isCache. A cached null is ignored and the asset is loaded again.
		if (mAssetCache.TryGetValue(path, out obj) && obj != null)
		{
			return obj;
		}
		// ResLoaderFlag 1 or a UI asset skips both bundle sources and goes straight to Resources.
		if (GameDataLoaderConfig.ResLoaderFlag != 1 && !isUI)
		{
			obj = LoadFromBundle(path, type, unloadBundle);
			if (obj == null)
			{
				obj = LoadFromAssetBundleManager(path);
			}
		}
		if (obj == null)
		{
			// Without a type, Resources returns whatever object is at the path; with a type, only
			// an object of that type.
			obj = (type == null) ? Resources.Load(path) : Resources.Load(path, type);
		}
		// Failed loads are never cached, so they are retried on the next call.
		if (isCache && obj != null)
		{
			mAssetCache[path] = obj;
		}
		return obj;
	}

	/// <summary>
	/// AssetBundleLoadManager按目录加载好的资源包: 目录(Resources/下的)在它的TypePathDic里时, 按目录名和资源名取
	/// </summary>
	private static Object LoadFromAssetBundleManager(string path)
	{
		// Skipped entirely while the manager is downloading.
		if (AssetBundleLoadManager.Instance == null || AssetBundleLoadManager.Instance.ifDownLoad)
		{
			return null;
		}
		// Example: "Effect/Fire/boom" gives the dir "Effect/Fire". It must appear as
		// "Resources/Effect/Fire" among TypePathDic's values, and the asset is then asked for as
		// GetResources("Fire", "boom").
		string dir = Path.GetDirectoryName(path).Replace('\\', '/');
		if (!AssetBundleLoadManager.TypePathDic.ContainsValue("Resources/" + dir))
		{
			return null;
		}
		return AssetBundleLoadManager.Instance.GetResources<Object>(Path.GetFileName(dir), Path.GetFileName(path));
	}

	/// <summary>
	/// 更新下载到本地的资源包: LOCAL_RESOURCE_PATH + Assets/Resources/路径.ab
	/// </summary>
	private static Object LoadFromBundle(string path, System.Type type, bool unloadBundle)
	{
		if (mLocalBundle == null)
		{
			mLocalBundle = new LocalBundleControl();
		}
		string assetName = BUNDLE_ASSET_ROOT + path;
		// Returns null without opening any file when the bundle control does not report the asset
		// as existing.
		if (!mLocalBundle.IsExistFile(assetName))
		{
			return null;
		}
		AssetBundle ab = AssetBundle.LoadFromFile(BundleConfig.LOCAL_RESOURCE_PATH + assetName + ".ab");
		if (ab == null)
		{
			return null;
		}
		// The bundle's main asset is preferred; if there is none, the asset is loaded by the
		// path's file name, typed when a type was given.
		Object obj = ab.mainAsset;
		if (obj == null)
		{
			string name = Path.GetFileName(path);
			obj = (type == null) ? ab.LoadAsset(name) : ab.LoadAsset(name, type);
		}
		// Unload(false) releases the bundle while the object already taken from it stays usable.
		if (unloadBundle)
		{
			ab.Unload(false);
		}
		return obj;
	}
}
