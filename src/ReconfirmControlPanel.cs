/*
 * Shows and toggles an on/off switch for role-data entry 209 with the same flow as
 * BattleVolumeControl. Init reads the entry (0 or 2) and redraws the label, knob and background,
 * OnClickChange requests the other value, and each role-data update event calls Init again.
 */
using UnityEngine;

public class ReconfirmControlPanel : ComponentBase
{
	public UILabel StateLabal;
	public GameObject StateFlag;
	public UISprite StateBgSpr;
	private int pushTypeId = 209;
	/// <summary>
	/// Overwritten from role data by Init, which OnEnable calls before any click can be handled.
	/// </summary>
	private int pushState = 2;
	/// <summary>
	/// Makes the first Init snap the knob; later ones tween it over 0.1 s.
	/// </summary>
	private bool isFirst = true;
	private void Start()
	{
	}
	private void OnEnable()
	{
		Singleton<Game>.Instance.RoleDataUpdateTo += new Game.OnRoleDataUpdate(this.Init);
		this.Init();
	}
	private void OnDisable()
	{
		Singleton<Game>.Instance.RoleDataUpdateTo -= new Game.OnRoleDataUpdate(this.Init);
	}
	private void Init()
	{
		LittleLoading.Close();
		this.pushTypeId = 209;
		this.pushState = (int)Singleton<Game>.Instance.RoleData[this.pushTypeId];
		if (this.pushState == 0)
		{
			this.StateLabal.text = ExlDataMgr.GetText(2000117);
			if (this.isFirst)
			{
				this.StateFlag.transform.localPosition = new Vector3(-30f, 0f, 0f);
				this.isFirst = false;
			}
			else
			{
				TweenPosition tweenPosition = TweenPosition.Begin(this.StateFlag, 0.1f, Vector3.zero);
				tweenPosition.from = new Vector3(35f, 0f, 0f);
				tweenPosition.to = new Vector3(-30f, 0f, 0f);
				tweenPosition.style = UITweener.Style.Once;
			}
			this.StateBgSpr.spriteName = "LM-zhaomukaiguan_huidi";
			// Game.IsShowBattaleTip is also written by BattleVolumeControl, so whichever panel ran
			// Init last decides its value.
			Singleton<Game>.Instance.IsShowBattaleTip = false;
		}
		else if (this.pushState == 2)
		{
			this.StateLabal.text = ExlDataMgr.GetText(2000118);
			if (this.isFirst)
			{
				this.StateFlag.transform.localPosition = new Vector3(35f, 0f, 0f);
				this.isFirst = false;
			}
			else
			{
				TweenPosition tweenPosition2 = TweenPosition.Begin(this.StateFlag, 0.1f, Vector3.zero);
				tweenPosition2.from = new Vector3(-30f, 0f, 0f);
				tweenPosition2.to = new Vector3(35f, 0f, 0f);
				tweenPosition2.style = UITweener.Style.Once;
			}
			this.StateBgSpr.spriteName = "LM-zhaomukaiguan_lvdi";
			Singleton<Game>.Instance.IsShowBattaleTip = true;
		}
	}
	public void OnClickChange()
	{
		// Init closes this indicator when the next role-data update arrives; a state other than 0
		// or 2 sends no request.
		LittleLoading.Open(10f);
		if (this.pushState == 0)
		{
			GameSendMsg.C2SPushNotification(this.pushTypeId, 2, false);
		}
		else if (this.pushState == 2)
		{
			GameSendMsg.C2SPushNotification(this.pushTypeId, 0, false);
		}
	}
}
