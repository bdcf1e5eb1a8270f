/*
 * Popup showing one march in the battle for a wonder. SetTitleInfo colors the player name by side
 * and by whether the march belongs to the player's alliance or to the player, and shows allBt only
 * for the player's own march. It then calls SetThisInfo to fill the portrait, power and troop
 * count. Verfig and Cancel go through MiracleActioningUI.Single, and both close the popup.
 */
using UnityEngine;

/// <summary>
///
/// 弹出的行军信息
/// 
/// </summary>
public class MiracleActionInfoPop : MonoBehaviour
{
    #region Unity
    public UITexture LodTex;
    public UITexture HeadIcon;
    public UISprite headKuang;
    public UISprite MiracleQuIcon;
    public UISprite MiracleIcon;
    public UILabel AcitonName;
    public UILabel AcitonNum;
    public UILabel ActionShip;
    public UILabel PlayerName;
    public GameObject allBt;
    net_pb.PBRss _pbRss;
    IMiracle _mriacleData;
    Color _thisColor= new Color();

    /// <summary>
    /// Must be assigned before SetTitleInfo is called with a record, because that method reads it
    /// without a null check.
    /// </summary>
    public IMiracle miracleData
    {
        get { return _mriacleData; }
        set { _mriacleData = value; }
    }

    #endregion

    #region Method

    public void Verfig()
    {
        MiracleActioningUI.Single.RetrunCity(miracleData);
        MiracleActioningUI.Single.SetPopActive();
    }

    public void Cancel()
    {
        MiracleActioningUI.Single.SetPopActive();
    }


    public void SetTitleInfo(net_pb.PBRss pbRss = null)
    {
        _pbRss = pbRss;
        // Hidden first so that a null record, or someone else's march, leaves the buttons hidden.
        if (allBt.activeSelf)
        {
            allBt.SetActive(false);
        }
        if (_pbRss==null)
	    {		 
            return;
	    }

        // When there is no wonder world data, _thisColor keeps whatever value the previous call
        // left.
        if (Game.MiracleMgr.MriacleWorld != null)
        {

            // Attackers: if the player's alliance holds the wonder they are enemies and shown red.
            // Otherwise the player's own march is blue, alliance mates are qingse and everyone
            // else is white.
            if (miracleData.Fight == 1)     //1为攻击方
            {
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    _thisColor = MiracleMgr.redColor;
                }
                else
                {
                    if (miracleData.MriacleMarch.originAllianceId == Game.AlliancesMgr.AllianceInfo.id)
                    {
                        if (miracleData.MriacleMarch.roleId == Game.Instance.ClientRoleInfo.role_id)
                        {
                            _thisColor = MiracleMgr.blueColor;
                        }
                        else
                        {
                            _thisColor = MiracleMgr.qingseColor;
                        }
                    }
                    else
                    {
                        _thisColor = MiracleMgr.whiteColor;
                    }
                }
            }
            else if (miracleData.Fight == 2)    //2 为防守方
            {
                // Defenders: if the player's alliance holds the wonder, the player's own march is
                // blue and mates are qingse; otherwise defenders are enemies and shown red.
                if (Game.MiracleMgr.MriacleWorld.allianceId == Game.AlliancesMgr.AllianceInfo.id)
                {
                    if (miracleData.MriacleMarch.roleId == Game.Instance.ClientRoleInfo.role_id)
                    {
                        _thisColor = MiracleMgr.blueColor;
                    }
                    else
                    {
                        _thisColor = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    _thisColor = MiracleMgr.redColor;
                }
            }
            
        }
        PlayerName.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        PlayerName.color = _thisColor;
        if (_mriacleData.MriacleMarch.roleId==Game.Instance.ClientRoleInfo.role_id)
        {
            if (!allBt.activeSelf)
            {
                allBt.SetActive(true);
            }
        }
        SetThisInfo();
    }

    void SetThisInfo()
    {
        
        PlayerName.text = "(" + _mriacleData.MriacleMarch.originAllianceTag + ")" + _mriacleData.MriacleMarch.heroName;
        int dvID = _mriacleData.MriacleMarch.airCraftId;

        ExlRow CVRow = ExlDataMgr.CVData.GetRowById(dvID);
        // The portrait comes from the CVData row keyed by the march's airCraftId.
        HeadIcon.mainTexture = GameAssetCache.LoadTexture(CVRow.GetRowField(ExlField_CVData.HeadRes).ToString());
        AcitonNum.text = GameCoinUtil.ToQianFenHaoString(_mriacleData.MriacleMarch.power); ;
        int troopNum = 0;
        // Troops are summed over every entry, and capacity is shown as command times 6; e.g.
        // entries of 300 and 200 with command 100 give "500/600".
        if (_mriacleData.MriacleMarch.troop != null && _mriacleData.MriacleMarch.troop.Count > 0)
        {
            for (int i = 0; i < _mriacleData.MriacleMarch.troop.Count; i++)
            {
                troopNum += _mriacleData.MriacleMarch.troop[i].value;
            }
        }
        ActionShip.text = troopNum + "/" + (_mriacleData.MriacleMarch.command*6);
    }

    #endregion
}
