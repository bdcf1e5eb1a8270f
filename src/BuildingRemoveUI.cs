/*
 * Keeps a building's info and sends the same C2SDestroy request, with opt_type 1, as
 * BuildingDeconstructUI.OnBuildingDestroy.
 */
using UnityEngine;
using net_pb;

/// <summary>
/// 拆除建筑UI界面
/// </summary>
public class BuildingRemoveUI : MonoBehaviour 
{
	private S2CBuildingInfo info;//拆除建筑使用的信息
	// Use this for initialization
	void Start () 
	{
	}

	//关闭按钮
	public void CloseBtn()
	{
		Destroy(gameObject);
	}

	//初始化
	public void Init(S2CBuildingInfo info)
	{
		// A null info keeps the earlier one, so OnBuildingDestroy needs at least one non-null
		// Init.
		if (info != null)
		{
			this.info = info;	
		}
	}
	
	///拆除建筑
	public void OnBuildingDestroy()
	{
		C2SDestroy destroy = new C2SDestroy();
		destroy.land_id = info.id;
		destroy.opt_type = 1;
		GameSendMsg.SendC2SDestroy(destroy);
		WorldUIMain.Instance.CloseAllUIPanel();
	}
}
