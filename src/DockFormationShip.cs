/*
 * Draws one cell of a ship formation grid: the ship icon, a background sprite picked from the ship
 * id, and a count label whose colour encodes shortage and extra sources. InitShip stores the ship
 * data and the total requirement, then SetShipNum decides Full and adds green supply and blue
 * support suffixes taken from Game.DockMgr lists and the formation's state. Clicking a cell either
 * shows a confirmation box that can send the army or opens the ship chooser. InitFormationID
 * should run before SetShipNum, because the support lookup matches on FormationID.
 */
using UnityEngine;

public class DockFormationShip : MonoBehaviour
{
	public int GridID;//网格ID
	public UITexture Icon;//船舰头像
	public int ShipNum;//当前格子上的 船舰 数量
	private int SupportShipNum;//当前格子上的 借调联盟 数量
	public UILabel Num;//当前格子上的 船舰数量
	
	public DockFormationInfo FormatoinInfo;//当前阵型中对象 用于调用方便
	public GameObject NoShip;//无船

	public GameObject NumBg;
	private net_pb.S2CGridWarShip ShipInfo;
	/// <summary>
	/// Wherever the code needs the per-cell requirement it divides this by 6, so 60 means 10 ships
	/// per cell.
	/// </summary>
	private int All;//需要总数 格子数量*6
	public int ShipId;
	/// <summary>
	/// Awake starts this as true, and SetShipNum recalculates it on every InitShip call.
	/// </summary>
	public bool Full = false;//船舰是否够
	
	public bool DontShowWindow = false;//是否显示选船窗口 反之打开详情界面
	
	private int FormationID;
	
	//数量颜色
	//绿色+数量 -> GM 预设船阵补给船 玩家在野外布阵 初始战舰跟联盟派遣战舰
	//蓝色+数量 -> 玩家借调支援(包括自己借调自己布阵)
	//白色数量 -> 当前实际数量
	//红色数量 -> 玩家数量不足 
	
	private string Green = "[9BFF7C]";
	private string Red = "[FF5353]";
	private string Blue = "[7BCFFF]";
	
	void Awake ()
	{
		Full = true;
	}

	
	
	//格子被点击
	private void OnClick ()
	{
		// Cells that only view a formation ignore clicks.
		if (DontShowWindow)
			return;
		if (FormatoinInfo.State == DockFormationInfo.EnumState.LookComeBack ||
			FormatoinInfo.State == DockFormationInfo.EnumState.LookOurOrMyOwnForce)
			return;
		
		// When ChangeCV returns true, a message box asks for confirmation and OnClick2 is its
		// confirm callback. The text depends on whether the centred carrier list item has index 0.
		if (FormatoinInfo != null && FormatoinInfo.ChangeCV ()) {
			MessageCase messagecase = new MessageCase ();
			if (FormatoinInfo.CenterOnChild.centeredObject != null && 
				FormatoinInfo.CenterOnChild.centeredObject.GetComponent<DockChooseACList> ().Index == 0){
				messagecase.Show (ExlDataMgr.GetText (2112), WorldUIMain.Instance.CenterCityUI, OnClick2, null, null, null, ExlDataMgr.GetText (2161));
			} else {
				messagecase.Show (ExlDataMgr.GetText (2111), WorldUIMain.Instance.CenterCityUI, OnClick2, null, null, null, ExlDataMgr.GetText (2129));
			}
		} else {
			ComponentBase uibase = WorldUIMain.Instance.OpenWindowsBase ("Prefabs/Dock/DockChooseShipNew");
			DockChooseShipNew chooseCV = (DockChooseShipNew)uibase;
			// The per-cell requirement and the current ship and count go to the chooser.
			chooseCV.InitDockChooseShip (GridID, FormatoinInfo, All / 6, ShipId, ShipNum);
		}
	}
	
