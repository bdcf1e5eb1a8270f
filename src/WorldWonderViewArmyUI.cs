/*
 * Keeps S2CMarchInfo, the marches shown under TabelParent, and rebuilds the rows and the hero and
 * troop labels through PlayerReinforcesSuccess whenever that list changes. Changes come from three
 * Game events, subscribed only while the object is enabled. A march change can add or replace a
 * march, or remove one whose id is in listId. A send success removes a march by id, and a land
 * change for another alliance closes window 0. PlayerReinforcesSuccess is public, so outside code
 * supplies the starting list. listId holds the march ids of the rows last built.
 */
using UnityEngine;
using net_pb;
using System.Collections.Generic;
using System.Linq;
public class WorldWonderViewArmyUI : ComponentBase {

	public GameObject TabelParent;
	
	public UILabel HeroName;
	//新加兵量显示
	public UILabel TroopsNum;
	
	public UILabel NoTroopsLab;
	
	List<PBMarchInfo> S2CMarchInfo = new List<PBMarchInfo>();
	
	List<long> listId = new List<long>();

	//占领者Id
	private long OccupyRoleId;

	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnEnable(){
		Game.Instance.EmbassySendOneSuccess += SendOneSuccess;
		Game.Instance.S2CPlayerMarchChangeEvt += Instance_S2CPlayerMarchChangeEvt;
		Game.Instance.S2CLandResChangeEvt += Instance_S2CLandResChangeEvt;
	}
	
	void OnDisable(){
		Game.Instance.EmbassySendOneSuccess -= SendOneSuccess;
		Game.Instance.S2CPlayerMarchChangeEvt -= Instance_S2CPlayerMarchChangeEvt;
		Game.Instance.S2CLandResChangeEvt -= Instance_S2CLandResChangeEvt;
	}

	void Instance_S2CLandResChangeEvt (PBRss info)
	{
		// The window closes as soon as the land's alliance id differs from the player's own
		// alliance id.
		if (info.allianceId != Game.AlliancesMgr.AllianceInfo.id) {
			WorldUIMain.Instance.CloseUIWindow (0);
		}
	}

	void Instance_S2CPlayerMarchChangeEvt (PBMarchInfo info)
	{
		//加入联盟带圣物的部队
		if (info.marchType.Equals (15) && info.state.Equals (10) && info.originAllianceTag.Equals (Game.AlliancesMgr.AllianceInfo.tag)) {
			// Any earlier march of the same role is dropped first, so this path keeps at most one
			// entry per roleId; break stops the loop right after Remove, before the changed list
			// is enumerated again.
			foreach (var item in S2CMarchInfo) {
				if (item.roleId.Equals (info.roleId)) {
					S2CMarchInfo.Remove (item);
					break;
				}
			}
			S2CMarchInfo.Add (info);
			PlayerReinforcesSuccess (S2CMarchInfo);
			listId.Add (info.marchId);
		}
		//删除队伍离开联盟
		if (info.marchType.Equals (15) && info.state.Equals (6) && info.originAllianceTag.Equals (Game.AlliancesMgr.AllianceInfo.tag) && listId.Contains (info.marchId)) {
			// This event path only acts on march ids found in listId, which are the rows currently
			// built.
			foreach (var item in S2CMarchInfo) {
				if (item.marchId == info.marchId) {
					S2CMarchInfo.Remove (item);
					break;
				}
			}
			PlayerReinforcesSuccess (S2CMarchInfo);
			if (listId.Contains (info.marchId))
				listId.Remove (info.marchId);
		}
	}
	
	void SendOneSuccess(int marchId)
	{
		LittleLoading.Close();
		
		foreach (var item in S2CMarchInfo) {
			if(item.marchId == marchId) {
				S2CMarchInfo.Remove(item);
				break;
			}
		}
		PlayerReinforcesSuccess(S2CMarchInfo);
	}
	
