/*
 * One history row that is either an event title or a ranking entry, switching between the two
 * child objects on each Init call. InitHistroyTitle shows the title and hides both rank
 * backgrounds. InitHistroyItem shows the player part, uses a medal sprite and a tinted background
 * for ranks 1 to 3 and a plain number otherwise, then fills in the name and score.
 */
using UnityEngine;
using net_pb;

public class ActivityHistroyItem : MonoBehaviour {

    public GameObject TitleObj;
    public UILabel TypeNameLab;
    public UILabel TimeLabel;

    public GameObject PlayerItemObj;
    public UILabel rankLabel;
    public UISprite rankSprite;
    public UILabel PlayerNameLab;
    public UILabel PlayerPointLab;

    public UISprite RankMySpecialBg;
    public UISprite RankOtherSpecialBg;

    private int obnum;
    private int _rank;


    // Use this for initialization
    void Start()
    {

    }

    #region 历史排行
    public void InitHistroyTitle(string activityName, string time)
    {
        TitleObj.SetActive(true);
        PlayerItemObj.SetActive(false);

        RankMySpecialBg.gameObject.SetActive(false);
        RankOtherSpecialBg.gameObject.SetActive(false);

        TypeNameLab.text = activityName;
        TimeLabel.text = time;
    }

    public void InitHistroyItem(int rankIndex, PBRanker ranker, int ob, bool isSelf = false)
    {
        _rank = rankIndex;
        obnum = ob;

        //整个item的背景特效
        if (rankIndex == 1 || rankIndex == 2 || rankIndex == 3)
        {
            // Top-three ranks get a medal sprite and background; isSelf shows the own-row
            // background instead of the tinted one, and the calls in ActivityHistroyDetai leave it
            // false.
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

            rankSprite.gameObject.SetActive(true);
            rankLabel.gameObject.SetActive(false);

            rankSprite.spriteName = GetRankSpr(rankIndex);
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
            
            rankSprite.gameObject.SetActive(false);
            rankLabel.gameObject.SetActive(true);
            rankLabel.text = rankIndex.ToString();
        }



        TitleObj.SetActive(false);

        PlayerItemObj.SetActive(true);

        // When ob is 3, the row shows the alliance tag in parentheses followed by the alliance
        // name; otherwise it shows the role name, prefixed with "(tag)" only when a tag exists.
        if (ob != 3)
        {
            PlayerNameLab.text = !string.IsNullOrEmpty(ranker.aliance_tag) ? ("(" + ranker.aliance_tag + ")" + ranker.role_name) : ranker.role_name;
            // value is cast to int, dropping any fraction.
            PlayerPointLab.text = ((int)ranker.value).ToString();
        }
        else 
        {
            PlayerNameLab.text = "(" + ranker.aliance_tag + ")" + ranker.aliance_name;
            PlayerPointLab.text = ((int)ranker.value).ToString();
        }

    }

	//根据名次取排行显示的背景图
	private string GetRankSpr(int rank)
	{
		string spr = string.Empty;

		// Ranks outside 1 to 3 return an empty sprite name; InitHistroyItem calls this only for
		// the top three.
		switch(rank)
		{
		case 1: spr = "PHB-No1";break;
		case 2: spr = "PHB-No2";break;
		case 3: spr = "PHB-No3";break;
		}

		return spr;
	}

    private Color GetRankSpecialBg(int rank)
    {
        Color clr = Color.white;

        // The same blue for all three, with alpha falling from 255 to 185 to 150 out of 255; other
        // ranks get white.
        switch(rank)
        {
            case 1: clr = new Color(95.0f/255.0f, 182.0f/255.0f, 234.0f/255.0f, 1); break;
            case 2: clr = new Color(95.0f/255.0f, 182.0f/255.0f, 234.0f/255.0f, 185.0f/255.0f); break;
            case 3: clr = new Color(95.0f/255.0f, 182.0f/255.0f, 234.0f/255.0f, 150.0f/255.0f); break;
        }

        return clr;
    }
    #endregion
}
