/*
 * Drives a city-building label that announces running timed events, and opens the activity window
 * when the building is entered. Start groups EventData rows by event type into eventDatas. Refresh
 * then checks Event rows against the current hour, the server start day and power, and builds
 * activitys with at most one entry per object type. Update counts down the shown entry, hides the
 * label when activitys is empty, and rotates between entries every DelayChangeTime seconds when
 * there are several. EnterEvent asks the server for activity time, and the reply, raised as
 * ActivityServerTimes, reaches OpenWindow.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;
using System;


public class ActivityEnter : MonoBehaviour
{
	public float DelayChangeTime = 20;


	private CityBuildingText TimeLab;
	private double myTime = 0;
	private string activityName = string.Empty;
	private bool beginChange = false;
	private float nextChangeTime;
	private List<int> typeList = new List<int>();
	private int objtype;
	private long power;

	void OnEnable()
	{
		// These three handlers are hooked only while enabled, so a server-time reply that arrives
		// while the object is disabled does not open the window.
		Singleton<Game>.Instance.ActivityServerTimes += OpenWindow;
		Singleton<Game>.Instance.OnS2CGameStartDaysEvt += Refresh;
		Singleton<Game>.Instance.RoleDataUpdateTo += PowerRefresh;

		// On the first enable this runs before Start has filled eventDatas, so any Refresh it
		// triggers finds no rows and adds nothing; Start then refreshes again.
		PowerRefresh();
		RefrushActivityName();
	}

	// Use this for initialization
	void Start () 
	{
		// Hooked in Start and released in OnDestroy, unlike the OnEnable handlers, so activity
		// updates still rebuild the list while the object is disabled.
		Singleton<Game>.Instance.UpdateActivity += Refresh;

		TimeLab = gameObject.transform.parent.GetComponentInChildren<CityBuildingText>();

		for (int i = 0; i < ExlDataMgr.EventData.GetRowCount(); i++)
		{
			ExlRow exlRow = ExlDataMgr.EventData.GetRowByIndex(i);
			int eventType = (int)exlRow.GetRowField(ExlField_EventData.EventType);
			
			if (eventDatas.ContainsKey(eventType))
			{
				List<ExlRow> list = eventDatas[eventType];
				list.Add(exlRow);
			}
			else
			{
				List<ExlRow> newlist = new List<ExlRow>();
				newlist.Add(exlRow);
				
				eventDatas.Add(eventType, newlist);
			}
		}

		Refresh();
	}

	void OnDisable()
	{
		Singleton<Game>.Instance.ActivityServerTimes -= OpenWindow;
		Singleton<Game>.Instance.OnS2CGameStartDaysEvt -= Refresh;
		Singleton<Game>.Instance.RoleDataUpdateTo -= PowerRefresh;
	}

	void OnDestroy()
	{
		Singleton<Game>.Instance.UpdateActivity -= Refresh;
	}

	void PowerRefresh()
	{
		if (Singleton<Game>.Instance.RoleData.ContainsKey((int)m_PlayerProperty.PlayerPropertyUnion))
		{
			long unionId = Singleton<Game>.Instance.RoleData[(int)m_PlayerProperty.PlayerPropertyUnion];

			// Only a union property value of 5000 or more triggers a rebuild; a lower value or a
			// missing key leaves activitys as it is.
			if (unionId >= 5000)
			{
				Refresh();
			}
		}
	}

	//刷新活动名字
	void RefrushActivityName()
	{
		if (activitys != null && activitys.Count > 0)
		{
			foreach (KeyValuePair<int, ActivityEffectData> pair in activitys)
			{
				pair.Value.activityname = ExlDataMgr.GetText(pair.Value.textID);
			}
		}
	}

	Dictionary<int, ActivityEffectData> activitys;
	Dictionary<int, List<ExlRow>> eventDatas = new Dictionary<int, List<ExlRow>>();

	void Refresh()
	{
		activitys = new Dictionary<int, ActivityEffectData>();

		int time = Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_POWER);
		int bwTime = Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_ALLIANCE);
		int bwDelay = int.Parse(ExlField_GameConfig.GetArg1(39).ToString());
		
		for (int i = 0; i <= ExlDataMgr.Event.GetRowCount(); i++)
		{
			ExlRow exlRow = ExlDataMgr.Event.GetRowByIndex(i);

			if (exlRow != null)
			{

				objtype = (int)exlRow.GetRowField(ExlField_Event.Object);
				// Object types above union are skipped, and so is a type already in activitys, so
				// only the first qualifying Event row per object type is kept.
				if (objtype > (int)objType.union || activitys.ContainsKey(objtype))
				{
					continue;
				}
				int eventtype = (int)exlRow.GetRowField(ExlField_Event.EventType);
				int startTime = (int)exlRow.GetRowField(ExlField_Event.StartHour);
				int endTime = (int)exlRow.GetRowField(ExlField_Event.OverHour);

				// An event applies when the power time lies in [StartHour, OverHour) and its type
				// has EventData rows; for example, start 12 and over 14 match 12 and 13 but not
				// 14.
				if (time >= startTime && time < endTime && eventDatas.ContainsKey(eventtype))
				{
					typeList.Add(objtype);

					List<ExlRow> rows = eventDatas[eventtype];

					foreach(ExlRow row in rows)
					{
						// AreaStart holds a start-day range and PowerRange a power range, each
						// written as "min,max"; a row that does not split into exactly two parts
						// is ignored.
						string[] s1 = row.GetRowField(ExlField_EventData.AreaStart).ToString().Split(',');
						string[] s2 = row.GetRowField(ExlField_EventData.PowerRange).ToString().Split(',');

						if (s1.Length == 2 && s2.Length == 2)
						{
							if (objtype != (int)objType.union)
							{
								power = Game.Instance.GetTotalPower();
							}
							else 
							{
								power = Game.AlliancesMgr.AllianceInfo.power;
							}

							// Passes when the start day and the power both fall within their
							// ranges, where a max of -1 leaves that range open above; for example,
							// AreaStart "1,7", PowerRange "1000,-1", day 3 and power 5000 pass
							// through the second clause.
							if ((Game.Instance.GameStartDays >= int.Parse(s1[0]) && Game.Instance.GameStartDays <= int.Parse(s1[1]) && power >= long.Parse(s2[0]) && power <= long.Parse(s2[1])
							     || (long.Parse(s2[1]) == -1 && power >= long.Parse(s2[0]) && Game.Instance.GameStartDays >= int.Parse(s1[0]) && Game.Instance.GameStartDays <= int.Parse(s1[1]))
							     || (int.Parse(s1[1]) == -1 && power >= long.Parse(s2[0]) && Game.Instance.GameStartDays >= int.Parse(s1[0]) && power <= long.Parse(s2[1]))
							     || (long.Parse(s2[1]) == -1 && int.Parse(s1[1]) == -1 && power >= long.Parse(s2[0]) && Game.Instance.GameStartDays >= int.Parse(s1[0])))
							    )
							{
								// Integer division: a config value of 1800 gives 30, so while the
								// alliance time is under 30, an event that starts exactly at this
								// hour is skipped for this row.
								if (bwTime < bwDelay / 60 && time == startTime)
								{
									continue;
								}

								int textID = 0;
								string name = string.Empty;
								if (objtype == (int)objType.player)
								{
									name = ExlDataMgr.GetText(2704);
									textID = 2704;
								}
								else if (objtype == (int)objType.city)
								{
									name = ExlDataMgr.GetText(2701);
									textID = 2701;
								}
								else if (objtype == (int)objType.union)
								{
									name = ExlDataMgr.GetText(2702);
									textID = 2702;
								}
								
								if (!activitys.ContainsKey(objtype))
								{
									if (objtype == (int)objType.union)
									{
										if ((int)row.GetRowField(ExlField_EventData.Object) == objtype)
										{
											if (Game.AlliancesMgr.AllianceState)
											{
												ActivityEffectData iData = new ActivityEffectData();
												iData.activityname = name;
												// OverHour converted to seconds, so 20 becomes
												// 72000; Update subtracts the ACT_TIME_START_TODAY
												// time from this to get the countdown.
												iData.time = endTime * 3600;
												iData.textID = textID;
												
												activitys.Add(objtype, iData);
											}
										}
									}
									else
									{
										if ((int)row.GetRowField(ExlField_EventData.Object) == objtype)
										{									
											ActivityEffectData iData = new ActivityEffectData();
											iData.activityname = name;
											iData.time = endTime * 3600;
											iData.textID = textID;
											
											activitys.Add(objtype, iData);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}

	private int index;
	private float tweenTime;

	void Update()
	{
		if (myTime > 0)
		{
			myTime = myTime - RealTime.deltaTime;
			if (myTime <= 0)
			{
				myTime = 0;
			}

			if (TimeLab != null)
			{
				TimeLab.InitActivityTime((int)em_activity_label.ActivityName, activityName, ((int)myTime).ToSmartTimeFormatString());
			}
		}

		if (activitys.Count == 0)
		{
			if (TimeLab != null)
			{
				if (TimeLab.gameObject.activeSelf)
				{
					TimeLab.gameObject.SetActive(false);
				}
			}
		}
		else if (activitys.Count == 1 )
		{
			// With one event, the countdown and name are recomputed from its end time every frame,
			// overriding the decrement above; for example, end 72000 and a today time of 70200
			// show 1800 seconds.
			foreach (KeyValuePair<int, ActivityEffectData> pair in activitys)
			{
				myTime = pair.Value.time - Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_TODAY);
				activityName = pair.Value.activityname;

				break;
			}

			if (TimeLab != null)
			{
				if (!TimeLab.gameObject.activeSelf && activityName != string.Empty)
				{
					TimeLab.gameObject.SetActive(true);

					TimeLab.InitActivityTime((int)em_activity_label.ActivityName, activityName, ((int)myTime).ToSmartTimeFormatString());
				}
			}
		}
		else if (activitys.Count >= 2)
		{
			if (TimeLab != null)
			{
				if (!TimeLab.gameObject.activeSelf && activityName != string.Empty)
				{
					TimeLab.gameObject.SetActive(true);
					
					TimeLab.InitActivityTime((int)em_activity_label.ActivityName, activityName, ((int)myTime).ToSmartTimeFormatString());
				}
			}

			// nextChangeTime starts at 0, so the first frame with two or more entries rotates at
			// once; the label appears on a later frame if activityName was still empty.
			if (Time.realtimeSinceStartup > nextChangeTime)
			{
				nextChangeTime = Time.realtimeSinceStartup + DelayChangeTime;

				if (typeList != null && typeList.Count != 0)
				{
					// index walks typeList; past the end it resets to 0 and shows the first type
					// without advancing, so the next rotation shows that type again.
					if (index < typeList.Count)
					{
						if (activitys.ContainsKey(typeList[index]))
						{
							myTime = activitys[typeList[index]].time - Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_TODAY);
							activityName = activitys[typeList[index]].activityname;
						}

						index++;
					}
					else
					{
						index = 0;

						if (activitys.ContainsKey(typeList[index]))
						{
							myTime = activitys[typeList[index]].time - Game.ActivityMgr.GetTime((int)net_activity_types.ACT_TIME_START_TODAY);
							activityName = activitys[typeList[index]].activityname;
						}
					}
				}
			}
		}
	}


	public void EnterEvent()
	{
		// The reply arrives through ActivityServerTimes; the 5-second loading overlay opened next
		// covers the wait.
		Singleton<Game>.Instance.GetActivityServerTime();
		LittleLoading.Open(5.0f);
		AudioClip effectAudio = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true);
		
		BackSoundMgr.Instance.SoundRes.PlayOneShot(effectAudio);
	}

    /// <summary>
    /// Reply to GetActivityServerTime; closes the loading overlay opened in EnterEvent.
    /// </summary>
    void OpenWindow(long times)
	{
		LittleLoading.Close();

		ComponentBase lobbyUI = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Activity/ActivityUI");
		if (lobbyUI == null)
		{
			return ;
		}

		(lobbyUI as ActivityUI).InitEvent();
	}
}
