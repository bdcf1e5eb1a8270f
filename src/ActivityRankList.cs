/*
 * One row in an event ranking, showing a player or alliance icon, the rank, a name and a score,
 * and opening that player's or alliance's profile on click. Init stores the ranker's role, user
 * and alliance ids for the click handler. For alliances, the click sends a request and waits. The
 * reply comes through OtherAllianceInfo, which every enabled row receives, and only a row whose
 * stored alliance id matches opens the information window.
 */
using UnityEngine;
using net_pb;

public class ActivityRankList : MonoBehaviour
{
    private const int UnionObjType = (int)objType.union;

    public UISprite RankSpr;
    public UILabel RankLabel;
    public UITexture Iconimage;
    public UITexture AllianceIconimage;
    public UILabel PlayerName;
    public UILabel PlayerNum;

    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;

    private long curPlayerRoleId;
    private long curPlayerUserId;
    private long curAllianceId;

	private int _objType;

    /// <summary>
    /// Subscribed only while enabled, so a hidden row ignores alliance replies.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.OtherAllianceInfo += S2CAllianceOtherInfoSuccess;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.OtherAllianceInfo -= S2CAllianceOtherInfoSuccess;
    }
    // Use this for initialization
    void Start()
    {

    }

	#region 排行
	//初始化排行
	public void Init(int objType, int rankIndex, PBRanker ranker, bool isSelf = false)
	{
		_objType = objType;
        curPlayerRoleId = ranker.role_id;
        curPlayerUserId = ranker.user_id;
        curAllianceId = ranker.allianceId;

        // Union rows load the alliance icon named by aliance_icon, other types the head icon named
        // by avatar; the icon that is not used is hidden.
        if (objType == UnionObjType)
        {
            AllianceIconimage.gameObject.SetActive(true);
            AllianceIconimage.mainTexture = GameAssetCache.LoadTexture("Textures/AllianceIcon/" + ranker.aliance_icon, true, true, true);
            Iconimage.gameObject.SetActive(false);
        }
        else
        {
            AllianceIconimage.gameObject.SetActive(false);
            Iconimage.gameObject.SetActive(true);
            Iconimage.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + ranker.avatar, true, true, true);
        }
		
		//整个item的背景特效
		if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
		{
			// Ranks 1 to 3 show a medal sprite and, unless isSelf, a white background with falling
			// alpha; other ranks show the number, plus the own-row background only when isSelf.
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

		if (objType != UnionObjType)
		{
            PlayerName.text = !string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")" + ranker.role_name) : ranker.role_name;
			PlayerNum.text = ((int)ranker.value).ToString();
		}
		else 
		{
			// Unlike player rows, the parenthesised tag is always added here.
			PlayerName.text = "(" + ranker.aliance_tag + ")" + ranker.aliance_name;
			PlayerNum.text = ((int)ranker.value).ToString();
		}
		
	}
	
	//根据名次取排行显示的背景图
	private string GetRankSpr(int rank)
	{
		string spr = string.Empty;
		
		switch(rank)
		{
		case 1: spr = "PHB-No1";break;
		case 2: spr = "PHB-No2";break;
		case 3: spr = "PHB-No3";break;
		}
		
		return spr;
	}

    //特征排行的背景色
    private Color GetRankSpecialBg(int rank)
    {
        Color clr = Color.white;

        switch (rank)
        {
            // Alpha steps through 255, 180 and 122 out of 255 for ranks 1, 2 and 3; other ranks
            // stay white.
            case 1: clr = new Color(1, 1, 1, 1); break;
            case 2: clr = new Color(1, 1, 1, 180.0f / 255.0f); break;
            case 3: clr = new Color(1, 1, 1, 122.0f / 255.0f); break;
        }

        return clr;
    }
	#endregion


    public void OnClickPlayerIcon()
    {
        // A click on the local player's own role id does nothing, and this check also applies to
        // alliance rows.
        if (curPlayerRoleId != Game.Instance.ClientRoleInfo.role_id)
        {
			if (_objType != (int)objType.union)
			{
				ComponentBase role = WorldUIMain.Instance.OpenWindowsBase("Prefabs/RoleAttrbutePrefab/RoleOtherAttrbute");
				if (role == null)
					return;

				(role as RoleOtherAttrbute).InitOtherAttrbute(curPlayerRoleId, curPlayerUserId, true, true);
			}
			else
			{
				// The loading overlay stays open for up to 10 seconds; S2CAllianceOtherInfoSuccess
				// closes it when the matching reply arrives.
				LittleLoading.Open(10);
				GameSendMsg.AllianceShowOtherInfo(curAllianceId, Game.Instance.ClientRoleInfo.serverId);
			}
        }
    }

    private void S2CAllianceOtherInfoSuccess(PBAlliance alliance)
    {
        if (curAllianceId == alliance.id)
        {
            LittleLoading.Close();
            ComponentBase other = WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceInformation");
            (other as AllianceInformation).InitAllianceInfo(alliance, 1);
        }
    }
}
