/*
 * Displays one alliance tower resource entry in a list. InitResOptList fills the row from a
 * PBTowerStore and reads the help cap and per-help rate from game config entry 97. While enabled,
 * the row listens for resource updates and redraws when an update has the same march id.
 * SetRateNum turns the helper count into the bonus percent, slider fill and help button
 * visibility.
 */
using System.Collections.Generic;
using net_pb;
using UnityEngine;

public class AllianceTowerResOptList : MonoBehaviour {

	public UILabel Name;
	public UILabel RateNumLab;
	public UISlider HelpSlider;
	public UILabel HelpSliderNum;
	public UIButton HelpBtn;
	private long RoleId;
	private long UserId;
	private int QueueType;
	private int Index;
	private int curHelpCount;
	private int maxHelpCount;
	private float helpCountRate;
	PBTowerStore _thisResOptInfo;
	private PBMarchInfo marchInfo;
	private int marchId;
	private long roldId;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means only enabled rows react to broadcasts.
	/// </summary>
	private void OnEnable()
	{
		Singleton<Game>.Instance.AllianceTowerResHelpEvent += RefreshRateNum;
		Singleton<Game>.Instance.AllianceTowerResOptEvent += RefreshResOptInfo;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.AllianceTowerResHelpEvent -= RefreshRateNum;
		Singleton<Game>.Instance.AllianceTowerResOptEvent -= RefreshResOptInfo;
	}

	private void RefreshResOptInfo(PBTowerStore info)
	{
		// Updates for other marches are ignored; before InitResOptList runs, marchId is 0.
		if (info.marchId == marchId)
		{
			_thisResOptInfo = info;
			marchId = _thisResOptInfo.marchId;
			roldId = _thisResOptInfo.roleId;
			curHelpCount = _thisResOptInfo.helpedRoles.Count;
			SetRateNum(curHelpCount);
		}
	}

	private void RefreshRateNum(List<PBIntLongKeyValue> ids)
	{
		
	}

	// Use this for initialization
	void Start () 
	{
	}

	public void InitResOptList(PBTowerStore resOptInfo)
	{
		_thisResOptInfo = resOptInfo;
		marchId = resOptInfo.marchId;
		roldId = resOptInfo.roleId;
		maxHelpCount = int.Parse(ExlField_GameConfig.GetArg3(97));
		// The config value is in ten-thousandths, so 500 becomes 0.05.
		helpCountRate = float.Parse(ExlField_GameConfig.GetArg4(97)) / 10000;
		curHelpCount = resOptInfo.helpedRoles.Count;
		Name.text = resOptInfo.roleName;
		HelpBtn.gameObject.SetActive(true);
		RoleId = resOptInfo.roleId;
		SetRateNum(resOptInfo.helpedRoles.Count);
	}

	private void SetRateNum(int helpCount)
	{
		float tempRate = helpCountRate*100;
		// With a rate of 0.05, tempRate is 5, so three helpers show "15%"; the int cast drops
		// fractional percents.
		RateNumLab.text = (helpCount*((int)tempRate))+"%";
		HelpSlider.value = (float)helpCount/(float)maxHelpCount;
		if(helpCount >= maxHelpCount)
		{
			HelpSliderNum.text = "[96FF7C]"+ helpCount+"/"+maxHelpCount;
			HelpBtn.gameObject.SetActive(false);
		}else
		{
			// With no helpers the button shows without calling CheckCanHelp, whose loop would not
			// run on an empty list and would return false.
			if(helpCount == 0)
			{
				HelpBtn.gameObject.SetActive(true);
			}else if(!CheckCanHelp())
			{
				HelpBtn.gameObject.SetActive(false);
			}else{
				HelpBtn.gameObject.SetActive(true);
			}
			HelpSliderNum.text = helpCount.ToString() + "/[96FF7C]" + maxHelpCount;
		}
	}

	bool CheckCanHelp()
	{
		for(int i = 0;i<_thisResOptInfo.helpedRoles.Count;i++)
		{
			// The test does not use i, so the loop only ensures the list is non-empty.
			if (
				!_thisResOptInfo.helpedRoles.Contains (Singleton<Game>.Instance.ClientRoleInfo.role_id)
				&& _thisResOptInfo.helpedRoles.Count < Game.AlliancesMgr.MaxResHelpCount
				&& _thisResOptInfo.state == 0)
			{
				return true;
			}
		}
		return false;
	}

	private void ClickHelpBtn()
	{
		GameSendMsg.AllianceTowerResHelp(RoleId);
	}

}
