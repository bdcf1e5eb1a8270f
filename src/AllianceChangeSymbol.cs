/*
 * Shows the alliance's current symbol with a price note read from an alliance-limit row and opens
 * the icon picker on click. On AChangeSymbolSuccess it reloads the symbol texture and closes UI
 * window 1.
 */
using UnityEngine;
using net_pb;

public class AllianceChangeSymbol : MonoBehaviour {
	
	//默认联盟图标
	public UITexture AIcon;
	//提示
	public UILabel LabelNote;
	public int LimitId;
	
	void Awake () 
	{
	}
	
    public void SetLimit(int limit)
	{		
		if(LabelNote == null)
			return;
		
		LimitId = limit;
		ExlRow r = ExlDataMgr.AllianceLimit.GetRowById(limit);
		
        if (r == null)
            return;
		
		// Argument 1 of the row is parsed as an integer price and formatted into text 78 for the
		// note; a missing row leaves both the note and the icon unchanged.
		int price = int.Parse(r.GetRowField(ExlField_AllianceLimit.Arg1).ToString());
		LabelNote.text = FString.Format(ExlDataMgr.GetText(78),price.ToString());
		//联盟修改图标
		string iconPath = "Textures/AllianceIcon/" + Game.AlliancesMgr.AllianceInfo.symbol;
		AIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
	}
		
	void AChangeSymbolSuccess()
	{
		LittleLoading.Close();
		//联盟修改图标
		string iconPath = "Textures/AllianceIcon/" + Game.AlliancesMgr.AllianceInfo.symbol;
		AIcon.mainTexture = GameAssetCache.LoadTexture(iconPath, true, true, true);
		WorldUIMain.Instance.CloseUIWindow(1);
	}
	
	void ClickChangeSymbol()
	{
		ComponentBase window=WorldUIMain.Instance.OpenWindowsBase("Prefabs/Alliance/AllianceSelectIcon",false);
		
		((AllianceSelectIcon)window).InitAIcon(gameObject,1);
	}
}	
