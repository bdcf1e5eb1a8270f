/*
 * Shows one queue timer at a time from a list of queue infos. InitTimeInfo replaces the entry of
 * the same type or appends a new one, and turns on the work in Update. Update counts the shown
 * timer down each frame and redraws from the list. It hides the object when the countdown reaches
 * zero or the list is empty. With one entry it redraws every frame; with two or more it alternates
 * between the first two every DelayChangeTime seconds.
 */
using UnityEngine;
using System.Collections.Generic;
using net_pb;

public class ComBuildingTimeList : MonoBehaviour
{
    const string ZiseTitle = "TY-jianzhushengji_jindutiao_zise";
    const string LanseTitle = "TY-jianzhushengji_jindutiao_xiao";
    public UISlider queueSlider;
    public UILabel timeLab;
    public UISprite ItemIcon;
    public UISprite TitleIcon;
    private int type;
    private bool bol = false;
    private int AllTime;

    private bool isHave = false;

    /// <summary>
    /// Seconds left at or below which a type 1 queue shows the purple title; 30 until QueueFreeTime
    /// reads the VIP limit.
    /// </summary>
    private int FreeTime = 30;
    private double d_delta;

	private bool changebol = false;
	private int index = 0;
	private float nextChangeTime = 0;
	private float DelayChangeTime = 4f;
	private List<PBQueueTimeInfo> totalInfo = new List<PBQueueTimeInfo>();
	public List<PBQueueTimeInfo> TotalInfoList { get {return totalInfo;} set{ totalInfo = value; } }

	/// <summary>
	/// Re-reads the free time whenever the VIP level event fires; OnDisable removes the handler, so
	/// a disabled object stops receiving it.
	/// </summary>
	void OnEnable()
	{
		Game.Instance.VIPLevel += QueueFreeTime;
	}

	void OnDisable()
	{
		Game.Instance.VIPLevel -= QueueFreeTime;
	}

    void QueueFreeTime()
    {
	   FreeTime = Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
    }
    //初始化时间
    public void InitTimeInfo(PBQueueTimeInfo info)
    {
        QueueFreeTime();
        isHave = false;
        for (int i = 0; i < totalInfo.Count; i++)
        {
            if (totalInfo[i].type == info.type)
            {
                // A matching type replaces the stored entry, so the list keeps one info per type.
                totalInfo[i] = info;
                isHave = true;
                break;
            }
        }
        if (isHave == false)
        {
            totalInfo.Add(info);

        }


        bol = true;
    }
	
    //设置显示
    public void SetQueueTimeInfo(PBQueueTimeInfo info)
    {
        QueueFreeTime();
        type = info.type;
        
        // Remaining seconds: endTime minus the server time divided by 1000.
        float delta = info.endTime - Game.GetServerTimeSeconds()/1000;
        d_delta = delta;
        AllTime = info.finalTime - info.beginTime;
        if (d_delta <= 0)
        {
            timeLab.text = "00:00";
        }
        else
        {
            timeLab.text = DateTimeExtend.ToSmartTimeFormatString((int)d_delta);
        }
        if (d_delta <= FreeTime && info.type == 1)
        {
            TitleIcon.spriteName = ZiseTitle;
        }
        else TitleIcon.spriteName = LanseTitle;
        d_delta -= Time.deltaTime;
        double interval = AllTime - d_delta;
        // Progress is the elapsed share, e.g. AllTime 100 with 25 left gives 75 / 100 = 0.75.
        queueSlider.value = (float)(interval / AllTime);

        if (type == 1)
        {
            ItemIcon.spriteName = "DL-jianzao";
        }
        else if (type == 2)
        {
            ItemIcon.spriteName = "DL-yanjiu";
        }
        else if (type == 10)
        {
            ItemIcon.spriteName = "DL-weixiu";
        }
        else if (type == 9)
        {
            ItemIcon.spriteName = "DL-zhizao_01";
        }
        else if (type == 7)
        {
            ItemIcon.spriteName = "DL-zhanliejian";
        }
        else if (type == 11)
        {
            ItemIcon.spriteName = "DL-xunyangjan";
        }
        else if (type == 12)
        {
            ItemIcon.spriteName = "DL-quzhujian";
        }


    }
	

    void Update()
    {
        if (bol)
        {
			if (d_delta > 0) {
				d_delta -= Time.deltaTime;
				timeLab.text = DateTimeExtend.ToSmartTimeFormatString ((int)d_delta);
				if (d_delta <= 0) {
					d_delta = 0;
					bol = false;
					gameObject.SetActive (false);
				}
			}

			if(totalInfo.Count == 0){
				gameObject.SetActive(false);
			}else if(totalInfo.Count == 1){
				// A single entry is redrawn every frame, which recomputes d_delta from the server
				// time.
				SetQueueTimeInfo(totalInfo[0]);
			}else if(totalInfo.Count >= 2 && Time.realtimeSinceStartup > nextChangeTime){
				nextChangeTime = Time.realtimeSinceStartup + DelayChangeTime;
				if(index < 1){
					SetQueueTimeInfo(totalInfo[index]);
					index++;
				}else{
					SetQueueTimeInfo(totalInfo[index]);
					index = 0;
				}
			}
        }
    }
}
