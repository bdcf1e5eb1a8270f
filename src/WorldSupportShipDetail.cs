/*
 * Popup for choosing how many ships of one type go into one slot of the support panel.
 * InitSupportArmy stores the owning panel, the slot, the capacity and the optional defence info,
 * loads the icon and name, colors the frame, and through SetUnlock works out the ships free for
 * this slot. The slider and the add and cut buttons change Num. SetNum clamps it and mirrors it to
 * the labels and slider, and ClickOk writes it back into the slot before closing.
 */
using UnityEngine;
using net_pb;

public class WorldSupportShipDetail : ComponentBase
{
	public UISprite CVPinZhiDi;

	public UISprite CVPinZhiBgXiao1;

	public UISprite CVPinZhiBgXiao2;

	public UILabel Name;

	public UILabel TroopNum;

	public UISlider ChoiceSlider;

	public UILabel ChoiceNumLabel;

	public UIButton OKBtn;

	public UITexture Icon;

	private int GridId;

	private int ShipId;

	/// <summary>
	/// Current choice, kept within 0, AllCanAdd and AllTroops by SetNum.
	/// </summary>
	private int Num;

	/// <summary>
	/// Most ships this slot can take; the slider's full range.
	/// </summary>
	private int AllCanAdd;

	private int Commond;

	private int thiscount;

	/// <summary>
	/// Set by SetUnlock; Num is never allowed above it.
	/// </summary>
	private int AllTroops;

	private bool SupportArmy;

	private WorldsupportShip SupportShip;

	private WorldSupportArmyUI SupportUI;

	private RallyDefendInfo Defenceinfo;

	private Color RedBg = new Color(0.27450982f, 0.15686275f, 0.11764706f);

	private Color RedLine = new Color(1f, 0.47058824f, 0.47058824f);

	private Color GreenBg = new Color(0.11764706f, 0.27450982f, 0.078431375f);

	private Color GreenLine = new Color(0.3137255f, 10f, 0.19607843f);

	private Color YellowBg = new Color(0.43137255f, 0.3529412f, 0.078431375f);

	private Color YelloLine = new Color(1f, 0.9411765f, 0.50980395f);

	private string BlueText = "[478BB1]";

	private string GreenText = "[7EC45C]";

	public void InitSupportArmy(WorldSupportArmyUI SupportUI, WorldsupportShip supportShip, int Shipid, int all, int thiscount, int gridid, RallyDefendInfo Defenceinfo = null)
	{
		this.SupportUI = SupportUI;
		this.Defenceinfo = Defenceinfo;
		this.AllCanAdd = all;
		this.thiscount = thiscount;
		this.GridId = gridid;
		this.SupportShip = supportShip;
		this.SupportArmy = true;
		ExlRow rowById = ExlDataMgr.Ship.GetRowById(Shipid);
		this.Icon.mainTexture = GameAssetCache.LoadTexture(rowById.GetRowField(ExlField_Ship.Res).ToString(), true, true, true);
		this.Commond = all;
		this.ShipId = Shipid;
		this.SetColor(Shipid);
		this.SetState(rowById);
		this.SetUnlock();
	}

