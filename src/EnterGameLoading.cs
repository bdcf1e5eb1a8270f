/*
 * Shows a loading screen under the MyUI camera until Close destroys it.
 */
using UnityEngine;

public class EnterGameLoading : MonoBehaviour {

	static GameObject LoadingParents;
	static GameObject EnterLoadingPrefab;
	static GameObject EnterLoadingObj;

	static bool Added;
	public static void Open()
	{
		if(Added)
			return;
		LoadingParents=NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		if(EnterLoadingPrefab==null)
			EnterLoadingPrefab=GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/EnterGameLoading")as GameObject;
		if(EnterLoadingObj==null)
			EnterLoadingObj=NGUITools.AddChild(LoadingParents,EnterLoadingPrefab);
	}
	public static void Close()
	{
		if(EnterLoadingObj!=null)
			Object.Destroy(EnterLoadingObj);
		// After the first Close, Open returns at once, so the loading screen can only appear
		// before that point.
		Added=true;
	}

}
