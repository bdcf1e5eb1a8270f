/*
 * Fills one VIP level's detail card. Init sets the title, adds one VIPItemLine row per perk read
 * from the VIPLimit table, and sets which buttons show by comparing the level with the player's
 * current VIP level. OnEnable re-runs the button logic so expiry and point changes appear when the
 * card reopens. Each button change moves the content panel's bottom anchor to leave room for the
 * buttons.
 */
using UnityEngine;

public class VIPDetailItem : MonoBehaviour {
	public UITable table;
	public UILabel activeState;
	public UILabel needPointLable;
	
	public UISprite needPointBtn;
	public UIButton activeBtn;
	public UIButton addVIPPointBtn;
	
	public UIPanel contentPanel;

	GameObject detailObj;
	GameObject vipDetailItemPrefab;

	int _level;
	
	void Awake()
	{
		detailObj = GameAssetCache.LoadPrefab("Prefabs/VIP/VIPItemLine") as GameObject;
	}

	void OnEnable()
	{
		// _level stays 0 until Init runs, so an uninitialised card skips this.
		if(_level != 0){
			ButtonState(_level);
		}
	}

	public void Init(int level)
	{
		_level = level;
		
		if(level == Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			// The current level gets an extra suffix from text 2625.
			activeState.text = ExlDataMgr.GetText(2612) + level + "(" + ExlDataMgr.GetText(2625) + ")";
		}else
		{
			activeState.text = ExlDataMgr.GetText(2612) + level; 
		}
		
		SetValueByLevel(level);
		ButtonState(level);
	}

	/// <summary>
	/// Each call adds new children to the table and never clears old ones, so calling Init twice
	/// duplicates the rows.
	/// </summary>
	void SetValueByLevel(int level)
	{
		//设置Item列表
		//免广告
		GameObject freeTimeObj=NGUITools.AddChild(table.gameObject,detailObj);
		freeTimeObj.GetComponentInChildren<UILabel>().text =string.Format(ExlDataMgr.GetText(2617),DateTimeExtend.ToSmartTimeFormatString((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.FreeTime)));
		
		//日常任务数量
		GameObject dayliQuObj = NGUITools.AddChild(table.gameObject , detailObj);
		dayliQuObj.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2618),(int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.DailyQuestNum));
		
		//联盟任务数量
		GameObject allianceQuObj = NGUITools.AddChild(table.gameObject,detailObj);
		allianceQuObj.GetComponentInChildren<UILabel>().text =  string.Format(ExlDataMgr.GetText(2619),(int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.AllianceQuestNum)) ;
		
		//VIP任务数量
		GameObject qvipquObj=NGUITools.AddChild(table.gameObject,detailObj);
		qvipquObj.GetComponentInChildren<UILabel>().text = string.Format(ExlDataMgr.GetText(2620),(int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.VIPQuestNum));
		
		// Rows for the two NoTime fields appear only when the table value is exactly 1.
		if((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.DailyQuestNoTime)==1)
		{
			GameObject qNoTimeOb = NGUITools.AddChild(table.gameObject , detailObj);
			qNoTimeOb.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2621);
		}
		
		if((int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.AllianceQuestNoTime)==1)
		{
			GameObject aNoTimeObj = NGUITools.AddChild(table.gameObject,detailObj);
			aNoTimeObj.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(2622) ;
		}
		
		// Reads 20 paired BoostID/NUM columns. An id of -1 marks an empty column.
		int num = 20;
		for(int i=0;i<num;i++)
		{
			int id = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.BoostID[i]);
			int number = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.NUM[i]);
			
			if(id != -1)
			{
				ExlRow exlRow = ExlDataMgr.RoleBoosts.GetRowById(id);
				
				string shtext = ExlDataMgr.GetTranslation(exlRow.GetRowField(ExlField_RoleBoosts.BoostsName).ToString());
				
				GameObject tempAddObj = NGUITools.AddChild(table.gameObject , detailObj);
				// NUM is divided by 100 with integer division, e.g. 550 shows "+5%".
				tempAddObj.GetComponentInChildren<UILabel>().text = shtext + ":+"+number/100+"%";
			}
		}
	}

	void ButtonState(int level)
	{
		// Lower levels show no buttons. The current level shows Activate only when expired. Higher
		// levels show how many points are still needed. The anchor is 80 when buttons show and 20
		// otherwise.
		if(level < Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			activeBtn.gameObject.SetActive(false);
			needPointBtn.gameObject.SetActive(false);
			addVIPPointBtn.gameObject.SetActive(false);
			
			contentPanel.bottomAnchor.absolute = 20;
		}else if(level == Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			// 是否处于激活状态
			long vipRemainTime = Singleton<Game>.Instance.ClientRoleInfo.vip_expire_time - Game.GetServerTimeSeconds() / 1000;
			if (vipRemainTime <= 0)
			{
				activeBtn.gameObject.SetActive(true);
				
				contentPanel.bottomAnchor.absolute = 80;
			}
			else
			{
				activeBtn.gameObject.SetActive(false);
				
				contentPanel.bottomAnchor.absolute = 20;
			}
			
			needPointBtn.gameObject.SetActive(false);
			addVIPPointBtn.gameObject.SetActive(false);
		}else if(level > Singleton<Game>.Instance.ClientRoleInfo.vip_level)
		{
			activeBtn.gameObject.SetActive(false);
			needPointBtn.gameObject.SetActive(true);
			addVIPPointBtn.gameObject.SetActive(true);
			
			int needPoint = (int)ExlDataMgr.VIPLimit.GetRowById(level).GetRowField(ExlField_VIPLimit.NeedPt);
			needPointLable.text = string.Format(ExlDataMgr.GetText(2623),GameCoinUtil.ToQianFenHaoString(needPoint - Singleton<Game>.Instance.ClientRoleInfo.vip_point));
			
			contentPanel.bottomAnchor.absolute = 80;
		}
		
		// Re-applies the anchors so the new bottom offset takes effect at once.
		contentPanel.ResetAnchors();
		contentPanel.UpdateAnchors();
	}
	
	public void AddPoints()
	{ 
		// Opens the shared item window, mode 1 here and mode 2 in ClickActive. Nothing happens if
		// the window fails to open.
		ComponentBase compBase = WorldUIMain.Instance.OpenUIWindowBase(@"Prefabs/Items/ItemCommon");
        if (compBase == null)
        {
            return;
        }
		ItemCommon itemCommon = (ItemCommon)compBase;
		itemCommon.InitItemCommon(1,null,null);
	}
	
	public void ClickActive()
	{
		ComponentBase compBase = WorldUIMain.Instance.OpenUIWindowBase(@"Prefabs/Items/ItemCommon");
        if (compBase == null)
        {
            return;
        }
		ItemCommon itemCommon = (ItemCommon)compBase;
		itemCommon.InitItemCommon(2,null,null);
	}
	
	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}
}
