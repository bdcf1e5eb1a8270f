/*
 * Shows one entry of a ranking list: a rank badge or number, an icon, a display name and a value
 * for either a player or an alliance. Clicking the icon opens that player's or alliance's info.
 * Init records which role or alliance the row holds. The player click opens a window directly,
 * while the alliance click sends a request whose reply arrives through
 * Game.Instance.OtherAllianceInfo, which is subscribed only while the row is enabled.
 */
using UnityEngine;
using net_pb;
public class RankingDetailItemMsg: MonoBehaviour
{
	public UISprite RankSpr;
	public UILabel RankLabel;
	public UITexture Iconimage;
	public UILabel propertyName;
	public UILabel propertyNum;
	public UISprite RankMySpecialBg;
	public UISprite RankOtherSpecialBg;
	
	private int curItemFlag;
	private long curPlayerRoleId;
	
	private long curAllianceId;
	void OnEnable()
	{
		Game.Instance.OtherAllianceInfo += S2CAllianceOtherInfoSuccess;
	}
	
	void OnDisable()
	{
		Game.Instance.OtherAllianceInfo -= S2CAllianceOtherInfoSuccess;
	}
	
	public void Init(PBRanker ranker, int flag, int rankIndex, int typeId, bool isSelf = false)
	{
		// A rank of zero or below leaves the row unchanged. For any positive rank, ranker must be
		// non-null, since its fields are read without a check.
		if (rankIndex <= 0)
		{
			return;
		}
		// Both ids are reset so that only the one matching this row's kind is set and the other
		// stays 0; the click handlers then act on that id.
		curPlayerRoleId = 0;
		curAllianceId = 0;
		curItemFlag = flag;
		if (flag == (int)RankingType.PLAYERTYPE)
		{
			curPlayerRoleId = ranker.role_id;
			propertyName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? '(' + ranker.aliance_tag + ')' + ranker.role_name : ranker.role_name);
			propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
			Iconimage.mainTexture = GameAssetCache.LoadTexture(
				"Textures/HeadIcons/" + ranker.avatar, true, true, true);
		}
		else
		{
			curAllianceId = ranker.allianceId;
			Iconimage.mainTexture = GameAssetCache.LoadTexture(
				"Textures/AllianceIcon/" + ranker.aliance_icon, true, true, true);
			propertyName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? '(' + ranker.aliance_tag + ')' + ranker.aliance_name : ranker.aliance_name);
			if (typeId == 31)
			{
				propertyNum.text = DateTimeExtend.ToSmartTimeFormatString((int)ranker.value);
			}
			else
			{
				propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
			}
		}
		
		// The top three ranks show a medal sprite instead of a number. The player's own row gets
		// its own background, and other rows get a background whose alpha falls with rank: 1 for
		// first, about 0.71 for second and about 0.48 for third.
		if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
		{
			if (isSelf)
			{
				RankMySpecialBg.gameObject.SetActive(true);
				RankOtherSpecialBg.gameObject.SetActive(false);
			}
			else
			{
				RankMySpecialBg.gameObject.SetActive(false);
				RankOtherSpecialBg.gameObject.SetActive(true);
				RankOtherSpecialBg.color = GetRankSpecialBg(rankIndex);
			}
			RankSpr.gameObject.SetActive(true);
			RankLabel.gameObject.SetActive(false);
			RankSpr.spriteName = GetRankSpr(rankIndex);
		}
		else
		{
			RankOtherSpecialBg.gameObject.SetActive(false);
			if (isSelf)
			{
				RankMySpecialBg.gameObject.SetActive(true);
			}
			else
			{
				RankMySpecialBg.gameObject.SetActive(false);
			}
			RankSpr.gameObject.SetActive(false);
			RankLabel.gameObject.SetActive(true);
			RankLabel.text = rankIndex.ToString();
		}
	}
	
	/// <summary>
	/// Returns an empty sprite name for ranks other than the three listed; Init calls it only for
	/// ranks 1 to 3.
	/// </summary>
	private string GetRankSpr(int rank)
	{
		string result = string.Empty;
		switch (rank)
		{
			case RankingUI.FIRST:
				result = "PHB-No1";
				break;
			case RankingUI.SECOND:
				result = "PHB-No2";
				break;
			case RankingUI.THIRD:
				result = "PHB-No3";
				break;
			default:
				break;
		}
		return result;
	}
	
	private Color GetRankSpecialBg(int rank)
	{
		Color color = Color.white;
		switch (rank)
		{
			case RankingUI.FIRST:
				color = new Color(1, 1, 1, 1);
				break;
			case RankingUI.SECOND:
				color = new Color(1, 1, 1, 0.705882394f);
				break;
			case RankingUI.THIRD:
				color = new Color(1, 1, 1, 0.47843137f);
				break;
			default:
				break;
		}
		return color;
	}
	
	public void OnClickPlayerIcon()
	{
		// Clicking the player's own row does nothing. For other roles the attribute window is
		// opened, and nothing more happens if it fails to open.
		if (curPlayerRoleId != Game.Instance.ClientRoleInfo.role_id)
		{
			ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
			if (component == null)
				return;
			RoleOtherAttrbute attribute = (RoleOtherAttrbute)component;
			attribute.InitOtherAttrbute(curPlayerRoleId, 0, true, true);
		}
	}
	
	public void OnClickAllianceIcon()
	{
		// The loading indicator is closed in S2CAllianceOtherInfoSuccess, and only when a reply
		// for this row's alliance arrives.
		LittleLoading.Open();
		GameSendMsg.AllianceShowOtherInfo(curAllianceId, Game.Instance.ClientRoleInfo.serverId);
	}
	
	private void S2CAllianceOtherInfoSuccess(PBAlliance alliance)
	{
		// Every enabled row receives every reply, so this id check lets only rows holding the
		// replied alliance open the information window.
		if (curAllianceId == alliance.id)
		{
			LittleLoading.Close();
			ComponentBase component = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
			AllianceInformation info = (AllianceInformation)component;
			info.InitAllianceInfo(alliance, (int)AllianceButtonState.BACK);
		}
	}
}
