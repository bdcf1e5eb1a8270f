/*
 * Drives one queue-timer row: a countdown label, a progress slider, a name label and an action
 * button whose look and click behavior depend on the queue's state. QueueTimeInfo stores a
 * PBQueueTimeInfo, computes the remaining time (d_delta) and the total span (AllTime), builds two
 * display strings with SetQueueTimeShowInfo and restyles the row through InitInfo.
 * InitQueueTimeBottomUI and the server-time event both reach it. Update then counts d_delta down
 * each frame, refreshes the slider and button state, swaps the name label between the two strings
 * every 3 seconds, and sends a completion message once the countdown reaches zero. Event handlers
 * are attached in OnEnable and detached in OnDisable.
 */
using UnityEngine;


public class CommQueueTime : MonoBehaviour
{
	
	private GameObject thisgame;

	public UISlider queueSlider;

	public UILabel labName;

	public UILabel timeLab;

	public UISprite sliderForeg;

	public UISprite sliderBack;

	public UISprite sliderThumb;

	public UIButton timeListBtn;
	public UILabel timeListBtnLab;
	public UISprite timeListBtnSpr;


	//队列
	int type;

	//需要追踪建筑信息Index
	int index;

	//建筑等级值
	net_pb.PBStrings args;

	//帮助状态
	int IsHelp;

	/// <summary>
	/// True while a non-null queue is loaded and counting down, and Update does nothing while it is
	/// false. It is cleared when the countdown hits zero, so the completion message is sent once.
	/// </summary>
	bool bol = false;

	/// <summary>
	/// Total queue span (finalTime minus beginTime), in the same units as the queue timestamps,
	/// used as the slider's denominator.
	/// </summary>
	int AllTime;

	//加速状态
	int QueueTState;

	//Table显示文字
	string ChangShowInfoOne;
	/// <summary>
	/// _LableShowInfoTwo and _LableShowInfoOne are the two name-label texts that Update alternates
	/// between, and SetQueueTimeShowInfo fills both.
	/// </summary>
	string _LableShowInfoTwo;
	//table发送文字
	string ChangShowInfo;
	string _LableShowInfoOne;

	/// <summary>
	/// Remaining time, computed as endTime minus the server clock divided by 1000, then lowered by
	/// Time.deltaTime every frame. For example, endTime 1000 with a server clock of 940000 gives
	/// 60.
	/// </summary>
	double d_delta;
	//界面T频率
	float TICKT_TIME = 3;

	/// <summary>
	/// Threshold, in d_delta's units, below which a building queue switches to state 2. It defaults
	/// to 30 and is replaced by the VIP limit in QueueFreeTime and BuildingUpdate.
	/// </summary>
	int FreeTime = 30;
	//文字切换
	bool changebol = false;
	/// <summary>
	/// Starts as an empty message rather than null, so the d_delta and AllTime computation in
	/// OnEnable runs on first enable. QueueTimeInfo may later set it to null.
	/// </summary>
	net_pb.PBQueueTimeInfo TimeInfo = new net_pb.PBQueueTimeInfo ();

	void Awake () {
		
	}
	/// <summary>
	/// Because Update does not run while the row is disabled, d_delta is recomputed here from the
	/// server clock so a re-enabled row resumes at the correct remaining time.
	/// </summary>
	void OnEnable(){
		Game.Instance.ServerTimeUpdateEvt += InitQueueTime;
		//监听VIP 改变队列时间
		Game.Instance.VIPLevel += QueueFreeTime;
		Game.Instance.MainCityDataEvt += BuildingUpdate;

		if (TimeInfo!=null) {
			d_delta =TimeInfo.endTime-Game.GetServerTimeSeconds()/1000;
			AllTime=TimeInfo.finalTime-TimeInfo.beginTime;
		}	
		Game.Instance.ChangeLanguageEvt += SetQueueTimeShowInfo;
		SetQueueTimeShowInfo();
	}

