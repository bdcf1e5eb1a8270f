/*
 * One cell of the gem grid. Init fills the icon, count, name and level from the Gem table row of
 * an owned item. A click opens the shared detail window with that gem's boost lines.
 */
using UnityEngine;
using net_pb;

public class GemList : MonoBehaviour {

	public UITexture Icon;

	public UILabel GemCount;
	public UILabel GemDesc;
	public UILabel LvNum;

	public UITexture BackTexture;

	/// <summary>
	/// Gem row kept from Init. OnClick reads the boost fields from it, so a cell whose Init found
	/// no row shows an empty description.
	/// </summary>
	private ExlRow line;
	private string GemName;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//初始化装备宝石的列表
	public void Init(PBItem EquipmentGemList) {
		if(EquipmentGemList != null) {
			line = ExlDataMgr.Gem.GetRowById(EquipmentGemList.item_id);
			if (line != null) {
				string tempStr = line.GetRowField(ExlField_EquipGem.Res).ToString();
				Icon.mainTexture = GameAssetCache.LoadTexture(tempStr, true, true, true);
				Icon.MakePixelPerfect();
				// The backdrop tint is a fixed grey, 100/255 ≈ 0.39 on each channel.
				BackTexture.color = new Color(100.0f / 255.0f, 100.0f / 255.0f, 100.0f / 255.0f);
				GemCount.text = EquipmentGemList.num.ToString();
				GemDesc.text = line.GetRowField(ExlField_EquipGem.Name).ToString();
				LvNum.text = ExlDataMgr.GetText(2000173) + line.GetRowField(ExlField_EquipGem.GemLv).ToString();
				// The name for the detail window comes from the Item table and is translated; it
				// is not taken from the Gem row used for the label.
				GemName = ExlDataMgr.GetTranslation(ExlDataMgr.Item.GetRowById(EquipmentGemList.item_id).GetRowField(ExlField_Item.ItemName).ToString());
			}
		}
	}

	void OnClick() 
	{
		// The click sound plays before the window opens, even when opening returns null.
		AudioClip atkSound = GameAssetCache.LoadAudioClip("MusicClient/anniu01", false, true, true);
		BackSoundMgr.Instance.SoundRes.PlayOneShot(atkSound);
		#region 详情属性
		string str = string.Empty;
		int id;
		string Name;
		if(line != null)
		{
			id = -1;
			Name = string.Empty;
			
			// There are up to five boost slots, and an ID of -1 marks an empty slot. Stored values
			// are integer-divided by 100, so 1550 shows as "15% " and the fraction is dropped.
			id = (int)line.GetRowField(ExlField_EquipGem.BoostsID_1);
			if(id != -1) {
				Name = ExlField_RoleBoosts.GetBoostsName(id) + "  " + (int)line.GetRowField(ExlField_EquipGem.BoostsNUM_1)/ 100 + "% " + "\n";
				str += Name;
			}
			
			id = (int)line.GetRowField(ExlField_EquipGem.BoostsID_2);
			if(id != -1) {
				Name = ExlField_RoleBoosts.GetBoostsName(id) + "  " + (int)line.GetRowField(ExlField_EquipGem.BoostsNUM_2)/ 100 + "% " + "\n";
				str += Name;
			}
			
			id = (int)line.GetRowField(ExlField_EquipGem.BoostsID_3);
			if(id != -1) {
				Name = ExlField_RoleBoosts.GetBoostsName(id) + "  " + (int)line.GetRowField(ExlField_EquipGem.BoostsNUM_3)/ 100 + "% " + "\n";
				str += Name;
			}
			
			id = (int)line.GetRowField(ExlField_EquipGem.BoostsID_4);
			if(id != -1) {
				Name = ExlField_RoleBoosts.GetBoostsName(id) + "  " + (int)line.GetRowField(ExlField_EquipGem.BoostsNUM_4)/ 100 + "% " + "\n";
				str += Name;
			}
			
			id = (int)line.GetRowField(ExlField_EquipGem.BoostsID_5);
			if(id != -1) {
				Name = ExlField_RoleBoosts.GetBoostsName(id) + "  " + (int)line.GetRowField(ExlField_EquipGem.BoostsNUM_5)/ 100 + "% " + "\n";
				str += Name;
			}
		}
		#endregion
		
		// Gems pass quality 0, so the window clears its quality backdrop.
		ComponentBase MateralInfo = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation", 0);
		if(MateralInfo == null)
			return;
		((GemMateralInformation)MateralInfo).InitGemMateralInformation(Icon.mainTexture, ExlDataMgr.GetText(3232), GemName, LvNum.text, str,Icon.color,0);
	}
}
