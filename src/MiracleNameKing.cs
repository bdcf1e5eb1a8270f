/*
 * Fills the king panel from Game.MiracleMgr.MiracleKingInfo and, on click, loads the king data
 * into miracleSingInfo and opens one of MiracleNameUI.Single's two cards. SetKing shows player,
 * alliance and avatar, plus State and Search for a title 1 role, and falls back to title 1's icon
 * when no record exists.
 */
using System;
using UnityEngine;

public   class MiracleNameKing : MonoBehaviour
{
    public MiracleSingInfo miracleSingInfo;

    //标题
    public UILabel UiTitle;

    //服务器名称
    public UILabel ServeName;

    //玩家名字
    public UILabel PlayerName;

    //联盟名字
    public UILabel AillName;

    //玩家头像
    public UITexture IconHead;

    //查看好感度
    public GameObject State;




    //图片按钮
    public UIButton Search;

    public void SetKing()
    {
        if (Game.MiracleMgr.MiracleKingInfo != null)
        {
            if (!PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(true);
            }
            // The name label is only rewritten when an alliance tag exists.
            if (Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag != null)
            {
                PlayerName.text = "(" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceTag + ")" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName; 
            }
            if (!AillName.gameObject.activeSelf)
            {
                AillName.gameObject.SetActive(true);
            }
            AillName.text = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.allianceName;
            IconHead.mainTexture = GameAssetCache.LoadTexture("Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar);
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
            {
                if (!State.gameObject.activeSelf)
                {
                    State.gameObject.SetActive(true);
                }
                if (!Search.gameObject.activeSelf)
                {
                    Search.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // No king record: only the avatar is set, from the resource of title 1.
            IconHead.mainTexture = GameAssetCache.LoadTexture(ExlField_Title.GetRes(1));
        }
    }

    //点击王权
    public void OnClicks()
    {
        // Clicks do nothing unless IsOtherInfo is 0; isOff true makes InitInfo use SLzhuangshi and
        // the green info colour.
        if (Game.MiracleMgr.IsOtherInfo == 0)
        {
            miracleSingInfo.isOff = true;
            if (!miracleSingInfo.IsOpenName)
            {
                miracleSingInfo.IsOpenName = false;
                // With IsOpenName false, the card without player details opens and no king fields
                // are copied.
                MiracleNameUI.Single.noPlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.noPlayerInfo.InitInfo();
                MiracleNameUI.Single.noPlayerInfo.gameObject.SetActive(true);
            }
            else
            {
                // The entry is filled before InitInfo because InitInfo reads it; the avatar path
                // matches the one SetKing loads.
                miracleSingInfo.Res = "Textures/HeadIcons/" + Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.avatar;
                miracleSingInfo.playerName = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleName;
                miracleSingInfo.roleId = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleId;
                miracleSingInfo.titleId = Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.title;
                miracleSingInfo.IsOpenName = true;
                MiracleNameUI.Single.PlayerInfo.miracleSingInfo = miracleSingInfo;
                MiracleNameUI.Single.PlayerInfo.InitInfo();
                MiracleNameUI.Single.PlayerInfo.gameObject.SetActive(true);
            }
        }
    }
}