	private void OnClick2 (object obj)
	{
		// The army is sent only while the OK button is enabled; otherwise message code -120018 is
		// pushed.
		if (FormatoinInfo != null && FormatoinInfo.OkBtn.isEnabled) {
			FormatoinInfo.IfSendArmy ();
		} else {
			Singleton<MessageTotalMgr>.Instance.PushMessage (-120018);
		}
	}
	//初始化船舰头像
	public void InitShipInAlertPrepare (System.Collections.Generic.List<net_pb.S2CGridWarShip> ships)
	{
		// The first entry whose gridId matches wins, and with no match the cell is left unchanged.
		foreach (var ship in ships) {
			if (ship.gridId == GridID) {
				InitShipInAlertPrepare (ship.warShipId);
				return;
			}
		}
	}
	
	public void InitShipInSupportNum (System.Collections.Generic.List<net_pb.PBIntKeyValue> ships)
	{
		foreach (var ship in ships) {
			// The support value replaces ShipNum rather than adding to it.
			if (ship.key == GridID) {
				ShipNum = ship.value;
				Num.text = Blue + GameCoinUtil.ToQianFenHaoString (ShipNum);
				return;
			}
		}
	}

	/// <summary>
	/// Sets the id, icon and background but leaves the count alone.
	/// </summary>
	void InitShipInAlertPrepare (int ShipId)
	{
		this.ShipId = ShipId;
		string tables = ExlField_Ship.GetShipIcon (ShipId);

		Icon.mainTexture = GameAssetCache.LoadTexture (tables);
		
		SetShipBg ();
	}
	
	public void InitShipInAlertPrepareNum ()
	{
		foreach (var ship in Game.DockMgr.PrepareList) {
			if (ship.key == GridID) {
				ShipNum = ship.value;
				
				Num.text = Green + GameCoinUtil.ToQianFenHaoString (ShipNum);
				
				return;
			}
		}
	}
	
	public void InitShip (net_pb.S2CGridWarShip shipinfo, int all)
	{
		All = all;
		
		if (shipinfo != null) {
			ShipId = shipinfo.warShipId;//舰船id
			ShipInfo = shipinfo;
			ShipNum = shipinfo.num;
			
			string tables = ExlField_Ship.GetShipIcon (ShipId);

			Icon.mainTexture = GameAssetCache.LoadTexture (tables);
			
			SetShipBg ();
		} else {
			//gm战斗 没有配队编
			if (All > 0) {
				Full = false;
			} else {
				Full = true;
			}
		}
		SetShipNum ();
	}

	/// <summary>
	/// Only stores values; InitWarShipDetail must run afterwards to update the display.
	/// </summary>
	public void InitNumAndIcon (int id, int num, int all)
	{
		ShipId = id;
		All = all;
		ShipNum = num;
	}
	
	//初始化详情界面战舰逻辑
	public void InitWarShipDetail (bool isPVE = false)
	{
		if (NumBg != null)
			NumBg.SetActive (true);
		NoShip.SetActive (false);
		Num.gameObject.SetActive (true);
		Num.text = ShipNum.ToString ();
		// A zero count is swapped for the NoShip marker only in PVE and only when NumBg exists.
		if (ShipNum == 0) {
			if (isPVE && NumBg != null) {
				Num.gameObject.SetActive (false);
				if (NumBg != null)
					NumBg.SetActive (false);
				NoShip.SetActive (true);
			}
		}

		string tables = ExlField_Ship.GetShipIcon (ShipId);

		Icon.mainTexture = GameAssetCache.LoadTexture (tables);
		
		SetShipBg ();
		
		
		ShiporAirDes des = gameObject.GetComponent<ShiporAirDes> ();
		
		// If the object carries a ShiporAirDes, its des field receives the ship name.
		if (des != null) {
			des.des = ExlField_Ship.GetShipName (ShipId);
		}
	}
	
