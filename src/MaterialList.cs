/*
 * One cell of the material grid. Init fills the icon, count, name and level from the Material
 * table, and picks a quality backdrop from the Item table. A click opens the shared detail window
 * with the material's description and the same quality.
 */
using UnityEngine;
using net_pb;

public class MaterialList : MonoBehaviour {

	public UITexture Icon;

	public UILabel GemCount;
	public UILabel GemDesc;
	public UILabel level;

	public UITexture MetarialbackRGB;

	private ExlRow line;
	/// <summary>
	/// Item quality saved by Init so OnClick can pass it to the detail window. It stays 0 when no
	/// Item row is found, which clears the window's backdrop.
	/// </summary>
	private int _quality;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//初始化装备材料的列表
	public void Init(PBItem EquipmentMaingList) {
		if(EquipmentMaingList != null) {
			line = ExlDataMgr.Material.GetRowById(EquipmentMaingList.item_id);
			if (line != null) {
				// The icon is loaded from Resources using the path ExlField_EquipMaterial.GetRes
				// gives for the item ID, the same way GemMateralInformation.Init does.
				Icon.mainTexture = Resources.Load(ExlField_EquipMaterial.GetRes(EquipmentMaingList.item_id)) as Texture;
				GemCount.text = EquipmentMaingList.num.ToString();
				GemDesc.text = line.GetRowField(ExlField_EquipMaterial.Name).ToString();
				level.text = line.GetRowField(ExlField_EquipMaterial.MaterialLevel).ToString();
				ExlRow itemRow = ExlDataMgr.Item.GetRowById(EquipmentMaingList.item_id);
				string quality;
				if (itemRow != null) {
					quality = itemRow.GetRowField(ExlField_Item.ItemQuality).ToString();
					_quality = int.Parse(quality);
					SelectEquipmentTone(MetarialbackRGB, int.Parse(quality));
				}
			}
		}
	}

	//根据品质设置底图
	public static void SelectEquipmentTone(UITexture Tex, int tone)
	{
		string path = string.Empty;
		// Only tones 1 to 6 pick a backdrop path; any other value leaves the path empty.
		// GemMateralInformation also calls this.
		switch (tone) {
		case 1:
			path = "Textures/CommonIcons/DJ-ditu01";
			break;
		case 2:
			path = "Textures/CommonIcons/DJ-ditu02";
			break;
		case 3:
			path = "Textures/CommonIcons/DJ-ditu03";
			break;
		case 4:
			path = "Textures/CommonIcons/DJ-ditu04";
			break;
		case 5:
			path = "Textures/CommonIcons/DJ-ditu05";
			break;
		case 6:
			path = "Textures/CommonIcons/DJ-ditu06";
			break;
		}
		Tex.mainTexture = Resources.Load(path) as Texture;
	}

	void OnClick() 
	{
		AudioClip atkSound = GameAssetCache.LoadAudioClip("MusicClient/anniu01", false, true, true); 
		BackSoundMgr.Instance.SoundRes.PlayOneShot(atkSound);
		string Description = string.Empty;
		if (line != null) 
		{
			Description = line.GetRowField (ExlField_EquipMaterial.Describe).ToString ();
		}

		// Passes the stored quality, so the window's backdrop matches this cell's.
		ComponentBase MateralInfo = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/GemMaterial/GemMateralInformation", 0);
		if(MateralInfo == null)
			return;
		((GemMateralInformation)MateralInfo).InitGemMateralInformation(Icon.mainTexture, ExlDataMgr.GetText(3233), GemDesc.text, string.Empty, Description, Icon.color, _quality);
	}
}
