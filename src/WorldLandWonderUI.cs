/*
 * Shows the info panel for a world wonder and drives its buttons. OnEnable subscribes to four Game
 * events, and OnDisable removes the same four. Init fills the labels from an S2CWonderInfo reply
 * and rewires Btn1 and Btn2 by the wonder's state and alliance. Update then counts down to
 * rss.targetTime and asks for fresh wonder info when the countdown ends. A land change with a
 * different alliance id also asks again, and the reply comes back into Init. The button handlers
 * are found by name through UIButtonMessage.functionName.
 */
using UnityEngine;
using net_pb;
public class WorldLandWonderUI : ComponentBase
{
    //点击后的显示
    public GameObject Btn1;
    public GameObject Btn2;
    public GameObject Btn3Wonder;
    public GameObject Btn4Info;

    public UITexture HeadingImg;
    public UILabel Owner;
    public UILabel Alliance;
    public UILabel Kingdom;
    public UILabel Occupy;
    public UILabel StateLab;
    public UILabel StateTime;
    public UILabel Title;
    /// <summary>
    /// Wonder record from the last Init; Update and every button handler read it, so Init must have
    /// run before they do.
    /// </summary>
    private PBRss rss;

    /// <summary>
    /// Local clock seeded from rss.curTime in Init, advanced by frame time in Update and written
    /// back into rss.curTime.
    /// </summary>
    private double currTime;
    /// <summary>
    /// Gates the countdown in Update; Init sets it, and it is cleared when the target time is
    /// reached or has already passed.
    /// </summary>
    private bool flashTime;
    /// <summary>
    /// Alliance id the panel last showed, compared against land change events to decide whether to
    /// refresh.
    /// </summary>
    private long initAllicanceId;
	string AllianceNameOut = string.Empty;
    void Start()
    {
        
    }
    void OnEnable()
    {
        Singleton<Game>.Instance.GetTitleInfo += S2CGetTitleInfo;
        Singleton<Game>.Instance.MoveInWorld += FinishWindow;
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt+=Init;
        Singleton<Game>.Instance.S2CLandResChangeEvt += Instance_S2CLandResChangeEvt;
    }

    void OnDisable()
    {
		Singleton<Game>.Instance.GetTitleInfo -= S2CGetTitleInfo;
        Singleton<Game>.Instance.MoveInWorld -= FinishWindow;
		Singleton<Game>.Instance.OnS2CShowWonderInfoEvt-=Init;
        Singleton<Game>.Instance.S2CLandResChangeEvt -= Instance_S2CLandResChangeEvt;
    }

    void Instance_S2CLandResChangeEvt(PBRss info)
    {
        // Only a change of alliance refreshes: with 5 stored, an event carrying 5 is ignored,
        // while one carrying 7 stores 7, shows loading for up to 10 seconds and requests wonder
        // info; Init closes the loading when the reply arrives.
        if (info.allianceId != initAllicanceId)
        {
            LittleLoading.Open(10f);
            initAllicanceId = info.allianceId;            
            GameSendMsg.C2SShowWonderInfo();
        }
    }

