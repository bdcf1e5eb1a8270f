/*
 * Draws one node of the academy skill tree and opens the matching upgrade window when tapped.
 * InitAcademySkillList reads a skill-type row (icon, name, max level, quality, grid position,
 * linked skills). It places the node, lights the connector ends toward its linked nodes and shapes
 * its line, then calls panduanjiesuo. That method decides from the skill's level-1 prerequisites
 * whether the node is unlocked. S2CInitSkillList then overlays the player's learned level, which
 * also unlocks any skill already learned. OnClick opens the full-skill window for a maxed skill
 * and StrengthenOneSkill otherwise.
 */
using UnityEngine;
using Net=net_pb;

public class StrengthenSkillList : MonoBehaviour {

	public int SkillId;
	public UITexture PhotoTexture;
	public UILabel SkillName;
	public UILabel Level;
	public UISprite Bg;
	public UISprite BgFrame;
	public GameObject LightTop;
	public GameObject LightLeft;
	public GameObject LightRight;
	public GameObject LightBottom;
	public UISprite LineTop1;
	public UISprite LineTop2;
	public UISprite LineLeft;
	public UISprite LineRight;
	public GameObject Effect; // 技能解锁特效
	public GameObject SpecialEffect; // 技能界面入场特效

	/// <summary>
	/// Green level and Blue name mark a skill that AcademyMgr.Judge accepts or that is full; Gray
	/// marks the rest.
	/// </summary>
	Color Gray = Color.gray;
	Color Green = new Color(155.0f/255.0f, 1.0f, 124.0f/255.0f);
	Color Blue = new Color(206.0f/255.0f, 233.0f/255.0f, 1.0f);
	
	private static readonly int height = 200;
	/// <summary>
	/// Grid coordinates parsed from the row's "x,y" SkillPlace string.
	/// </summary>
	private float placeX;
	private float placeY;
	private int LinkPlaceX;
	private int LinkPlaceY;
	/// <summary>
	/// Comma list of linked skill ids; a single -1 means no link.
	/// </summary>
	private string LinkSkillIDs;
	private int LinkSkillID;
	private string skillTip;
	private int MaxLevel;
	private int Thislevel;
	private int SkillType;
	/// <summary>
	/// locktype true means unlocked: panduanjiesuo starts it true and each failed prerequisite
	/// clears it. TemCan holds the any-of result for a multi-id skill prerequisite.
	/// </summary>
	private bool locktype;
	private bool TemCan;
	private ExlRow Line;
	private bool SkillFull;
	
	private StrengthenAcademyUI AcademyUI;
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	

	/// <summary>
	/// Turns the node and its connector ends white and swaps the lines to the lit sprite; only
	/// S2CInitSkillList calls it, and only when locktype is true.
	/// </summary>
	void SkillUnlock()
	{
		Bg.color = Color.white;
		BgFrame.color = Color.white;
		PhotoTexture.color = Color.white;
		LightTop.GetComponent<UISprite>().color = Color.white;
		LightLeft.GetComponent<UISprite>().color = Color.white;
		LightRight.GetComponent<UISprite>().color = Color.white;
		LightBottom.GetComponent<UISprite>().color = Color.white;
		
		LineTop1.spriteName = "TY-qianghuaguangtiao";
		LineTop2.spriteName = "TY-qianghuaguangtiao";
		LineLeft.spriteName = "TY-qianghuaguangtiao";
		LineRight.spriteName = "TY-qianghuaguangtiao";
	}
	
