using UnityEngine;

/// <summary>
/// Name plate drawn under a tile of the world map: the owner or building name, its level, and for a
/// pirate camp the burning mark with its countdown. World keeps a pool of them (GetCacheWorldLandName).
/// </summary>
public class WorldLandName : MonoBehaviour
{
    public TextMesh Name = null;
    public TextMesh Lv = null;
    public GameObject LvBack = null;
    public GameObject TitleObj = null;
    public GameObject FireObj = null;
    public TextMesh FireTime = null;

    Color MyColor = new Color(0f, 1f, 0f, 1f);
    Color AllianceColor = new Color(142f / 255f, 232f / 255f, 1f, 1f);
    Color OtherColor = Color.white;
    Color PirateColor = new Color(1, 108 / 255f, 0, 1f);

    /// <summary>
    /// type is the name-colour kind of the tile, id the owner's role id (or alliance id for an
    /// alliance kind); a pirate camp passes num * 21 + level in pirate and its fire state and
    /// countdown text.
    /// </summary>
    public void InitLand(int type, long id, string name, int title, int pirate, bool fire, string time, net_pb.PBRss res)
    {
        if (Name != null)
        {
            Name.text = name;
            Name.color = GetColor(id, pirate, res);
        }
        if (TitleObj != null)
        {
            TitleObj.SetActive(title > 0);
        }
        if (FireObj != null)
        {
            FireObj.SetActive(fire);
        }
        if (FireTime != null)
        {
            FireTime.text = time;
        }
    }

    public void InitLandLv(string lv)
    {
        if (Lv != null)
        {
            Lv.text = lv;
        }
        if (LvBack != null)
        {
            LvBack.SetActive(!string.IsNullOrEmpty(lv));
        }
    }

    /// <summary>
    /// Own tiles green, alliance tiles blue, pirate camps orange, all others white.
    /// </summary>
    Color GetColor(long id, int pirate, net_pb.PBRss res)
    {
        if (pirate > 0)
        {
            return PirateColor;
        }
        if (id != 0 && id == Singleton<Game>.Instance.ClientRoleInfo.role_id)
        {
            return MyColor;
        }
        if (Game.AlliancesMgr.AllianceState && res != null && res.allianceId == Game.AlliancesMgr.AllianceInfo.id)
        {
            return AllianceColor;
        }
        return OtherColor;
    }
}
