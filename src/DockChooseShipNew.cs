/*
 * A popup that lets the player pick one ship type and a quantity for one formation grid slot.
 * InitDockChooseShip stores the slot context, fills a rank-by-type grid of ShipItems from the ship
 * table, hides rows with no unlocked ship and selects the starting ship. The static instance lets
 * the nested ShipItem read that context and send clicks back to the popup. The slider and the add
 * and cut buttons change the selected item's ChooseNum, and ClickOkBtn passes the ship and count
 * to the formation info before closing.
 */
using UnityEngine;
using System.Collections.Generic;


public class DockChooseShipNew : ComponentBase {
	public UILabel tipLabel;

    /// <summary>
    /// Rows are indexed by ship rank minus one and, within a row, items by ship type minus one, so
    /// with these default sizes table ranks must fall in 1 to 5 and types in 1 to 3 for the lookup
    /// in InitDockChooseShip to stay in range.
    /// </summary>
    public DockChooseShipListObj[] shipList = new DockChooseShipListObj[5];

    [System.Serializable]
    public class DockChooseShipListObj
    {
        public GameObject shipGroupObj;

        public ShipItem[] shipItems = new ShipItem[3];

        /// <summary>
        /// A row shows when at least one of its items is unlocked; with all three locked it is
        /// hidden, and ifShow reads that active state so later loops skip the row.
        /// </summary>
        public void SetIfShow()
        { 
            bool ifShow = false;
            for (int i = 0; i < shipItems.Length; i++)
            {
                if (shipItems[i].IfUnlock)
                {
                    ifShow = true;
                    break;
                }
            }
            shipGroupObj.SetActive(ifShow);
        }

        public bool ifShow
        { get { return shipGroupObj.activeSelf; } }
    }
     
    [System.Serializable]
    public class ShipItem {

        public UITexture ShipIcon;
        public UILabel AllShipLabel;
        public GameObject SelectObj;
        public UIButton shipBtn; 

        [HideInInspector]
        public int AllCanChoose;

        [HideInInspector]
        public int AllShip;

        [HideInInspector]
        public int ShipID;

        [HideInInspector]
        public int ChooseNum;

        /// <summary>
        /// Needs InitDockChooseShip to have stored GridId, Commond, ShipId and CurrentNum first,
        /// because it reads them through the static instance. A locked item is tinted black and its
        /// collider is disabled so it cannot be clicked.
        /// </summary>
        public void InitShip(int id)
        {
            ShipID = id;
            SelectObj.SetActive(false);

            // Replacing the list instead of adding to it keeps a reopened popup from stacking
            // click handlers.
            shipBtn.onClick = new List<EventDelegate>();
            shipBtn.onClick.Add(new EventDelegate(() => {
                OnClickShip();
            })); 
            shipBtn.GetComponent<Collider>().enabled = IfUnlock;
            shipBtn.GetComponent<UISprite>().color = !IfUnlock? new Color(0f,0f,0f) : shipBtn.GetComponent<UISprite>().color;
            ShipIcon.color = !IfUnlock ? new Color(0f, 0f, 0f) : ShipIcon.color;
            AllShipLabel.transform.parent.gameObject.SetActive(IfUnlock);

            ShipIcon.mainTexture = GameAssetCache.LoadTexture(ExlDataMgr.Ship.GetRowById(ShipID).GetRowField(ExlField_Ship.Res).ToString(), true, true, true);

            // Only the ship that was preselected when the popup opened starts with CurrentNum;
            // every other ship starts at zero.
            ChooseNum = instance.ShipId != ShipID ? 0 : instance.CurrentNum;
            AllShip = instance.Formationinfo.GetAllNumByID(ShipID, instance.GridId, false);
            // The pickable count is capped by Commond, so AllShip 800 with Commond 500 gives
            // AllCanChoose 500.
            AllCanChoose = instance.Commond >= AllShip ? AllShip : instance.Commond;
        }