	public void FinishWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_PANEL);
	}
	
    public void Init(S2CWonderInfo info)
    {
    	LittleLoading.Close();
    	initAllicanceId = info.wonder.allianceId;
		rss = info.wonder;
        currTime = rss.curTime;
        if(Title != null)
        {
            Title.text = ExlDataMgr.GetText(179);
        }

		
		{
			// Reset first so "-" remains when no alliance holds the wonder or it is in the Monster
			// state.
			Occupy.text = "-";
		    flashTime = true;
		    // With an empty king the Owner label keeps whatever text it had.
		    if (!string.IsNullOrEmpty(info.king))
		    {
		        if (string.IsNullOrEmpty(info.kingAllianceTag))
		        {
		            Owner.text = info.king;
		        }
		        else
		        {
		            Owner.text = "(" + info.kingAllianceTag + ")" + info.king;
		        }
		    }
		    
		    if (!string.IsNullOrEmpty(info.kingAllianceName))
		    {
		        Alliance.text = info.kingAllianceName;
				AllianceNameOut = info.kingAllianceName;
		    }
		    else
		    {
		        Alliance.text = ExlDataMgr.GetText(186);
		    }
		    
		    if(rss.allianceId > 0)
		    {
				if (rss.state != (int)net_pb.ERssState.Monster)
				{
					
			        // A roleId of zero or less shows the holding alliance's name, otherwise the
			        // occupying role's name, each after the tag in parentheses.
			        if (rss.roleId <= 0)
			        {
			            Occupy.text = "(" + rss.allianceTag + ")" + rss.allianceName;
			        }
			        else
			        {
			            Occupy.text = "(" + rss.allianceTag + ")" + rss.roleName;
			        }
				}
		    }
		}


        Kingdom.text = ExlDataMgr.GetText((int)ELANDRESTEXT.KINGDOM);


		if (rss.state != (int)net_pb.ERssState.Monster)
		{
	        // Btn2 is enabled only when the player's alliance info has both a nonzero id and a
	        // nonzero role id.
	        if(Game.AlliancesMgr.AllianceInfo.id != 0 && Game.AlliancesMgr.AllianceInfo.role_id != 0)
	        {
	            Btn2.GetComponent<UIButton>().isEnabled = true;
	        }
	        else
	        {
	            Btn2.GetComponent<UIButton>().isEnabled = false;
	        }
			
			Btn1.GetComponent<UIButton>().isEnabled = true;
			StateLab.text = ExlDataMgr.GetText((int)ELANDRESTEXT.THDSUCCESS1);//"未被占领";
		}
		else
		{
			// If the target time has already passed, the timer shows zero and stops; otherwise
			// flashTime stays true and Update counts down.
			if (rss.targetTime - rss.curTime <= 0)
			{
				flashTime = false;
				StateTime.text = DateTimeExtend.ToSmartTimeFormatString(0);
			}
			Btn1.GetComponent<UIButton>().isEnabled = false;
			Btn2.GetComponent<UIButton>().isEnabled = false;
			StateLab.text = ExlDataMgr.GetText((int)ELANDRESTEXT.THDSUCCESS2);// "被占领中";
		}



        // An alliance id of 0 never counts as a match, so a wonder held by no alliance always gets
        // the scout and rally handlers.
        if (rss.allianceId != 0 && rss.allianceId == Game.AlliancesMgr.AllianceInfo.id)//是同盟的
        {
            Btn1.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText(1063);
            Btn2.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText((int)EWorldResButton.STATIONED);
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnViewArmy";
            Btn2.GetComponent<UIButtonMessage>().functionName = "OnReinforce";
        }
        else//不是同盟的，侦查
        {
            Btn1.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText((int)EWorldResButton.SCOUT);
            Btn2.GetComponentInChildren<UILabel>().text = ExlDataMgr.GetText((int)EWorldResButton.ATTACK);
            Btn1.GetComponent<UIButtonMessage>().functionName = "OnScout";
            Btn2.GetComponent<UIButtonMessage>().functionName = "OnWonderRally";
        }
    }

    void Update()
    {
        if (!flashTime)
        {
            return;
        }
        if (rss != null)
        {
            currTime += Time.deltaTime;
            rss.curTime = (float)currTime;
            // Whole seconds left: targetTime 100.7 and currTime 95.4 give 100 - 95 = 5. Below zero
            // it clamps to 0, requests new info once and stops the countdown.
            int curTime = (int)Mathf.Floor(rss.targetTime) - (int)currTime;
            if (curTime < 0)
            {
                curTime = 0;
                GameSendMsg.C2SShowWonderInfo();
                flashTime = false;
            }
            StateTime.text = DateTimeExtend.ToSmartTimeFormatString(curTime);
        }
    }

    void S2CGetTitleInfo(S2CTitles titleInfo)
    {
    }

    private void OnWonder()
    {
        // AllianceNameOut holds the last non-empty kingAllianceName that Init received, or stays
        // empty if none came.
        ComponentBase comp = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldWonderUI", EUIWINDOWSTYPE.TYPE_CHILD);
        if (comp == null)
        {
            return;
        }
        (comp as WorldWonder).InitRoleTitlePanel(gameObject);
        (comp as WorldWonder).AllianceName = AllianceNameOut;
    }

    private void OnScout()
    {
        MessageCase message;
        // Scouting is refused while the wonder carries an active attack-protection buff.
        if (IsCityInProtect())
        {
            message = new MessageCase();
            message.ShowSingleBtn(ExlDataMgr.GetText(1203), WorldUIMain.Instance.CenterCityUI);
            return;
        }
        WorldUnit unit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        WorldUIMain.Instance.OnWorldScout(unit.x, unit.y, true, rss.level, 0);
    }
    private bool IsCityInProtect()
    {
        if(rss.buffs != null)
        {
            foreach (PBBoostsLimitCount limitInfo in rss.buffs)
            {
                if (limitInfo.id == (int)net_pb.E_BOOSTS_TYPE.ATTACK_CITY)
                {
                    // Server time divided by 1000 is compared with the buff's end_time; any
                    // matching ATTACK_CITY buff that ends later returns true.
                    long protectTime = Game.GetServerTimeSeconds() / 1000;
                    if (protectTime < limitInfo.end_time)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    private void OnCollect()
    {
        WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
        WorldUnit tmpUnit = World.TransformLandToUnit(rss.point.x, rss.point.y);
        if (rss.type == (int)EWorldBuildingType.WALL)
        {
				WorldUIMain.Instance.OnCollect(tmpUnit.x, tmpUnit.y, ExlDataMgr.GetText(179));
        }
        else
        {
				WorldUIMain.Instance.OnCollect(tmpUnit.x, tmpUnit.y, rss.roleName);
        }
    }

    private void OnWonderRally()
    {
        // Rally checks run in order: ArtiDock unlocked, hero in the city, then own city
        // protection; the first failing check shows its message.
        if (!Game.CityMgr.IfUnlock(BuildingType.ArtiDock))
        {
            MessageCase message = new MessageCase();
            message.ShowSingleBtn(ExlDataMgr.GetText((int)TOASTTEXT.BUILD_AROCKNOTOPEN), WorldUIMain.Instance.CenterCityUI);
            return;
        }

        if(!Game.MyMarchListMgr.isHeroInCity())
        {
            MessageCase message = new MessageCase();
            message.ShowSingleBtn(ExlDataMgr.GetText(1205), WorldUIMain.Instance.CenterCityUI);
            return;
        }

        if (Game.BufferMgr.IsMyCityInProtect())
        {
            MessageCase message = new MessageCase();
            // With protection active, the dialog calls DoWonderRally only if the player confirms.
            message.Show(ExlDataMgr.GetText((int)EWorldCollectTips.STOP_PROTECT), WorldUIMain.Instance.CenterCityUI, DoWonderRally);
            return;
        }
        DoWonderRally(null);
    }
    private void DoWonderRally(object obj)
    {
        ComponentBase comp = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/WorldUI/WorldRallyUI", EUIWINDOWSTYPE.TYPE_CHILD);
        if (comp == null)
        {
            return;
        }

        (comp as WorldRallyUI).Init(rss, true);
    }

    private void OnInformation()
    {
        CommonMoreInfoUI.OpenCommonMoreInfoUI(ExlDataMgr.GetText((int)EWorldResMoreInfo.TITLE), ExlDataMgr.GetText((int)EWorldResMoreInfo.WONDER));
    }

    private void OnViewArmy()
    {
        // Only sends the request; this method opens no panel.
        GameSendMsg.C2SGetWonderMarchs();
    }

    private void OnReinforce()
    {
		WorldUIMain.Instance.CloseUIWindow(EUIWINDOWSTYPE.TYPE_INFO);
        // Closes the info window and sends the reinforce request with the wonder's roleId and
        // userId.
        GameSendMsg.AllianceWonderReinforceMax(rss.roleId, rss.userId);
    }
}
