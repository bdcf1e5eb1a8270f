/*
 * Shows one march on the world map and moves it along a list of path segments. Init stores the
 * segments and calls ProcessMove, which takes the next node and starts the TweenPosition. The
 * tween's finish calls MoveCallback, which calls ProcessMove again until the list runs out. Init
 * also sets the icon, name, aircraft and ship sprites from table rows. SetBattleAnimation adds a
 * battle prefab, and the PVE methods do the same from pirate data.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using net_pb;

/// <summary>
/// One path segment: from and to are pixel positions, and time is its tween duration in seconds.
/// </summary>
public class WorldMarchItemNode
{
    public Vector2 from;
    public Vector2 to;
    public float time;

    public WorldMarchItemNode(Vector2 from, Vector2 to, float t)
    {
        this.from = from;
        this.to = to;
        this.time = t;
    }

    public WorldMarchItemNode()
    {

    }
}

public class WorldMarchItem : MonoBehaviour 
{
    public UILabel roleName;
	public UITexture image;
	
	//战斗动画
	public GameObject AC;
	public UISprite AcSpr;
	public UISprite[] Ships;
	
	public PBMarchInfo myMarch = null;
    private Vector3 _OldVector;

    private Vector2 _StartVec = Vector2.zero;
    private Vector2 _EndVec = Vector2.zero;

    /// <summary>
    /// Segments read in order from _CurrIndex; this is the caller's list, held by reference.
    /// </summary>
    List<WorldMarchItemNode> nodeList;
    int _CurrIndex;

    WorldMarchItemNode currNode;

	/// <summary>
	/// Only JudgeThroughForest reads these; Init reorders them so v1 is the end nearer the start
	/// point.
	/// </summary>
	Vector2 v1,v2;//起点终点

	UISpriteAnimation _SpriteAnimation;
	
	bool IsPVE = false;
	S2CPirate PVEInfo;
	float Angle = 0;
    float LittleAngle = 0;
	
	bool noChangeSpeed = false;//速度不需要改变
	
	/// <summary>
	/// Set by SetShips; SetBattleAnimation passes it on and uses it to decide on the land effect.
	/// </summary>
	bool HaveShips = false; 

    void OnEnable()
    {
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess += Instance_AllianceChangeSymbolSuccess;
    }

    /// <summary>
    /// Numeric icons are MarchIcon table ids and stay as they are. Any other non-empty icon is a
    /// symbol name, so the server is asked to switch it to the alliance's current symbol.
    /// </summary>
    void Instance_AllianceChangeSymbolSuccess()
    {
        LittleLoading.Close();

        if (IsPVE)
            return;

        if (!string.IsNullOrEmpty(myMarch.icon))
        {
            int a = 0;
            bool iconBeUp = int.TryParse(myMarch.icon, out a);
            if (!iconBeUp)
                GameSendMsg.C2SSETMARCHICON(myMarch.marchId.ToString(), Game.AlliancesMgr.AllianceInfo.symbol);
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.AllianceChangeSymbolSuccess -= Instance_AllianceChangeSymbolSuccess;
    }

    /// <summary>
    /// Sets up a moving march. When rotation is true, the aircraft turns 180 degrees about Y and
    /// LittleAngle is negated, so the tilt mirrors with the flip.
    /// </summary>
    public void Init(PBMarchInfo march, Vector2 start, Vector2 v11, Vector2 v22, List<WorldMarchItemNode> list, bool rotation ,float Angle, float littleangel)
    {
        this.Angle = Angle;
        this.LittleAngle = littleangel;
        if (rotation == true)
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 180f, -LittleAngle);
        }
        else
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 0f, LittleAngle);
        }
        this.nodeList = list;
        myMarch = march;

        v1 = v11;
        v2 = v22;
        _OldVector = this.transform.localPosition;
        // With no segments, Init stops here, so the icon, name and aircraft sprites are not set
        // either.
        if (list.Count <= 0) return;
        _CurrIndex = 0;
        ProcessMove();

        float d11 = WorldMarchMgr.GetDistance(start, v1);
		float d22 = WorldMarchMgr.GetDistance(start, v2);
		// Makes v1 the endpoint nearer to start; when the distances are equal, the given order
		// stays.
		if(d11 > d22)
		{
			v1 = v22;
			v2 = v11;
		}
		
		SetMarchIcon(march);
		
		SetMarchAnimation();
    }
	
	//这里是断线重连专用的，不处理路径，只处理战斗动画和Icon
	public void Init(PBMarchInfo march, bool rotation ,float Angle, float littleangel)
    {
		this.Angle = Angle;
        this.LittleAngle = littleangel;
        myMarch = march;

        noChangeSpeed = true;

        if (rotation == true && this.AC != null)
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 180f, -LittleAngle);
        }
        if (rotation == false && this.AC != null)
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 0f, LittleAngle);
        }
        else if (this.AC == null)
        {
            GameDebug.Log("AC为空了" + this.gameObject.name,"MyDebug=");
        }
		
		SetMarchIcon(march);
		
		SetMarchAnimation();
    }
	
	//攻击目标出现战斗动画
	public void SetBattleAnimation()
	{
		// Needs a march; the prefab becomes a child of this item, turned to Angle.
		if(myMarch == null) return;
		
		GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/BattleAnimation") as GameObject;
		if(obj != null)
		{
			GameObject prefab = NGUITools.AddChild(this.gameObject, obj);
			if(prefab != null)
			{
				BattleAnimation bA = prefab.GetComponent<BattleAnimation>();
				if(bA != null)
				{
					bA.AirAndBullets.transform.localEulerAngles = new Vector3(0f, 0f, Angle);
					bA.InitBattleAnimation(myMarch, HaveShips);
				}
			}
		}
		
		// The land effect waits 0.5 s and only happens when ships are shown, that is, when the
		// troop total was non-zero.
		if(HaveShips == true) Invoke ("AddAttackEffect", 0.5f);
	}
	
	void AddAttackEffect()
	{
		if(myMarch == null) return;
		
		// Nothing plays unless the target land has a world object and the world view is open.
		WorldUnit target = World.TransformLandToUnit(myMarch.target.x, myMarch.target.y);
		WorldLandData landData = World.Instance.GetWorldLandData(target.x, target.y);
		
		if (landData != null && landData.worldLandObj != null)
        {
			if(WorldUIMain.Instance.isInWorld)
			{
				landData.PlayAttackEffect();
			}
		}
	}

    public WorldMarchItemNode GetNextNode()
    {
        if (this._CurrIndex >= this.nodeList.Count) return null;
        WorldMarchItemNode node = this.nodeList[this._CurrIndex];
        this._CurrIndex++;
        return node;
    }

    /// <summary>
    /// 动画播放完成
    /// </summary>
    public void AnimationPlayOver()
    {
        if (this.nodeList == null || this._CurrIndex >= this.nodeList.Count)
        {
            World.Instance.PlayOverMarchMgr(this);
        }
        else
        {
            ProcessMove();
        }
    }

    public void OnClick()
    {
		if(IsPVE)	World.Instance.AddPVEAttackInfo(this.gameObject, PVEInfo);
		else 		World.Instance.AddMarchInfoObj(this.gameObject, myMarch);
    }

    void Update()
    {
    }

    /// <summary>
    /// Starts the next segment on this object's TweenPosition; with none left, it only sets
    /// noChangeSpeed.
    /// </summary>
    void ProcessMove()
    {
        currNode = GetNextNode();
        if (currNode == null)
        {
            noChangeSpeed = true;
            return;
        }

        TweenPosition p = this.GetComponent<TweenPosition>();
        p.from = new Vector3(currNode.from.x,currNode.from.y,-210);
        p.to = new Vector3(currNode.to.x, currNode.to.y, -210);
        p.duration = currNode.time;
        p.enabled = true;
        p.ResetToBeginning();
        // The finish callback is called by method name, so MoveCallback must keep that name, or
        // the segments stop after the first.
        p.callWhenFinished = "MoveCallback";
        p.eventReceiver = this.gameObject;

        WorldUnit f = World.TransfromPixelToUnit(currNode.from.x, currNode.from.y);
        WorldUnit t = World.TransfromPixelToUnit(currNode.to.x, currNode.to.y);
        // Speed is in map units per second; for example, 6 units over 20 s gives 0.3, which
        // SetAnimationFrames turns into 14 fps.
        float d = WorldMarchMgr.GetDistance(new Vector2(f.x, f.y), new Vector2(t.x, t.y));
        float speed = d / currNode.time;
        SetAnimationFrames(speed);

    }

    void MoveCallback()
    {
        ProcessMove();
        this._OldVector = this.transform.localPosition;
    }

    public void SetAnimationFrames(float speed)
    {
        if (this._SpriteAnimation == null)
        {
            this._SpriteAnimation = this.GetComponent<UISpriteAnimation>();
        }
        if (this._SpriteAnimation == null)
        {
            return;
        }

        // The rate is ceil(5 + 30 * speed), so speed 0.1 gives 8 fps; results under 5 are raised
        // to 5.
        this._SpriteAnimation.framesPerSecond = (int)Mathf.Ceil(5 + speed * 30);

        if(this._SpriteAnimation.framesPerSecond < 5)
        {
            this._SpriteAnimation.framesPerSecond = 5;
        }
    }

    /// <summary>
    /// True when unit lies inside the box spanned by v1 and v2, edges included. For v1 (5,2) and v2
    /// (1,8), x runs 1 to 5 and y runs 2 to 8, so (3,8) is inside.
    /// </summary>
    private bool JudgeThroughForest(WorldUnit unit)
    {
        bool jdx = false, jdy = false;

        float x1 = v1.x, x2 = v2.x, y1 = v1.y, y2 = v2.y;

        if (x1 > v2.x)
        {
            x1 = v2.x;
            x2 = v1.x;
        }
        if (y1 > v2.y)
        {
            y1 = v2.y;
            y2 = v1.y;
        }

        if (unit.x >= x1 && unit.x <= x2)
        {
            jdx = true;
        }
        if (unit.y >= y1 && unit.y <= y2)
        {
            jdy = true;
        }

        if (jdx && jdy)
        {
            return true;
        }

        return false;
    }
	
	/// <summary>
    /// 给采集行军图标赋值
    /// </summary>
	void SetMarchIcon(PBMarchInfo march)
	{
		image.gameObject.SetActive(false);
		if(!string.IsNullOrEmpty(march.icon))
		{
			int dataId = 0;
			// A numeric icon is a MarchIcon row id and shows only when IfResource is not 0, using
			// the Res texture. Any other text loads an alliance symbol texture.
			if(int.TryParse(march.icon, out dataId))
            {
				if (!int.Parse(ExlDataMgr.MarchIcon.GetRowById(dataId).GetRowField(ExlField_MarchIcon.IfResource).ToString()).Equals(0))
                {
					image.gameObject.SetActive(true);
					image.gameObject.transform.localEulerAngles = image.transform.parent.transform.localEulerAngles;
					image.GetComponent<UITexture>().mainTexture = Resources.Load(ExlDataMgr.MarchIcon.GetRowById(dataId).GetRowField(ExlField_MarchIcon.Res).ToString()) as Texture;
				}
			}else
            {
				image.gameObject.SetActive(true);
				image.gameObject.transform.localEulerAngles = image.transform.parent.transform.localEulerAngles;
				image.GetComponent<UITexture>().mainTexture = Resources.Load("Textures/AllianceIcon/"+ march.icon) as Texture;
			}
			
			if(image != null && image.gameObject.activeSelf)
			{
				image.width = 40;
				image.height = 40;
			}
			
		}

        #region 处理玩家名字
        if (roleName == null)
        {
            return;
        }
        #endregion

        // The king's marches get a gold name color (255, 200, 0); other roles get World's color
        // for their id.
        if (march.roleId > 0 && march.roleId.Equals(World.Instance.KingRoleId))
            roleName.color = new Color(1f, 200f / 255f, 0f, 1f);
        else
            roleName.color = World.Instance.GetWorldColor(march.roleId);
		
		roleName.gameObject.transform.localEulerAngles = roleName.transform.parent.localEulerAngles;

        roleName.fontSize = 22;
        // With an alliance tag, the name reads as (TAG)Name; without one, it is the hero name
        // alone.
        roleName.text = string.IsNullOrEmpty(march.originAllianceTag) ? march.heroName :  ("(" + march.originAllianceTag + ")") + march.heroName;
	}
	
	void SetMarchAnimation()
	{
		if(myMarch == null) return;
		
		// The row is chosen by Angle and aircraft id; when no row is found, the sprites and ships
		// stay as they were.
		ExlRow line = ExlField_MarchAnimation.getBattleLine(Angle, myMarch.airCraftId);
		if(line != null)
		{
			if(AcSpr != null)
			{
				AcSpr.atlas = GameAssetCache.LoadAtlas(line.GetRowField(ExlField_MarchAnimation.AtlasName).ToString());
				AcSpr.spriteName = line.GetRowField(ExlField_MarchAnimation.SpriteName).ToString();
			}
			
			if(myMarch.troop != null && myMarch.troop.Count != 0)
			{
				int total = 0;
				for(int i = 0; i < myMarch.troop.Count; i++)
				{
					total += myMarch.troop[i].value;
				}
				
				// Ships show only for a non-zero troop total; having no troops hides them.
				if(total == 0)
				{
					SetShips(false);
				}
				else
				{
					SetShips(true);
					
	                Color co = Color.white;
	                // ShipColor is r|g|b|a on a 0 to 255 scale, so 255|128|0|255 gives about (1,
	                // 0.5, 0, 1); any other part count leaves the ships white.
	                string colorStr = line.GetRowField(ExlField_MarchAnimation.ShipColor).ToString();
	                string[] colorArray = colorStr.Split(new char[] { '|' });
	                if (colorArray.Length == 4)
	                    co = new Color(float.Parse(colorArray[0]) / 255f, float.Parse(colorArray[1]) / 255f, float.Parse(colorArray[2]) / 255f, float.Parse(colorArray[3]) / 255f);
			
					for(int i = 0; i < Ships.Length; i++)
					{
						Ships[i].color = co;
					}
				}
			}
			else
			{
				SetShips(false);
			}
			
		}
	}
	
	void SetShips(bool temp)
	{
		HaveShips = temp;
		for(int i = 0; i < Ships.Length; i++)
		{
			if(Ships[i].gameObject.activeSelf != temp) Ships[i].gameObject.SetActive(temp);
		}
	}
	
	//-------PVE用------------------beg-----------------------------------
	public void InitPVEAnimation(S2CPirate PVEInfo, bool rotation, float Angle = 0f, float littleangel = 0f)
	{
		// Marks the item as PVE, which changes OnClick and makes symbol changes skip it. The name
		// is hidden and the pirate mark is shown at its pixel size.
		this.IsPVE = true;
		
		this.PVEInfo = PVEInfo;
		
		this.Angle = Angle;
        this.LittleAngle = littleangel;
        if (rotation == true)
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 180f, -LittleAngle);
        }
        else
        {
             this.AC.transform.localEulerAngles = new Vector3(0f, 0f, LittleAngle);
        }
		
		this.roleName.gameObject.SetActive(false);
		
		image.gameObject.SetActive(true);
		image.mainTexture = GameAssetCache.LoadTexture(GameAssetCache.GetPirateMarkIcon(PVEInfo.num));
        image.MakePixelPerfect();
		
		SetMarchAnimationForPVE();
	}
	
	void SetMarchAnimationForPVE()
	{
		if(PVEInfo == null) return;
		
		// The pirate id is num * 21 + level, so num 2 and level 3 give 45. Ships always show when
		// a row is found.
		ExlRow line = ExlField_MarchAnimation.getBattleLine(Angle, ExlField_PirateData.GetCVIdByPirateId(PVEInfo.num * 21 + PVEInfo.level));
		if(line != null)
		{
			if(AcSpr != null)
			{
				AcSpr.atlas = GameAssetCache.LoadAtlas(line.GetRowField(ExlField_MarchAnimation.AtlasName).ToString());
				AcSpr.spriteName = line.GetRowField(ExlField_MarchAnimation.SpriteName).ToString();
			}
			
			SetShips(true);
			
            Color co = Color.white;
            string colorStr = line.GetRowField(ExlField_MarchAnimation.ShipColor).ToString();
            string[] colorArray = colorStr.Split(new char[] { '|' });
            if (colorArray.Length == 4)
                co = new Color(float.Parse(colorArray[0]) / 255f, float.Parse(colorArray[1]) / 255f, float.Parse(colorArray[2]) / 255f, float.Parse(colorArray[3]) / 255f);
	
			for(int i = 0; i < Ships.Length; i++)
			{
				this.Ships[i].color = co;
			}
		}
	}
	
	//攻击目标出现战斗动画
	public void SetBattleAnimationForPVE()
	{
		GameObject obj = GameAssetCache.LoadPrefab("Prefabs/World/BattleAnimation") as GameObject;
		if(obj != null)
		{
			GameObject prefab = NGUITools.AddChild(this.gameObject, obj);
			if(prefab != null)
			{
				BattleAnimation bA = prefab.GetComponent<BattleAnimation>();
				if(bA != null)
				{
					bA.AirAndBullets.transform.localEulerAngles = new Vector3(0f, 0f, Angle);
					if(PVEInfo != null)
						bA.InitBattleAnimationForPVE(PVEInfo.level + PVEInfo.num * 21, true);
				}
			}
		}
		
		Invoke ("AddAttackEffectForPVE", 0.5f);
	}
	
	void AddAttackEffectForPVE()
	{
		WorldUnit target = World.TransformLandToUnit(Singleton<Game>.Instance.ClientRoleInfo.point.x, Singleton<Game>.Instance.ClientRoleInfo.point.y);
		WorldLandData landData = World.Instance.GetWorldLandData(target.x, target.y);
		
		if (landData != null && landData.worldLandObj != null)
        {
			if(WorldUIMain.Instance.isInWorld)
			{
				landData.PlayAttackEffect();
			}
		}
	}
	//-------PVE用------------------end-----------------------------------
}