        public void OnClickShip()
        { 
            instance.SetClickedById(ShipID);
        }

        public void SetSelect(bool ifSelected)
        { 
                SelectObj.SetActive(ifSelected);
        }
 
        public bool IfUnlock
        {
            get {
                return Game.BarrackMgr.GetIfUnlock(ShipID);
            }
        }

    }
     
    //手动拖拉的组件
	public UISlider NumSlider;
	public UILabel ChooseShipLabel;
	public UIScrollView SV;
	public UITable table;

	/// <summary>
	/// Awake sets this and OnDestroy clears it, and ShipItem reaches the popup's fields through it,
	/// so a second live popup would overwrite it.
	/// </summary>
	static DockChooseShipNew instance;

	ShipItem curSelectedItem;
	DockFormationInfo Formationinfo;

	int GridId;
	int Commond;

	int CurrentNum;
    int ShipId;
      
    /// <summary>
    /// Stays false until the first SliderChanged call, so the slider value set while opening does
    /// not reset the other items; every later slider change does.
    /// </summary>
    bool ResetOther = false;

	#region Unity method
	void Awake() {
		instance = this;
	}

 
    void Start() {

    }

    void OnDestroy() {
        instance = null;
    }

	#endregion

    /// <summary>
    /// Resets each visible, unlocked item except the current selection. The preselected ship goes
    /// back to CurrentNum and the others go back to zero, and each label shows what is left:
    /// AllShip 300 with CurrentNum 100 shows "+200".
    /// </summary>
    public void ResetOtherNum()
    { 
        for (int a = 0; a < shipList.Length; a++)
        {
            
            DockChooseShipListObj listObj = shipList[a];

            if (!listObj.ifShow)
            {
                continue;
            }

			for (int b = 0; b < listObj.shipItems.Length; b++) {
                
                if (!listObj.shipItems[b].IfUnlock)
                {
                    continue;
                }

                if ( listObj.shipItems[b].ShipID == curSelectedItem.ShipID)
                {   
                    continue;
                }

                int All = 0; 
                if (listObj.shipItems[b].ShipID == instance.ShipId)
                {
                    listObj.shipItems[b].ChooseNum = instance.CurrentNum;
                    All = listObj.shipItems[b].AllShip - listObj.shipItems[b].ChooseNum;
                }
                else
                { 
                    listObj.shipItems[b].ChooseNum = 0;
                    All = listObj.shipItems[b].AllShip;
                }

                ChooseShipLabel.text = "0";
                listObj.shipItems[b].AllShipLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(All);
            }
        }
    }


