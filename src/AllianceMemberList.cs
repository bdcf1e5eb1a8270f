/*
 * Displays one alliance member row and handles taps on it. InitMemberList stores the member, its
 * role id and logout time, and fills the avatar, name, power and rank icon. In the own-alliance
 * view it styles the row as online or offline; in another alliance's view it hides the time label
 * and uses the normal colours. While enabled, it listens for online, offline and head icon events
 * and reacts only when the event's role id matches this row. A tap opens the player's own
 * attribute panel, the member detail window or another player's attribute window.
 */
using System;
using net_pb;
using UnityEngine;

public class AllianceMemberList : MonoBehaviour
{
	public UITexture HeadIcon;

	public UITexture RankLevel;

	public UILabel Name;

	public UILabel PowerTitle;

	public UILabel PowerNum;

	public UILabel TimeAgo;

	public UITexture Bg1;

	/// <summary>
	/// Chooses, on click, between the member detail window and another player's attribute window.
	/// </summary>
	private bool _isMyAlliance = true;

	private long _curMemberRoleId;

	/// <summary>
	/// Subtracted from the server time by SetOnLine; zero or less counts as online in
	/// InitMemberList.
	/// </summary>
	private long _logout_time;

	private PBAllianceMember curMember;

	private void OnEnable()
	{
		Singleton<Game>.Instance.OnAllianceMemberOutLineEvent += new Game.OnAllianceMemberOutLine(this.MemberLogOutTimeUpdate);
		Singleton<Game>.Instance.OnAllianceMemberOnLineEvent += new Game.OnAllianceMemberOnLine(this.MemberLogOnTimeUpdate);
		Singleton<Game>.Instance.OnS2CHeadIconChangeEvt += new Game.OnS2CHeadIconChangeDel(this.MemberChangeHeadIcon);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.OnAllianceMemberOutLineEvent -= new Game.OnAllianceMemberOutLine(this.MemberLogOutTimeUpdate);
		Singleton<Game>.Instance.OnAllianceMemberOnLineEvent -= new Game.OnAllianceMemberOnLine(this.MemberLogOnTimeUpdate);
		Singleton<Game>.Instance.OnS2CHeadIconChangeEvt -= new Game.OnS2CHeadIconChangeDel(this.MemberChangeHeadIcon);
	}

	private void Start()
	{
	}

	private void MemberLogOnTimeUpdate(PBLong roleId)
	{
		if (this._curMemberRoleId == roleId.value)
		{
			this.SetOnLine(true);
		}
	}

	/// <summary>
	/// Always stores the new logout time for a matching row, but shows the row as offline only when
	/// that time is positive and the row is not the local player.
	/// </summary>
	private void MemberLogOutTimeUpdate(PBLongIntKeyValue roleTime)
	{
		if (this._curMemberRoleId == roleTime.key)
		{
			this._logout_time = roleTime.value;
			if (this._logout_time > 0L && roleTime.key != Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				this.SetOnLine(false);
			}
		}
	}

	/// <summary>
	/// Reads role_avatar from the stored member, not from the event, and throws
	/// NullReferenceException if InitMemberList has not yet set curMember.
	/// </summary>
	private void MemberChangeHeadIcon()
	{
		string text = "Textures/HeadIcons/" + this.curMember.role_avatar;
		this.HeadIcon.mainTexture = GameAssetCache.LoadTexture(text, true, true, true);
	}

