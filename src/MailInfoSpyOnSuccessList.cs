/*
 * Fills one row of a troop list; which labels show depends on type. Type 0 shows only a troop
 * type, 1 and 2 only a name (from tInfo or from the given string), 3 a name with a rounded count,
 * and 4 a name with the exact count. tInfo must be non-null for types 1, 3 and 4.
 */
using UnityEngine;
using net_pb;

public class MailInfoSpyOnSuccessList : MonoBehaviour {

    public UILabel TroopsTypeLab;
    public UILabel TroopsName;
    public UILabel TroopsCount;

	// Use this for initialization
	void Start () 
    {
	}
	
    public void InitMailInfoSpyOnSuccessList(int type,int troopsType = 0,S2CTroopInfo tInfo =null,string name="")
    {
        if (type == 0)
        {
            TroopsName.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);
            TroopsTypeLab.text = ExlField_Troop.GetTroopsType(troopsType);
        }
        else if (type == 1)
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);
            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);

        }
        else if (type == 2)
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsCount.gameObject.SetActive(false);
            TroopsName.text = name;
        }
        else if (type == 3)
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);
            int troopcount = tInfo.count;
            // A single-digit count shows "about 1". Longer counts keep the first two digits and
            // pad with zeros: e.g. 12345 has length 5, so shadow is 1000, floor(12345/1000) is 12
            // and "000" is appended, giving "about 12000".
            if (troopcount.ToString().Length == 1)
            {
                TroopsCount.text = "about 1";
            }
            else
            {
                int shadow = int.Parse(string.Format("1{0:d" + (tInfo.count.ToString().Length - 2) + "}", 0));
                TroopsCount.text = "about " + System.Math.Floor(((float)tInfo.count / (float)shadow)) + string.Format("{0:d" + (tInfo.count.ToString().Length - 2) + "}", 0);

            }
        }
        else if (type == 4)
        {
            TroopsTypeLab.gameObject.SetActive(false);
            TroopsName.text = ExlField_Troop.GetTroopName(tInfo.id);
            TroopsCount.text = GameCoinUtil.ToQianFenHaoString(tInfo.count);
        }
    }
}
