/*
 * Builds one row of a ranking-reward list from a RankReward table row. The comma-separated rank
 * range becomes a localized title. Up to four ActivityRewardItemList slots are then filled, packed
 * from slot 1, with the row's gift and its three reward triples. Each slot loads an icon texture,
 * sets name and amount labels and picks a quality frame. Reward names and icon paths come from
 * RewardTools through a short-lived net_pb.PBReward, while gifts are resolved through the
 * AllianceGift table.
 */
using UnityEngine;

public class ActivityRewardItem : MonoBehaviour
{
    public UILabel title;
    public ActivityRewardItemList RewardItemList1;
    public ActivityRewardItemList RewardItemList2;
    public ActivityRewardItemList RewardItemList3;
    public ActivityRewardItemList RewardItemList4;
    GameObject itemlist;
    /// <summary>
    /// Next slot to fill, 1-based. Init resets it to 1 and advances it once for each reward that is
    /// present.
    /// </summary>
    int index = 0;
    void Awake()
    {
        itemlist = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Activity/ActivityRewardItemList", false, true);

    }

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Rewrites each rank string in the caller's array through a localized format template. "1",
    /// "2" and "3" each get their own text entry, and every other value shares entry 136. Init then
    /// builds the title from the rewritten strings.
    /// </summary>
    public void FormatNum(string[] ranks)
    {
        for (int i = 0; i < ranks.Length; i++)
        {
            if (ranks[i] == "1")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(133), ranks[i]);
            }
            else if (ranks[i] == "2")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(134), ranks[i]);

            }
            else if (ranks[i] == "3")
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(135), ranks[i]);

            }
            else
            {
                ranks[i] = string.Format(ExlDataMgr.GetText(136), ranks[i]);

            }
        }

    }
    public void Init(ExlRow line)
    {
        string rankRange = line.GetRowField(ExlField_RankReward.RankingRange).ToString();
        // The range is read as text, for example "4,10", and split on commas. A single rank such
        // as "1" yields one element.
        string[] ranks = rankRange.Split(',');
        FormatNum(ranks);
        // Two different bounds give a span title: "4,10" shows the first formatted value, "~" and
        // the second, then text 2733. A single value, or equal bounds such as "3,3", shows only
        // the first value.
        if (ranks.Length >= 2 && ranks[0] != ranks[1])
        {
            title.text = ranks[0] + "~" + ranks[1] + " " + ExlDataMgr.GetText(2733);
        }
        else
        {
            title.text = ranks[0] + " " + ExlDataMgr.GetText(2733);
        }
        // The gift column is followed by three (type, arg, amount) triples. A -1 in the first
        // field of any of them marks that entry as absent. Each middle value is read as text and
        // parsed to long.
        int rg = (int)line.GetRowField(ExlField_RankReward.RewardGift);
        int ag1 = (int)line.GetRowField(ExlField_RankReward.RewardArg1_1);
        long ag2 = (long)int.Parse(line.GetRowField(ExlField_RankReward.RewardArg1_2).ToString());
        int ag3 = (int)line.GetRowField(ExlField_RankReward.RewardArg1_3);
        int ag4 = (int)line.GetRowField(ExlField_RankReward.RewardArg2_1);
        long ag5 = int.Parse(line.GetRowField(ExlField_RankReward.RewardArg2_2).ToString());
        int ag6 = (int)line.GetRowField(ExlField_RankReward.RewardArg2_3);
        int ag7 = (int)line.GetRowField(ExlField_RankReward.RewardArg3_1);
        long ag8 = int.Parse(line.GetRowField(ExlField_RankReward.RewardArg3_2).ToString());
        int ag9 = (int)line.GetRowField(ExlField_RankReward.RewardArg3_3);
        index = 1;
        // All four slots are hidden first so that a reused row keeps no slots from an earlier
        // call. For example, if the gift is absent and triples 1 and 3 are present, they land in
        // slots 1 and 2.
        RewardItemList1.gameObject.SetActive(false);
        RewardItemList2.gameObject.SetActive(false);
        RewardItemList3.gameObject.SetActive(false);
        RewardItemList4.gameObject.SetActive(false);
        if (rg != -1)
        {
            AddItemLest(index, rg);
            index++;
        }
        if (ag1 != -1)
        {
            AddItemLest(index, ag1, ag2, ag3);
            index++;
        }
        if (ag4 != -1)
        {
            AddItemLest(index, ag4, ag5, ag6);
            index++;
        }
        if (ag7 != -1)
        {
            AddItemLest(index, ag7, ag8, ag9);
            index++;
        }

    }
    /// <summary>
    /// Maps index 1 to 4 onto the slot fields and shows that slot. When ag2 is left at 0, as for
    /// the gift column, ag1 is treated as an AllianceGift QualityID and shown with amount "1".
    /// Otherwise the triple goes to RewardTools for its icon and name.
    /// </summary>
    void AddItemLest(int index, int ag1, long ag2 = 0, int ag3 = 0)
    {
        ActivityRewardItemList ObjItemList = null;
        if (index == 1)
        {
            ObjItemList = RewardItemList1;
        }
        else if (index == 2)
        {
            ObjItemList = RewardItemList2;
        }
        else if (index == 3)
        {
            ObjItemList = RewardItemList3;
        }
        else if (index == 4)
        {
            ObjItemList = RewardItemList4;
        }

        ObjItemList.gameObject.SetActive(true);
        if (ag2 == 0)
        {
            ObjItemList.Init(ExlField_AllianceGift.GetGiftIcon(GetgiftID(ag1)), ExlField_AllianceGift.GetGiftName(GetgiftID(ag1)), "1");
        }
        else
        {
            ObjItemList.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), string.Empty);
            // When arg1 is 10001 to 10011, except 10010, the amount shown is a fixed "1". Any
            // other arg1 shows ag3 formatted by GameCoinUtil.ToQianFenHaoString.
            if (ag2 > 10000 && ag2 <= 10011 && ag2 != 10010)
            {
                ObjItemList.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), "1");
            }
            else
            {
                ObjItemList.Init(RewardIcon(ag1, ag2, ag3), RewardText(ag1, ag2, ag3), GameCoinUtil.ToQianFenHaoString(ag3));
            }

        }

    }
    /// <summary>
    /// RewardText and RewardIcon pack the three values into a new PBReward so that RewardTools can
    /// resolve the display name or the icon path.
    /// </summary>
    string RewardText(int type, long arg1, int arg2)
    {
        net_pb.PBReward pbRd = new net_pb.PBReward();
        pbRd.type = type;
        pbRd.arg1 = arg1;
        pbRd.arg2 = arg2;
        return RewardTools.GetRewardNameLab(pbRd);
    }
    string RewardIcon(int type, long arg1, int arg2)
    {
        net_pb.PBReward pbRd = new net_pb.PBReward();
        pbRd.type = type;
        pbRd.arg1 = arg1;
        pbRd.arg2 = arg2;
        return RewardTools.GetRewardIconPath(pbRd);
    }
    /// <summary>
    /// Walks AllianceGift rows by index, skipping null rows. Returns the GiftID of the first row
    /// whose QualityID equals the argument, or 0 when no row matches.
    /// </summary>
    int GetgiftID(int type)
    {
        for (int i = 0; i <= ExlDataMgr.AllianceGift.GetRowCount(); i++)
        {
            ExlRow line = ExlDataMgr.AllianceGift.GetRowByIndex(i);
            if (line != null)
            {
                if ((int)line.GetRowField(ExlField_AllianceGift.QualityID) == type)
                {
                    return (int)line.GetRowField(ExlField_AllianceGift.GiftID);
                }
            }
        }
        return 0;
    }

}


