/*
 * One on/off row in the push notification settings, bound to a push group from the PushType table.
 * The row's state comes from Game RoleData under the group id, and a click asks the server to flip
 * it. While the row is enabled, each role data update re-reads the state, moves the toggle and
 * closes the loading indicator that the click opened.
 */
using UnityEngine;

public class PushNotificationItem : MonoBehaviour
{
	public UILabel TitleLabel;

	public UILabel DescriptionLabel;

	public GameObject StateFlag;

	public UISprite StateBgSpr;

	private int pushTypeId;

	private int pushState;

	/// <summary>
	/// -1 matches no state, so the first InitBtnState call always applies the visuals.
	/// </summary>
	private int oldPushState = -1;

	/// <summary>
	/// The first state shown snaps the flag into place; later changes tween it.
	/// </summary>
	private bool isFirst = true;

	private void Start()
	{
	}

	private void OnEnable()
	{
		Singleton<Game>.Instance.RoleDataUpdateTo += new Game.OnRoleDataUpdate(this.InitBtnState);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.RoleDataUpdateTo -= new Game.OnRoleDataUpdate(this.InitBtnState);
	}

	public void InitPushData(ExlRow line)
	{
		if (line != null)
		{
			int pushGroup = int.Parse(line.GetRowField(ExlField_PushType.PushGroup).ToString());
			// Groups 201 to 207 set pushTypeId to the same value. Any other group leaves it
			// unchanged.
			if (pushGroup != 201)
			{
				if (pushGroup != 202)
				{
					if (pushGroup != 203)
					{
						if (pushGroup != 204)
						{
							if (pushGroup != 205)
							{
								if (pushGroup != 206)
								{
									if (pushGroup == 207)
									{
										this.pushTypeId = 207;
									}
								}
								else
								{
									this.pushTypeId = 206;
								}
							}
							else
							{
								this.pushTypeId = 205;
							}
						}
						else
						{
							this.pushTypeId = 204;
						}
					}
					else
					{
						this.pushTypeId = 203;
					}
				}
				else
				{
					this.pushTypeId = 202;
				}
			}
			else
			{
				this.pushTypeId = 201;
			}
			this.TitleLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PushType.GroupName).ToString());
			this.DescriptionLabel.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_PushType.GroupTip).ToString());
		}
		this.InitBtnState();
	}

	private void InitBtnState()
	{
		LittleLoading.Close();
		this.pushState = 2;
		// A group with no entry in RoleData is treated as state 2.
		if (Singleton<Game>.Instance.RoleData.ContainsKey(this.pushTypeId))
		{
			this.pushState = (int)Singleton<Game>.Instance.RoleData[this.pushTypeId];
		}
		if (this.oldPushState == this.pushState)
		{
			return;
		}
		this.oldPushState = this.pushState;
		// State 0 puts the flag at x -30 and state 2 at x 35, tweening over 0.1 seconds after the
		// first display. Any other state updates oldPushState but leaves the visuals as they were.
		if (this.pushState == 0)
		{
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
		}
		else if (this.pushState == 2)
		{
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
		}
	}

	public void OnClickChange()
	{
		LittleLoading.Open(10f);
		// Requests the opposite state, so 0 becomes 2 and 2 becomes 0. For any other state, the
		// loading indicator opens but nothing is sent.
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
