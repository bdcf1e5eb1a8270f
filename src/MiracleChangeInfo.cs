/*
 * Shows a popup card for one title entry: the caller sets miracleSingInfo, then InitInfo resets
 * the decorations and Cancel button and fills icon, texts, colours and owner name from it. Whether
 * the owner name shows and the card is clickable depends on IsOpenName, the local role's title and
 * whether the entry belongs to the local role. InitInfo pushes the card onto the Android
 * back-button stack and onClicks hides it and pops the stack, so each open should end through
 * onClicks. SetHavePlayerClick routes a click to the local role's attribute panel or to another
 * player's profile.
 */
using System;
using UnityEngine;

public class MiracleChangeInfo : ComponentBase
{
    public Collider UITiggerOnClick;
    public UITexture IconTx;
    public UILabel Laname;      //标题
    public UILabel PlayerName;  //拥有者姓名
    public UILabel LaInfo;      //名字

    public GameObject BtObj;    //势力按钮

    public UIButton Cancel;

    public GameObject SLzhuangshi;
    public GameObject Losezhuangshi;

    public void InitInfo()
    {
        // Both decorations are hidden first, so only the one chosen by the isOff branch below ends
        // up shown.
        if (SLzhuangshi.activeSelf)
            SLzhuangshi.SetActive(false);
        if (Losezhuangshi.activeSelf)
            Losezhuangshi.SetActive(false);
        if (Cancel != null && Cancel.gameObject.activeSelf)
        {
            Cancel.gameObject.SetActive(false);
        }

        Laname.text = miracleSingInfo.titleName;
        IconTx.mainTexture = GameAssetCache.LoadTexture(miracleSingInfo.Res);
        LaInfo.text = miracleSingInfo.titleInfo;

        if (miracleSingInfo.IsOpenName)
        {
            if (UITiggerOnClick != null)
            {
                // The collider turns on for a title 1 role, or for any role viewing someone else's
                // entry; a role without title 1 viewing its own entry leaves it as it was.
                if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
                {
                    UITiggerOnClick.enabled = true;
                }
                else if (miracleSingInfo.roleId != Singleton<Game>.Instance.ClientRoleInfo.role_id)
                {
                    UITiggerOnClick.enabled = true;
                }
            }

            // Cancel shows only for a title 1 viewer looking at an entry whose titleId is not 1.
            if (Singleton<Game>.Instance.ClientRoleInfo.title == 1 && miracleSingInfo.titleId != 1)
            {
                if (Cancel != null && !Cancel.gameObject.activeSelf)
                {
                    Cancel.gameObject.SetActive(true);
                }
            }
            else
            {
                if (Cancel != null)
                {
                    if (Cancel.gameObject.activeSelf)
                    {
                        Cancel.gameObject.SetActive(false);
                    }
                }
            }

            if (!PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(true);
            }
            
            PlayerName.text = miracleSingInfo.playerName;
        }
        else
        {
            if (UITiggerOnClick != null)
            {
                UITiggerOnClick.enabled = false;
            }
            if (PlayerName.gameObject.activeSelf)
            {
                PlayerName.gameObject.SetActive(false);
            }
        }

        // isOff picks the decoration and colour pair: true gives SLzhuangshi with greenColor info
        // and chengseColor title text, false gives Losezhuangshi with redColor info and whiteColor
        // title text.
        if (miracleSingInfo.isOff)
        {
            if (!SLzhuangshi.activeSelf)
                SLzhuangshi.SetActive(true);

            LaInfo.color = MiracleMgr.greenColor;
            Laname.color = MiracleMgr.chengseColor;
        }
        else
        {
            if (!Losezhuangshi.activeSelf)
                Losezhuangshi.SetActive(true);

            LaInfo.color = MiracleMgr.redColor;
            Laname.color = MiracleMgr.whiteColor;
        }

        if (Game.AndroidBackBtnMgr != null)
        {
            // Lets the device back button close the card through onClicks.
            Game.AndroidBackBtnMgr.PushUI(this, () => { onClicks(null); });
        }
    }


    public MiracleChangeInfo miraclePopInfo;
    public MiracleSingInfo miracleSingInfo;

    //进入详情
    public void SetHavePlayerClick()
    {
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {//国王
            // The own-profile path needs both tests: the king record's roleId equals the local
            // role id and the entry's titleId equals the local title; both ids are compared after
            // an int cast.
            if ((int)Game.MiracleMgr.MiracleKingInfo.MiracleKingInfo.roleId == (int)Singleton<Game>.Instance.ClientRoleInfo.role_id && miracleSingInfo.titleId == Singleton<Game>.Instance.ClientRoleInfo.title)
            {
                //查看自己
                onClicks(null);
                Singleton<Game>.Instance.IsAllianceToAttr = false;
                WorldUIMain.Instance.OpenCommonUIPanel("Prefabs/RoleAttrbutePrefab/RoleAttrbute");
                AudioClip m_noticeShowAudioClip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail");
                BackSoundMgr.Instance.SoundRes.PlayOneShot(m_noticeShowAudioClip);
            }
            else
            {
                //国王查看别人
                //查看其他人信息
                WorldUIMain.Instance.OnProfile(miracleSingInfo.roleId);
                onClicks(null);

            }
        }
        else
        {
            // Without title 1, clicking an entry that belongs to the local role does nothing.
            if ((int)miracleSingInfo.roleId != (int)Singleton<Game>.Instance.ClientRoleInfo.role_id)
            {
                WorldUIMain.Instance.OnProfile(miracleSingInfo.roleId);
                onClicks(null);
            }
        }
    }

    public void ChangeName()
    {
        // Only a title 1 role can open the rename flow.
        if (Singleton<Game>.Instance.ClientRoleInfo.title == 1)
        {
            MiracleNameUI.Single.changerName(miracleSingInfo);
        }
    } 

    public void onClicks(object obj)
    {
        // Hiding and popping together undo what InitInfo pushed.
        gameObject.SetActive(false);
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
}
