/*
 * Shows and hides one shared background panel under the MyUI camera, pairing each show with
 * WorldUIMain.BeginOpen and each hide with EndOpen.
 */
using UnityEngine;

public class BackPanel : MonoBehaviour {
	static GameObject Obj;

	static GameObject Prefab;
	static GameObject Parents;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public static void Open()
	{
		Parents=NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		
		if(Prefab==null)
		{
			Prefab=GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/BackPanel") as GameObject;
		}
		if(Obj==null)
		{
			Obj=NGUITools.AddChild(Parents,Prefab);
		}
		if(Obj!=null)
		{
			Obj.SetActive(true);
		}
		// With Prefab cleared, a later Open reloads it from GameAssetCache only when Obj has been
		// destroyed; a live Obj is reused.
		Prefab=null;
		WorldUIMain.Instance.BeginOpen();
		GUIDebugger.AddDebugString("打开背景盒子");
	}
	public static void Close()
	{
		if(Obj!=null)
		{
			Obj.SetActive(false);		
			GUIDebugger.AddDebugString("关闭背景盒子");
		}
		WorldUIMain.Instance.EndOpen();
	}
}