	public void ClickClose() {
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	// 打开这个Box
	public void InitDockChooseShip(int gridID, DockFormationInfo info, int commond, int shipID, int currentNum) {
        ShipId = shipID;

		GridId = gridID;
		Commond = commond;
		CurrentNum = currentNum;
		Formationinfo = info;
			 
		// The tip shows only when all three dock conditions hold, and its text depends on whether
		// this formation is the alert formation.
		if (Game.DockMgr.GetGoAllOut() && Game.DockMgr.SomeoneAttackMe && Game.DockMgr.IfAlertFormationAtHome(0))
		{ 
			tipLabel.gameObject.SetActive(true);
			if (Formationinfo.FormationID == Game.DockMgr.AlertFormationID)
			{
				tipLabel.text = ExlDataMgr.GetText(2153);
			}
			else
			{
				tipLabel.text = ExlDataMgr.GetText(2154);
			}
		}
		else
		{ 
			tipLabel.gameObject.SetActive(false);
		}

		// Each table row lands on its item by rank and type; a later row with the same rank and
		// type initialises the same item again.
		for(int a=0;a < ExlDataMgr.Ship.GetRowCount();a++)
		{ 
			ExlRow ship = ExlDataMgr.Ship.GetRowByIndex(a);
			
			int shipRank = (int)ship.GetRowField(ExlField_Ship.ShipRank);
			int shipType = (int)ship.GetRowField(ExlField_Ship.ShipType);

			int shipId = (int)ship.GetRowField(ExlField_Ship.ShipId);

			shipList[shipRank - 1].shipItems[shipType - 1].InitShip(shipId);
            
		}

        // Visibility is set only after every item is initialised, because SetIfShow reads each
        // item's IfUnlock.
        for (int a=0;a < shipList.Length;a++)
        {      
            shipList[a].SetIfShow();
        }

        SetClickedById(ShipId);

        table.Reposition();
        table.repositionNow = true;
	}

    /// <summary>
    /// The matching item becomes curSelectedItem and the slider moves to ChooseNum over
    /// AllCanChoose, so 50 of 200 gives 0.25. A zero AllCanChoose sets 0 instead of dividing. If no
    /// visible item matches, curSelectedItem keeps its previous value.
    /// </summary>
    public void SetClickedById(int selectedId)
    {
        for (int a = 0; a < shipList.Length; a++)
        {
             
            DockChooseShipListObj listObj = shipList[a];
             
            if (!listObj.ifShow)
            {
                continue;
            }

            for (int b = 0; b < listObj.shipItems.Length; b++) 
            {
                bool ifSelected = listObj.shipItems[b].ShipID == selectedId;
                 
                if (ifSelected)
                {
                    curSelectedItem = listObj.shipItems[b];

                    if (curSelectedItem.AllCanChoose != 0)
                    {
                        SetSlider((float)curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose);
                    }
                    else
                    {
                        SetSlider(0);
                    }
                }

                listObj.shipItems[b].SetSelect(ifSelected);
            }
        }
    }

    void SetSlider(float value)
    {
        NumSlider.value = value;
    }

	/// <summary>
	/// Turns the slider into a count, so 0.37 of 200 rounds to 74, and shows AllShip minus that
	/// count as the remaining number.
	/// </summary>
	public void SliderChanged() { 
        if (ResetOther)
        {
            ResetOtherNum();
        }
          
		curSelectedItem.ChooseNum = Mathf.RoundToInt(NumSlider.value * (float)curSelectedItem.AllCanChoose);
		ChooseShipLabel.text = GameCoinUtil.ToQianFenHaoString(curSelectedItem.ChooseNum);
		curSelectedItem.AllShipLabel.text = "+" + GameCoinUtil.ToQianFenHaoString(curSelectedItem.AllShip - curSelectedItem.ChooseNum);
        ResetOther = true;
    }

	/// <summary>
	/// The count is clamped to AllCanChoose. At 200 of 200 it becomes 201 and is set back to 200,
	/// and the slider is left as it was.
	/// </summary>
	public void ClickAdd() {
		curSelectedItem.ChooseNum ++;
		if (curSelectedItem.ChooseNum > curSelectedItem.AllCanChoose)
		{
			curSelectedItem.ChooseNum = curSelectedItem.AllCanChoose;
		}
		else if(curSelectedItem.ChooseNum != 0)
		{
			NumSlider.value =   (float)curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose;
		} 
		else
		{
			NumSlider.value  = 0;
		}
	}

	/// <summary>
	/// The count is floored at zero, and the slider only moves when the count was not clamped and
	/// AllCanChoose is nonzero.
	/// </summary>
	public void ClickCut() {
		curSelectedItem.ChooseNum --;
		if (curSelectedItem.ChooseNum <0)
		{
			curSelectedItem.ChooseNum = 0;
		}
		else if(curSelectedItem.AllCanChoose != 0)
		{
			NumSlider.value =   (float)curSelectedItem.ChooseNum / (float)curSelectedItem.AllCanChoose;
		}
	}
	public void ClickOkBtn() { 

        // Commits the selected ship and count to the stored grid slot before notifying the
        // formation info and closing.
        Formationinfo.AddShipList(GridId, curSelectedItem.ShipID, curSelectedItem.ChooseNum, true);
		Formationinfo.ClickAddOK();
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

}
