/*
 * One cell of the management grid. InitAllianceLimitList reads the limit id, the translated label
 * and the icon from a table row. It then points the cell's UIButtonMessage at the owning grid
 * object and chooses the function name from the limit id. Ids 1 to 14 each map to one of
 * AllianceLimit's Click methods.
 */
using UnityEngine;

public class AllianceLimitList : MonoBehaviour 
{
	public int LimitId;
	public UILabel LimitName;
	public UITexture LimitIcon;
	private GameObject AllianceLimitObj;
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	/// <summary>
	/// obj is the object that receives the click. AllianceLimit passes its own gameObject.
	/// </summary>
	public void InitAllianceLimitList(ExlRow line, GameObject obj)
	{
		AllianceLimitObj = obj;
		LimitId = (int)line.GetRowField(ExlField_AllianceLimit.Limits);
		LimitName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_AllianceLimit.LimitsBtnName).ToString());
		string path = "Textures/AllianceIcon/" + line.GetRowField(ExlField_AllianceLimit.Res).ToString();
		// The icon is loaded through GameAssetCache and cast to Texture.
		LimitIcon.mainTexture = GameAssetCache.LoadPrefab(path) as Texture;
		InitFunctionName();
	}
	
	void InitFunctionName()
	{
		UIButtonMessage btnMap = gameObject.GetComponent<UIButtonMessage>();
		// The target is set before the function name, so the click goes to the grid object and not
		// to this cell.
		btnMap.target = this.AllianceLimitObj;
		// An id outside 1 to 14 keeps whatever function name the prefab's UIButtonMessage already
		// had.
		switch (LimitId)
		{
			case 1:
				btnMap.functionName = "ClickViewPerTotal";
				break;
			case 2:
				btnMap.functionName = "ClickManageInvite";
				break;
			case 3:
				btnMap.functionName = "ClickManageApplicants";
				break;
			case 4:
				btnMap.functionName = "ClickUpRoleRank";
				break;
			case 5:
				btnMap.functionName = "ClickDownRoleRank";
				break;
			case 6:
				btnMap.functionName = "ClickDeleteRole";
				break;
			case 7:
				btnMap.functionName = "ClickTransterLeader";
				break;
			case 8:
				btnMap.functionName = "ClickChangeRecruitBtn";
				break;
			case 9:
				btnMap.functionName = "ClickChangeNameBtn";
				break;
			case 10:
				btnMap.functionName = "ClickChangeSignBtn";
				break;
			case 11:
				btnMap.functionName = "ClickBlackManage";
				break;
			case 12:
				btnMap.functionName = "ClickDismissBtn";
				break;
			case 13:
				btnMap.functionName = "ClickLeaveBtn";
				break;
			case 14:
				btnMap.functionName = "ClickDescriptionBtn";
				break;
		}
	}
}
