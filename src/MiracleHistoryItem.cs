/*
 * Renders one row of the miracle battle history: the defender's name goes on the left label and
 * the attacker's on the right, each coloured by its relation to the local player, the local
 * alliance and the newest video held in MiracleHistoryUI.Single.LastAttckVideo. SetItemInfo also
 * alternates the row background by index and sets win and loss icons, and a click moves the shared
 * play button onto this row. MiracleHistoryUI must assign SelfInfo and LastAttckVideo before
 * calling SetItemInfo.
 */
using System;
using UnityEngine;
using net_pb;

public class MiracleHistoryItem : MonoBehaviour
{
    public PBAttackVideo SelfInfo;
    public UISprite liftIcon;
    public UISprite rightIcon;
    public UILabel liftText;
    public UILabel rightText;
    public UISprite titleSp;

    public void SetItemInfo(int IsShowNum)
    {
        SetTitleBg(IsShowNum);
        // With no LastAttckVideo both colours are left as they were; blue marks the local player
        // and qingseColor another member of the local alliance.
        if (MiracleHistoryUI.Single.LastAttckVideo != null)
        {
            // Case: the local alliance defended in the newest battle; our side gets blue or
            // qingseColor, the opposite side red, and a row with neither side ours is red on both.
            if (MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId == Game.AlliancesMgr.AllianceInfo.id)
            {//比较联盟是否一样
                if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {   //自己的名字
                        liftText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }
                    rightText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;   //自己的名字
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                    liftText.color = MiracleMgr.redColor;
                }
                else
                {
                    liftText.color = MiracleMgr.redColor;
                    rightText.color = MiracleMgr.redColor;
                }
            }
            else if (MiracleHistoryUI.Single.LastAttckVideo.attackAllianceId == Game.AlliancesMgr.AllianceInfo.id)
            {
                if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        liftText.color = MiracleMgr.blueColor;  
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }
                    if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        rightText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.whiteColor;
                    }
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                    if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        liftText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.whiteColor;
                    }
                }
                else
                {
                    // Neither side is ours here, so each side is tested alone against the newest
                    // battle's defending alliance.
                    if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        liftText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        liftText.color = MiracleMgr.whiteColor;
                    }
                    if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                    {
                        rightText.color = MiracleMgr.redColor;
                    }
                    else
                    {
                        rightText.color = MiracleMgr.whiteColor;
                    }
                }
            }
            else
            {
                // Case: the local alliance was on neither side of the newest battle; each side is
                // red if it is that battle's defending alliance, else blue or qingseColor if it is
                // ours, else white.
                if (SelfInfo.defendAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                {
                    liftText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.defendAllianceId)
                {
                    if (SelfInfo.defenderId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        liftText.color = MiracleMgr.blueColor; 
                    }
                    else
                    {
                        liftText.color = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    liftText.color = MiracleMgr.whiteColor;
                }

                if (SelfInfo.attackAllianceId == MiracleHistoryUI.Single.LastAttckVideo.defendAllianceId)
                {
                    rightText.color = MiracleMgr.redColor;
                }
                else if (Game.AlliancesMgr.AllianceInfo.id == SelfInfo.attackAllianceId)
                {
                    if (SelfInfo.attackerId == Singleton<Game>.Instance.ClientRoleInfo.role_id)
                    {
                        rightText.color = MiracleMgr.blueColor;   
                    }
                    else
                    {
                        rightText.color = MiracleMgr.qingseColor;
                    }
                }
                else
                {
                    rightText.color = MiracleMgr.whiteColor;
                }
            }
        }
        if (SelfInfo.defenderTag != null)
        {
            // A non-null tag is wrapped in parentheses before the name, e.g. tag ABC and name Bob
            // give (ABC)Bob.
            liftText.text = "(" + SelfInfo.defenderTag + ")" + SelfInfo.defender;
        }
        else
        {
            liftText.text = SelfInfo.defender;
        }

        if (SelfInfo.attackerTag != null)
        {
            rightText.text = "(" + SelfInfo.attackerTag + ")" + SelfInfo.attacker;
        }
        else
        {
            rightText.text = SelfInfo.attacker;
        }

        SetActionIcon();
    }

    //设置图标显示
    void SetActionIcon()
    {
        // isWin 1 gives the attacker on the right QJZD-shengli and the defender on the left
        // QJZD-shibai; any other value swaps them.
        if (SelfInfo.isWin == 1)
        {
            liftIcon.spriteName = "QJZD-shibai";
            rightIcon.spriteName = "QJZD-shengli";
        }
        else
        {
            liftIcon.spriteName = "QJZD-shengli";
            rightIcon.spriteName = "QJZD-shibai";
        }
    }

    //设置标题
    void SetTitleBg(int _isShowNum)
    {
        if (titleSp != null)
        {
            // Even indexes show titleSp and odd ones hide it, e.g. index 4 shown, index 3 hidden,
            // so rows alternate.
            if (_isShowNum % 2 == 0)
            {
                if (!titleSp.gameObject.activeSelf)
                {
                    titleSp.gameObject.SetActive(true);
                }
            }
            else
            {
                if (titleSp.gameObject.activeSelf)
                {
                    titleSp.gameObject.SetActive(false);
                }
            }
        }
    }

    public void OnClicks()
    {
        // Re-parents the shared play button onto this row and sets the fight to play to this
        // video's fightId.
        MiracleHistoryUI.Single.SetPlayPos(SelfInfo);
    }


}
