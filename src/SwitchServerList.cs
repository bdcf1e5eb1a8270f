/*
 * Renders one row of the server switch list and handles clicks on it. Init stores the server info,
 * finds the player's role on that server and decides whether it is the current server. It then
 * applies the new or normal style, then the state style, where maintenance overrides colors and
 * flags. Clicking a server that is neither current nor under maintenance opens a confirmation; its
 * OK sends the switch request, resets local game state and loads the Login scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwitchServerList : MonoBehaviour
{
    public UILabel ServerIdLab;
    public UITexture ServerIcon;
    public UILabel ServerNameLab;
    public UISprite curServerFlagSpr;
    public GameObject isNewServerFlag;
    public GameObject isNewServerBg;
    public UISprite ServerStateSpr;
    public GameObject ServerHaveRoleBg;

    private int ServerId;
    /// <summary>
    /// Read by OnClick: 3 means maintenance; 2 or 1 mean an open server with a role whose id is
    /// positive or not; other cases leave it unchanged.
    /// </summary>
    private int ServerState;
    private bool isCurServer;
    private net_pb.PBServerInfo serverInfo;
    private net_pb.PBUserRole roleInfo;
    private GameObject windowsObj;

    void Start()
    {
    }

    public void Init(net_pb.PBServerInfo info, List<net_pb.PBUserRole> roles)
    {
        serverInfo = info;
        // The shown id is the server id minus 1000, so server 1005 is labelled "S5".
        ServerId = info.server_id;

        //服名字
        ServerNameLab.text = info.server_name;
        //服ID
        ServerIdLab.text = "S" + (serverInfo.server_id - 1000);


        if (roles != null)
        {
            // Takes the first role whose server_id matches; roleInfo is only assigned on a match.
            for (int i = 0; i < roles.Count; i++)
            {
                if (roles[i].server_id == serverInfo.server_id)//找对角色扮相
                {
                    roleInfo = roles[i];
                    break;
                }
            }
        }

        //是否是当前服
        if (roleInfo != null && Singleton<Game>.Instance.ClientRoleInfo.role_id == roleInfo.role_id)
        {
            // isCurServer is set in both branches before NewServerShow or CommonServerShow, which
            // both branch on it.
            isCurServer = true;
            if (SwitchServerPanel.Instance != null)//设置当前服名字
            {
                SwitchServerPanel.Instance.SetCurServerName(serverInfo.server_name);
            }
        }
        else
        {
            isCurServer = false;
        }

        //设置新服
        if (info.is_recommend == 1)
        {
            NewServerShow();
        }
        else
        {
            CommonServerShow();
        }

        //设置状态
        //服状态0:未开启，1：火爆，2：维护
        if (info.state == 1)
        {
            // On an open server with no matching role neither branch below runs, so ServerState
            // and the role background keep their earlier values.
            ServerStateSpr.spriteName = "TY-shengjitiaojia_lv";
            //是否存在角色
            if (roleInfo != null && roleInfo.role_id > 0)
            {
                ServerState = 2;
                ServerHaveRoleBg.gameObject.SetActive(true);
            }
            else if (roleInfo != null && roleInfo.role_id <= 0)
            {
                ServerState = 1;
                ServerHaveRoleBg.gameObject.SetActive(false);
            }
        }
        else if (info.state == 2)//维护
        {
            // Maintenance styling runs after the new or normal styling, overriding its colors and
            // hiding the current and new flags.
            ServerState = 3;
            MaintenanceServerShow();
        }

    }
    private void MaintenanceServerShow()
    {
        ServerStateSpr.spriteName = "TY-shengjitiaojia_hong";
        // The float casts keep the division from being integer division, where 142 / 255 would be
        // 0; here it is about 0.557 per channel, a grey.
        ServerNameLab.color = new Color((float)142 / 255, (float)142 / 255, (float)142 / 255);
        ServerIdLab.color = new Color((float)142 / 255, (float)142 / 255, (float)142 / 255);
        curServerFlagSpr.gameObject.SetActive(false);
        isNewServerBg.SetActive(false);
        isNewServerFlag.SetActive(false);
    }
    private void NewServerShow()
    {
        if (isCurServer)
        {
            curServerFlagSpr.gameObject.SetActive(true);
            isNewServerBg.SetActive(false);
            isNewServerFlag.SetActive(true);
            ServerNameLab.color = new Color((float)142 / 255, (float)232 / 255, (float)1);
            ServerIdLab.color = new Color((float)142 / 255, (float)232 / 255, (float)1);
        }
        else
        {
            curServerFlagSpr.gameObject.SetActive(false);
            isNewServerBg.SetActive(true);
            isNewServerFlag.SetActive(true);
            ServerNameLab.color = new Color(1, (float)208 / 255, (float)53 / 255);
            ServerIdLab.color = new Color(1, (float)208 / 255, (float)53 / 255);
        }

    }
    private void CommonServerShow()
    {
        if (isCurServer)
        {
            curServerFlagSpr.gameObject.SetActive(true);
            isNewServerBg.SetActive(false);
            isNewServerFlag.SetActive(false);
            ServerNameLab.color = new Color((float)142 / 255, (float)232 / 255, 1);
            ServerIdLab.color = new Color((float)142 / 255, (float)232 / 255, 1);
        }
        else
        {
            curServerFlagSpr.gameObject.SetActive(false);
            isNewServerBg.SetActive(false);
            isNewServerFlag.SetActive(false);
            ServerNameLab.color = new Color((float)142 / 255, (float)232 / 255, 1);
            ServerIdLab.color = new Color((float)142 / 255, (float)232 / 255, 1);
        }
    }

    private void OnClick()
    {
        if (!isCurServer)
        {
            if (ServerState == 3)//维护
            {
                return;
            }

            MessageCase p = new MessageCase();
            // Show returns the dialog object, kept so OnClickCancel2 can destroy it.
            windowsObj = p.Show(string.Format(ExlDataMgr.GetText(2000167), this.serverInfo.server_name), WorldUIMain.Instance.CenterCityUI, OnClickOK2, OnClickCancel2);
        }

    }
    void OnClickOK2(object obj)
    {
        // Sends the switch request, clears and reinitialises the game singleton, records that a
        // switch is underway and the target server id, then loads the Login scene.
        GameSendMsg.C2SSwitchServer();
        Singleton<Game>.Instance._EnterGamed = false;
        Singleton<Game>.Instance.ClearLocalData();
        System.GC.Collect();
        Singleton<Game>.Instance.InitGame();
        Singleton<Game>.Instance.IsOnClickSwtichServer = true;
        Singleton<Game>.Instance.SwitchServerId = serverInfo.server_id;
        Application.LoadLevel("Login");
    }
    void OnClickCancel2(object obj)
    {
        if (windowsObj != null)
        {
            Object.Destroy(windowsObj.gameObject);
        }
    }
}
