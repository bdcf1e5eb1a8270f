/*
 * Window that shows the rewards for a level-up. InitLevelUpReward shows any unlock text for the
 * new level, then finds the LevelupReward row for that building and level, fills pooled item
 * entries and builds the reward list. Collecting closes the window; 0.1 s later it grants the list
 * through GetResAndGoosMgr, runs guide checks and may show the hero level box. While enabled it
 * plays a sound, marks a popup as open and follows Game's effect events.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class LevelUpRewardUI : ComponentBase {
	public GameObject RewardListParents;
	public UILabel TipLab;
	public GameObject Unlock;
	public UILabel UnlockLabel;
	public GameObject Effect;//光效

	List<PBReward> _reward;
	GameObject UpRewardListPrefab;
	/// <summary>
	/// Entry pool kept across calls: entries are hidden at init and reused by GetFreeList.
	/// </summary>
	List<LevelUpRewardUIList> totalList = new List<LevelUpRewardUIList>();

	void Awake(){
		ShowEffect(false);
	}

	// Use this for initialization
	void Start () {

	}


	void OnEnable() {
		
		AudioClip _clip = Resources.Load("Musics/gnmusic/zcshengji") as AudioClip;
		BackSoundMgr.Instance.SoundRes.PlayOneShot(_clip);
		
		Game.PopupControlMgr.NowOpen = true;
		
		Singleton<Game>.Instance.LevelUpRewardSuccess += GetRewardSuccess;
		Singleton<Game>.Instance.ShowWindowEffect += ShowEffect;
	}

	void OnDisable() {
		Singleton<Game>.Instance.LevelUpRewardSuccess -= GetRewardSuccess;
		Singleton<Game>.Instance.ShowWindowEffect -= ShowEffect;
	}

	void ShowEffect(bool ifshow){
        GameDebug.Log("特效\t\t" + ifshow, "MyDebug=");
		if(Effect!=null){
			Effect.SetActive(ifshow);
		}
		else{
			GameDebug.Log("NULL", "MyDebug=");
		}
	}

	public void ClickCollectBtn(){
		WorldUIMain.Instance.CloseWindowsBase();
		ShowEffect(false);
		Invoke ("CollectItemReward", 0.1f);
	}
	void CollectItemReward(){
		// _reward stays null when no row matched, so nothing is granted, but the guide checks
		// below still run.
		if(_reward!=null){
            Singleton<Game>.Instance.IsOpenByLevelUp = true;
			Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(_reward);
		}
		
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.AFTER_GRADE);
		Game.FreshmanGuideMgr.judge(GuideTouchTypeEnum.ACCEPT_QUEST);

		//任务领取的时候检查是否有冲等级弹出信息，有就不弹，新手引导，结算奖励倒计时一分钟，冲等级同样
		if (Game.PopupControlMgr.PopupDic != null && Game.PopupControlMgr.PopupDic.Count > 0) {

		} else { 
            // The hero level box opens only when no popups are pending and the guide check is off.
            if (!UIGuideMgr.gettype())
            {
                HeroLevelUpBox.ShowHeroLevelBox();
            }
		}
	}
	
	public void GetRewardSuccess(){
		
	}
		
	
	public void InitLevelUpReward(int buildId,int buildLevel){
		ExlRow er = ExlDataMgr.BaseUP.GetRowById(buildLevel);
		//解锁信息
		if(er != null && er.GetRowField(ExlField_BaseUP.Info_2).ToString() != "0") {
			Unlock.SetActive(true);
			TipLab.gameObject.SetActive(false);
			UnlockLabel.text =  ExlDataMgr.GetTranslation(er.GetRowField(ExlField_BaseUP.Info_2).ToString());
		} else {
			Unlock.SetActive(false);
			TipLab.gameObject.SetActive(true);
		}


		// Hides every entry so items from an earlier level do not remain; GetFreeList turns the
		// needed ones back on.
		for (int i = 0; i < RewardListParents.transform.childCount; i++) {
			GameObject child = RewardListParents.transform.GetChild(i).gameObject;
			child.SetActive(false);
		}
		
		// Null rows are skipped, and the loop stops at the first row matching both building and
		// level.
		for (int i = 0; i <= ExlDataMgr.LevelupReward.GetRowCount(); i++) {
			var row = ExlDataMgr.LevelupReward.GetRowByIndex(i);
			if(row!=null){
                if ((int)row.GetRowField(ExlField_LevelupReward.BuildID) == buildId && (int)row.GetRowField(ExlField_LevelupReward.Level) == buildLevel)
                {


					_reward = new List<PBReward>();

                    // Each row has ten item slots; an ItemID of -1 marks an empty slot, which gets
                    // no entry and no reward.
                    for (int j = 0, count = 10; j < count; ++j)
                    {
						int itemId = (int)row.GetRowField(ExlField_LevelupReward.ItemID[j]);
						int itemCount = (int)row.GetRowField(ExlField_LevelupReward.Count[j]);
						if(itemId != -1){
							LevelUpRewardUIList luI = GetFreeList();
							luI.name = "reward" + string.Format("{0:d2}",j);
							luI.InitLevelUpRewardUIList(itemId,itemCount);
							
							PBReward rewardInfo = new PBReward();
							// Each slot becomes an ITEM reward, with arg1 the item id and arg2 the
							// count.
							rewardInfo.type = BuyType.ITEM;
							rewardInfo.arg1 = itemId;
							rewardInfo.arg2 = itemCount;
							_reward.Add(rewardInfo);
						}
					}
                    break;
				}
			}
		}
		
		// Lays out only the active entries, then scrolls the view back to its start.
		RewardListParents.GetComponent<UITable>().Reposition();
		RewardListParents.transform.parent.GetComponent<UIScrollView>().ResetPosition();
	}
	
	
	/// <summary>
	/// Loads the prefab once, reuses the first inactive pooled entry, and otherwise creates a new
	/// child and adds it to the pool.
	/// </summary>
	LevelUpRewardUIList GetFreeList(){
		if(UpRewardListPrefab==null)
			UpRewardListPrefab = (GameObject)GameAssetCache.LoadPrefab ("Prefabs/CommonPrefab/LevelUpRewardUIList", false,true);
		for(int i=0;i<totalList.Count;i++){
			if(totalList[i]!=null && !totalList[i].gameObject.activeSelf){
				totalList[i].gameObject.SetActive(true);
				return totalList[i];
			}
		}
		
		GameObject obj = NGUITools.AddChild(RewardListParents, UpRewardListPrefab);
		LevelUpRewardUIList _item = obj.GetComponent<LevelUpRewardUIList>();
		totalList.Add(_item);
		return _item;
	}


}
