/*
 * Fills one ship slot of a scouting report, matched to server data by its GridID. Init picks the
 * slot's ship from the defence list and, depending on the radar level, shows its icon, name and
 * count label. The later calls rewrite the count text to add ships on alert and support ships, so
 * they must follow Init in that order. MailWarInit is a separate path that fills the slot from a
 * ship id and two counts.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class MailInfoSpyOnShipInfoList : MonoBehaviour {

    /// <summary>
    /// Set per slot; entries in every list are matched to this value by gridId.
    /// </summary>
    public int GridID;

    public UILabel ShipName;
    public UITexture ShipIcon;
    public UILabel ShipNum;
    public UISprite GridBgSpr;

    private int curShipId;
    private S2CGridWarShip curShipInfo;
    private int curShipNum;
    private int curPrepareNum;
    private int curSupportNum;

    /// <summary>
    /// Radar level stored by Init and reused by later calls to decide what the count label may
    /// show.
    /// </summary>
    private int mailRadarLv;

    /// <summary>
    /// NGUI color markup prefixes; "[-]" ends the color.
    /// </summary>
    string Green = "[45F72E]";
    string White = "[ffffff]";
    string Blue = "[0F87DA]";
	// Use this for initialization
	void Start () 
    {
	}
	

    public void Init(List<S2CGridWarShip> shipinfos, int radarLv)
    {
        mailRadarLv = radarLv; 
        // All three are hidden first, so a slot with no matching ship or a low radar level stays
        // blank.
        ShipIcon.gameObject.SetActive(false);
        ShipName.gameObject.SetActive(false);
        ShipNum.gameObject.SetActive(false);
       
        // There is no break, so if several entries share the GridID the last one wins.
        foreach (S2CGridWarShip ship in shipinfos)
        {
            if (ship.gridId == GridID)
            {
                curShipInfo = ship;
            }
        }
        if (curShipInfo != null)
        {
            curShipId = curShipInfo.warShipId;
            curShipNum = curShipInfo.num;
            // Level 5 reveals the ship's identity; level 8 also reveals the count label, which
            // later calls fill.
            if (radarLv >= 5)
            {
                ShipIcon.gameObject.SetActive(true);
                ShipName.gameObject.SetActive(true);
                string name = ExlField_Ship.GetShipName(curShipId);
                ShipName.text = name;
                int quality = ExlField_Ship.GetShipRank(curShipId);
                ShipName.color = Game.DockMgr.GetQualityColor(quality);
                string icon = ExlField_Ship.GetShipIcon(curShipId);
                ShipIcon.mainTexture = GameAssetCache.LoadTexture(icon);
                if (radarLv >= 8) 
                {
                    ShipNum.gameObject.SetActive(true);
                }
            }
        }
    }
    public void InitDefend()
    {
        // Writes the defence count alone, and only when a ship matched in Init and the level
        // reaches 8.
        if (curShipInfo != null && mailRadarLv >=8)
        {
            ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum);
        }
    }
    /// <summary>
    /// Uses curShipNum from Init, so Init must run first; the loop stops at the first matching
    /// entry.
    /// </summary>
    public void InitShipInAlertPrepareNum(List<S2CGridWarShip> prepares)
    {
        foreach (S2CGridWarShip ship in prepares)
        {
            if (ship.gridId == GridID)
            {
                curPrepareNum = ship.num;
                if (mailRadarLv >= 8)
                {
                    // Example: curShipNum 120 and curPrepareNum 30 give a white "120" followed by
                    // a green "+30"; with curShipNum 0 only a green "30" shows.
                    if(curShipNum == 0)
                    {
                        ShipNum.text = Green + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]";
                    }
                    else
                    {
                        ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum) + "[-]" + Green + "+" + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]";
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// Needs curPrepareNum from InitShipInAlertPrepareNum, so call this after it; the loop stops at
    /// the first match.
    /// </summary>
    public void InitShipInSupportNum(List<S2CGridWarShip> ships)
    {
        foreach (S2CGridWarShip ship in ships)
        {
            if (ship.gridId == GridID)
            {
                curSupportNum = ship.num;
                // Support numbers need level 14. The text shows the defence count, then a green
                // prepare count, then a blue support count; the defence part is dropped when it is
                // zero.
                if (mailRadarLv >= 14)
                {
                    if (curShipNum == 0)
                    {
                        ShipNum.text = Green + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]" + Blue + "+" + GameCoinUtil.ToQianFenHaoString(curSupportNum) +"[-]";
                    }
                    else
                    {
                        ShipNum.text = White + GameCoinUtil.ToQianFenHaoString(curShipNum) + "[-]" + Green + "+" + GameCoinUtil.ToQianFenHaoString(curPrepareNum) + "[-]" + Blue + "+" + GameCoinUtil.ToQianFenHaoString(curSupportNum) + "[-]";
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// arg1 is the ship id used for the name, type color and icon; arg2 and arg3 go into the count
    /// text.
    /// </summary>
    public void MailWarInit(PBArg3 shipinfo)
    {
        string name = ExlField_Ship.GetShipName(shipinfo.arg1);
        ShipName.text = name;
        int type = ExlField_Ship.GetShipTypeInt(shipinfo.arg1);
        ShipName.color = GetTypeColor(type);
        string icon = ExlField_Ship.GetShipIcon(shipinfo.arg1);
        ShipIcon.mainTexture = GameAssetCache.LoadTexture(icon);

        if (ShipNum != null)
        {
            // Skipped when no count label is assigned. Shows arg2, then "-" and arg3 inside a
            // separate color tag, e.g. 50 and 12 give "50-12".
            ShipNum.text = shipinfo.arg2 + "[c20e10]-" + shipinfo.arg3 + "[-]";
        }
    }
    private Color GetTypeColor(int type)
    {
        Color color = Color.white;
        // Types 1 to 3 get fixed RGB colors, each channel a 0–255 value divided by 255; any other
        // type stays white.
        switch(type)
        {
            
            case 1:  //机动
                color = new Color(234f / 255f, 79f / 255f, 72f / 255f);
                break;
            case 2:  //防护
                color = new Color(83f / 255f, 201f / 255f, 72f / 255f);
                break;
            case 3:  //强击
                color = new Color(1f, 231f / 255f, 69f / 255f);
                break;
        }
        return color;
    }

    // 设置舰船背景颜色
    private void SetShipBg()
    {
        // The background is chosen by ship id modulo 3, e.g. id 7 gives 1 and the "_hong" sprite.
        // Negative ids give a negative remainder in C# and fall to the last branch.
        if ((curShipId % 3) == 0)
        {
            GridBgSpr.spriteName = "TY-zhanjianzhanshidi_lan";
        }
        else if ((curShipId % 3) == 1)
        {
            GridBgSpr.spriteName = "TY-zhanjianzhanshidi_hong";
        }
        else
        {
            GridBgSpr.spriteName = "TY-zhanjianzhanshidi_lv";
        }
    }


}
