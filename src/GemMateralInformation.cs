/*
 * Detail popup shared by gem and material cells. Both init methods first set the backdrop from a
 * quality value: 0 clears it, and any other value goes to MaterialList.SelectEquipmentTone. They
 * then fill the icon and labels. InitGemMateralInformation takes a ready texture and tint, while
 * Init loads the icon from Resources by item ID.
 */
using UnityEngine;

public class GemMateralInformation : ComponentBase
{

	public UILabel Title;
	
	public UILabel names;

	public UILabel Des;

	public UITexture Icon;

	public UITexture _backdrop;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void InitGemMateralInformation(Texture texture, string title, string name, string level, string des,Color cr,int _quality)
	{
		if(_quality == 0)
		{
			_backdrop.mainTexture = null;
		}
		else
		{
			MaterialList.SelectEquipmentTone(_backdrop, _quality);
		}
		Icon.mainTexture = texture;
		Title.text = title;
		names.text = name;
		Des.text = des;
		Icon.color = cr;
		Icon.MakePixelPerfect();
	}

	public void Init(int itemId, string title, string name, string des, int _quality)
	{
		if(_quality == 0)
		{
			_backdrop.mainTexture = null;
		}
		else
		{
			MaterialList.SelectEquipmentTone(_backdrop, _quality);
		}
		Icon.mainTexture = Resources.Load(ExlField_EquipMaterial.GetRes(itemId)) as Texture;
		Title.text = title;
		names.text = name;
		Des.text = des;
		Icon.MakePixelPerfect();
	}
}