	/// <summary>
	/// Every handler added in OnEnable is removed here, so Game.Instance stops calling into a
	/// disabled or destroyed row.
	/// </summary>
	void OnDisable(){
		Game.Instance.ServerTimeUpdateEvt -= InitQueueTime;
		Game.Instance.MainCityDataEvt -= BuildingUpdate;
		Game.Instance.VIPLevel -= QueueFreeTime;

		Game.Instance.ChangeLanguageEvt -= SetQueueTimeShowInfo;


	}


	/// <summary>
	/// Reloads the current TimeInfo on each server-time update, which re-derives d_delta against
	/// the new clock.
	/// </summary>
	void InitQueueTime(){

		QueueTimeInfo(TimeInfo);
	}
	void AllianceJoinOrCreat(){
		QueueTimeStateInit ();
	}
	void AllianceDisMiss(){
		QueueTimeStateInit ();
	}
	void QueueFreeTime(){
		FreeTime=Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);
	}
	void BuildingUpdate(){
		FreeTime=Game.VIPMgr.GetVIPLimit(VIPEnum.FREE_TIME);

	}
	//当队列管理器发送队列完成时的事件
	void QueueTimeFinish(QueueTimeType qType){

		if (type==(int)qType) {
		}
	}

	//当队列管理器更新队列时的事件
	void QueueListUpdate(net_pb.PBQueueTimeInfo qInfo){
		QueueTimeInfo (qInfo);
	}
	//当飞机升级完成时发送
	public void QetueListUpdateFly(int FlyType){

		// Switches the row to the given queue type and re-evaluates the button state without
		// reloading TimeInfo.
		type = FlyType;
		QueueTimeStateInit ();
	}

	//点击暂停按钮触发确认弹窗
	void ClickStopBtn(){
			// The confirm text differs when the queue's type is 9. On confirmation, Queuetimeover
			// sends the delete request for the current TimeInfo.
			MessageCase mes = new MessageCase();
			if (TimeInfo.type == 9){
				 mes.Show(ExlDataMgr.GetText(6037), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
			} else {
				 mes.Show(ExlDataMgr.GetText(6038), WorldUIMain.Instance.CenterCityUI, Queuetimeover, null, null, null);
			}
	}

	void Queuetimeover(System.Object obj)
	{
		GameSendMsg.C2SQueueTimeDelete (TimeInfo);
	}
		
	//点击队列加速按钮触发
	void ClickQueueSpeedUp(){

		//加速按钮点击触发
		if (QueueTState==1) {
			//打开加速界面
			ComponentBase speedBase = WorldUIMain.Instance.OpenUIWindowBase ("Prefabs/QueueTimePrefab/QueueTimeSpeedUp");
			// ClickQueueSpeedUp dispatches on QueueTState as set by QueueTimeStateInit. If the
			// speed-up window cannot be opened, nothing further happens.
			if (speedBase == null) {
				return;
			}
			// For queue type 1, the window also receives args.values[3] parsed as an int, and
			// other types pass -1.
			if (TimeInfo.type==1) {
				((QueueTimeSpeedUp)speedBase).InitQueueSpeedUp(type, index,int.Parse( TimeInfo.args.values[3]));
			} else {
				((QueueTimeSpeedUp)speedBase).InitQueueSpeedUp(type, index,-1);
			}

		    
		} else if (QueueTState==4){
			// The plane flag is reset only when a QueueTimeUI instance exists, but the plane
			// request is sent either way.
			if (QueueTimeUI.Instance!= null ) {
				QueueTimeUI.Instance.CityTimeBT.cityTimeInfoControl.IsGetFly = false;
				QueueTimeUI.Instance.CityTimeBT.cityTimeInfoControl.SetFlyStrct();
			}
			GameSendMsg.C2SGetPlane();
			
		} 
		//加联盟
		else if (QueueTState==3) {
			// A type 1 queue with args sends args.values[0] as the extra argument, and all others
			// send "0". The state-2 branch and the completion message in Update follow the same
			// rule.
			if (TimeInfo.args!=null&&TimeInfo.type==1) {
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState,type,index,0,TimeInfo.args.values[0],1);
			} else {
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState,type,index,0,"0",1);
			}
			Singleton<MessageTotalMgr>.Instance.PushMessage((int)MessageTotalID.OPEN_UI_MESSAGE_WORLD_TIP,false);
		
		} 
		//自己加速
		else if (QueueTState==2) {
			if (TimeInfo.args!=null&&TimeInfo.type==1) {
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState,type,index,0,TimeInfo.args.values[0],1);
			} else {
				GameSendMsg.C2SQueueTimeSpeedUp(QueueTState,type,index,0,"0",1);
			}
			
		}


	}


	//初始化最下面的显示界面
	public void InitQueueTimeBottomUI(QueueTimeType queuetype){
		// Shows the row for the first queue in QueueTimeList whose type matches and loads that
		// queue. If none matches, the row is hidden.
		foreach (net_pb.PBQueueTimeInfo  info  in Game.QueTimeMgr.QueueTimeList) {
			if (info.type==(int)queuetype) {
				gameObject.SetActive(true);
				QueueTimeInfo(info);
				return;
			}
		}
		Close ();
	}
	public void Close(){
		gameObject.SetActive (false);
	}

	public void QueueTimeInfo(net_pb.PBQueueTimeInfo info,int ags=0){
		// FreeTime is refreshed first so that the QueueTimeStateInit call inside InitInfo compares
		// d_delta against the current VIP threshold.
		QueueFreeTime ();
		TimeInfo=info;
		if (TimeInfo != null) {

			//设置队列类型
			type = info.type;

			index = info.index;
			args =info.args;
			IsHelp=info.is_helped;
			//时间差值
			d_delta =info.endTime-Game.GetServerTimeSeconds()/1000;
			AllTime=info.finalTime-info.beginTime;
			// The display strings must exist before InitInfo, which copies _LableShowInfoOne into
			// the label.
			SetQueueTimeShowInfo();
			InitInfo();
			
			bol = true;
		} else {
			bol = false;
			
			// With no queue, the previous type and d_delta are kept, and only the daily-quest type
			// gets the idle layout.
			QueueTimeStateInit ();
		}
	}
	void InitShowInfo(){
		// Uses the same per-type colouring as InitInfo but shows the second text. Queue types
		// other than these three keep their current label colour.
		Color color = new Color ();

		if (type==(int)QueueTimeType.SPORTS_QUEUE) {
			color.r = 234f/255f;
			color.g = 79/255f;
			color.b = 72/255f;
			color.a = 1f;
			labName.color = color;
		} else if(type==(int)QueueTimeType.WEAPON_QUEUE){
			color.r = 83/255f;
			color.g = 201/255f;
			color.b = 88/255f;
			color.a = 1f;
			labName.color = color;
		} else if(type==(int)QueueTimeType.ARMOR_QUEUE){
			color.r = 226f/255f;
			color.g = 194/255f;
			color.b = 97/255f;
			color.a = 1f;
			labName.color = color;
		}
		labName.text=_LableShowInfoTwo;
	}



	//建筑队列时候的初始化信息

	void InitInfo(){

		// The button state is refreshed before the label is recoloured and given the first text.
		QueueTimeStateInit ();

		Color color = new Color ();

		if (type==(int)QueueTimeType.SPORTS_QUEUE) {
			color.r = 234f/255f;
			color.g = 79/255f;
			color.b = 72/255f;
			color.a = 1f;
			labName.color = color;
		} else if(type==(int)QueueTimeType.WEAPON_QUEUE){
			color.r = 83/255f;
			color.g = 201/255f;
			color.b = 88/255f;
			color.a = 1f;
			labName.color = color;
		} else if(type==(int)QueueTimeType.ARMOR_QUEUE){
			color.r = 226f/255f;
			color.g = 194/255f;
			color.b = 97/255f;
			color.a = 1f;
			labName.color = color;
		}


		labName.text=_LableShowInfoOne;



	}
	//队列时间显示面板状态
	void QueueTimeStateInit(){

		// States are checked in order. No queue on the daily-quest type gives 4, and a building
		// queue with d_delta below FreeTime gives 2. Otherwise the state is 3 when help is
		// supported, not yet given and the alliance state is set, and 1 in every other case. For
		// example, a building queue with 20 left and FreeTime 30 becomes state 2.
		if (TimeInfo==null && type==(int)QueueTimeType.DAILY_QUREST_QUEUE) {
			// An opt of 2 leaves the button label as it was.
			if (Game.Instance.ClientRoleInfo.planeInfo.opt==1) {
				timeListBtnLab.text=ExlDataMgr.GetText(6030);
				timeListBtnLab.color=new Color(1,1,1,1);
			}else if(Game.Instance.ClientRoleInfo.planeInfo.opt==2){
				
			}else if(Game.Instance.ClientRoleInfo.planeInfo.opt==3){
				timeListBtnLab.text=ExlDataMgr.GetText(6031);
				timeListBtnLab.color=new Color(1,1,1,1);
			}
			// The idle layout shows a full bar and zero time.
			timeLab.text = "00:00:00";
			labName.text=ExlDataMgr.GetText(6032);
			queueSlider.value = 1;
			timeListBtn.normalSprite = "DL-ANhuang";
			timeListBtn.hoverSprite = "DL-ANhuang";
			timeListBtn.pressedSprite = "DL-ANhuang";
			timeListBtn.disabledSprite = "DL-ANhuang";
			sliderForeg.spriteName = "TY-duilie_huangsejindu";
			QueueTState=4;
		}else if (d_delta < FreeTime&&type==(int)QueueTimeType.BUILDING_QUEUE){
			QueueTState=2;
			//加速按钮状态
			timeListBtnLab.text=ExlDataMgr.GetText(6033);
			timeListBtnLab.color=new Color(1,1,1,1);
			timeListBtn.normalSprite = "DL-ANzi";
			timeListBtn.hoverSprite = "DL-ANzi";
			timeListBtn.pressedSprite = "DL-ANzi_01";
			timeListBtnSpr.spriteName = "DL-ANzi";
			sliderForeg.spriteName = "JD-jindutiao_zi";
		}
		else{

			//秒加联盟状态判断
			int  i=ExlField_SlotsType.GetSlotsSupportHelp(type);

			// Only a support value of exactly 1 counts.
			if(i==1 && IsHelp==0 && Game.AlliancesMgr.AllianceState){
				//可以加联盟
				QueueTState=3;
				//加速按钮状态
				timeListBtnLab.text=ExlDataMgr.GetText(6034);
				timeListBtnLab.color=new Color(1,1,1,1);
				sliderForeg.spriteName = "TY-duilie_lansejindu_01";
				timeListBtn.normalSprite = "DL-ANlv";
				timeListBtn.hoverSprite = "DL-ANlv";
				timeListBtn.pressedSprite = "DL-ANlv_01";
				timeListBtnSpr.spriteName = "DL-ANlv";
				sliderForeg.spriteName = "TY-duilie_lansejindu_01";
			}else{
				//只能自己加速
				QueueTState=1;
				//加速按钮状态
				timeListBtnLab.text=ExlDataMgr.GetText(6035);
				timeListBtnLab.color=new Color(1,1,1,1);
				sliderForeg.spriteName = "TY-duilie_lansejindu_01";

				timeListBtn.normalSprite = "DL-ANlan";
				timeListBtn.hoverSprite = "DL-ANlan";
				timeListBtn.pressedSprite = "DL-ANlan_01";
				timeListBtnSpr.spriteName = "DL-ANlan";
				sliderForeg.spriteName = "TY-duilie_lansejindu_01";
			}
		}
	}

	// Update is called once per frame
	void Update () {


	

		// The label shows the remaining time before it is decremented, and the slider shows
		// elapsed over total. For example, AllTime 100 with d_delta 25 gives 0.75.
		if (bol) {


			timeLab.text=DateTimeExtend.ToSmartTimeFormatString((int)d_delta);

			d_delta-=Time.deltaTime;
			double a = AllTime-d_delta;
			queueSlider.value=(float)(a/AllTime);


			if (d_delta<=0) {

				//队列时间为0 发送完成通知
				d_delta=0.1f;
				bol=false;
				if(TimeInfo.type==1 && TimeInfo.args!=null){
					// The client's current UTC ticks are sent along with the type and index.
					GameSendMsg.C2SQueueTimeOver(type,index,System.DateTime.UtcNow.Ticks,TimeInfo.args.values[0]);
				}else{
					GameSendMsg.C2SQueueTimeOver(type,index,System.DateTime.UtcNow.Ticks,"0");
				}

			
					
			}
			// The button state is recomputed every frame, so a building queue switches to state 2
			// as soon as d_delta drops below FreeTime.
			QueueTimeStateInit();
			// TICKT_TIME counts 3 seconds between label swaps, and changebol picks which text is
			// shown next.
			TICKT_TIME -= Time.deltaTime;
			if(TICKT_TIME<=0){
				if(changebol){
					InitShowInfo();
					TICKT_TIME =3;
					changebol=false;
				}else{
					InitInfo();
					TICKT_TIME=3;
					changebol=true;
				}
			
			}
		}
				
	}

	void SetQueueTimeShowInfo(){
		ExlRow row = null;
		// GetSlotsShowType is split on '&' into per-subtype texts, and ChangShowInfo is a format
		// string filled with a translated table name plus a value from args. Branches that find no
		// row leave the previous strings in place.
		string[] strr = ExlField_SlotsType.GetSlotsShowType (type).Split('&');
		ChangShowInfo=ExlField_SlotsType.GetSlotsShowInfo(type);
		string _str = null;
		if(type==1){
			// For type 1, args.values[1] is the building row id and values[2] fills the second
			// format slot.
			if(TimeInfo!=null) row = ExlDataMgr.Building.GetRowById(int.Parse(TimeInfo.args.values[1]));
			if(strr!=null && row!=null){
				_LableShowInfoOne=strr[0];
				_LableShowInfoTwo=string.Format(ChangShowInfo,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Building.BuildingName).ToString()),TimeInfo.args.values[2].ToString());
			}
		}else if(type==(int)QueueTimeType.SPORTS_QUEUE || type==(int)QueueTimeType.WEAPON_QUEUE || type==(int)QueueTimeType.ARMOR_QUEUE){
			if(strr!=null){
				// args.values[0] picks the sub-type, which indexes strr, and values[1] is the row
				// id.
				if(int.Parse(TimeInfo.args.values[0])==1){
					row=ExlDataMgr.Unlock.GetRowById(int.Parse(TimeInfo.args.values[1]));
					_str=strr[0];
					_LableShowInfoTwo=ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Unlock.UnlockName).ToString());
				}else if(int.Parse(TimeInfo.args.values[0])==2){
					row=ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
					_str=strr[1];
					_LableShowInfoTwo=string.Format(ChangShowInfo,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Ship.ShipName).ToString()),TimeInfo.args.values[2]);
				}else if(int.Parse(TimeInfo.args.values[0])==3){
					// Sub-type 3 formats with the ship row named by args.values[1].
					row=ExlDataMgr.Ship.GetRowById(int.Parse(TimeInfo.args.values[1]));
					_str=strr[2];
					_LableShowInfoTwo=string.Format(ChangShowInfo,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Ship.ShipName).ToString()),TimeInfo.args.values[2]);
				}
				// If values[0] is not 1, 2 or 3, _str stays null and so does this text.
				_LableShowInfoOne=_str;
			}
		}else if(type==(int)QueueTimeType.PLANE_REPAIR_QUEUE){
			// The plane name is resolved first. Sub-type 1 maps a build row to its plane id,
			// sub-type 3 uses the plane id directly, and sub-type 2 leaves the name empty.
			string _LablePlaneName=string.Empty;
			if(int.Parse(TimeInfo.args.values[0])==1){
				row=ExlDataMgr.AirPlaneMake.GetRowById(int.Parse(TimeInfo.args.values[1]));
				if(row!=null){
					int planeid = (int)row.GetRowField(ExlField_AirPlaneMake.MakePlaneID);
					ExlRow _rowplane=ExlDataMgr.AirPlane.GetRowById(planeid);
					if(_rowplane!=null){
						_LablePlaneName=ExlDataMgr.GetTranslation(_rowplane.GetRowField(ExlField_AirPlane.PlaneName).ToString());
					}
				}
				
			}else if(int.Parse(TimeInfo.args.values[0])==2){
			}else if(int.Parse(TimeInfo.args.values[0])==3){
				row=ExlDataMgr.AirPlane.GetRowById(int.Parse(TimeInfo.args.values[1]));
				if(row!=null){
					_LablePlaneName=ExlDataMgr.GetTranslation(row.GetRowField(ExlField_AirPlane.PlaneName).ToString());
				}
			}
			if(strr!=null){
				if(int.Parse(TimeInfo.args.values[0])==1){
					_str=strr[0];
					_LableShowInfoTwo=_LablePlaneName;
				}else if(int.Parse(TimeInfo.args.values[0])==2){
					_str=strr[1];
					_LableShowInfoTwo=_LablePlaneName;
				}else if(int.Parse(TimeInfo.args.values[0])==3){
					_str=strr[2];
					// Only sub-type 3 wraps the plane name in the format string.
					_LableShowInfoTwo=string.Format(ChangShowInfo,_LablePlaneName);
				}
				_LableShowInfoOne=_str;
			}
		}else if(type==(int)QueueTimeType.SHIP_PRODUCT_QUEUE){
			_str=strr[0];
			// The info string is used here as it is, without formatting.
			_LableShowInfoTwo=ChangShowInfo;
			_LableShowInfoOne=_str;
		}else if(type==(int)QueueTimeType.RESEARCH_QUEUE){
			// The skill row is looked up only when at least two args exist. values[0] is the skill
			// type id, and values[1] is the second format argument.
			if (TimeInfo!=null&&TimeInfo.args!=null&&TimeInfo.args.values.Count>=2){
				row = ExlDataMgr.SkillType.GetRowById(int.Parse(TimeInfo.args.values[0]));
			}
			_str=strr[0];
			if(row!=null) _LableShowInfoTwo=string.Format(ChangShowInfo,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_SkillType.SkillName).ToString()),TimeInfo.args.values[1]);
			_LableShowInfoOne=_str;
		}else if(type==(int)QueueTimeType.DAILY_QUREST_QUEUE){
			if (TimeInfo!=null&&TimeInfo.args!=null&&TimeInfo.args.values.Count>=2){
				row = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]) );
			}
			// For quest types the formatted quest name goes into the first text and the plain info
			// string into the second, the reverse of the other types.
			if(strr!=null && row!=null){
				_str=strr[0];
				_LableShowInfoTwo=ChangShowInfo;
				_LableShowInfoOne=string.Format(_str,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
			}
		}else if(type==(int)QueueTimeType.WEEKLY_QUEST_QUEUE){
			if (TimeInfo!=null&&TimeInfo.args!=null&&TimeInfo.args.values.Count>=2){
				// Follows the daily-quest branch, with values[1] as the quest row id.
				row = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]));
			}
			if(strr!=null && row!=null){
				_str=strr[0];
				_LableShowInfoTwo=ChangShowInfo;
				_LableShowInfoOne=string.Format(_str,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
			}
		}else if(type==(int)QueueTimeType.MAIN_QUEST_QUEUE){
			if (TimeInfo!=null&&TimeInfo.args!=null&&TimeInfo.args.values.Count>=2){
				// Follows the daily-quest branch, with values[1] as the quest row id.
				row = ExlDataMgr.QuestArg.GetRowById(int.Parse(TimeInfo.args.values[1]));
			}
			if(strr!=null && row!=null){
				_str=strr[0];
				_LableShowInfoTwo=ChangShowInfo;
				_LableShowInfoOne=string.Format(_str,ExlDataMgr.GetTranslation(row.GetRowField(ExlField_DailyQuestArg.Name).ToString()));
			}
		}
	}







}
