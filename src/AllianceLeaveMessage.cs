/*
 * Shows the alliance comment board. While it is enabled it marks the comment panel as the open one
 * and listens for comment-list responses. C2SGetCommrnList requests page 1 and shows a loading
 * indicator. The reply goes to InitS2CCommentList, which replaces the stored comments and rebuilds
 * the rows. A comment posted from the input popup comes back through PostCommentUpdate, which
 * inserts it and rebuilds the same way. Row objects are pooled: rows are hidden and then reused,
 * not destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllianceLeaveMessage : ComponentBase 
{
	public GameObject LeaveMessageParents;
	/// <summary>
	/// After InitLeaveMessage runs, this list is sorted in place so the newest create_time comes
	/// first. The rows follow the same order.
	/// </summary>
	private List<net_pb.PBAllianceComment> _AllianceComment = new List<net_pb.PBAllianceComment>();
	public List<net_pb.PBAllianceComment> AllianceComment
	{
		set { _AllianceComment = value; }
		get { return _AllianceComment; }
	}
	
	void Awake()
	{
		gameObject.GetComponentInChildren<CommonUITitleSmall>().Init(ExlDataMgr.GetText(117));
	}

    void OnEnable()
    {
		// The handler is added here and removed in OnDisable, so list responses rebuild the board
		// only while the panel is active.
		Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ECommentPanel;
		Game.Instance.AllianceCommentResp += InitS2CCommentList;
		// Recomputes the "time ago" text of rows still listed from the last showing, because time
		// has passed while the panel was hidden.
		RefreshTime();
    }

	void OnDisable()
    {
		Game.Instance.AllianceCommentResp -= InitS2CCommentList;
		Game.AlliancesMgr.CurrAllianceOpenPanel = EAllianceOpenPanelType.ENone;
	}
	
	bool IsFirstTime = true;
	int index = 1;
	long AllianceId;
	/// <summary>
	/// Keeps allianceId for ClickInputLeaveMessage and restarts paging at 1. The indicator opened
	/// here is closed when InitS2CCommentList or PostCommentUpdate runs.
	/// </summary>
	public void C2SGetCommrnList(long allianceId)
	{
		IsFirstTime = false;
		index = 1;
		AllianceId = allianceId;
		GameSendMsg.AllianceCommrntList(allianceId, index);
		LittleLoading.Open(10.0f);
	}
	
	GameObject leaveMessListPrefab;
	/// <summary>
	/// Called by name through SendMessage from AllianceLeaveMessageInput after a post succeeds. It
	/// resets the row-naming counter, then hides and rebuilds every row.
	/// </summary>
	void PostCommentUpdate(net_pb.PBAllianceComment comment)
	{
		LittleLoading.Close();
		AllianceComment.Insert(0, comment);
		i = 0;
		ClearMessageParents();
		InitLeaveMessage();
	}
	
	void LeaveMessageTabel()
	{
		LeaveMessageParents.GetComponent<UITable>().RepositionLate();
		LeaveMessageParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
	}
	
	void Update()
	{
		
	}
	
	private void GetAllianceCommentList()
	{
		// Integer division, so the page count rounds down: 45 comments at 20 per page gives 2.
		// CommentOnceCount has to be nonzero.
		int total = Game.AlliancesMgr.AllianceInfo.total_comment_count / Game.AlliancesMgr.CommentOnceCount;
		if (total > 0 && total < index)
		{
			index += 1;
			LittleLoading.Open(10.0f);
		}
		GameDebug.Log("%%%%%%%%%%%%%%%%%GetAllianceCommentList%%%%%%%%%%%%%%%%%"+index, "MyDebug=");
	}
	
	/// <summary>
	/// Children are deactivated, not destroyed, so GetFreeMsgList can reuse them. messagelist is
	/// emptied so RefreshTime only touches rows that are shown again.
	/// </summary>
	void ClearMessageParents()
	{
		if (LeaveMessageParents.transform.childCount > 0)
		{
			for (int i = 0; i < LeaveMessageParents.transform.childCount; i++)
			{
				LeaveMessageParents.transform.GetChild(i).gameObject.SetActive(false);
			}
			messagelist.Clear();
		}
	}

	/// <summary>
	/// Replaces the stored comments with the received list rather than appending, then hides the
	/// old rows and rebuilds.
	/// </summary>
	void InitS2CCommentList(List<net_pb.PBAllianceComment> Comment)
	{
		LittleLoading.Close();
		if (AllianceComment.Count != 0) 
		{
			AllianceComment.Clear();
		}
		
		foreach (net_pb.PBAllianceComment aComm in Comment) 
		{
			AllianceComment.Add(aComm);
		}
		
		ClearMessageParents();
		InitLeaveMessage();
	}
	
	/// <summary>
	/// Counter used only to suffix the names of newly instantiated rows.
	/// </summary>
	int i = 0;
	/// <summary>
	/// messagelist holds the rows currently shown. totalMsgList holds every row ever created, shown
	/// or hidden, and is the pool GetFreeMsgList searches.
	/// </summary>
	List<AllianceLeaveMessageList> messagelist = new List<AllianceLeaveMessageList>();
	List<AllianceLeaveMessageList> totalMsgList = new List<AllianceLeaveMessageList>();
	private void CreatLeaveMessageOnce(net_pb.PBAllianceComment aComm)
	{      
		AllianceLeaveMessageList msglist = GetFreeMsgList();
		messagelist.Add(msglist);
		
		msglist.InitLeaveMessageList(aComm);
	}
	
	/// <summary>
	/// Returns the first inactive pooled row after reactivating it. If there is none, it loads the
	/// prefab (only the first time) and instantiates it under LeaveMessageParents. It names the new
	/// row with a two-digit suffix, so with i = 3 the name ends in "03".
	/// </summary>
	private AllianceLeaveMessageList GetFreeMsgList()
	{		
		foreach(AllianceLeaveMessageList temp in totalMsgList)
		{
			if(temp != null && !temp.gameObject.activeSelf)
			{
				temp.gameObject.SetActive(true);
				return temp;
			}
		}
		if(leaveMessListPrefab == null)
		{
			leaveMessListPrefab = GameAssetCache.LoadPrefab("Prefabs/Alliance/AllianceLeaveMessageList") as GameObject;
		}
		GameObject obj = NGUITools.AddChild(this.LeaveMessageParents, leaveMessListPrefab);
		obj.gameObject.name = leaveMessListPrefab.name + string.Format("{0:d2}",i);
		i += 1;
		if(obj == null)
		{
			Debug.LogError("msglist is null");
		}
		
		AllianceLeaveMessageList msglist = obj.GetComponent<AllianceLeaveMessageList>();
		totalMsgList.Add(msglist);
		
		return msglist;
	}
	
	private void RefreshTime()
	{
		foreach (AllianceLeaveMessageList list in messagelist)
		{
			list.InitTime();
		}
	}
	
	/// <summary>
	/// Bubble sort, descending by create_time. Each inner pass moves a larger time leftward. For
	/// times [5,9,7]: the pass with i=0 gives [9,5,7], and the pass with i=1 gives [9,7,5].
	/// </summary>
	private void InitLeaveMessage()
	{
		net_pb.PBAllianceComment tempComment = new net_pb.PBAllianceComment();
		for (int i = 0; i < AllianceComment.Count; i++)
		{
			for (int j = AllianceComment.Count - 1; j > i; j--)
			{
				if (AllianceComment[j].create_time > AllianceComment[j - 1].create_time)
				{
					tempComment = AllianceComment[j - 1];
					AllianceComment[j - 1] = AllianceComment[j];
					AllianceComment[j] = tempComment;
				}
			}
		}
		
		// Rows are taken from the pool in sorted order, so the layout order matches the
		// newest-first list.
		for (int i = 0; i < AllianceComment.Count; i++)
		{
			CreatLeaveMessageOnce(AllianceComment[i]);
		}
		
		// The table and scroll view are asked to relayout after all rows have been added.
		LeaveMessageParents.GetComponent<UITable>().RepositionLate();
		LeaveMessageParents.transform.parent.gameObject.GetComponent<UIScrollView>().RepositionLate();
	}
	
	void ClickInputLeaveMessage()
	{
        // Passes this object to the popup so it can send the posted comment back to
        // PostCommentUpdate. If the popup fails to open, nothing happens.
        ComponentBase cb = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Alliance/AllianceLeaveMessageInput", (int)ClosePanelEnum.HideBottomPanel);
        if (cb == null)
        {
            return;
        }
		AllianceLeaveMessageInput inputMessage = (AllianceLeaveMessageInput)cb;
		inputMessage.InitInfo(AllianceId, gameObject);
	}
}
