/*
 * Fills one troop row. InitTropInfo shows the troop name for the entry's key and its count
 * formatted by ToQianFenHaoString, and EmbassyList anchors its background to XianSpr.
 */
using UnityEngine;

#region EmbassyListTropInfo 大使馆单个军队的信息

public class EmbassyListTropInfo : MonoBehaviour
{

    public UILabel TroopsName;
    public UILabel TroopsNum;
    public UISprite XianSpr;

    // Use this for initialization
    private void Start()
    {
    }

    public void InitTropInfo(net_pb.PBIntKeyValue keyValue)
    {
        TroopsName.text = ExlField_Troop.GetTroopName(keyValue.key);
        TroopsNum.text = GameCoinUtil.ToQianFenHaoString(keyValue.value);
    }
}

#endregion