	void SetShipBg ()
	{
		// The id modulo 3 picks one of three sprites; for example, id 7 gives 1 and so the second
		// sprite. A negative id yields a negative remainder and falls to the last branch.
		if (ShipId % 3 == 0) {
			gameObject.GetComponent<UISprite> ().spriteName = "TY-zhanjianzhanshidi_lan";
		} else if (ShipId % 3 == 1) {
			gameObject.GetComponent<UISprite> ().spriteName = "TY-zhanjianzhanshidi_hong";
		} else {
			gameObject.GetComponent<UISprite> ().spriteName = "TY-zhanjianzhanshidi_lv";
		}
	}
	
	public void InitFormationID (int temp)
	{
		FormationID = temp;
		// The icon stays hidden until SetShipNum shows it again.
		Icon.gameObject.SetActive (false);
	}
	
	void SetShipNum ()
	{
		Icon.gameObject.SetActive (true);
		NoShip.SetActive (false);
		// With no requirement or without authority, the label shows a plain "0" whatever ShipNum
		// is, and no suffixes are added.
		if (All == 0 || FormatoinInfo.State == DockFormationInfo.EnumState.NoAuth) {
			Num.text = "0";
			Full = true;
			return;
		}
		// With All at 60 the requirement is 10, so 7 ships shows a red "7" and clears Full, while
		// 10 shows a plain "10".
		if (ShipNum < All / 6) {
			Full = false;
			Num.text = Red + ShipNum.ToString () + "[-]";
		} else {
			Full = true;
			Num.text = ShipNum.ToString ();
		}
		SupportShipNum = 0;
		// If several entries match, the last one wins.
		foreach (var x in Game.DockMgr.SupportArmy) {
			if (x.arg1 == FormationID && x.arg2 == GridID) {
				SupportShipNum = x.arg3;
			}
		}
		//如果是布阵
		if (FormatoinInfo.FormationID == Game.DockMgr.AlertFormationID) {
			//服务器数据 和 船队补给站的求和数据 用绿色表示
			if (FormatoinInfo.State != DockFormationInfo.EnumState.LookComeBack &&
				FormatoinInfo.State != DockFormationInfo.EnumState.LookOurOrMyOwnForce){
				// Marching, sending or first peace time stops the loop before it adds anything.
				// Otherwise the first matching key wins, and a zero value adds no suffix.
				foreach (var ship in Game.DockMgr.PrepareList) {
					if (FormatoinInfo.IsMarching ||
						FormatoinInfo.SendArmy || DockUI.IsFristPeaceTime)
						break;
					if (ship.key == GridID) {
						if (ship.value != 0)
							Num.text = Num.text + Green + "+" + ship.value + "[-]";
						break;
					}
				}
			}
			
			//统帅布阵
			if (FormatoinInfo.State == DockFormationInfo.EnumState.LookOurOrMyOwnForce &&
				SupportShipNum > 0) {
				// For example, "10" with support 3 becomes "10" followed by a blue "+3".
				Num.text = Num.text + Blue + "+" + SupportShipNum + "[-]";
			}
			//布阵中默认显示的状态
			else if (FormatoinInfo.State != DockFormationInfo.EnumState.LookOurOrMyOwnForce &&
				FormatoinInfo.State != DockFormationInfo.EnumState.LookComeBack &&
				!FormatoinInfo.IsMarching &&
				!FormatoinInfo.SendArmy) {
				// Reinforcements are appended only in the default arrangement state.
				int ReinforcesNum = Game.DockMgr.GetAllReinforcesArmy (GridID);
				if (ReinforcesNum != 0)
					Num.text = Num.text + Blue + "+" + ReinforcesNum + "[-]";
			}
		} else {
			// Formations other than the alert formation show only the support suffix.
			if (FormatoinInfo.State == DockFormationInfo.EnumState.LookOurOrMyOwnForce &&
				SupportShipNum > 0) {
				Num.text = Num.text + Blue + "+" + SupportShipNum + "[-]";
			}
		}
	}

}
