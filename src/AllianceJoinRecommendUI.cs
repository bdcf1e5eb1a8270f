/*
 * Lists recommended alliances for joining. OnEnable hooks Game's list and join-or-create events
 * and asks the server for the alliance list. The list reply hides the old rows, reuses or creates
 * one type-0 row per alliance, and repositions the table and scroll view. A join-or-create reply
 * closes the loading overlay and opens the alliance main panel.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class AllianceJoinRecommendUI : ComponentBase
{
    public GameObject JoinListParents;
	private GameObject AllianceListPrefab;
	/// <summary>
	/// Pool of rows created under JoinListParents. ClearTransform hides them, and GetFreeJoin hands
	/// back the first hidden one before creating a new one.
	/// </summary>
	private List<AllianceJoinList> totalJoin = new List<AllianceJoinList>();

	void Start ()
	{
        
	}

	void OnEnable()
	{
		Singleton<Game>.Instance.AllicesList += GetS2CAllicesList;
		Singleton<Game>.Instance.AllianceJoinOrCreate += AllianceJoinOrCreat;
        GameSendMsg.C2SAllianceList();
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.AllicesList -= GetS2CAllicesList;
		Singleton<Game>.Instance.AllianceJoinOrCreate -= AllianceJoinOrCreat;
	}

	private void AllianceJoinOrCreat()
	{
		LittleLoading.Close();
        WorldUIMain.Instance.OpenMainFuncUIPanelBase("Prefabs/Alliance/AllianceMainUI");
	}
	private void GetS2CAllicesList()
	{
        if (AllianceListPrefab == null) 
        {
            AllianceListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceJoinRecommendList") as GameObject;
        }
		ClearTransform();
		LittleLoading.Close();

		foreach (PBAlliance allianList in Game.AlliancesMgr.AllianceList) 
		{
			AllianceJoinList allicaJoin = GetFreeJoin();
            // No index is passed, so every row gets the default 0 and shows its ListBg.
            allicaJoin.InitAllianceRecommend(allianList, 0);
		}

		JoinListParents.GetComponent<UITable>().Reposition();
		// The scroll view is looked up on the parent of JoinListParents, so the table has to sit
		// directly under it.
		JoinListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	private AllianceJoinList GetFreeJoin()
	{
		for(int i = 0; i< totalJoin.Count; i++)
		{
			if(totalJoin[i] != null && totalJoin[i].gameObject.activeSelf == false)
			{
				totalJoin[i].gameObject.SetActive(true);
				return totalJoin[i];
			}
		}
		
		GameObject itemsInstance = NGUITools.AddChild (JoinListParents, AllianceListPrefab);
		AllianceJoinList newAllianceJoin = itemsInstance.GetComponent<AllianceJoinList> ();
		totalJoin.Add (newAllianceJoin);
		return newAllianceJoin;
	}
	private void ClearTransform()
	{
		if(JoinListParents.transform.childCount > 0)
		{
			for( int i = 0; i < JoinListParents.transform.childCount; i++ )
			{
				JoinListParents.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}
}
