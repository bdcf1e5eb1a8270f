/*
 * Manages the centre panel of the world screen: the join-alliance button, a tip that flags
 * alliance help requests, and click handlers that open resource item panels. OnEnable hooks
 * alliance and enter-game events and refreshes at once; OnDisable removes the same handlers.
 * InitJoinAllianceBtnState also refreshes the help tip, so alliance membership events update both.
 * Resource clicks first close an open teleport window, and they open a panel only when none was
 * open.
 */
using UnityEngine;
using net_pb;


public class WorldCenterCity : MonoBehaviour {


    public GameObject AllianceJoinBtn;
    public GameObject AllianceHelpTips;  
    
    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceDisMiss += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceLeave += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceChangeMember += InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo += InitAllianceHelpBtnState;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent += InitAllianceHelpBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeNew += HandleAllianceHelpTimeNew;
        // AfterEnterGame re-runs the check once role data is available, because the call below
        // returns early while RoleData is empty.
        Singleton<Game>.Instance.AfterEnterGame += InitJoinAllianceBtnState;
        InitJoinAllianceBtnState();        
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceJoinOrCreate -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceDisMiss -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceLeave -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceChangeMember -= InitJoinAllianceBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeDeleteInfo -= InitAllianceHelpBtnState;
        Singleton<Game>.Instance.S2CGetHelpsLaterEvent -= InitAllianceHelpBtnState;
        Singleton<Game>.Instance.AllianceHelpTimeNew -= HandleAllianceHelpTimeNew;
        Singleton<Game>.Instance.AfterEnterGame -= InitJoinAllianceBtnState;
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    void ClickAllianceHelpBtn()
    {        
        GameSendMsg.AllianceHelpTime(0, 0, 0, 0, 1);
    }

    void HandleAllianceHelpTimeNew(PBAllianceHelpInfo helpInfo)
    {
        InitAllianceHelpBtnState();
    }

    void InitAllianceHelpBtnState()
    {
        // Shows the tip when at least one help request from another player has an end_time beyond
        // the server time value divided by 1000.
        AllianceHelpTips.SetActive(false);
        int count = 0;
        foreach (PBAllianceHelpInfo info in Game.AlliancesMgr.AllianceInfo.helps)
        {
            if (info.role_id != Singleton<Game>.Instance.ClientRoleInfo.role_id && info.end_time > Game.GetServerTimeSeconds() / 1000)
            {
                count++;
            }
        }
        if (count > 0)
        {
            AllianceHelpTips.SetActive(true);
        }
    }

    void InitJoinAllianceBtnState()
    {
        // Returns before touching anything while RoleData is empty.
        if (Singleton<Game>.Instance.RoleData.Count == 0)
        {
            return;
        }
        InitAllianceHelpBtnState();
        // The join button is left as it is only when the player has no alliance and RoleData[101]
        // is 0. In every other case it is hidden, and this method never sets it active.
        if (!Game.AlliancesMgr.AllianceState && Singleton<Game>.Instance.RoleData[101] == 0)
        { 
            return;
        }
        AllianceJoinBtn.SetActive(false);
    }

    void ClickJoinAllianceBtn()
    {
        // Opens the join tip only outside an alliance, as a child of the centre city UI.
        if (!Game.AlliancesMgr.AllianceState)
        {
            GameObject prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinTipUI");
            GameObject go = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI, prefab);
        }      
    }

    private void CreatResourcePanel(ItemBox resourcesType)
    {
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon", 0);
        // A null window leaves nothing to fill. Otherwise it is cast to ItemCommon, which throws
        // if the returned component is not an ItemCommon.
        if (componentBase == null)
        {                        
            return;
        }
        ItemCommon resourcesView = (ItemCommon)componentBase;
        resourcesView.InitItemResources(resourcesType);
    }

    void ClickResourceStone()
    {
        // An open teleport window is closed instead of opening the stone panel; the other resource
        // handlers follow the same rule.
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }

        CreatResourcePanel(ItemBox.ResourcesStone);
    }
    void ClickResourceWood()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        CreatResourcePanel(ItemBox.ResourcesWood);
    }
    void ClickResourceOre()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        CreatResourcePanel(ItemBox.ResourcesOre);
    }
    void ClickResourceFood()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        CreatResourcePanel(ItemBox.ResourcesFood);
    }
    void ClickResourceSilver()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        CreatResourcePanel(ItemBox.ResourcesSilver);
    }
    public void SendToGuide()
    {
        Game.C2CGuide( );
    }
}