	public void InitMemberList(PBAllianceMember member, bool isMyAlliance = true)
	{
		this._isMyAlliance = isMyAlliance;
		this.curMember = member;
		this._curMemberRoleId = member.role_id;
		string text = "Textures/HeadIcons/" + member.role_avatar;
		this.HeadIcon.mainTexture = GameAssetCache.LoadTexture(text, true, true, true);
		this.Name.text = member.role_name;
		// A power of 0 is shown as "1"; any other value goes through GameCoinUtil's formatter.
		this.PowerNum.text = ((!member.power.Equals(0L)) ? GameCoinUtil.ToQianFenHaoString(member.power) : "1");
		AllianceUI.SelectRankIcon(this.RankLevel, member.rank);
		this._logout_time = member.logout_time;
		if (isMyAlliance)
		{
			this.TimeAgo.gameObject.SetActive(true);
			// The local player's own row is always online; any other member counts as online when
			// logout_time is zero or negative.
			if (member.role_id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
			{
				this.SetOnLine(true);
			}
			else if (this._logout_time <= 0L)
			{
				this.SetOnLine(true);
			}
			else
			{
				this.SetOnLine(false);
			}
		}
		else
		{
			this.TimeAgo.gameObject.SetActive(false);
			this.HeadIcon.color = Color.white;
			this.RankLevel.color = Color.white;
			this.Name.color = new Color(0.80784315f, 0.9137255f, 1f);
			this.PowerTitle.color = new Color(0.27450982f, 0.44313726f, 0.49019608f);
			this.PowerNum.color = new Color(1f, 0.7372549f, 0.3647059f);
			this.Bg1.color = Color.white;
		}
	}

	public void SetOnLine(bool isOnLine)
	{
		if (!isOnLine)
		{
			this.HeadIcon.color = Color.black;
			this.RankLevel.color = Color.black;
			this.Name.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
			this.PowerTitle.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
			this.PowerNum.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
			// Divides the server time by 1000 and subtracts the stored logout time. For example,
			// 10000 minus 6400 gives 3600, which TimeGone shows in hours.
			long timego = Game.GetServerTimeSeconds() / 1000L - this._logout_time;
			this.TimeGone(timego);
			this.TimeAgo.color = new Color(0.5568628f, 0.5568628f, 0.5568628f);
			this.Bg1.color = Color.black;
		}
		else
		{
			this.HeadIcon.color = Color.white;
			this.RankLevel.color = Color.white;
			this.Name.color = new Color(0.80784315f, 0.9137255f, 1f);
			this.PowerTitle.color = new Color(0.27450982f, 0.44313726f, 0.49019608f);
			this.PowerNum.color = new Color(1f, 0.7372549f, 0.3647059f);
			this.TimeAgo.text = ExlDataMgr.GetText(220);
			this.TimeAgo.color = new Color(0.60784316f, 1f, 0.4862745f);
			this.Bg1.color = Color.white;
		}
	}

	/// <summary>
	/// Chooses a unit by threshold and truncates with integer division. For example, 7300 gives 2
	/// under text 1815 and 5400 gives 1 under text 1816; a value of 1 uses text 1812, and zero or
	/// less uses text 1812 with 0.
	/// </summary>
	private void TimeGone(long timego)
	{
		if (timego < 60L)
		{
			if (timego > 1L)
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1811), timego);
			}
			else if (timego == 1L)
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1812), timego);
			}
			else
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1812), 0);
			}
		}
		else if (timego < 3600L)
		{
			timego /= 60L;
			if (timego > 1L)
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1813), timego);
			}
			else
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1814), timego);
			}
		}
		else if (timego < 86400L)
		{
			timego /= 3600L;
			if (timego > 1L)
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1815), timego);
			}
			else
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1816), timego);
			}
		}
		else
		{
			timego /= 86400L;
			if (timego > 1L)
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1817), timego);
			}
			else
			{
				this.TimeAgo.text = string.Format(ExlDataMgr.GetText(1818), timego);
			}
		}
	}

	/// <summary>
	/// Tapping your own row sets IsAllianceToAttr, closes all windows and panels, and opens your
	/// attribute panel. Tapping any other row clears the flag and opens a window over the current
	/// UI.
	/// </summary>
	private void OnClick()
	{
		if (this._curMemberRoleId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
		{
			Singleton<Game>.Instance.IsAllianceToAttr = true;
			WorldUIMain.Instance.CloseAllWindows();
			WorldUIMain.Instance.CloseAllUIPanel();
			WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/RoleAttrbutePrefab/RoleAttrbute", 0);
		}
		else
		{
			Singleton<Game>.Instance.IsAllianceToAttr = false;
			if (this._isMyAlliance)
			{
				ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceMemberMore", false);
				((AllianceMemberMore)((object)window)).InitMemberMoreUI(this.curMember, this._isMyAlliance);
			}
			else
			{
				ComponentBase window = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbuteAlliacne", false);
				((RoleOtherAttrbute)((object)window)).InitOtherAttrbute(this.curMember.role_id, this.curMember.user_id, false, true);
			}
		}
	}
}
