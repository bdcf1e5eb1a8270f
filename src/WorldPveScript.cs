/*
 * Drives the world-map display of a pirate attack on a player and the messages that advance it.
 * PirateAnimationData takes a server S2CPirate record, computes from the server clock how many
 * seconds remain in its current type, and draws a red line plus a moving unit between origin and
 * target; its Update must be called every frame to count down and, when the time runs out, to
 * report the next type to the server. Type 1 moves toward the target, type 2 stays there, type 3
 * moves back; reporting 4 sets the type to 0. PirateDetailUI fills a detail panel from a
 * PirateData table row.
 */
using UnityEngine;
using System;
using net_pb;

/// <summary>
/// 海盗数据
/// </summary>
public class PirateData
{
	public int PointX;
	public int PointY;
	public short Level;
	public short num;
	public int DayTime;
	public int StrongholdLevel;
}


/// <summary>
/// 飞机动画数据，用来控制海盗飞机去某个玩家处发动进攻
/// 发动进攻后飞机停留然后退出
/// </summary>
public class PirateAnimationData
{
    /// <summary>
    /// Server record the animation is built from; SetLine, SetAnimation and the outgoing messages
    /// read its origin, target and times.
    /// </summary>
    public S2CPirate PVEInfo;

    //飞机移动轨迹的动画
    private GameObject moveLineAnimation;
    //飞机动画
    private GameObject moveArmAnimation;

    /// <summary>
    /// Seconds spent at the target; added into the type 2 and type 3 countdowns and subtracted from
    /// the type 3 progress.
    /// </summary>
    private float AttactTime = 3.0f;
    //移动轨迹百分比
    private float per;
    
    /// <summary>
    /// 1, 2 or 3 while running and 0 once finished; it starts as the server type and is advanced
    /// locally by Update.
    /// </summary>
    private int Type;   //当前的状态
    private float CountDown;    //倒计时
    private int PointX;
    private int PointY;
    private int PointLevel;
    private int Pointnum;
    /// <summary>
    /// When set, Update waits for AttactCountDown to reach 0 and then draws the line.
    /// </summary>
    private bool StartAttactCountDown;
    private float AttactCountDown;
    /// <summary>
    /// Set once the expired countdown has been handled; InitPVEAnimationData clears it, so each new
    /// record allows one more advance.
    /// </summary>
    private bool HaveSent;
    //攻击方开始倒计时发送请求 根据被攻击方的OK信息
    private bool StartSendForType1;
    /// <summary>
    /// Delay before the type 2 message is sent; set to 2 seconds only in InitPVEAnimationData.
    /// </summary>
    private float Type1CountDown;
    float Angle;

    /// <summary>
    /// 飞机到达目标点后降落的倒计时
    /// </summary>
    /// <param name="info"></param>
    public void InitPVEAnimationData(S2CPirate info)
    {
        Type1CountDown = 2.0f;
        GameDebug.Log("处理海盗攻击我的动画 " + info.type, "MyDebug=");
        PVEInfo = info;
        Type = PVEInfo.type;
        PointX = info.origin.x;
        PointY = info.origin.y;
        PointLevel = info.level;
        Pointnum = info.num;        
        AttactCountDown = 0;
        HaveSent = false;
        StartAttactCountDown = false;
        // With t as server milliseconds divided by 1000: type 1 runs until endTime; type 2 until
        // endTime plus AttactTime, e.g. endTime 100, t 101 gives 3 - 1 = 2; type 3 until endTime +
        // AttactTime + the flight length, e.g. start 60, end 100, t 110 gives 100 + 3 + 40 - 110 =
        // 33. Other types leave CountDown as it was.
        if (Type == 1)
        {
            CountDown = info.endTime - (Game.GetServerTimeSeconds() / 1000);
        }
        else if (Type == 2)
        {
            CountDown = AttactTime - ((Game.GetServerTimeSeconds() / 1000) - info.endTime);
        }
        else if (Type == 3)
        {
            CountDown = info.endTime + AttactTime + (info.endTime - info.startTime) - (Game.GetServerTimeSeconds() / 1000);
        }
        GameDebug.Log("倒计时为：" + CountDown + " info.endTime " + info.endTime + " Start:" + info.startTime + " Time " + (Game.GetServerTimeSeconds() / 1000), "MyDebug=");
        // Records with level 0 are not saved to the pirate manager.
        if (PVEInfo.level != 0)
        {
            Game.PirateMgr.SavePirateInfo(PointX, PointY, PVEInfo.level, PVEInfo.num);
        }
        if (Type == 3 && AttactCountDown != 0)
        {
            StartAttactCountDown = true;
        }
        else
        {
            SetLine();
        }
    }

