/*
 * The server selection screen. InitServerList adds one entry per server in Game.ServerList under
 * CreatServerParent in two columns, stretches the background down to the newest entry, and adds a
 * second copy of the server stored under "RecentlyLandedServer" at the top. Clicking an entry
 * stores its server ID and calls LoginUI.OnClickEnterGame. InitServerList needs Start to have
 * loaded the prefab, and each call adds a new set of entries.
 */
using UnityEngine;


public class SelectServerUI : MonoBehaviour {
    public GameObject CreatServerParent;
    public UIRect KeepPanel;

    public UITexture BgSpr;
    public LoginUI LoginPanelUI;

    private GameObject ServerInfoCompayPerfab;
    void Start()
    {
        ServerInfoCompayPerfab = GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/ServerList") as GameObject;
    }

    public void InitServerList()
    {
        int index = 0;
        foreach (net_pb.PBServerInfo info in Singleton<Game>.Instance.ServerList)
        {
            // index counts from 1: odd entries go left and even entries go right on the same row.
            // For example, entries 1 and 2 sit at y -156, and entries 3 and 4 at y -231.
            index++;
            GameObject serverInfoObj=NGUITools.AddChild(CreatServerParent, ServerInfoCompayPerfab);
            serverInfoObj.name = "Server" + info.server_id;
            UIButtonMessage mess = serverInfoObj.GetComponent<UIButtonMessage>();
            mess.target = gameObject;
            ServerInfo serverInfo = serverInfoObj.GetComponent<ServerInfo>();
            serverInfo.InitServerInfo(info);

            if (index % 2 == 0)
            {
                serverInfoObj.transform.localPosition = new Vector3(125f, -156 - 75 * (index / 2 - 1), 0f);
                
            }
            else
            {
                serverInfoObj.transform.localPosition = new Vector3(-125f, -156 - 75 * (index / 2), 0f);
            }
            // Retargeting the bottom anchor for every entry leaves the background's bottom at the
            // last entry.
            BgSpr.bottomAnchor.target = serverInfoObj.transform;
            BgSpr.ResetAnchors();
            BgSpr.UpdateAnchors();



            // PlayerPrefs.GetInt returns 0 when the key is missing.
            if (info.server_id == PlayerPrefs.GetInt("RecentlyLandedServer"))
            {
                GameObject serverInfoObj3 = NGUITools.AddChild(gameObject, ServerInfoCompayPerfab);
                UIButtonMessage mess3 = serverInfoObj3.GetComponent<UIButtonMessage>();
                mess3.target = gameObject;
                ServerInfo serverInfo3 = serverInfoObj3.GetComponent<ServerInfo>();
                serverInfo3.InitServerInfo(info);
                serverInfoObj3.transform.localPosition = new Vector3(-125f, 50f, 0f);

            }
        }
    }
    public void OnClickServer(GameObject serverInfo)
    {
        ServerInfo serInfo = serverInfo.GetComponent<ServerInfo>();
        // The entries' UIButtonMessage targets point at this object, and the clicked entry's
        // ServerInfo supplies the ID.
        Singleton<Game>.Instance._ServerID=serInfo.serverId;
        LoginPanelUI.OnClickEnterGame();
    }

   
}
