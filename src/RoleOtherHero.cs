/*
 * Shows another player's hero. Awake adds a small title bar, and InitHero, fed the server reply by
 * RoleOtherAttrbute.HeroInfo, fills in the name, level and progress within the current level.
 * InitHeroPhoto then finds the avatar in the HeroImage table to rename the hero, load the body
 * image and position it.
 */
using UnityEngine;
using net_pb;

public class RoleOtherHero : ComponentBase {
	
	public UILabel HeroName;
	public UILabel Level;
	public UILabel Exp;
	public UITexture photo;
	public UISlider ExpSlider;
	
	private void Awake()
	{
		GameObject title = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true, true);
		NGUITools.AddChild(this.gameObject, title).GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(1712),0,false);
	}

	void Start ()
	{
	}

	void Enable()
	{
		DonotshowQuest();
	}

	/// <summary>
	/// exp is the total experience, and GetHeroReachExp(lv) gives the total needed for a level.
	/// With thresholds 1000 for lv 3 and 2500 for lv 4 and exp 1600, the label shows 600/1500 and
	/// the slider 0.4. A non-positive next threshold shows "==/==" with a full slider.
	/// </summary>
	public void InitHero(S2CHeroInfo OHeroInfo)
	{
		HeroName.text = OHeroInfo.name;
		int lv = OHeroInfo.level;
		Level.text = lv.ToString();
		long exp = OHeroInfo.exp; //KINGD-5383 现有总经验
		long leveladdnum = ExlField_Hero.GetHeroReachExp(lv);
		long expInPerLv = exp - leveladdnum;//KINGD-5383 当前级经验
		long nextlvEXP = ExlField_Hero.GetHeroReachExp(lv+1);
		if (nextlvEXP <= 0)//KINGD-5383 最后一级经验满了不再加
		{
            Exp.text = "==/==";
			ExpSlider.value = 1;
		}
		else
		{
			long nextlvEXPInPerLv = nextlvEXP - leveladdnum;
            Exp.text = GameCoinUtil.ToQianFenHaoString(expInPerLv) + "/" + GameCoinUtil.ToQianFenHaoString(nextlvEXPInPerLv);
			ExpSlider.value = (float)expInPerLv/(float)nextlvEXPInPerLv;		
		}
		InitHeroPhoto(OHeroInfo.avatar);	
	}
	/// <summary>
	/// Every matching row is applied in turn, so the last match sets the name, image and position.
	/// </summary>
	private void InitHeroPhoto(string headicon)
	{
		for(int i=0;i<=ExlDataMgr.HeroImage.GetRowCount();i++)
		{
			ExlRow row = ExlDataMgr.HeroImage.GetRowByIndex(i);
			if(row != null)
			{
				if(row.GetRowField(ExlField_HeroImage.HeadRes).ToString() == headicon)
				{
					HeroName.text = row.GetRowField(ExlField_HeroImage.HeroName).ToString();
					string resPath = "Textures/HeroImage/" + row.GetRowField(ExlField_HeroImage.BodyRes).ToString();
					photo.mainTexture = Resources.Load(resPath) as Texture;
					photo.MakePixelPerfect();
					int ID = (int)row.GetRowField(ExlField_HeroImage.HeroImageID);
					HeroPlace(ID);
				}
			}
		}
	}
	//设置不同Hero的图片位置
	private void HeroPlace(int heroId)
	{
		int tmp = heroId;
		switch(tmp){
		case 1:
			photo.transform.localPosition = new Vector3(0, 10, 0);
			break;
		case 2:
			photo.transform.localPosition = new Vector3(0, 20, 0);
			break;
		case 3:
			photo.transform.localPosition = new Vector3(0, 30, 0);
			photo.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
			break;
		case 4:
			break;
		default: break;
			
		}
	}
	
	private void DonotshowQuest()
	{ 
	}
}
