/*
 * Shows the march and idle timers for each fleet slot. InitRally, InitGoOut and InitFree first
 * hide the slot's other items through NoShowBattle. Each then reuses or creates one item from a
 * prefab under GridArr[index] and fills it from the player's matching march or from the formation.
 * InitMarch instead fills a pool of items under GridBttleArr[index] with a given march list, sets
 * the slot button from the march SrotMarch picks, and swaps the visible grid. The item
 * dictionaries are keyed by slot index and each add is guarded, so a slot holds at most one item
 * of each kind.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;


public class QueueTimeCPanel : MonoBehaviour 
{
	public BattlePanelUI[] battlePanel;
	
	
	public GameObject[] GridArr; //舰队控件
	public GameObject[] GridBttleArr; //行军队列控件
	
	/// <summary>
	/// Preloads both item prefabs. The Init methods still check for null and load again, so they
	/// work even if a prefab is missing when they run.
	/// </summary>
	void Awake()
	{
		if(timeBattlePrefab == null)
		{
			timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
		}
	
		if(TimeBattleFreePrefab == null)
		{
			TimeBattleFreePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchFreeQueueTimeList");	
		}

	}


    private GameObject timeBattlePrefab = null;
	private GameObject TimeBattleFreePrefab = null;
    /// <summary>
    /// Maps a slot index to the idle item built by InitFree from the free prefab. Items are shown
    /// or hidden here, never removed.
    /// </summary>
    private Dictionary<int,GameObject> timeBattle = new Dictionary<int, GameObject>();
    /// <summary>
    /// Maps a slot index to the item built by InitGoOut.
    /// </summary>
    private Dictionary<int, GameObject> timeGoUT = new Dictionary<int, GameObject>();
	/// <summary>
	/// Maps a slot index to the item built by InitRally.
	/// </summary>
	private Dictionary<int,GameObject> timeRally = new Dictionary<int,GameObject>();
	/// <summary>
	/// Pool for InitMarch, shared by every slot index. It only grows, and surplus items stay
	/// hidden.
	/// </summary>
	private List<GameObject> marahList = new List<GameObject>();
	
	/// <summary>
	/// Freetime holds the item last set up by InitFree, and MarchTime the one last set up by
	/// InitRally or InitGoOut. Each call overwrites them.
	/// </summary>
	private MarchFreeQueueTimeList Freetime;
	private MarchQueueTimeList MarchTime;
		/// <summary>
		/// 初始化集结
		/// </summary>
	/// <param name="warShipFormation">War ship formation.</param>
	/// <param name="index">Index.</param>
	public void InitRally(S2CWarShipFormation warShipFormation, int index=0)
	{
		// Keeps only this role's marches for this formation whose state and marchType fall in the
		// listed sets. If several match, each one reinitialises the same rally item, so the last
		// one enumerated is what shows.
		foreach( var v in Game.MyMarchListMgr.MyBattleMarchInfoList)
		{
			if(v.Value.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id && warShipFormation.formationId==v.Value.formationId)
			{
				if(v.Value.state==7 
				   || v.Value.state==6
				   || v.Value.state==1
				   || v.Value.state==9
				   || v.Value.state==12)
				{
					if(v.Value.marchType==6 
					   || v.Value.marchType==7
						|| v.Value.marchType==8
						|| v.Value.marchType==9
						   || v.Value.marchType==21)
					{
                        // Hides the slot's go-out, rally and idle items first, so only the rally
                        // item is active afterwards.
                        NoShowBattle(index);
                        if (timeRally.ContainsKey(index)) {
                            timeRally[index].gameObject.SetActive(true);
                            MarchTime = timeRally[index].GetComponent<MarchQueueTimeList>();
                        } else {
                            if (timeBattlePrefab == null) {
                                timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
                            }
                            MarchTime = (NGUITools.AddChild(GridArr[index], timeBattlePrefab)).GetComponent<MarchQueueTimeList>();
                            // The state is padded to two digits, so state 7 gives "Jijie_07".
                            MarchTime.name = "Jijie_" + string.Format("{0:d2}", v.Value.state);
                            timeRally.Add(index, MarchTime.gameObject);
                        }
							
						if(warShipFormation!=null)
						{
							MarchTime.InitQueueTimeMarchInfo(v.Key, v.Value,QueueTimeBattleButtonUI.QueueType.Rally, index,warShipFormation);
						}
					}
				}
			}
		}
		GridArr[index].GetComponent<UITable>().RepositionLate();
	}


	/// <summary>
	/// 不显示外出战斗队列
	/// </summary>
	/// <param name="index">Index.</param>
	void NoShowBattle(int index)
	{
		// Deactivates rather than destroys whichever of the three items exist, so a later Init
		// call can reactivate them instead of instantiating again.
		if(timeGoUT.ContainsKey(index))
		{
			timeGoUT [index].SetActive(false);
		}
		if(timeRally.ContainsKey(index))
		{
			timeRally[index].SetActive(false);
		}
		if (timeBattle.ContainsKey(index))
		{
			timeBattle[index].SetActive(false);
		}

	}
	/// <summary>
	/// 初始化外出战斗队列控件
	/// </summary>
	/// <param name="warShipFormation">War ship formation.</param>
	/// <param name="index">Index.</param>
	public void InitGoOut(S2CWarShipFormation warShipFormation, int index=0)
	{
		if(timeBattlePrefab == null)
		{
			timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
		}
	
		// Uses the same matching as InitRally but with the go-out state and marchType sets. The
		// matched march also drives the slot's button in QueueTimeBattleUI.
		foreach( var v in Game.MyMarchListMgr.MyBattleMarchInfoList)
		{
			if(v.Value.roleId==Singleton<Game>.Instance.ClientRoleInfo.role_id && warShipFormation.formationId==v.Value.formationId)
			{
				if( v.Value.state==1 
				   || v.Value.state==6
				   || v.Value.state==9
				   || v.Value.state==2
				   || v.Value.state==3
				   || v.Value.state==4
				   || v.Value.state==5)
				{
					if(v.Value.marchType==3 || v.Value.marchType==5 || v.Value.marchType==4
						||v.Value.marchType==1 ||v.Value.marchType==2
						||v.Value.marchType==20 || v.Value.marchType==8
                        || v.Value.marchType==25)
					{
						NoShowBattle(index);
							if(timeGoUT.ContainsKey(index))
						    {
							    timeGoUT[index].SetActive(true);
								MarchTime=timeGoUT[index].GetComponent<MarchQueueTimeList>();
						    }
						    else
						    {
								if(timeBattlePrefab == null)
								{
									timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
								}
							MarchTime = (NGUITools.AddChild(GridArr[index], timeBattlePrefab)).GetComponent<MarchQueueTimeList>();
							MarchTime.name="waichu" + string.Format("{0:d2}",v.Value.state);
							timeGoUT.Add(index, MarchTime.gameObject);
								
						    }	
							
							if(warShipFormation!=null)
							{

							MarchTime.InitQueueTimeMarchInfo(v.Key, v.Value,QueueTimeBattleButtonUI.QueueType.GoOut, index,warShipFormation);

								if(QueueTimeBattleUI.Instance!=null)
								{
									// The button is found by the formation's order from
									// GetOrderByShipFormation, not by index. It is made visible
									// and given the march's time.
									QueueTimeBattleUI.Instance.BattleButtonUIList[QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation)].IsShow=true;
									QueueTimeBattleUI.Instance.BattleButtonUIList[QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation)].SetTime(v.Value,QueueTimeBattleButtonUI.QueueType.GoOut);
								}

									// The icon defaults to DL-waichu. For marchType 2 or 5, a
									// targetRssType of 7, 8 or 9 picks its own sprite, and any
									// other target keeps the default.
									string name="DL-waichu";
								if(v.Value.marchType==2 ||v.Value.marchType==5)
								{
										if(v.Value.targetRssType==7)
									{
										
											name="DL-dianli";
									}
										else if(v.Value.targetRssType==8)
									{
										
											name="DL-shiyou";
									}
										else if(v.Value.targetRssType==9)
									{
										
											name="DL-he";
									}
								}
								if(QueueTimeBattleUI.Instance!=null)
								{
									// Text 6052 is formatted with the order plus one, so order 0
									// reads as 1.
									QueueTimeBattleUI.Instance.BattleButtonUIList[QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation)]._FormationText.text=string.Format(ExlDataMgr.GetText(6052),QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation)+1);
									QueueTimeBattleUI.Instance.BattleButtonUIList[QueueTimeBattleUI.GetOrderByShipFormation(warShipFormation)].SpriteIcon.spriteName=name;
								}
							}
					}
				}
			}
			// Runs on every loop pass, matched or not, and once more after the loop.
			GridArr[index].GetComponent<UITable>().RepositionLate();
		}
		GridArr[index].GetComponent<UITable>().RepositionLate();


	}
	/// <summary>
	/// 空闲状态
	/// </summary>
	/// <param name="warShipFormation">War ship formation.</param>
	/// <param name="index">Index.</param>
	public void InitFree(S2CWarShipFormation warShipFormation, int index=0)
	{
		
		// Always switches the slot to its idle item and creates it on first use, with no march
		// lookup.
		NoShowBattle(index);
	
		if(timeBattle.ContainsKey(index))
		{
			
			timeBattle[index].SetActive(true);
			Freetime= timeBattle[index].GetComponent<MarchFreeQueueTimeList>();
			
			GridArr[index].GetComponent<UITable>().RepositionLate();
		}
		else
		{
			if(TimeBattleFreePrefab == null)
			{
				TimeBattleFreePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchFreeQueueTimeList");	
			}
			GameObject go=NGUITools.AddChild(GridArr[index], TimeBattleFreePrefab);
			GridArr[index].GetComponent<UITable>().RepositionLate();
			Freetime=go.GetComponent<MarchFreeQueueTimeList>();
			
			timeBattle.Add(index, go);
			
		}
		
		
		
		if(Freetime!=null)
		{
			Freetime.Init(warShipFormation);
		}
		
		// Also re-lays out the slot's GridBttleArr table, alongside the GridArr table handled
		// above.
		GridBttleArr[index].GetComponent<UITable>().RepositionLate();
		
	}
	/// <summary>
	/// 显示临时队列信息
	/// </summary>
	/// <param name="march">March.</param>
	/// <param name="index">Index.</param>
	public void InitMarch(List<PBMarchInfo> march,int index)
	{
		
		if(timeBattlePrefab == null)
		{
			timeBattlePrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/QueueTimePrefab/MarchQueueTimeList");
		}
		
		int i = 0;
		// Grows the pool only by the shortfall. For example, 3 marches with 1 pooled item creates
		// 2 more, and a pool that is already large enough creates none.
		i = march.Count-marahList.Count;
		if(i>0)
		{
			for(int j=0;j<i;j++)
			{
				GameObject go=NGUITools.AddChild(GridBttleArr[index], timeBattlePrefab);
				go.SetActive(false);
				go.transform.localPosition=Vector3.zero;
				marahList.Add(go);
				GridBttleArr[index].GetComponent<UITable>().RepositionLate();
			}
		}
		// Hides every pooled item. The first march.Count items are then reparented to this slot's
		// grid and shown, so extras stay hidden even if they sit under another slot.
		NoShowMarchList();
		int t=0;
		foreach(PBMarchInfo v in march)
		{
			marahList[t].transform.parent=GridBttleArr[index].transform;
			marahList[t].SetActive(true);
			// Names count down from 1000 by position: the first item is "1000", the second "999".
			marahList[t].name=1000-t+string.Empty;
			MarchQueueTimeList marchTime = marahList[t].GetComponent<MarchQueueTimeList>();
			marchTime.InitQueueTimeMarchInfo(t, v,QueueTimeBattleButtonUI.QueueType.Special, t, null);
			t++;
		}
		if(QueueTimeUI.Instance!=null)
		{
			// The button shows the march SrotMarch picks. The checks below replace its icon only
			// when that march's state and marchType match one of the listed pairs; otherwise the
			// icon is left unchanged.
			QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SetTime(SrotMarch(march),QueueTimeBattleButtonUI.QueueType.Special);
		}
		if(SrotMarch(march).state == 1 || SrotMarch(march).state == 6 ||  SrotMarch(march).state == 2)
		{
			if(SrotMarch(march).marchType == 11)
			{
				if(QueueTimeUI.Instance!=null)
				{
					QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SpriteIcon.spriteName="DL-zhencha";
				}
			}
		}
		if(SrotMarch(march).state == 1 || SrotMarch(march).state == 6 ||  SrotMarch(march).state == 8|| SrotMarch(march).state == 4|| SrotMarch(march).state == 5)
		{
			if(SrotMarch(march).marchType == 12)
			{
				if(QueueTimeUI.Instance!=null)
				{
					QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SpriteIcon.spriteName="DL-zhiyuan";
				}
			}
		}
		if(SrotMarch(march).state == 1|| SrotMarch(march).state == 6 ||  SrotMarch(march).state == 3)
		{
			if(SrotMarch(march).marchType == 10)
			{
				if(QueueTimeUI.Instance!=null)
				{
					QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SpriteIcon.spriteName="DL-yunshu";
				}
			}
		}
		// This pair matches on marchType alone, whatever the state.
		if(SrotMarch(march).marchType == 7 || SrotMarch(march).marchType == 22)
		{
			if(QueueTimeUI.Instance!=null)
			{
				QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SpriteIcon.spriteName="DL-zhiyuan";
			}
		}
		if(SrotMarch(march).state == 1|| SrotMarch(march).state == 6 ||  SrotMarch(march).state == 3|| SrotMarch(march).state == 13)
		{
			if(SrotMarch(march).marchType == 23)
			{
				if(QueueTimeUI.Instance!=null)
				{
					QueueTimeUI.Instance.queueTimeBattleUi.BattleButtonUIList[index].SpriteIcon.spriteName="DL-yunshu";
				}
			}
		}
		
		
		
		GridBttleArr[index].GetComponent<UITable>().RepositionLate();
		// Hides the fleet grid's parent and shows the march grid's parent for this slot. Each is
		// touched only if it is not already in the wanted state.
		if(GridArr[index].GetComponent<UITable>().transform.parent.gameObject.activeSelf)
		{
			GridArr[index].GetComponent<UITable>().transform.parent.gameObject.SetActive(false);
		}
		if(!GridBttleArr[index].GetComponent<UITable>().gameObject.transform.parent.gameObject.activeSelf)
		{
			GridBttleArr[index].GetComponent<UITable>().gameObject.transform.parent.gameObject.SetActive(true);
		}
		
	}
	//先隐藏不需要的控件
	public void NoShowMarchList()
	{
		if(marahList!=null)
		{
			for(int i=0;i<marahList.Count;i++)
			{
				marahList[i].SetActive(false);
			}
		}
		
	}
	//选择时间短的队列显示
	private PBMarchInfo SrotMarch(List<PBMarchInfo> MarchPb)
	{
		// Picks the march with the least time left (targetTime minus curTime). Ties go to the
		// later entry, because the current pick is kept only when it is strictly smaller:
		// remaining times of 30, 10 and 10 return the third march. An empty list throws at index
		// 0.
		PBMarchInfo Pb=MarchPb[0];
		if(MarchPb.Count==1)
		{
			return Pb;
		}else
		{
			foreach(PBMarchInfo v in MarchPb)
			{
				Pb=Pb.targetTime-Pb.curTime<(v.targetTime-v.curTime)?Pb:v;
			}
			return Pb;
		}
	}
}