	/// <summary>
	/// Picks one of five boosts by index 1 to 5 from a group chosen by ShipId % 3: remainder 2 uses
	/// 131 to 135, 1 uses 121 to 125, and 0 uses 141 to 145. Any other index returns 0.
	/// </summary>
	private int GetAddOn(int index)
	{
		int result = 0;
		if (this.ShipId % 3 == 2)
		{
			switch (index)
			{
			case 1:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_131);
				break;
			case 2:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_132);
				break;
			case 3:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_133);
				break;
			case 4:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_134);
				break;
			case 5:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_135);
				break;
			}
		}
		else if (this.ShipId % 3 == 1)
		{
			switch (index)
			{
			case 1:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_121);
				break;
			case 2:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_122);
				break;
			case 3:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_123);
				break;
			case 4:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_124);
				break;
			case 5:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_125);
				break;
			}
		}
		else
		{
			switch (index)
			{
			case 1:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_141);
				break;
			case 2:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_142);
				break;
			case 3:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_143);
				break;
			case 4:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_144);
				break;
			case 5:
				result = Game.RoleBoostsBufferMgr.BoostsBufferOnceTotalValue(BoostEffectType.Type_145);
				break;
			}
		}
		return result;
	}

	private void SetState(ExlRow line)
	{
		// A missing row leaves the name label unchanged.
		if (line == null)
		{
			return;
		}
		this.Name.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_Ship.ShipName).ToString());
	}

	/// <summary>
	/// Available troops are barrack count plus prepared ships, minus what other slots of the same
	/// type already use, whether in this support UI or in the defence info, and never below zero.
	/// </summary>
	private void SetUnlock()
	{
		int num = 0;
		bool flag = false;
		foreach (S2CTroopInfo current in Game.BarrackMgr.BarrackInfo)
		{
			if (current.id == this.ShipId)
			{
				num = current.count;
				flag = true;
				break;
			}
		}
		// The icon and OK button depend only on the ship having a barrack entry, even one with
		// count 0; prepared ships alone leave the icon dark and the button disabled.
		if (flag)
		{
			this.Icon.color = Color.white;
			this.OKBtn.isEnabled = true;
		}
		else
		{
			this.Icon.color = Color.black;
			this.OKBtn.isEnabled = false;
		}
		// Same dock rule as ClickAutoAddOK in WorldSupportArmyUI: prepared ships are excluded only
		// when all three checks hold.
		if (!Game.DockMgr.GetGoAllOut() || !Game.DockMgr.SomeoneAttackMe || !Game.DockMgr.IfAlertFormationAtHome(0))
		{
			num += Game.DockMgr.GetAllPrepare(this.ShipId);
		}
		if (this.SupportUI != null)
		{
			for (int i = 0; i < this.SupportUI.Ships.Length; i++)
			{
				if (this.SupportUI.Ships[i].GridID != this.GridId && this.SupportUI.Ships[i].ShipId == this.ShipId)
				{
					num -= this.SupportUI.Ships[i].Count;
				}
			}
		}
		if (this.Defenceinfo != null)
		{
			for (int i = 0; i < this.Defenceinfo.Ships.Length; i++)
			{
				if (this.Defenceinfo.Ships[i].GridID != this.GridId && this.Defenceinfo.Ships[i].ShipId == this.ShipId)
				{
					num -= this.Defenceinfo.Ships[i].Count;
				}
			}
		}
		this.AllTroops = Mathf.Max(num, 0);
		// The starting choice is the smaller of free ships and capacity: 300 free against a
		// capacity of 700 starts at 300.
		if (this.AllTroops >= this.AllCanAdd)
		{
			this.Num = this.AllCanAdd;
		}
		else
		{
			this.Num = this.AllTroops;
		}
		this.SetNum();
	}

	private void SetColor(int Shipid)
	{
		// Locked ships keep whatever frame colors were set before.
		if (!Game.BarrackMgr.GetIfUnlock(Shipid))
		{
			return;
		}
		// Ids 1, 4 and 7 get the red pair, 2, 5 and 8 green, and 3, 6 and 9 yellow.
		switch (Shipid % 3)
		{
		case 1:
			this.CVPinZhiDi.color = this.RedBg;
			this.CVPinZhiBgXiao1.color = this.RedLine;
			this.CVPinZhiBgXiao2.color = this.RedLine;
			break;
		case 2:
			this.CVPinZhiDi.color = this.GreenBg;
			this.CVPinZhiBgXiao1.color = this.GreenLine;
			this.CVPinZhiBgXiao2.color = this.GreenLine;
			break;
		case 0:
			this.CVPinZhiDi.color = this.YellowBg;
			this.CVPinZhiBgXiao1.color = this.YelloLine;
			this.CVPinZhiBgXiao2.color = this.YelloLine;
			break;
		}
	}

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	public void SliderChange()
	{
		// The slider maps 0..1 onto 0..AllCanAdd. Only picks above AllTroops go through SetNum,
		// which also moves the slider back. With a capacity of 700 and 300 free, 0.6 gives 420,
		// which is clamped to 300 with the slider reset to about 0.43.
		this.Num = Mathf.RoundToInt(this.ChoiceSlider.value * this.AllCanAdd);
		if (this.Num > this.AllTroops)
		{
			this.SetNum();
			return;
		}
		this.ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(this.Num);
		this.TroopNum.text = GameCoinUtil.ToQianFenHaoString(this.AllTroops - this.Num);
	}

	public void ClickAddBtn()
	{
		// Add and cut rely on SetNum for bounds, so clicking past either end changes nothing.
		this.Num++;
		this.SetNum();
	}

	public void ClickCutBtn()
	{
		this.Num--;
		this.SetNum();
	}

	private void SetNum()
	{
		// Clamped to zero first, then to the slot capacity and to the ships available.
		if (this.Num <= 0)
		{
			this.Num = 0;
		}
		if (this.Num > this.AllCanAdd)
		{
			this.Num = this.AllCanAdd;
		}
		if (this.Num > this.AllTroops)
		{
			this.Num = this.AllTroops;
		}
		this.ChoiceNumLabel.text = GameCoinUtil.ToQianFenHaoString(this.Num);
		this.TroopNum.text = GameCoinUtil.ToQianFenHaoString(this.AllTroops - this.Num);
		// A capacity of zero would divide by zero, so the slider is pinned full instead.
		if (this.AllCanAdd != 0)
		{
			this.ChoiceSlider.value = (float)this.Num / (float)this.AllCanAdd;
		}
		else
		{
			this.ChoiceSlider.value = 1f;
		}
	}

	public void ClickOk()
	{
		// Hands the clamped count to the slot, then closes this popup.
		this.SupportShip.SetNum(this.Num, true);
		this.ClickClose();
	}
}
