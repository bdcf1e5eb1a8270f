/*
 * Fills one ranking category row with the category name, the ranker's display name, a formatted
 * value and a player or alliance icon. When clicked, it opens the detail panel for that category.
 * Init stores the id, ranker and type so OnClick can pass the same three values to
 * RankingDetailShow.
 */
using UnityEngine;
using net_pb;
public class RankingDetailClick: MonoBehaviour
{
	public UILabel typeName;
	public UILabel allianceName;
	public UILabel propertyNum;
	public UITexture PlayerIcon;
	public UITexture AllianceIcon;
	
	private int typeFlag;
	private int typeId;
	private PBRanker rank;
	
	public void Init(int id, PBRanker ranker, int type)
	{
		typeId = id;
		rank = ranker;
		typeFlag = type;
		typeName.text = ExlField_Stats.GetNameByStatsID(id);
		// With no ranker, the row shows a placeholder name, the value "0" and a grey icon of the
		// player or alliance kind chosen by type.
		if (ranker == null)
		{
			allianceName.text = ExlDataMgr.GetText((int)ExlField_MsgString.NoAllianceName);
			propertyNum.text = "0";	
			if (type == (int)RankingType.PLAYERTYPE)
			{
				PlayerIcon.gameObject.SetActive(true);
				AllianceIcon.gameObject.SetActive(false);
				PlayerIcon.mainTexture = GameAssetCache.LoadTexture(
					"Textures/HeadIcons/HeadImage-hui", true, true, true);
			}
			else
			{
				PlayerIcon.gameObject.SetActive(false);
				AllianceIcon.gameObject.SetActive(true);
				AllianceIcon.mainTexture = GameAssetCache.LoadTexture(
					"Textures/AllianceIcon/AllianceSymbol-hui", true, true, true);
			}
		}
		else
		{
			if (type == (int)RankingType.PLAYERTYPE)
			{
				// A non-empty tag is wrapped in brackets before the name: tag "T" and name "N"
				// give "(T)N". An empty or null tag leaves just the name.
				allianceName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? '(' + ranker.aliance_tag + ')' + ranker.role_name : ranker.role_name);
				propertyNum.text = GameCoinUtil.ToQianFenHaoString((long)ranker.value);
				PlayerIcon.gameObject.SetActive(true);
				AllianceIcon.gameObject.SetActive(false);
				PlayerIcon.mainTexture = GameAssetCache.LoadTexture(
					"Textures/HeadIcons/" + ranker.avatar, true, true, true);
			}
			else
			{
				allianceName.text = (!string.IsNullOrEmpty(ranker.aliance_tag) ? '(' + ranker.aliance_tag + ')' + ranker.aliance_name : ranker.aliance_name);
				// Alliance rows with category id 31 format the value through the time formatter;
				// all others use the digit-grouped number string.
				propertyNum.text = typeId == 31 ? DateTimeExtend.ToSmartTimeFormatString((int)ranker.value) : 
					GameCoinUtil.ToQianFenHaoString((long)ranker.value);
				PlayerIcon.gameObject.SetActive(false);
				AllianceIcon.gameObject.SetActive(true);
				AllianceIcon.mainTexture = GameAssetCache.LoadTexture(
					"Textures/AllianceIcon/" + ranker.aliance_icon, true, true, true);
			}
		}
	}
	
	void OnClick()
	{
		// The detail request and its loading indicator go out only when a ranker exists. The panel
		// is opened and given the stored values in both cases, so RankingDetailShow.Init may
		// receive a null ranker.
		if (rank != null)
		{
			LittleLoading.Open();
			GameSendMsg.C2SSendRankingDetail(typeFlag, typeId);
		}
		ComponentBase component = WorldUIMain.Instance.OpenCommonUIPanelBase(name: "Prefabs/Ranking/RankingItemMsgPanel");
		RankingDetailShow deail = (RankingDetailShow)component;
		deail.Init(typeFlag, typeId, rank);
	}
}
