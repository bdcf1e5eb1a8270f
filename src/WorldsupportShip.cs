/*
 * One ship slot in a support army picker. InitShip stores the owning UI, the optional
 * RallyDefendInfo, the ship id and the maximum, then shows "Count/All" and picks the icon and
 * background. SetNum updates the count and, unless refreshall is false, asks both owners to
 * recount through InitNums. OnClick opens the detail window for unlocked ships and passes this
 * slot so the detail window can report back.
 */
using UnityEngine;
using net_pb;
public class WorldsupportShip : MonoBehaviour {
        public int GridID;
		public int ShipId;
		public int Count;
		public int All;
		public UITexture Icon;
		public UISprite IconBack;
		public UILabel Num;
		private WorldSupportArmyUI SupportUI;
		private RallyDefendInfo Defenceinfo;
	
	private string Green = "[45F72E]";
	private string Red="[C20E10]";
	private string Blue="[0F87DA]";
	
	public void InitShip(WorldSupportArmyUI Supportui,int shipId,int all,RallyDefendInfo defenceinfo = null)
	{
	    GameDebug.Log ("Shipid"+shipId+" All"+all,"MyDebug=");
        SupportUI = Supportui;
        Defenceinfo = defenceinfo;
        ShipId = shipId;
        All = all;
        
	    // Count is whatever is already stored, so a fresh slot shows 0/All until SetNum runs.
	    Num.text = Blue+Count +"/"+ All;
	    InitShipID(ShipId);
	}
	
	private void InitShipID(int ShipId)
	{
		string icon = ExlField_Ship.GetShipIcon(ShipId);
		Icon.mainTexture = GameAssetCache.LoadTexture(icon) ;
		// The background colour follows ShipId mod 3: ship 9 gives the lan sprite, 7 gives hong,
		// and 8 gives lv.
		if(ShipId%3==0)
			IconBack.spriteName="TY-zhanjianzhanshidi_lan";
		else if(ShipId%3==1)
			IconBack.spriteName="TY-zhanjianzhanshidi_hong";
		else
			IconBack.spriteName="TY-zhanjianzhanshidi_lv";
	}
	
	public void SetNum(int Count , bool refreshall = true)
	{
		this.Count = Count ;
	    Num.text = Blue + Count+"/"+ All;
	    if(refreshall)
	    {
	        if(SupportUI!=null)
	            SupportUI.InitNums();
	        if(Defenceinfo != null)
	            Defenceinfo.InitNums();
	    }
    }
	//打开里详细面板
	public void OnClick()
	{
		//判断战船解锁
		if (!Game.BarrackMgr.GetIfUnlock (ShipId))
		{
			// A locked ship only pushes message -11401 and opens nothing.
			Singleton<MessageTotalMgr>.Instance.PushMessage(-11401, false);
			return;
		}

	   ComponentBase com= WorldUIMain.Instance.OpenWindowsBase("Prefabs/WorldUI/WorldSupportShipDetail");
	   // If the window cannot be opened, the click is ignored.
	   if(com==null)
	       return ;
	   WorldSupportShipDetail detail = (WorldSupportShipDetail)com;
		detail.InitSupportArmy(SupportUI,this ,ShipId,All ,Count ,GridID,Defenceinfo);
    }
}
