/*
 * Shows one carrier's skill tree and skill points, building pooled CVSkillList rows under
 * SkillParent from Game.CVMgr data in InitCVSkillTree. While enabled, it listens to three Game
 * events. Point changes update the label, skill changes refresh matching rows and unlock linked
 * rows, and a reset resets every row. The reset button opens an ItemSingle window that is handed
 * LookItemNum, which sends the reset request for the current carrier. InitCVSkillTree must run
 * before those events or OnDestroy, because it creates HSkillList.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 航母技能面板
/// </summary>
public class CVSkillPanel : ComponentBase {
	public UILabel SkillTipsLabel;
	public UILabel SkillPointLab;
	public GameObject ResetSkillBtn;
	public GameObject SkillParent;
	private List<CVSkillList> HSkillList;
	private GameObject SkillPrefab;
	private int curCVProduceId = 0;
	private int curInfoId = 0;

	/// <summary>
	/// Set in Awake, so it refers to the most recently awakened panel.
	/// </summary>
	private static CVSkillPanel _instance;
	public static CVSkillPanel Instance {
		get {
			return _instance;
		}
	}
	public int SkillPointCount = 0;

	List<CVSkillList> totalList = new List<CVSkillList>();
	void Awake() {
		_instance = this;
		SkillPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Base/CVSkillList", false);
	}
	void OnEnable(){
		Singleton<Game>.Instance.CVSkillUpdateEvent += CVSkillUpdate;
		Singleton<Game>.Instance.CVSkilResetUpdateEvent += CVSkillResetUpdate;
		Singleton<Game>.Instance.CVSkillPointUpdateEvent += CVSkillPointUpdate;
	}


	/// <summary>
	/// Removing the same handlers here stops a hidden panel from reacting and keeps re-enabling
	/// from subscribing them twice.
	/// </summary>
	void OnDisable(){
		Singleton<Game>.Instance.CVSkillUpdateEvent -= CVSkillUpdate;
		Singleton<Game>.Instance.CVSkilResetUpdateEvent -= CVSkillResetUpdate;
		Singleton<Game>.Instance.CVSkillPointUpdateEvent -= CVSkillPointUpdate;
	}

	//技能点更新
	void CVSkillPointUpdate(net_pb.PBIntKeyValue point){
		// Points for other carriers are ignored, but the label is rewritten anyway with the stored
		// count.
		if(point.key==curCVProduceId){
			SkillPointCount = point.value;
		}
		SkillPointLab.text = SkillPointCount.ToString();
	}

	//技能更新
	void CVSkillUpdate(int cvproduceId, int skillId, int skillLv){		
		for(int i=0;i<HSkillList.Count;i++){			
			if(HSkillList[i].curCVSkillId == skillId ){
				HSkillList[i].Refresh(skillLv);
			}

			//最終技能解鎖
			if( HSkillList[i].LinkSkillID==skillId && HSkillList[i].UnlockSkillLevel == skillLv ){
				foreach(int linkSkillId in ExlField_CVSkill.GetSkillIdByLinkId(skillId,skillLv)){
					if(HSkillList[i].curCVSkillId == linkSkillId ){
						HSkillList[i].Refresh(0);
					}
				}
			}

		}
	}

	void CVSkillResetUpdate(){
		foreach(CVSkillList skill in HSkillList){
			skill.ResetSkill();
		}
		Singleton<MessageTotalMgr>.Instance.PushMessage(110,false);
	}

	public void InitCVSkillTree(int CVProduceId,int CVInfoId){
		HSkillList = new List<CVSkillList>();
		curCVProduceId =CVProduceId ;
		curInfoId = CVInfoId;

		foreach(net_pb.S2CAirCraftCarrier infoData in Game.CVMgr.CVInfoList){
			if(infoData.produceId == curCVProduceId){
				SkillPointCount = infoData.skillPoint;
			}
			// This line is written on every pass of the loop. Afterwards it shows the matching
			// carrier's points, or the previous count if no carrier matched.
			SkillPointLab.text = SkillPointCount.ToString();
		}

		// Hiding every child first lets GetFreeSkill hand the children back as free rows.
		if (SkillParent.transform.childCount > 0) {
			for (int i = 0; i < SkillParent.transform.childCount; i++) {
				SkillParent.transform.GetChild (i).gameObject.SetActive (false);
			}
		}
		foreach(KeyValuePair<int,List<net_pb.PBIntKeyValue>> skillValue in Game.CVMgr.CVSkillDic){
			if(skillValue.Key == curCVProduceId){
				for(int i=0;i<skillValue.Value.Count;i++){
					CVSkillList skill = GetFreeSkill();
					skill.gameObject.name = "skill"+i;
					skill.InitSkillList(curInfoId,curCVProduceId,skillValue.Value[i].key,skillValue.Value[i].value);
					HSkillList.Add(skill);
				}
			}
		}
		// Assumes SkillParent's parent carries a UIScrollView.
		SkillParent.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}



	//重用技能面板
	CVSkillList GetFreeSkill() {		
		// Returns the first inactive pooled row and reactivates it. Only when no row is free is a
		// new prefab instance added under SkillParent and pooled.
		for (int i = 0; i < totalList.Count; i++) {
			if (totalList [i] != null && !totalList [i].gameObject.activeSelf) {
				totalList [i].gameObject.SetActive (true);
				return totalList [i];
			}
		}		
		GameObject obj = NGUITools.AddChild(SkillParent,SkillPrefab);
		CVSkillList sp = obj.GetComponent<CVSkillList>();		
		totalList.Add (sp);
		return sp;
	}


	//重置
	public void ClickResetBtn(){
		ComponentBase window = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle",0);
		if (window == null)
			return;
		ItemSingle item = (ItemSingle)window;
		item.InitItemSingle(14,LookItemNum,null,ExlDataMgr.GetText(1701),0,"Target");
	}


	public void OnClickClose(){
		WorldUIMain.Instance.CloseWindowsBase(null);
	}


	void LookItemNum(object msg){		
		GameSendMsg.C2SResetCVSkill(curCVProduceId);
	}

	void OnDestroy(){
		HSkillList.Clear ();	
	}
}