    public float GetCountDown()
    {
        return CountDown;
    }

    public int GetType()
    {
        return Type;
    }
    /// <summary>
    /// 独立于动画，处理倒计时和发送请求
    /// </summary>
    public void Update()
    {
        // A finished sequence (type 0) does nothing more.
        if (Type == 0) return;
        if (StartAttactCountDown)
        {
            if (AttactCountDown > 0)
            {
                AttactCountDown -= RealTime.deltaTime;
            }
            else
            {
                SetLine();
                StartAttactCountDown = false;
            }
        }
        if (CountDown > 0)
        {
            CountDown -= RealTime.deltaTime;
        }
        else
        {
            // When the countdown runs out the type advances once; HaveSent blocks repeats on later
            // frames. Types 3 and 4 are reported at once, type 2 after the Type1CountDown delay,
            // and after reporting 4 the type becomes 0.
            if (!HaveSent)
            {              
                //发送消息              
                Type++;
                if (Type > 4)
                {
                    return;
                }
                if (Type != 2)
                {
                    GameSendMsg.C2SPointAndType(PointX, PointY, PVEInfo.targe.x, PVEInfo.targe.y, PVEInfo.startTime, ExlField_PirateRnd.GetAttackLevel(), Pointnum, Type);
                }
                else
                {
                    StartSendForType1 = true;
                }
                if (Type == 4)
                {
                    Type = 0;
                }
                HaveSent = true;
            }
        }
        // Counts the type 2 delay down with real frame time and sends once when it ends.
        if (StartSendForType1)
        {
            if (Type1CountDown > 0)
            {
                Type1CountDown -= RealTime.deltaTime;            
            }
            else
            {
                StartSendForType1 = false;
                SendMsgForType1();
            }
        }
    }

    /// <summary>
    ///  发送消息延时功能
    /// </summary>
    void SendMsgForType1()
    {
        GameDebug.Log("延时发送消息！", "MyDebug=");
        // Sends the current Type, which is still 2 unless a new record changed it during the
        // delay.
        GameSendMsg.C2SPointAndType(PointX, PointY, PVEInfo.targe.x, PVEInfo.targe.y, PVEInfo.startTime, ExlField_PirateRnd.GetAttackLevel(), Pointnum, Type);
    }


