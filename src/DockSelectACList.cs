/*
 * Shows one carrier in the selection carousel. InitACList records the owner, the position key and
 * the carrier. For null info it shows the empty placeholder; otherwise it fills icon, flag,
 * quality background, class icon and formation badge from the CVData row.
 */
using UnityEngine;
using net_pb;
using Object = UnityEngine.Object;
public class DockSelectACList : MonoBehaviour 
{ 
	public UITexture Icon;
	public GameObject NoAc;
	public UITexture Flag;
	public UITexture Quality;
	public UISprite Class;
    public UISprite FormationNum;
	/// <summary>
	/// Same 1-based key under which DockSelectAC stores this item in Children.
	/// </summary>
	[HideInInspector]
	public int Index;
    public S2CAirCraftCarrier ThisInfo;
	
    private DockSelectAC ThisDockSelectAC;


    public void InitACList(DockSelectAC DockselectAC,S2CAirCraftCarrier info, int index)
	{
		this.Index = index;
		this.ThisDockSelectAC = DockselectAC;
		this.ThisInfo = info;
		if (info == null)
		{
			this.Icon.mainTexture = null;
			this.NoAc.SetActive(true);
			this.Flag.mainTexture = null;
			this.Quality.mainTexture = null;
			this.Class.gameObject.SetActive(false);
            FormationNum.spriteName = string.Empty;
		}
		else
		{
			int infoId = this.ThisInfo.infoId;
			ExlRow row = ExlDataMgr.CVData.GetRowById(infoId);
			// With no CVData row nothing is changed, so earlier visuals remain.
			if(row!=null)
			{
				this.NoAc.SetActive(false);
				
				string cvModel = row.GetRowField(ExlField_CVData.BodyRes).ToString();
				this.Icon.mainTexture = GameAssetCache.LoadTexture(cvModel);
				
				
				this.Flag.mainTexture=ExlField_CVData.GetCountryBanner((int)row.GetRowField(ExlField_CVData.CVCountry));
				int quality = ExlField_CVData.GetQuality(infoId);
				this.Class.gameObject.SetActive(true);
				this.Class.spriteName=Game.DockMgr.GetqualityIcon(quality);
				
				this.Quality.mainTexture=Game.DockMgr.GetqualityBg(quality);
                // Sprite chosen by formationId, e.g. 3 gives "TY-biandui_3".
                this.FormationNum.spriteName = "TY-biandui_" + this.ThisInfo.formationId;
			}
		}
		
	}
    
}
