/*
 * Drives a three-tab plane detail window: info, level upgrade and quality upgrade.
 * InitAirInfoState stores the item and its table row, then InitAirInfo opens the tab held in
 * State. Each tab handler first runs InitCommon to redraw the shared header (icon, stars, count,
 * attack), then shows its own panel and fills the child view. While enabled, the window listens to
 * game events for this item and redraws the current tab when they arrive. OldAirNum and OldAttack
 * persist between redraws so that a rise in count or attack can be shown as a floating gain. A
 * static reference to the guide finger lets other code hide it without holding an instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

public class AirInfoUI : ComponentBase
{
	private Color _WhiteTitle = new Color(1f, 1f, 1f, 1f);

	/// <summary>
	/// SetPlaneTitleInfo gives the selected tab title white and the other two this muted tint.
	/// </summary>
	private Color _GreenTitle = new Color(0.36862746f, 0.5137255f, 0.5529412f, 1f);

	public UILabel CheckLa;

	public UILabel UpLevelLa;

	public UILabel UpQualityLa;

	public UILabel Title;

	public GameObject AirInfoPanel;

	public GameObject UpgradePanel;

	public GameObject QualityPanel;

	public GameObject AirDesc;

	public GameObject[] Buttons;

	public AirInfo Airinfo;

	public AirUpgrade Airupgrade;

	public AirQuality Airquality;

	public AirAddNums AddAttack;

	public AirAddNums AddAirNums;

	public UITexture PlaneIcon;

	public UISprite QualitySpr;

	public UILabel PlaneLevel;

	public UILabel PlaneNumLabel;

	public UILabel PlaneNumLabel2;

	public string PlaneNumLabel2Str;

	public UILabel PlaneTypeLabel;

	public UILabel PlaneAtkLabel;

	public UILabel PlaneAtkRange;

	public UISlider PlaneAtkSlider;

	public UISlider AddPlaneAtkSlider;

	public UISprite PlaneAtkSliderSpr;

	public GameObject Effect;

	public GameObject UpLevelEffect;

	/// <summary>
	/// Index of the open tab: 0 info, 1 upgrade, 2 quality. It also indexes Buttons, so Buttons
	/// needs at least three entries.
	/// </summary>
	private int State;

	private ExlRow AirRow;

	private net_pb.PBItem airItem;

	/// <summary>
	/// Last attack and count drawn by InitCommon. Zero means nothing has been drawn since
	/// InitAirInfoState, which suppresses the gain popup on the first draw.
	/// </summary>
	private int OldAttack;

	private int OldAirNum;

	private bool isOnAC;

	private string PlaneTipName;

	private string PlaneTipLabel;

	public CVSortSpColor InfoBgColor;

	public UISprite InfoBg;

	public CVSortSpColor UpLevelBgColor;

	public UISprite UpLevelBg;

	public CVSortSpColor QualityLevelBgColor;

	public UISprite QualityLevelBg;

	/// <summary>
	/// Pools of gain popups. OnEnable puts the scene templates in them, and InitCommon clones more
	/// when no pooled entry is inactive.
	/// </summary>
	private List<AirAddNums> AddAttackList = new List<AirAddNums>();

	private List<AirAddNums> AddAirNumsList = new List<AirAddNums>();

	public GameObject WeakGuideFinger;

	/// <summary>
	/// Finger of the most recently enabled window, used by the static HideWeakGuide.
	/// </summary>
	private static GameObject WeakGuideFingerObj;

	private Color Red = new Color(0.7607843f, 0.05490196f, 0.0627451f, 1f);

	private void Awake()
	{
	}

	/// <summary>
	/// Entry point after the window opens. It resets the gain baselines and stores the item, the
	/// row and the on-carrier flag. It also caches the translated name and tip for PressIcon, then
	/// draws the tab given by id (0 info, 1 upgrade, 2 quality).
	/// </summary>
	public void InitAirInfoState(net_pb.PBItem airItem, ExlRow AirRow, int id = 0, bool isOnAC = false)
	{
		this.OldAirNum = 0;
		this.OldAttack = 0;
		this.isOnAC = isOnAC;
		this.airItem = airItem;
		this.AirRow = AirRow;
		this.State = id;
		this.PlaneTipName = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		this.PlaneTipLabel = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.EquipTip).ToString());
		this.Title.text = ExlDataMgr.GetTranslation(AirRow.GetRowField(ExlField_AirPlane.PlaneName).ToString());
		this.InitAirInfo();
	}

	/// <summary>
	/// Subscribes to item and carrier events. OnDisable removes the same handlers, so a hidden
	/// window stops redrawing.
	/// </summary>
	private void OnEnable()
	{
		this.AddAttackList.Add(this.AddAttack);
		this.AddAirNumsList.Add(this.AddAirNums);
		this.SetWeakGuide(false);
		AirInfoUI.WeakGuideFingerObj = this.WeakGuideFinger;
		Singleton<Game>.Instance.AirItemAdd += new Game.OnAirItemAdd(this.AirItemAdd);
		Singleton<Game>.Instance.AirOnACChanged += new Game.OnS2CAirOnACChanged(this.AirOnACChanged);
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.AirItemAdd -= new Game.OnAirItemAdd(this.AirItemAdd);
		Singleton<Game>.Instance.AirOnACChanged -= new Game.OnS2CAirOnACChanged(this.AirOnACChanged);
	}

	/// <summary>
	/// Only an update for the item shown here (same item_id) replaces the stored copy and redraws
	/// the current tab. Because the baselines are kept, InitCommon can then show the gain against
	/// the previous values.
	/// </summary>
	private void AirItemAdd(net_pb.PBItem Equip)
	{
		if (Equip.item_id == this.airItem.item_id)
		{
			this.airItem = Equip;
			this.InitAirInfo();
		}
	}

	/// <summary>
	/// Matches on produce_id and swaps only the plane info, then redraws the current tab and
	/// replays the click effect.
	/// </summary>
	private void AirOnACChanged(net_pb.PBPlaneInfo info)
	{
		if (info.produce_id == this.airItem.plane.produce_id)
		{
			this.airItem.plane = info;
			this.InitAirInfo();
			this.PlayClickEffect();
		}
	}

	/// <summary>
	/// Tints the three panel backgrounds and their CVSortSpColor parts by quality 1 to 5. Any other
	/// value leaves the previous colors in place.
	/// </summary>
	private void SetTitleBgColor(int quality)
	{
		switch (quality)
		{
		case 1:
			this.InfoBg.color = new Color(0.5529412f, 0.5529412f, 0.5529412f);
			this.InfoBgColor.SetPinColor(new Color(0.3882353f, 0.3882353f, 0.3882353f));
			this.InfoBgColor.SetDiColor(new Color(0.42745098f, 0.42745098f, 0.42745098f));
			this.UpLevelBg.color = new Color(0.5529412f, 0.5529412f, 0.5529412f);
			this.UpLevelBgColor.SetPinColor(new Color(0.3882353f, 0.3882353f, 0.3882353f));
			this.UpLevelBgColor.SetDiColor(new Color(0.42745098f, 0.42745098f, 0.42745098f));
			this.QualityLevelBg.color = new Color(0.5529412f, 0.5529412f, 0.5529412f);
			this.QualityLevelBgColor.SetPinColor(new Color(0.3882353f, 0.3882353f, 0.3882353f));
			this.QualityLevelBgColor.SetDiColor(new Color(0.42745098f, 0.42745098f, 0.42745098f));
			break;
		case 2:
			this.InfoBg.color = new Color(0.17254902f, 0.3019608f, 0.1254902f);
			this.InfoBgColor.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f));
			this.InfoBgColor.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f));
			this.UpLevelBg.color = new Color(0.17254902f, 0.3019608f, 0.1254902f);
			this.UpLevelBgColor.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f));
			this.UpLevelBgColor.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f));
			this.QualityLevelBg.color = new Color(0.17254902f, 0.3019608f, 0.1254902f);
			this.QualityLevelBgColor.SetPinColor(new Color(0.42745098f, 0.9647059f, 0.23529412f));
			this.QualityLevelBgColor.SetDiColor(new Color(0.3882353f, 0.85882354f, 0.20392157f));
			break;
		case 3:
			this.InfoBg.color = new Color(0.14901961f, 0.26666668f, 0.3764706f);
			this.InfoBgColor.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f));
			this.InfoBgColor.SetDiColor(new Color(0.05882353f, 0.57254905f, 1f));
			this.UpLevelBg.color = new Color(0.14901961f, 0.26666668f, 0.3764706f);
			this.UpLevelBgColor.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f));
			this.UpLevelBgColor.SetDiColor(new Color(0.05882353f, 0.57254905f, 1f));
			this.QualityLevelBg.color = new Color(0.14901961f, 0.26666668f, 0.3764706f);
			this.QualityLevelBgColor.SetPinColor(new Color(0.4117647f, 0.78431374f, 0.9647059f));
			this.QualityLevelBgColor.SetDiColor(new Color(0.05882353f, 0.57254905f, 1f));
			break;
		case 4:
			this.InfoBg.color = new Color(0.37254903f, 0.20784314f, 0.36862746f);
			this.InfoBgColor.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
			this.InfoBgColor.SetDiColor(new Color(1f, 0.26666668f, 0.98039216f));
			this.UpLevelBg.color = new Color(0.37254903f, 0.20784314f, 0.36862746f);
			this.UpLevelBgColor.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
			this.UpLevelBgColor.SetDiColor(new Color(1f, 0.26666668f, 0.98039216f));
			this.QualityLevelBg.color = new Color(0.37254903f, 0.20784314f, 0.36862746f);
			this.QualityLevelBgColor.SetPinColor(new Color(0.9529412f, 0.4117647f, 0.9647059f));
			this.QualityLevelBgColor.SetDiColor(new Color(1f, 0.26666668f, 0.98039216f));
			break;
		case 5:
			this.InfoBg.color = new Color(0.5647059f, 0.2f, 0f);
			this.InfoBgColor.SetPinColor(new Color(1f, 0.5568628f, 0f));
			this.InfoBgColor.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f));
			this.UpLevelBg.color = new Color(0.5647059f, 0.2f, 0f);
			this.UpLevelBgColor.SetPinColor(new Color(1f, 0.5568628f, 0f));
			this.UpLevelBgColor.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f));
			this.QualityLevelBg.color = new Color(0.5647059f, 0.2f, 0f);
			this.QualityLevelBgColor.SetPinColor(new Color(1f, 0.5568628f, 0f));
			this.QualityLevelBgColor.SetDiColor(new Color(0.8392157f, 0.25882354f, 0f));
			break;
		}
	}

	private void Start()
	{
	}

	/// <summary>
	/// Redraws by replaying the click handler for State, so every refresh takes the same path as a
	/// user tab click.
	/// </summary>
	private void InitAirInfo()
	{
		int state = this.State;
		switch (state)
		{
		case 0:
			this.ClickAirBtn();
			break;
		case 1:
			this.ClickUpgradeBtn();
			break;
		case 2:
			this.ClickQualityBtn();
			break;
		}
		// The global weak guide opens for the info and upgrade tabs when the recommended quest
		// matches. The quality tab hides it in ClickQualityBtn instead.
		if (this.State != 2 && AjustQuest.Instance != null && AjustQuest.Instance.RecommonedID == 14001)
		{
			WorldUIMain.Instance.OpenWeakGuide();
		}
	}

	/// <summary>
	/// Redraws the header shared by all tabs. It clears the delta text that the upgrade and quality
	/// tabs add, so switching tabs starts from base values.
	/// </summary>
	private void InitCommon()
	{
		this.PlaneAtkLabel.text = string.Empty;
		this.PlaneNumLabel2Str = null;
		this.PlaneNumLabel2.gameObject.SetActive(false);
		this.PlaneIcon.mainTexture = (Resources.Load(ExlField_AirPlane.GetRes((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID))) as Texture);
		// The bobbing tween is created only once per icon, with from and to 10 units above and
		// below the position at that moment, ping-ponging over 2 seconds. Later calls reuse it
		// unchanged.
		TweenPosition tweenPosition = this.PlaneIcon.gameObject.GetComponent<TweenPosition>();
		if (tweenPosition == null)
		{
			tweenPosition = this.PlaneIcon.gameObject.AddComponent<TweenPosition>();
			Vector3 localPosition = this.PlaneIcon.transform.localPosition;
			tweenPosition.from = new Vector3(localPosition.x, localPosition.y + 10f, localPosition.z);
			tweenPosition.to = new Vector3(localPosition.x, localPosition.y - 10f, localPosition.z);
			tweenPosition.style = UITweener.Style.PingPong;
			tweenPosition.duration = 2f;
			Keyframe[] keys = new Keyframe[2];
			keys[0].time = 0f;
			keys[0].value = 0.03125f;
			keys[1].time = 1f;
			keys[1].value = 1.03125f;
			tweenPosition.animationCurve.keys = keys;
			tweenPosition.enabled = true;
		}
		int quality = (int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
		this.SetTitleBgColor(quality);
		this.QualitySpr.spriteName = Game.DockMgr.GetqualityIcon(quality);
		this.QualitySpr.gameObject.SetActive(false);
		int count = (int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneStart);
		PlaneStarsManager.AddPlanStars(count, 28, base.gameObject, new Vector2(-239.7f, 201.73f), 1f, PlaneStarsManager.AlignType.Left);
		this.PlaneLevel.color = AirItemList.GetqualityLineIcon(quality);
		this.PlaneLevel.text = string.Concat(new object[]
		{
			" ",
			this.airItem.plane.level
		});
		int airPlaneNum = ExlField_AirPlane.GetAirPlaneNum(this.airItem.plane.plane_id, this.airItem.plane.level);
		// A gain popup appears only when a previous count exists and the new count is higher. For
		// example, 20 then 25 shows +5, while the first draw has OldAirNum 0 and shows none.
		if (airPlaneNum > this.OldAirNum && this.OldAirNum != 0)
		{
			bool flag = false;
			// Every inactive pooled popup is started with the gain. A clone of the template under
			// the same parent is made only when all pooled popups are active.
			foreach (AirAddNums current in this.AddAirNumsList)
			{
				if (!current.gameObject.activeSelf)
				{
					current.InitAirAddNums(airPlaneNum - this.OldAirNum);
					this.playEffect();
					flag = true;
				}
			}
			if (!flag)
			{
				AirAddNums component = NGUITools.AddChild(this.AddAirNums.transform.parent.gameObject, this.AddAirNums.gameObject).GetComponent<AirAddNums>();
				this.AddAirNumsList.Add(component);
				component.InitAirAddNums(airPlaneNum - this.OldAirNum);
				this.playEffect();
			}
		}
		this.OldAirNum = airPlaneNum;
		// The count is always formatted with thousands separators. The color resets to white
		// except when the plane is on a carrier and its count exceeds the nonzero command value
		// for its produce_id; in that case the label keeps its current color.
		if (this.isOnAC)
		{
			int commondByAirId = Game.CVMgr.GetCommondByAirId(this.airItem.plane.produce_id);
			if (this.isOnAC && airPlaneNum > commondByAirId && commondByAirId != 0)
			{
				this.PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneNum);
			}
			else
			{
				this.PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneNum);
				this.PlaneNumLabel.color = Color.white;
			}
		}
		else
		{
			this.PlaneNumLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneNum);
			this.PlaneNumLabel.color = Color.white;
		}
		this.PlaneTypeLabel.text = ExlDataMgr.GetTranslation(this.AirRow.GetRowField(ExlField_AirPlane.PlaneTypeName).ToString());
		int maxValue = (int)this.AirRow.GetRowField(ExlField_AirPlane.MaxNum);
		int airPlaneAttack = ExlField_AirPlane.GetAirPlaneAttack((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID), this.airItem.plane.level);
		// Uses the same gain logic as the count, but requires OldAttack > 0.
		if (airPlaneAttack > this.OldAttack && this.OldAttack > 0)
		{
			bool flag2 = false;
			foreach (AirAddNums current2 in this.AddAttackList)
			{
				if (!current2.gameObject.activeSelf)
				{
					current2.InitAirAddNums(airPlaneAttack - this.OldAttack);
					this.playEffect();
					flag2 = true;
				}
			}
			if (!flag2)
			{
				AirAddNums component2 = NGUITools.AddChild(this.AddAttack.transform.parent.gameObject, this.AddAttack.gameObject).GetComponent<AirAddNums>();
				this.AddAttackList.Add(component2);
				component2.InitAirAddNums(airPlaneAttack - this.OldAttack);
				this.playEffect();
			}
		}
		this.OldAttack = airPlaneAttack;
		string text = string.Empty;
		// The range text counts the entries in the attack type's comma-separated Enemy_Eff list
		// that are not 11. For example, "3,11,5" gives "2", while a lone "-1" or a list of only
		// 11s gives empty text. Every entry is parsed with int.Parse.
		string text2 = ExlDataMgr.AttackType.GetRowById((int)this.AirRow.GetRowField(ExlField_AirPlane.AttackWay)).GetRowField(ExlField_AttackType.Enemy_Eff).ToString();
		string[] array = text2.Split(new char[]
		{
			','
		});
		if (array.Length >= 2 || int.Parse(array[0]) != -1)
		{
			int num = 0;
			for (int i = 0; i < array.Length; i++)
			{
				if (int.Parse(array[i]) != 11)
				{
					num++;
				}
			}
			if (num > 0)
			{
				text = num.ToString();
			}
		}
		this.PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneAttack);
		// The slider fill is attack divided by the row's MaxNum; for example, 300 of 1200 gives
		// 0.25.
		this.PlaneAtkSlider.value = (float)airPlaneAttack / (float)maxValue;
		this.PlaneAtkRange.text = text;
		this.AddPlaneAtkSlider.gameObject.SetActive(false);
		this.SetAttackColor(quality);
	}

	/// <summary>
	/// Switching off then on restarts the effect even if it is already showing.
	/// </summary>
	private void playEffect()
	{
		this.UpLevelEffect.SetActive(false);
		this.UpLevelEffect.SetActive(true);
	}

	private void PlayClickEffect()
	{
		this.Effect.SetActive(false);
		this.Effect.SetActive(true);
	}

	private void SetAttackColor(int quality)
	{
	}

	/// <summary>
	/// Info tab. After the header redraw it sets State and its radio button, panel visibility and
	/// tab styles, then initialises the info child view. For tab styles, the first
	/// ChangeRadioButton argument is 0 for the selected tab and 1 for the others.
	/// </summary>
	public void ClickAirBtn()
	{
		this.SetWeakGuide(false);
		this.SetPlaneTitleInfo(1);
		this.InitCommon();
		this.State = 0;
		this.Buttons[this.State].GetComponent<UIRadioButton>().Set(true);
		this.AirInfoPanel.SetActive(true);
		this.UpgradePanel.SetActive(false);
		this.QualityPanel.SetActive(false);
		this.AirDesc.SetActive(true);
		Singleton<Game>.Instance.ChangeRadioButton(0, this.Buttons[0], 172);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[1], 171);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[2], 170);
		this.Airinfo.Init(this.airItem, this.airItem.plane, this.AirRow, false);
		// While a guide is running, the other two radio buttons are forced off.
		if (UIGuideMgr.gettype())
		{
			this.Buttons[1].GetComponent<UIRadioButton>().Set(false);
			this.Buttons[2].GetComponent<UIRadioButton>().Set(false);
		}
	}

	/// <summary>
	/// Upgrade tab. It hides both effects before the header redraw, then shows the upgrade panel
	/// and initialises its child view.
	/// </summary>
	public void ClickUpgradeBtn()
	{
		this.SetWeakGuide(false);
		this.SetPlaneTitleInfo(2);
		this.Effect.SetActive(false);
		this.UpLevelEffect.SetActive(false);
		this.InitCommon();
		this.State = 1;
		this.Buttons[this.State].GetComponent<UIRadioButton>().Set(true);
		this.AirInfoPanel.SetActive(false);
		this.UpgradePanel.SetActive(true);
		this.QualityPanel.SetActive(false);
		this.AirDesc.SetActive(true);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[0], 171);
		Singleton<Game>.Instance.ChangeRadioButton(0, this.Buttons[1], 172);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[2], 170);
		this.Airupgrade.InitAirUpgrade(this.airItem, this.AirRow);
		// The guide message is sent 0.1 seconds later through Unity Invoke, which finds the method
		// by the name SendToGuide.
		base.Invoke("SendToGuide", 0.1f);
		// Below max level, the header appends the next-level gain after the current value, using
		// an NGUI color tag; for example, attack 100 now and 120 next reads 100 then +20. The
		// count suffix is appended to the text InitCommon wrote, so InitCommon must run first.
		if (this.airItem.plane.level != ExlField_AirPlane.GetLevelMax(0))
		{
			int maxValue = (int)this.AirRow.GetRowField(ExlField_AirPlane.MaxNum);
			int airPlaneAttack = ExlField_AirPlane.GetAirPlaneAttack((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID), this.airItem.plane.level);
			int airPlaneAttack2 = ExlField_AirPlane.GetAirPlaneAttack((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID), this.airItem.plane.level + 1);
			this.PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneAttack) + "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(airPlaneAttack2 - airPlaneAttack);
			if (this.AddPlaneAtkSlider.gameObject.activeSelf)
			{
				this.AddPlaneAtkSlider.gameObject.SetActive(false);
				this.AddPlaneAtkSlider.value = (float)airPlaneAttack2 / (float)maxValue;
			}
			int airPlaneNum = ExlField_AirPlane.GetAirPlaneNum(this.airItem.plane.plane_id, this.airItem.plane.level);
			int airPlaneNum2 = ExlField_AirPlane.GetAirPlaneNum(this.airItem.plane.plane_id, this.airItem.plane.level + 1);
			if (this.PlaneNumLabel2.gameObject.activeSelf)
			{
				this.PlaneNumLabel2.gameObject.SetActive(false);
			}
			this.PlaneNumLabel2Str = "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(airPlaneNum2 - airPlaneNum);
			this.PlaneNumLabel.text += this.PlaneNumLabel2Str;
		}
		else
		{
			this.PlaneNumLabel2.gameObject.SetActive(false);
		}
		this.JudgeWeakGuide();
	}

	/// <summary>
	/// The quality tab stays locked until the aircraft factory reaches level 6. Below that, a
	/// message is pushed and the current tab's radio button is re-selected, leaving State and the
	/// panels unchanged.
	/// </summary>
	public void ClickQualityBtn()
	{
		this.SetWeakGuide(false);
		WorldUIMain.Instance.HideWeakGuide();
		int num = Game.CityMgr.BuildLevel(BuildingType.AircraftFactory);
		if (num < 6)
		{
			Singleton<MessageTotalMgr>.Instance.PushMessage(-127010, false, new object[0]);
			this.Buttons[this.State].GetComponent<UIRadioButton>().Set(true);
			return;
		}
		this.SetPlaneTitleInfo(3);
		this.InitCommon();
		this.State = 2;
		this.Buttons[this.State].GetComponent<UIRadioButton>().Set(true);
		this.AirInfoPanel.SetActive(false);
		this.UpgradePanel.SetActive(false);
		this.QualityPanel.SetActive(true);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[0], 171);
		Singleton<Game>.Instance.ChangeRadioButton(1, this.Buttons[1], 170);
		Singleton<Game>.Instance.ChangeRadioButton(0, this.Buttons[2], 172);
		this.Airquality.InitAirQuality(this.airItem, this.AirRow, this.isOnAC);
		int num2 = (int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneQuality);
		int num3 = (int)this.AirRow.GetRowField(ExlField_AirPlane.NextID);
		ExlRow rowById = ExlDataMgr.AirPlane.GetRowById(num3);
		// Gain suffixes appear only when the row's NextID names an existing row.
		if (rowById != null)
		{
			int airPlaneAttack = ExlField_AirPlane.GetAirPlaneAttack((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID), this.airItem.plane.level);
			int airPlaneAttack2 = ExlField_AirPlane.GetAirPlaneAttack((int)this.AirRow.GetRowField(ExlField_AirPlane.PlaneID + 1), this.airItem.plane.level);
			this.PlaneAtkLabel.text = GameCoinUtil.ToQianFenHaoString(airPlaneAttack) + "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(airPlaneAttack2 - airPlaneAttack);
			int airPlaneNum = ExlField_AirPlane.GetAirPlaneNum(this.airItem.plane.plane_id, this.airItem.plane.level);
			int airPlaneNum2 = ExlField_AirPlane.GetAirPlaneNum(this.airItem.plane.plane_id + 1, this.airItem.plane.level);

			this.PlaneNumLabel2Str = "[3DDB29]+" + GameCoinUtil.ToQianFenHaoString(airPlaneNum2 - airPlaneNum);


			this.PlaneNumLabel.text += this.PlaneNumLabel2Str;
			int maxValue = (int)this.AirRow.GetRowField(ExlField_AirPlane.MaxNum);
			if (this.AddPlaneAtkSlider.gameObject.activeSelf)
			{
				this.AddPlaneAtkSlider.gameObject.SetActive(false);
				this.AddPlaneAtkSlider.value = (float)airPlaneAttack2 / (float)maxValue;
			}

		}
		this.JudgeWeakGuide();
	}

	/// <summary>
	/// Holding the icon shows the cached name and tip; RelaseIcon closes the tip.
	/// </summary>
	public void PressIcon()
	{
		DesTipMgr.OnenTip(this.PlaneTipName, this.PlaneTipLabel, base.gameObject, new Vector3(0f, -26f, 0f), true, true);
	}

	public void RelaseIcon()
	{
		DesTipMgr.CloseTip();
	}

	public void ClickAirNumsDown()
	{
		DesTipMgr.OnenTip(string.Empty, ExlDataMgr.GetText(3280), base.gameObject, new Vector3(-50f, 120f, 0f), false, true);
	}

	public void ClickAirNumsUp()
	{
		DesTipMgr.CloseTip();
	}

	public void ClickClose()
	{
		WorldUIMain.Instance.CloseWindowsBase(null);
	}

	public void SendToGuide()
	{
		Game.C2CGuide();
	}

	/// <summary>
	/// 1, 2 or 3 whitens the matching tab title; other values change nothing.
	/// </summary>
	private void SetPlaneTitleInfo(int TitleColor)
	{
		switch (TitleColor)
		{
		case 1:
			this.CheckLa.color = this._WhiteTitle;
			this.UpLevelLa.color = this._GreenTitle;
			this.UpQualityLa.color = this._GreenTitle;
			break;
		case 2:
			this.CheckLa.color = this._GreenTitle;
			this.UpLevelLa.color = this._WhiteTitle;
			this.UpQualityLa.color = this._GreenTitle;
			break;
		case 3:
			this.CheckLa.color = this._GreenTitle;
			this.UpLevelLa.color = this._GreenTitle;
			this.UpQualityLa.color = this._WhiteTitle;
			break;
		}
	}

	/// <summary>
	/// Shows the local finger when the recommended quest matches the open tab and the item cannot
	/// yet be advanced. On the upgrade tab the finger points at the needed item slot at x = index *
	/// 140 - 140, so index 1 gives 0 and index 3 gives 280.
	/// </summary>
	public void JudgeWeakGuide()
	{
		if (AjustQuest.Instance != null)
		{
			if (this.State == 1 && AjustQuest.Instance.RecommonedID == 14006 && this.airItem != null && !AirUpgrade.CanUpgraade(this.airItem, false))
			{
				this.SetWeakGuide(true);
				if (this.WeakGuideFinger != null)
				{
					this.WeakGuideFinger.transform.localPosition = new Vector3((float)AirUpgrade.GetNeedItemIndex(this.airItem) * 140f - 140f, -130f, 0f);
				}
			}
			if (this.State == 2 && AjustQuest.Instance.RecommonedID == 14001 && this.airItem != null && !AirQuality.CanQualityUp(this.airItem, false))
			{
				if (this.WeakGuideFinger != null)
				{
					this.WeakGuideFinger.transform.localPosition = new Vector3(0f, -136f, 0f);
				}
				this.SetWeakGuide(true);
			}
		}
	}

	/// <summary>
	/// Static, so code without an instance can hide the finger. It does nothing if no window was
	/// enabled or the finger object has been destroyed.
	/// </summary>
	public static void HideWeakGuide()
	{
		if (AirInfoUI.WeakGuideFingerObj != null)
		{
			AirInfoUI.WeakGuideFingerObj.SetActive(false);
		}
	}

	/// <summary>
	/// Tolerates a missing finger; the default argument hides it.
	/// </summary>
	public void SetWeakGuide(bool temp = false)
	{
		if (this.WeakGuideFinger != null)
		{
			this.WeakGuideFinger.SetActive(temp);
		}
	}
}