    /// <summary>
    /// 处理各种状态的动画
    /// </summary>
    public void SetLine()
    {
        if (moveLineAnimation != null)
        {
            // Hidden first so the line stays hidden when a guard below returns early.
            moveLineAnimation.SetActive(false); // 先移除 轨迹
        }
        if (PVEInfo == null)
        {
            return;
        }
        if (Game.PirateMgr.LineParent == null)
        {
            return;
        }
        // A finished sequence or a type 4 record destroys both objects and draws nothing.
        if (Type == 0 || PVEInfo.type == 4)
        {
            if (moveLineAnimation != null)
            {
                GameObject.Destroy(moveLineAnimation);
            }
            if (moveArmAnimation != null)
            {
                GameObject.Destroy(moveArmAnimation);
            }
            return;
        }
        WorldUnit position1 = null;
        WorldUnit position2 = null;
        // Types 1 and 2 run from origin to target, type 3 from target back to origin; the target
        // end is raised 64 pixels in each case.
        if (PVEInfo.type == 1)
        {
            position1 = World.TransformLandToPixel(PointX, PointY);
            position2 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);
            position2.y += 64;
        }
        else if (PVEInfo.type == 2)
        {
            position1 = World.TransformLandToPixel(PointX, PointY);
            position2 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);
            position2.y += 64;
        }
        else if (PVEInfo.type == 3)
        {
            position2 = World.TransformLandToPixel(PointX, PointY);
            position1 = World.TransformLandToPixel(PVEInfo.targe.x, PVEInfo.targe.y);
            position1.y += 64;
        }
        Vector3 start = new Vector3(position1.x, position1.y, -200);
        Vector3 end = new Vector3(position2.x, position2.y, -200);

        // Degrees from the +x axis in the range 0 to 360, used for both the line rotation and the
        // unit's facing.
        Angle = GetAngle(start, end);
        if (moveLineAnimation == null)
        {
            moveLineAnimation = NGUITools.AddChild(Game.PirateMgr.LineParent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/Animation/LineAniPrefab"));
        } 
        if (moveLineAnimation != null)
        {
            moveLineAnimation.SetActive(true);
        }
        // The line sprite is stretched to the pixel distance, rotated by the angle and placed at
        // the start, so it reaches the end point.
        float dis = World.GetDistance(position1.x, position1.y, position2.x, position2.y);
        moveLineAnimation.GetComponent<UISprite>().width = (int)dis;
        moveLineAnimation.transform.localEulerAngles = new Vector3(0f, 0f, Angle);
        moveLineAnimation.transform.localPosition = start;
        moveLineAnimation.GetComponent<UISprite>().color = new Color(223f / 255f, 16f / 255f, 0f, 1f);
        SetAnimation(Angle, position1, position2);
    }

    /// <summary>
    /// 设置动画方向
    /// </summary>
    /// <param name="angle"></param>
    /// <param name="start"></param>
    /// <param name="end"></param>
    void SetAnimation(float angle, WorldUnit start, WorldUnit end)
    {
		GameDebug.Log ("设置动画", "MyDebug=");
        bool dir = ExlField_Direction.GetRotation(angle);
        string str = GetAnimationRes(angle);
        if (moveArmAnimation != null)
        {
			// Destroyed immediately rather than at frame end, so the old and new unit never exist
			// together.
			GameObject.DestroyImmediate (moveArmAnimation);
            moveArmAnimation = null;
        }
		if (Game.PirateMgr.AnimationParent == null)
        {
            return;
        }
        moveArmAnimation = NGUITools.AddChild(Game.PirateMgr.AnimationParent, (GameObject)GameAssetCache.LoadPrefab(str));
		// per is the share of the route already covered: type 1 is (t - start) / (end - start),
		// e.g. start 100, end 140, t 110 gives 0.25; type 2 is 1, already at the target; type 3
		// first removes endTime and the AttactTime stay, e.g. t 115 gives (15 - 3) / 40 = 0.3.
		if (Type == 1)
        {
            per = (float)(Game.GetServerTimeSeconds() / 1000 - PVEInfo.startTime) / (PVEInfo.endTime - PVEInfo.startTime);
        }
        else if (Type == 2)
        {
            per = 1f;
        }
        else if (Type == 3)
        {
            per = ((float)(Game.GetServerTimeSeconds() / 1000 - PVEInfo.endTime) - AttactTime)/ (PVEInfo.endTime - PVEInfo.startTime);
        }
		GameDebug.Log ("当前进度" + per + "\n当前时间：" + (Game.GetServerTimeSeconds() / 1000) + "\n开始时间：" + PVEInfo.startTime + "\n结束时间：" + PVEInfo.endTime, "MyDebug=");
        float x = (end.x - start.x) * per + start.x;
        float y = (end.y - start.y) * per + start.y;
        if (moveArmAnimation != null)
        {
            TweenPosition tween = moveArmAnimation.GetComponent<TweenPosition>();
            WorldUnit startUnit = World.TransfromPixelToUnit(start.x, start.y);
            WorldUnit endUnit = World.TransfromPixelToUnit(end.x, end.y);
            // Depth is y/10 plus x/100 of the world unit, negated for z and interpolated by per
            // like x and y.
            float startZ = startUnit.y / 10.0f + 0.01f * startUnit.x;
            float endZ = endUnit.y / 10.0f + 0.01f * endUnit.x;
            float curZ = (endZ - startZ) * per + startZ;
            tween.from = new Vector3(x, y, -curZ);
            tween.to = new Vector3(end.x, end.y, -endZ);
            // The tween runs from the current point to the end over the remaining countdown
            // seconds.
            tween.duration = CountDown;
            tween.ResetToBeginning();
            WorldMarchItem march = moveArmAnimation.GetComponent<WorldMarchItem>();
            if (march != null)
            {
                float littleAngle = WorldMarchMgr.GetLittleAngle(Angle);
                march.InitPVEAnimation(PVEInfo, dir, Angle, littleAngle);
                // For types 1 and 2 the battle animation starts when the tween finishes, or at
                // once when per is already 1 or more.
                if (PVEInfo.type <= 2)
                {
                    if (per < 1)
                    {
                        tween.callWhenFinished = "SetBattleAnimationForPVE";
                        tween.eventReceiver = moveArmAnimation;
                    }
                    else
                    {
                        march.SetBattleAnimationForPVE();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取动画资源
    /// </summary>
    /// <param name="angle"></param>
    /// <returns></returns>
    string GetAnimationRes(float angle)
    {
        string str = string.Empty;
        // Both branches pick the same resource: pirate ID Pointnum * 21 + PointLevel (e.g. num 2,
        // level 5 gives 47) maps to a CV ID whose Xingjun animation for the angle is loaded; any
        // other type returns the empty string.
        if (PVEInfo.type == 3 || PVEInfo.type == 1)
        {
            int cvId = ExlField_PirateData.GetCVIdByPirateId(Pointnum * 21 + PointLevel);
            str = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, cvId);
        }
        else if (PVEInfo.type == 2)
        {
			int cvId = ExlField_PirateData.GetCVIdByPirateId(Pointnum * 21 + PointLevel);
			str = ExlField_Direction.GetAnimationRes(angle, WorldAnimationEnum.Xingjun, cvId);
        }
        return str;
    }

    float GetAngle(Vector3 position1, Vector3 position2)
    {
        Vector3 fromPostionToDestination = position2 - position1;
        Vector3 verticalVector = new Vector3(1, 0, 0);
        // Vector3.Angle gives 0 to 180 degrees from +x; a downward direction becomes 360 minus
        // that, so (0,-1) gives 270 and (0,1) gives 90.
        float angle = Vector3.Angle(fromPostionToDestination, verticalVector);
        if (fromPostionToDestination.y < 0)
        {
            angle = 360 - angle;
        }
        return angle;
    }
}

////////潜艇详情
public class PirateDetailUI : ComponentBase
{	
	public UILabel ACName;
	public UISlider  ACBlood;
	public UILabel BloodLabel;         ////血量

	public DockSelectACPlaneList[] Planes;
	public DockFormationShip[] Ships;
	
	public void InitPirateDetailUI (ExlRow line)
	{
		// The command value becomes the ship count of every occupied slot below.
		int ACCommond = (int)line.GetRowField (ExlField_PirateData.CV_Command);
		SetACDetail ((int)line.GetRowField (ExlField_PirateData.CV_LV), (int)line.GetRowField (ExlField_PirateData.CV_ID),ACCommond);
		BloodLabel.text = ((int)line.GetRowField (ExlField_PirateData.CV_HP)).ToQianFenHaoString ();
		// The three plane slots read the first three Cell columns, each with its own level column.
		Planes[0].InitPlaneInPirate((int)line.GetRowField (ExlField_PirateData.Cell[0]),(int)line.GetRowField (ExlField_PirateData.Level1));
		Planes[1].InitPlaneInPirate((int)line.GetRowField (ExlField_PirateData.Cell[1]),(int)line.GetRowField (ExlField_PirateData.Level2));
		Planes[2].InitPlaneInPirate((int)line.GetRowField (ExlField_PirateData.Cell[2]),(int)line.GetRowField (ExlField_PirateData.Level3));
		for (int i = 0; i < Ships.Length; i++)
		{
			// Each ship reads the Cell column for its 1-based GridID; -1 there marks an empty
			// slot, shown with count 0.
			Ships[i].ShipId=(int)line.GetRowField (ExlField_PirateData.Cell[Ships[i].GridID-1]);
			if(Ships[i].ShipId==-1)
			{
				Ships[i].ShipNum =0;
			}
			else
			{
				Ships[i].ShipNum =ACCommond;
			}
			Ships[i].InitWarShipDetail(true);
		}
	}
	
	private void SetACDetail(int level, int ACID,int Commond) 
	{		
		ExlRow tempRow = ExlDataMgr.CVData.GetRowById(ACID);
		// The name is the translated CV name, a text label and the level; the health slider below
		// is always set to full.
		ACName.text = ExlDataMgr.GetTranslation (tempRow.GetRowField (ExlField_CVData.CVName).ToString()) +" "+ ExlDataMgr.GetText(2000051) + level;
        ACName.color = Game.DockMgr.GetQualityColor((int)tempRow.GetRowField(ExlField_CVData.CVQuality));
		int Quity =(int)tempRow.GetRowField(ExlField_CVData.CVQuality);
		ACBlood.value =1;
	}
	
	public void Close()
	{
        WorldUIMain.Instance.CloseWindowsBase();
	}
}