	public void InitAcademySkillList(StrengthenAcademyUI AcademyUI, ExlRow line = null)
	{
		this.AcademyUI = AcademyUI;		
		Line = line;
		string tem1 = line.GetRowField(ExlField_SkillType.Res).ToString();		
		PhotoTexture.mainTexture = GameAssetCache.LoadTexture(tem1);		
		SkillName.text = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_SkillType.SkillName).ToString());
		SkillId = (int)line.GetRowField(ExlField_SkillType.SkillID);
		skillTip = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_SkillType.SkillTip).ToString());
		SkillType = (int)line.GetRowField(ExlField_SkillType.SkillType);
		MaxLevel = (int)line.GetRowField(ExlField_SkillType.Skill_LvMax);
		// Starts as "0/max" in gray until S2CInitSkillList writes the learned level.
		Level.text = "0"+"/"+MaxLevel.ToString();
		Level.color = Gray;
		SetQualityBG((int)line.GetRowField(ExlField_SkillType.SkillQua));
				
		string Skillplace = line.GetRowField(ExlField_SkillType.SkillPlace).ToString();
		string[] places = Skillplace.Split(',');
        placeX = float.Parse(places[0]);
        placeY = float.Parse(places[1]);

        // Columns are 100 apart from x = -200; LEFT rows are 180 apart and the others 100 apart,
        // from y = 275. For example, LEFT at (2,1) lands at (0, 95).
        if (SkillType == (int)SkillPosition.LEFT)
        {//-200,275
			gameObject.transform.localPosition = new Vector3(-200 + 100*placeX, 275 - 180*placeY, 0);			
		}
		else
		{//-200,275
            gameObject.transform.localPosition = new Vector3(-200 + 100 * placeX, 275 - 100 * placeY, 0);
		}
		
		LinkSkillIDs = line.GetRowField(ExlField_SkillType.LinkSkillID).ToString();
		string[] tems = LinkSkillIDs.Split(',');
		// Several links make this node join several parents: its own top end lights, and so does
		// the bottom end of each parent that AcademyUI.GetSkill returns. Right-side nodes get two
		// 110-high lines angled at plus and minus 64 degrees.
		if(tems.Length > 1)
		{
			LightTop.SetActive(true);
			for(int i = 0; i < tems.Length; i++)
			{
				StrengthenSkillList tem = AcademyUI.GetSkill(int.Parse(tems[i]));
				if(tem != null)
					tem.LightBottom.SetActive(true);
			}
			if(SkillType == (int)SkillPosition.RIGHT)
			{
				LineTop1.height = 110;
				LineTop2.height = 110;
				LineTop1.transform.localEulerAngles = new Vector3(0, 0, 64);
				LineTop2.transform.localEulerAngles = new Vector3(0, 0, -64);
			}
		}
		else
		{
			// With a single link, the ends light only for an id other than -1, but showLine shapes
			// the line either way.
			LinkSkillID = int.Parse(tems[0]);
			if(LinkSkillID != -1)
			{
				LightTop.SetActive(true);
				StrengthenSkillList tem = AcademyUI.GetSkill(LinkSkillID);
				if(tem != null)
					tem.LightBottom.SetActive(true);
			}
			showLine();
            if (SkillType == (int)SkillPosition.RIGHT)
            {
				ExlRow line2 = ExlDataMgr.SkillType.GetRowById(LinkSkillID);
				if(line2 != null)
				{
					string LinkSkillplace = line2.GetRowField(ExlField_SkillType.SkillPlace).ToString();
					string[] linkPlaces = LinkSkillplace.Split(',');
					LinkPlaceX = int.Parse(linkPlaces[0]);
					LinkPlaceY = int.Parse(linkPlaces[1]);
					// A right-side link straight above (same column, smaller row) gets a vertical
					// line of row gap × 100 − 150. For example, rows 3 and 1 give 50.
					if(placeX - LinkPlaceX == 0 && placeY - LinkPlaceY > 0)
					{
						LineTop1.transform.localEulerAngles = Vector3.zero;
						LineTop1.height = (int)((placeY - LinkPlaceY)*100) - 150;
					}
					
				}
            }
		}
			
		panduanjiesuo();
	}
	
	void showLine()
	{
		// Only one line is used for a single link. LEFT nodes pick length and angle by column 0–4,
		// and column 2 keeps its rotation with a 477 length. Other nodes use 200 and rotate only
		// in columns 0 and 4. The float column is truncated, so 2.5 acts as 2.
		LineTop2.gameObject.SetActive(false);
        if (SkillType == (int)SkillPosition.LEFT)
        {
            switch ((int)placeX)
            {
                case 0:
                    LineTop1.height = 200;
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 277);
                    break;
                case 1:
                    LineTop1.height = 230;
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 334);
                    break;
                case 2:
                    LineTop1.height = 477;
                    break;
                case 3:
                    LineTop1.height = 230;
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 26);
                    break;
                case 4:
                    LineTop1.height = 200;
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, -277);
                    break;
            }
        }
        else
        {
			LineTop1.height = 200;
            switch ((int)placeX)
            {
                case 0:
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 283);
                    break;
                case 4:
                    LineTop1.transform.localEulerAngles = new Vector3(0, 0, 77);
                    break;
            }
        }
	}
	
	void SetQualityBG(int type)
	{	
		Bg.spriteName = GameAssetCache.GetQualityBg(type);
		BgFrame.spriteName = GameAssetCache.GetQualityFrame(type);
	}
	
	public void panduanjiesuo()
	{
		// Only this skill's level-1 row is checked, with up to three prerequisites in order.
		// Building prerequisites require every listed building. Skill prerequisites are checked
		// only while the node is still unlocked. S2CInitSkillList always runs afterwards.
		locktype = true;
		for(int i = 0; i <= ExlDataMgr.Skill.GetRowCount(); i++)
		{
			ExlRow line = ExlDataMgr.Skill.GetRowByIndex(i);
			if(line == null) continue;
			if((int)line.GetRowField(ExlField_Skill.SkillID) == SkillId)
            {
                if ((int)line.GetRowField(ExlField_Skill.Skill_Lv) == (int)YaSuoSkillLv.LEVEL1)//1
                {
                    if ((int)line.GetRowField(ExlField_Skill.Necessary1Type) == (int)CondiType.BUILDING)//1
                    {
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
                        foreach (string sId in NecessaryID.Split(','))
                        {
                            int IId = int.Parse(sId);
                            BuildList(IId, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary1Type) == (int)CondiType.SKILL && locktype)//2
                    {
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary1ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary1_Lv);
                        string[] tems = NecessaryID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < tems.Length; j++)
                        {
                            // A single id goes through AcademyList, which demands that skill;
                            // several ids go through AcademyList2, where any one reaching the
                            // level suffices, and the result replaces locktype.
                            if (tems.Length > 1)
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList2(id1, Lv);
                            }
                            else
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList(id1, Lv);
                            }
                        }
                        if (tems.Length > 1)
                            locktype = TemCan;
                    }

                    if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == (int)CondiType.BUILDING)//1
                    {
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
                        foreach (string sId in NecessaryID.Split(','))
                        {
                            int IId = int.Parse(sId);
                            BuildList(IId, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary2Type) == (int)CondiType.SKILL && locktype)//2
                    {
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary2ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary2_Lv);
                        string[] tems = NecessaryID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < tems.Length; j++)
                        {
                            if (tems.Length > 1)
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList2(id1, Lv);
                            }
                            else
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList(id1, Lv);
                            }
                        }
                        if (tems.Length > 1)
                            locktype = TemCan;
                    }

                    if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == (int)CondiType.BUILDING)//1
                    {
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
                        foreach (string sId in NecessaryID.Split(','))
                        {
                            int IId = int.Parse(sId);
                            BuildList(IId, Lv);
                        }
                    }
                    else if ((int)line.GetRowField(ExlField_Skill.Necessary3Type) == (int)CondiType.SKILL && locktype)//2
                    {                    
                        string NecessaryID = line.GetRowField(ExlField_Skill.Necessary3ID).ToString();
                        int Lv = (int)line.GetRowField(ExlField_Skill.Necessary3_Lv);
                        string[] tems = NecessaryID.Split(',');
                        TemCan = false;
                        for (int j = 0; j < tems.Length; j++)
                        {
                            if (tems.Length > 1)
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList2(id1, Lv);
                            }
                            else
                            {
                                int id1 = int.Parse(tems[j]);
                                AcademyList(id1, Lv);
                            }
                        }
                        if (tems.Length > 1)
                            locktype = TemCan;
                    }
                }

            }
        }
        S2CInitSkillList();
    }

    void BuildList(int _id, int _lv)
    {
        // Can only clear locktype, never set it, so a failure from an earlier prerequisite stays.
        bool found = false;
        foreach (Net.S2CBuildingInfo info in Game.CityMgr.MainCityInfo.building_info)
        {
            // A required building that was never built locks the node, as does one below the
            // level.
            if (info.type == _id)
            {
                found = true;
            }
            if (info.type == _id && info.level < _lv)
            {
                locktype = false;
            }
        }
        if (!found)
        {
            locktype = false;
        }
    }

    void AcademyList(int _id, int _lv)
    {
        // Skipped once locked. Otherwise locktype is reset and only a learned entry at or above
        // the level restores it.
        if (locktype == false)
        {
            return;
        }
        
        locktype = false;
        foreach (Net.PBIntKeyValue info in Game.AcademyMgr.AcademySkillList)
        {
            if(info.key == _id && info.value >= _lv)
            {
                locktype = true;
            }
        }
    }
    void AcademyList2(int _id, int _lv)
    {
        // Only sets TemCan; the caller resets it to false before each group.
        foreach (Net.PBIntKeyValue info in Game.AcademyMgr.AcademySkillList)
        {
            if (info.key == _id && info.value >= _lv)
            {
                TemCan = true;
            }
        }
    }
    // 初始化技能
    void S2CInitSkillList()
    {
        // Any entry for this skill, even at level 0, unlocks the node regardless of prerequisites,
        // records the level and marks it full at MaxLevel. A skill never learned keeps Thislevel
        // at 0.
        int Nowlevel = 0;
        foreach (Net.PBIntKeyValue info in Game.AcademyMgr.AcademySkillList)
        {
            if (info.key == SkillId && info.value >= 0)
            {
                Nowlevel = info.value;
                locktype = true;
                Thislevel = info.value;
                Level.text = info.value.ToString()+"/"+MaxLevel.ToString();
                if (info.value == MaxLevel)
                {
                    SkillFull = true;
                }
            }
        }
        if (Game.AcademyMgr.Judge(SkillId, Nowlevel) || SkillFull)
        {
            Level.color = Green;
            SkillName.color = Blue;
        }
        else
        {
            Level.color = Gray;
            SkillName.color = Gray;
        }
		if(locktype)
		{
			SkillUnlock();
		}
    }
	
	void OnPress()
	{
		// Forwards the press to the academy panel.
		AcademyUI.PressBoxPanel();
	}
	
	void OnClick()
	{
        // Both windows come from prefab paths, and a null window stops the click. The full-skill
        // window also receives the node's background sprites, and the upgrade window receives
        // AcademyUI for its requirement items.
        if (SkillFull == true)
        {
            ComponentBase componentUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LabImproved/StrengthenFullSkill", EUIWidthType.EUIWIDTH_STANDARD);
            if (componentUI == null)
                return;
            StrengthenFullSkill SkillLevelUpUI = (StrengthenFullSkill)componentUI;

            SkillLevelUpUI.InitFullSkill(SkillName.text, SkillId, Thislevel, PhotoTexture.mainTexture, Bg.spriteName, BgFrame.spriteName);
        }
        else
        {
            ComponentBase componentUI = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/LabImproved/StrengthenOneSkill", EUIWidthType.EUIWIDTH_STANDARD);
            if (componentUI == null)
                return;
            StrengthenOneSkill SkillLevelUpUI = (StrengthenOneSkill)componentUI;

            SkillLevelUpUI.InitOneSkill(AcademyUI, SkillName.text, SkillId, Thislevel, PhotoTexture.mainTexture);
        }
	}
	
}