public class ActivityRewardItemList : MonoBehaviour
{
    public UITexture icon;
    public UISprite QuaIcon;
    public UILabel des;
    public UILabel num;

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// The caller supplies the finished texts. qua defaults to 1, and every call in
    /// ActivityRewardItem omits it, so those slots get the quality-1 frame.
    /// </summary>
    public void Init(string iconstr, string prize, string prizenum, int qua = 1)
    {

        icon.mainTexture = GameAssetCache.LoadTexture(iconstr, true);
        des.text = prize;
        num.text = prizenum;
        SetBgIcon(qua);
    }
    /// <summary>
    /// Resolves the icon and name from (type, id, count) through RewardTools and takes the frame
    /// quality from the Item table for id. Id 10001 shows amount "1"; any other id shows the
    /// formatted count.
    /// </summary>
    public void InitById(int type, int id, int count)
    {
        icon.mainTexture = GameAssetCache.LoadTexture(RewardIcon(type, id, count), true);
        des.text = RewardText(type, id, count);
        if (id != 10001)
        {
            num.text = GameCoinUtil.ToQianFenHaoString(count);
        }
        else
        {
            num.text = "1";
        }
        int qualityId = ExlField_Item.GetItemQua(id);
        SetBgIcon(qualityId);
    }
    string RewardText(int type, long arg1, int arg2)
    {
        net_pb.PBReward pbRd = new net_pb.PBReward();
        pbRd.type = type;
        pbRd.arg1 = arg1;
        pbRd.arg2 = arg2;
        return RewardTools.GetRewardNameLab(pbRd);
    }
    string RewardIcon(int type, long arg1, int arg2)
    {
        net_pb.PBReward pbRd = new net_pb.PBReward();
        pbRd.type = type;
        pbRd.arg1 = arg1;
        pbRd.arg2 = arg2;
        return RewardTools.GetRewardIconPath(pbRd);
    }

    /// <summary>
    /// Returns at once when no frame sprite is assigned. -1 hides the frame, 1 to 5 each select one
    /// sprite name, and any other value leaves the current sprite as it is. No code in this class
    /// turns the frame back on after -1.
    /// </summary>
    void SetBgIcon(int pinzhi)
    {
        if (QuaIcon == null)
        {
            return;
        }

        switch (pinzhi)
        {
            case -1:
                QuaIcon.gameObject.SetActive(false);
                break;
            case 1:
                QuaIcon.spriteName = "FJ-tongyong_bai";
                break;
            case 2:
                QuaIcon.spriteName = "FJ-tongyong_lv";
                break;
            case 3:
                QuaIcon.spriteName = "FJ-tongyong_lan";
                break;
            case 4:
                QuaIcon.spriteName = "FJ-tongyong_zi";
                break;
            case 5:
                QuaIcon.spriteName = "FJ-tongyong_jin";
                break;
            default: break;



        }
    }

}