	//玩家对圣物支援成功后立即返回
	public void PlayerReinforcesSuccess(List<PBMarchInfo> MarchInfo)
	{
		// Troop values are summed over every march, so marches with troops {10, 20} and {5} give
		// 35, shown as "35/limit" with thousand separators. The limit is config argument 56 parsed
		// as long.
		int itroops = 0;
		HeroName.text = ExlDataMgr.GetText(1338) + ":-";
		foreach (PBMarchInfo info in MarchInfo) 
		{
			// The last march whose heroLevel is not -1 sets the hero label and OccupyRoleId, and
			// each row receives that id.
			if(info.heroLevel!=-1)
			{
				HeroName.text = ExlDataMgr.GetText(1338) + ":" + GetHeroName(info.avatar)+" "+ExlDataMgr.GetText(159)+ ":" + info.heroLevel;
				OccupyRoleId = info.roleId;
			}

			foreach (PBIntKeyValue it in info.troop) {
				itroops+= it.value;
			}
		}
		
		TroopsNum.text = ExlDataMgr.GetText (2219)+":" +GameCoinUtil.ToQianFenHaoString (itroops)+"/"+GameCoinUtil.ToQianFenHaoString((long.Parse(ExlField_GameConfig.GetArg1(56)))); //部队行军在外可支援士兵数量上限
		
		NoTroopsLab.gameObject.SetActive(false);
		// Callers inside this class pass S2CMarchInfo itself, so this assignment only changes the
		// list when an outside caller passes another one.
		S2CMarchInfo = MarchInfo;
		
		if(S2CMarchInfo.Count <= 0) {
			NoTroopsLab.gameObject.SetActive(true);
		}
		CreatPlayerTroops();
	}
	
	void ClearTransform()
	{
		if(TabelParent.transform.childCount > 0)
		{
			NGUITools.ClearChildren(TabelParent.transform,false);
		}
	}
	
	/// <summary>
	/// 创建玩家出征部队信息
	/// </summary>
	void CreatPlayerTroops()
	{
		// Cleared so that listId holds only the ids of the rows created below.
		listId.Clear();
		GameObject hud = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Embassy/WorldWonderList");
		
		//加载清除
		ClearTransform();

		//先加载带英雄的部队
		foreach (PBMarchInfo info in S2CMarchInfo) 
		{
			// Hero rows are created first and all share the name suffix 00; the other rows are
			// numbered from 01 upward, so the third one is "WorldWonderList03". A heroLevel of 0
			// fills the hero label but still gets a numbered row.
			if(info.heroLevel > 0) {
				GameObject prefab = NGUITools.AddChild(TabelParent, hud);
				prefab.name = "WorldWonderList00";
				EmbassyList listel = prefab.GetComponent<EmbassyList>();
				listel.InitWorldWonderList(info,OccupyRoleId);
				listId.Add(info.marchId);//标记创建的id
			}
		}

		//加载部队
		int Id = 1;
		foreach (PBMarchInfo info in S2CMarchInfo) 
		{
			if(info.heroLevel <= 0) {
				GameObject prefab = NGUITools.AddChild(TabelParent, hud);
				prefab.name = "WorldWonderList"+ string.Format ("{0:d2}",Id);
				EmbassyList listel = prefab.GetComponent<EmbassyList>();
				listel.InitWorldWonderList(info,OccupyRoleId);
				Id++;
				listId.Add(info.marchId);//标记创建的id

			}
		}
		
		TabelParent.GetComponent<UITable>().Reposition();
	}
	
	//获取名字
	string GetHeroName(string avata)
	{
		// Rows are scanned in order for a HeadRes equal to the avatar, and the first match's
		// HeroName is returned; with no match the label shows an empty name.
		for (int i = 0;i < ExlDataMgr.HeroImage.GetRowCount();i ++) {
			if(ExlDataMgr.HeroImage.GetRowByIndex(i)!=null&&
			   ExlDataMgr.HeroImage.GetRowByIndex(i).GetRowField(ExlField_HeroImage.HeadRes).ToString().Equals(avata)) {
				return ExlDataMgr.HeroImage.GetRowByIndex(i).GetRowField(ExlField_HeroImage.HeroName).ToString();
			}
		}
		return string.Empty;
	}
}
