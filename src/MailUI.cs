/*
 * Shows the mails of one mail group as a scrollable list of pooled rows. Init stores the group and
 * argument, then either asks the server to open the group or builds the list from the cache in
 * Game.MailMgr. InitMailUI shows at most 10 rows, and the load-more path appends server pages
 * requested by offset. Rows live in totalMailList and are recycled by deactivating them, while
 * MInfoList holds the rows currently shown. In edit mode ticked rows feed two id lists used for
 * deletion, and table layout is deferred through Invoke.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class MailUI : ComponentBase
{
	/// <summary>
	/// Set in Awake, so Instance points to the most recently awakened panel.
	/// </summary>
	private static MailUI _instance;
	public UILabel MailGroupTypeLab;
	public GameObject MailListParents;
	
	public GameObject OperateOpenObj;
	public GameObject OperateCloseObj;
	public GameObject LoadMoreLabel;
	public UISprite LoadMoreNotSpr;
	
	public GameObject BottomBtnPanel;
	
	private int curMailType;
	private int curGroupId;
	private long curArgId;
	private int curMax;
	
	private GameObject mailListPerfabs;
	
	private List<MailList> MInfoList = new List<MailList>();
	
	private bool isLoadMoreDrag=false;
	
	private bool isClick = false,isSeleteAll = false;

	private List<MailList> totalMailList = new List<MailList>();
	private List<long> tempDeleteId = new List<long>();
	private List<long> tempTotalDeleteId = new List<long>();
	
	public static MailUI Instance { get {return _instance;} }

	void Awake()
	{
		_instance = this;
		
		// Subscribed in Awake and removed in OnDestroy, so new-mail, delete and sort events reach
		// the panel even while it is hidden. The list, open and load-more events follow OnEnable
		// and OnDisable instead.
		Singleton<Game>.Instance.MailNewEvent += MailNewInfo;
		Singleton<Game>.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
		
		Singleton<Game>.Instance.OnSortTableEvent += SortTable;

		mailListPerfabs = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailList");
	}
	
	void OnDestroy()
	{
		Singleton<Game>.Instance.MailNewEvent -= MailNewInfo;
		Singleton<Game>.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
		
		Singleton<Game>.Instance.OnSortTableEvent -= SortTable;
	}
	
	void OnEnable()
	{
		Singleton<Game>.Instance.MailInGroupCountEvent += GroupCountUpdate;
		Singleton<Game>.Instance.MailList += S2CMailList;
		Singleton<Game>.Instance.MailOpen += MailOpenSuccess;
		Singleton<Game>.Instance.MailListLoadMore += S2CMailLoadMore;

		// Rebuilds from cached data using the group stored by the previous Init.
		InitMailUI();
	
		// True makes RefreshTable only reposition the rows and keep the scroll position.
		isLoadMoreDrag=true;
		Invoke("RefreshTable",0.15f);
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.MailInGroupCountEvent -= GroupCountUpdate;
		Singleton<Game>.Instance.MailList -= S2CMailList;
		Singleton<Game>.Instance.MailListLoadMore -= S2CMailLoadMore;
		Singleton<Game>.Instance.MailOpen -= MailOpenSuccess;
	}
	
	void SortTable(int groupId,long argId)
	{
		AllianceSummaryStatsSort ml_true = new AllianceSummaryStatsSort();
		MInfoList.Sort(ml_true.MailListCompare);
		// Names start above the count so they follow the sorted order, for example 3 mails become
		// Mail0004, Mail0005, Mail0006.
		int i = MInfoList.Count + 1;
		foreach(MailList ml in MInfoList)
		{
			ml.gameObject.name = "Mail" + string.Format("{0:d4}",i);//更改排序 显示
			i++;
		}
		// False makes the deferred RefreshTable also reset the scroll view.
		isLoadMoreDrag = false;
		Invoke("RefreshTable",0.1f);
	}
	/// <summary>
	/// 收到服务器推送一条新邮件
	/// </summary>
	/// <param name="newInfo">New info.</param>
	void MailNewInfo(S2CMaillInfo newInfo)
	{
		// Only mail for the group on screen triggers a rebuild, which shows the first 10 cached
		// mails again.
		if(newInfo.group == curGroupId)
		{
			InitMailUI();
		}
	}

	
	void MailOpenSuccess(S2CMaillInfo ays)
	{
		LittleLoading.Close();
		
		foreach(MailList ml in MInfoList)
		{
			// Every row whose id matches is re-initialised with the new state and reward flag.
			if(ays.id == ml.MailId)
			{
				ml.MailInitStart(ays.state,ays.have_reward);
			}
		}
		
		Game.MailMgr.ClickOpenMail(ays);//打开并保存打开信息 放在最后 防止图标的红点问题
		isLoadMoreDrag=true;
		RefreshTable();
	}
	
	
	// Use this for initialization
	void Start ()
	{
	}
	#region 初始化	
	public void Init(int mailType,int groupId,long argId)
	{
		curMailType = mailType;
		curGroupId = groupId;
		curArgId = argId;
		MailGroupTypeLab.text = ExlField_Mail.GetMailGroupName(groupId);
		
		sendmessage();
	}

	void sendmessage()
	{
		// A result of 0 sends an open request for the group. Any other value shows the cached
		// mails immediately.
		if(Game.MailMgr.GetGroupIsOpenedByType(curGroupId,curArgId)==0)
		{
			LittleLoading.Open();
			
			GameSendMsg.MailGroupOpen(curGroupId, curArgId);
		}else
		{
			InitMailUI();
		}
	}
	#endregion
	#region 删除一条邮件后刷新	
	/// <summary>
	/// Both selection lists are emptied and the deleted rows removed. A refill is then requested
	/// from offset MInfoList.Count when more than 10 rows remain or fewer rows than the group total
	/// are loaded. For example, 15 rows minus 3 deleted leaves 12, so the next page starts at
	/// offset 12.
	/// </summary>
	public void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close();
		if(tempDeleteId.Count>0)
		{
			tempDeleteId.Clear();
		}
		if(tempTotalDeleteId.Count>0)
		{
			tempTotalDeleteId.Clear();
		}
	
		foreach(long _id in ays.ids)
		{	 
			DeleteMailInfo(_id);
		}
		
		curMax = Game.MailMgr.GetGroupCountByType(curGroupId,curArgId);
		if(MInfoList.Count>10)
		{
			LittleLoading.Open();
			
			GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, MInfoList.Count);
		}else if(MInfoList.Count<curMax)
		{
			LittleLoading.Open();
			
			GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, MInfoList.Count);
		}
		isLoadMoreDrag=false;
		Invoke("RefreshTable",0.1f);
	}
	
	void GroupCountUpdate()
	{
		// This local hides the field of the same name. A group count of zero or below removes the
		// group from the group list and closes the panel.
		int curMax = Game.MailMgr.GetGroupCountByType(curGroupId,curArgId);
		if(curMax<=0)
		{
			MailGroupUI.Instance.DeleteMailInfo(curGroupId,curArgId);
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		}
	}
	
	/// <summary>
	/// The row is hidden so GetFreeMailList can reuse it, and only the first matching row is
	/// removed.
	/// </summary>
	void DeleteMailInfo(long mId)
	{
		for(int i = 0;i<MInfoList.Count;i++)
		{
			if(MInfoList[i].MailId == mId)
			{
				MInfoList[i].gameObject.SetActive(false);
				MInfoList.Remove(MInfoList[i]);
				break;
			}
		}
	}
	
	/// <summary>
	/// Deactivating every child returns all rows to the pool. totalMailList still holds them, while
	/// MInfoList starts empty.
	/// </summary>
	void ClearTransformParents()
	{
		if(MailListParents.transform.childCount>0)
		{
			for(int i = 0;i<MailListParents.transform.childCount;i++)
			{
				MailListParents.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
		LoadMoreLabel.gameObject.SetActive(false);
		
		if(MInfoList.Count>0)
		{
			MInfoList.Clear();
		}
	}
	#endregion

	#region 点击加载更多 向服务器发送消息
	/// <summary>
	/// Uses the same rule as after a delete: more than 10 rows always requests a page, otherwise a
	/// page is requested only while fewer rows than the group total are loaded.
	/// </summary>
	void ClickLoadMore()
	{
		if(MInfoList.Count>10)
		{
			LittleLoading.Open();
			
			GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, MInfoList.Count);
		}else if(MInfoList.Count<Game.MailMgr.GetGroupCountByType(curGroupId,curArgId))
		{
			LittleLoading.Open();
			
			GameSendMsg.C2SLoadMoreGroup(curGroupId, curArgId, MInfoList.Count);
		}
	}
	#endregion
	
	#region 服务器返回数据 加载更多
	void S2CMailLoadMore(S2CGroupMail ays)
	{
		LittleLoading.Close();
		CloseOptBtn();
		
		// New rows are numbered from the current count plus one, and mails already listed are
		// skipped. For example, 12 rows and 3 new mails give indexes 13 to 15. The renaming loop
		// then carries on from 16, so the 15 rows are named Mail0016 to Mail0030 in sorted order.
		int i = MInfoList.Count+1;
		foreach(S2CMaillInfo newInfo in ays.mails)
		{
			if(!CheckListIdIsHave(newInfo.id))
			{
				MailList ml = GetFreeMailList();
				ml.InitMailList(newInfo,this,i);

				MInfoList.Add(ml);
				i++;
			}
		}
		AllianceSummaryStatsSort ml_true = new AllianceSummaryStatsSort();
		MInfoList.Sort(ml_true.MailListCompare);
		foreach(MailList ml in MInfoList)
		{
			ml.gameObject.name = "Mail" + string.Format("{0:d4}",i);
			i++;
		}
		
		curMax = Game.MailMgr.GetGroupCountByType(curGroupId,curArgId);
		// The load-more label appears while rows remain unloaded. Its extra sprite shows when
		// CheckLoadMoreNotCount finds more state-0 mails in the group than are loaded.
		if(MInfoList.Count<curMax)
		{
			LoadMoreLabel.gameObject.SetActive(true);
			if(CheckLoadMoreNotCount())
			{
				LoadMoreNotSpr.gameObject.SetActive(true);
			}else{
				LoadMoreNotSpr.gameObject.SetActive(false);
			}
		}else{
			LoadMoreLabel.gameObject.SetActive(false);
		}
		
		// If no rows are left after the page, the group is removed from the group list and the
		// panel closes.
		if(MInfoList.Count==0)
		{
			MailGroupUI.Instance.DeleteMailInfo(curGroupId,curArgId);
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
		}
		
		isLoadMoreDrag=true;
		Invoke("RefreshTable",0.1f);
	}
	bool CheckListIdIsHave(long id)
	{
		for(int i = 0;i<MInfoList.Count;i++)
		{
			if(MInfoList[i].MailId == id)
			{
				return true;
			}
		}
		return false ;
	}
	
	/// <summary>
	/// 手动刷新排版table
	/// </summary>
	void RefreshTable()
	{
		// The table is always repositioned. When isLoadMoreDrag is false, the scroll view is also
		// reset, restricted to its bounds and re-clipped, which moves the view back to its start.
		if(MailListParents != null)
		{
			MailListParents.GetComponent<UITable>().repositionNow = true;
			MailListParents.GetComponent<UITable>().Reposition();
			if(isLoadMoreDrag)
				return;
			UIScrollView sview = MailListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
			if(sview!=null)
			{
				sview.ResetPosition();
				sview.RestrictWithinBounds(true);
   		 		sview.ResetClipping();
			}
			
			
		}

	}
	
	/// <summary>
	/// Counts loaded rows with state 0 and compares that with MailMgr's state-0 count for the
	/// group. For example, a group figure of 5 against 3 loaded returns true.
	/// </summary>
	bool CheckLoadMoreNotCount()
	{
		int _count = 0;
		foreach (MailList item in MInfoList)
		{
			if(item.MailState==0)
				_count++;
		}
		int _notCount = Game.MailMgr.GetGroupNotCountByType(curGroupId,curArgId);
		if(_notCount>_count)
		{
			return true;
		}else
		{
			return false;
		}
	}
	#endregion
	#region 服务器返回数据
	void S2CMailList()
	{
		LittleLoading.Close();
		
		InitMailUI();
	}
	#endregion
	#region 初始化UI
	
	void InitMailUI()
	{
		CloseOptBtn();
		
		ClearTransformParents();
		
		List<S2CMaillInfo> mailList = new List<S2CMaillInfo>();
		int i = 1;
		
		// The inner loop takes the cached list only if it holds at least one mail; otherwise
		// mailList stays empty.
		if(Game.MailMgr.CheckGroupListContainKey(curGroupId,curArgId))
		{
			MailGroupKey group = Game.MailMgr.GetGroupKey(curGroupId,curArgId);
			for(int j = 0;j<Game.MailMgr.MailGroupList[group].GroupMail.mails.Count;j++)
			{
				mailList = Game.MailMgr.MailGroupList[group].GroupMail.mails;
				break;
			}
		}
		
		foreach(S2CMaillInfo newInfo in mailList)
		{
			// Only the first 10 mails get rows, named Mail01 to Mail10 with two digits.
			if(i <= 10)
			{
				MailList ml = GetFreeMailList();
				
				ml.gameObject.name = "Mail" + string.Format("{0:d2}",i);
				ml.InitMailList(newInfo,this,i);

				MInfoList.Add(ml);
				i++;
			}
		}
		
		curMax = Game.MailMgr.GetGroupCountByType(curGroupId,curArgId);
		// The label shows only when the group holds more than 10 mails and not all of them are
		// loaded.
		if(MInfoList.Count<curMax && curMax > 10)
		{
			LoadMoreLabel.gameObject.SetActive(true);
			if(CheckLoadMoreNotCount())
			{
				LoadMoreNotSpr.gameObject.SetActive(true);
			}else{
				LoadMoreNotSpr.gameObject.SetActive(false);
			}
		}else{
			LoadMoreLabel.gameObject.SetActive(false);
		}
		Invoke("ResetScrollView",0.1f);
	}
	
	void ResetScrollView()
	{

		MailListParents.GetComponent<UITable>().Reposition();
		UIScrollView sview = MailListParents.transform.parent.gameObject.GetComponent<UIScrollView>();
		if(sview!=null)
		{
			sview.RepositionLate();
		}
	}
	
	/// <summary>
	/// Reactivates and returns the first inactive pooled row. If there is none, it instantiates the
	/// row prefab under MailListParents and adds it to the pool.
	/// </summary>
	MailList GetFreeMailList()
	{
		foreach(MailList mll in totalMailList)
		{
			if(mll!=null && !mll.gameObject.activeSelf)
			{
				mll.gameObject.SetActive(true);
				return mll;
			}
		}
		
		GameObject ram = NGUITools.AddChild(MailListParents,mailListPerfabs);
		MailList prefabs = ram.GetComponent<MailList>();
		totalMailList.Add(prefabs);
		
		return prefabs;
	
	}
	
	#endregion
	
	
	#region 点击编辑按钮 UIEvent
	/// <summary>
	/// Toggles edit mode. It clears the select-all flag, switches every row's operate mode, slides
	/// the bottom panel between y -70 and 0 over 0.2 seconds and swaps the open and close buttons.
	/// </summary>
	void OnClickOperateBtn()
	{
		isSeleteAll = false;
		if(isClick==false)
		{
			isClick = true;
			foreach(MailList ml in MInfoList)
			{
				if(ml!=null)
					ml.OnClickMailUIOperate(true);
			}
			TweenPosition tw = TweenPosition.Begin(BottomBtnPanel,0.2f,Vector3.zero);
			tw.from = new Vector3(0,-70,0);
			tw.to = new Vector3(0,0,0);
			tw.style = UITweener.Style.Once;
			
			OperateOpenObj.SetActive(false);
			OperateCloseObj.SetActive(true);
		}else{
			isClick = false;
			foreach(MailList ml in MInfoList)
			{
				if(ml!=null)
					ml.OnClickMailUIOperate(false);
			}
			TweenPosition tw = TweenPosition.Begin(BottomBtnPanel,0.2f,Vector3.zero);
			tw.from = new Vector3(0,0,0);
			tw.to = new Vector3(0,-70,0);
			tw.style = UITweener.Style.Once;
			
			OperateOpenObj.SetActive(true);
			OperateCloseObj.SetActive(false);
		}
	}
	/// <summary>
	/// Lets rebuild paths leave edit mode; it does nothing when edit mode is already off.
	/// </summary>
	public void CloseOptBtn()
	{
		if(isClick)
		{
			OnClickOperateBtn();
		}
	}
		
	/// <summary>
	/// The first press ticks every row and adds its id, the next press unticks them and removes the
	/// ids.
	/// </summary>
	public void OnClickSeleteAllBtn()
	{
		if(isSeleteAll == false)
		{
			isSeleteAll = true;
			foreach(MailList ml in MInfoList)
			{
				if(ml!=null)
				{
					ml.SetGouXuan(true);
					SetDeleteMailIdAddList(ml.MailId);
				}
			}
		}else{
			isSeleteAll = false;
			foreach(MailList ml in MInfoList)
			{
				if(ml!=null)
				{
					ml.SetGouXuan(false);
					SetDeleteMailIdRemoveList(ml.MailId);
				}
			}
		}
	}
	
	public void OnClickDeleteMailBtn()
	{
		// At least one ticked id is needed. The confirmation appears only if a ticked row has
		// state 1; otherwise message -11215 is pushed.
		if(tempTotalDeleteId == null || tempTotalDeleteId.Count == 0)
			return;
		
		if(CheckListHaveRead())
		{
			MessageCase mc = new MessageCase();
			mc.Show(ExlDataMgr.GetText(1466),WorldUIMain.Instance.CenterCityUI, ClickDelete2);
		}else{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11215);
		}		
	}
	/// <summary>
	/// Sends tempDeleteId, not the full ticked list, with curMailType. The reply arrives through
	/// S2CMailDeleteOnceSuccess.
	/// </summary>
	void ClickDelete2(object obj)
	{
		if(MailGroupUI.Instance!=null)
		{
			MailGroupUI.Instance.DeleteClickAfter(curGroupId,curArgId);
		}
		
		LittleLoading.Open();
		
				
		GameSendMsg.MailDeleteOnce(curMailType,tempDeleteId);
	}

	bool CheckListHaveRead()
	{
		foreach(long _deleteid in tempTotalDeleteId)
		{
			foreach (MailList _mailList in MInfoList)
			{
				if(_deleteid == _mailList.MailId && _mailList.MailState == 1)
				{
					return true;
				}
			}
		}
		return false;
	}
	/// <summary>
	/// tempTotalDeleteId keeps every ticked id, while tempDeleteId keeps only ids whose row state
	/// is not 0. For example, ticking rows with states 1, 0 and 1 stores 3 ids and sends 2 for
	/// deletion.
	/// </summary>
	public void SetDeleteMailIdAddList(long mailId)
	{
		
		if(!tempTotalDeleteId.Contains(mailId))
		{
			tempTotalDeleteId.Add(mailId);
		}
		
		if(!tempDeleteId.Contains(mailId))//判断tempDeleteId是否包含重复Id
		{
			foreach (MailList item in MInfoList)
			{
				if(item.MailId == mailId && item.MailState!=0)
				{
					tempDeleteId.Add(mailId);
				}
			}
		}		
	}
	/// <summary>
	/// Removes the id from both lists, and ids that are not present are ignored.
	/// </summary>
	public void SetDeleteMailIdRemoveList(long mailId)
	{
		if(tempDeleteId.Contains(mailId))
		{
			tempDeleteId.Remove(mailId);
		}
		if(tempTotalDeleteId.Contains(mailId))
		{
			tempTotalDeleteId.Remove(mailId);
		}
	}
	#endregion
}
