/*
 * Shows the world title panel. Awake adds a small title bar, and Start opens a click-blocking
 * loading overlay and asks the server for the title list. The reply arrives through the
 * GetTitleInfo event, which is subscribed only while the object is enabled. InitRoleTitlePanel,
 * called from outside, builds one WorldWonderItem row per Title table row and keeps them in
 * TitleList. S2CGetTitleInfo then fills the king's name, rule text and avatar, and pushes each
 * server title into the row with the same TitleId, so rows must be built before the reply arrives
 * to be updated.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;

public class WorldWonder : ComponentBase {
    
    public GameObject RoleTitleListParents;
    public UILabel RoleName;
    public UILabel RuleLab;
    public UITexture RoleTex;
    public string AllianceName;

	private List<GameObject> TitleList = new List<GameObject> ();
	private GameObject RoleOtherAttrbuteObj;

    private void Awake()
    {
        GameObject GuildBtn = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall");
        NGUITools.AddChild(gameObject, GuildBtn).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1575),ExlField_StrategyId.GetUIToStrategyId("WorldWonderUI"),true);
   }
	
	void OnEnable(){
		Game.Instance.GetTitleInfo += S2CGetTitleInfo;
	}
	void OnDisable(){
		Game.Instance.GetTitleInfo -= S2CGetTitleInfo;
	}
	void Start(){
		LittleLoading.Open ();//显示菊花屏蔽点击
		GameSendMsg.C2SGetTitles ();
	}
	void Update(){
		
	}
	public void InitRoleTitlePanel(GameObject attrbuteObj){
		 
		RoleOtherAttrbuteObj = attrbuteObj;
		// Replacing the list drops references to earlier rows, so only rows built in this call are
		// matched in S2CGetTitleInfo; the older objects stay under RoleTitleListParents.
		if (TitleList.Count > 0) {
			TitleList = new List<GameObject>();		
		}

		GameObject tlist = (GameObject)GameAssetCache.LoadPrefab("Prefabs/WorldUI/WorldWonderItem");
		for (int i = 0; i <= ExlDataMgr.Title.GetRowCount (); i++) {
			ExlRow row= ExlDataMgr.Title.GetRowByIndex(i);
			// Table rows that come back as null are skipped and produce no list entry.
			if(row !=null){
			GameObject templist = NGUITools.AddChild(RoleTitleListParents, tlist);
			TitleList.Add(templist);
            int titleId = (int)row.GetRowField(ExlField_Title.TitleID);
			// Drags on a row are forwarded to the UIScrollView on the grandparent, so dragging a
			// row scrolls the whole list.
			templist.GetComponent<UIDragScrollView> ().scrollView = RoleTitleListParents.transform.parent.GetComponent<UIScrollView> ();
			WorldWonderItem item = templist.GetComponent<WorldWonderItem>();
			item.InitTitlePanelList(titleId);

			}
		}
		RoleTitleListParents.GetComponent<UITable> ().RepositionLate ();
		RoleTitleListParents.transform.parent.GetComponent<UIScrollView> ().RepositionLate ();
	}


	private void S2CGetTitleInfo(S2CTitles titleInfo){

		LittleLoading.Close ();//关闭菊花
		// These placeholders stay when the reply holds no KING title.
		RoleName.text = "--";
		RuleLab.text = ExlDataMgr.GetText (1580) + "--";
		foreach (PBTitle one in titleInfo.titles) {
			if (one.title == (int)ProWorldTitle.KING) {
				RoleName.text = "(" + one.allianceTag + ")" + one.roleName;
				// The rule text uses the AllianceName field, which is set from outside, not the
				// tag in the reply.
				RuleLab.text = ExlDataMgr.GetText (1580) + AllianceName;
				string picname = "Textures/HeadIcons/" + one.avatar;
				RoleTex.mainTexture = Resources.Load(picname) as Texture;
			}
			// Every title is checked against every row, so a title id shared by several rows
			// updates them all.
			foreach (GameObject obj in TitleList) {
				int titleId = obj.GetComponent<WorldWonderItem>().TitleId;
				if(one.title == titleId){
					obj.GetComponent<WorldWonderItem>().InitTitleChange(one);
				}
			}
		}


	}
	
	private void OnInformation()
	{
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText(1577), ExlDataMgr.GetText(1064));
	}


}
