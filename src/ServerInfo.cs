/*
 * Holds one server entry's ID and shows its name. The marker sprite appears only when roleId is
 * non-zero; InitServerInfo reads roleId but does not set it.
 */
using UnityEngine;

public class ServerInfo : MonoBehaviour {
    [HideInInspector]
    public int serverId;
    public long roleId;
    public UILabel serverNameLab;
    public GameObject BiaoShiSpr;

    private int is_recommend;

    public void InitServerInfo(net_pb.PBServerInfo serverInfo)
    {
        serverId = serverInfo.server_id;
        serverNameLab.text = serverInfo.server_name;
        is_recommend = serverInfo.is_recommend;


        if (roleId != 0L)
            BiaoShiSpr.gameObject.SetActive(true);
        else
            BiaoShiSpr.gameObject.SetActive(false);
    }

  
}
