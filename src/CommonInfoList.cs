/*
 * Styles one row of an info list: it alternates background sprites by row index and sets label
 * colours for a selected state or a title state.
 */
using UnityEngine;

public class CommonInfoList : MonoBehaviour {
	Color GrayBlue=new Color(69/255.0f,110/255.0f,122/255.0f,255/255.0f);
	Color LightBlue=new Color(44/255.0f,244/255.0f,237/255.0f,255/255.0f);
	public UISprite Bg;

	public GameObject ChangedBg;
	string A0="a0";
	string BgStr="TY-xinxishensedi";

	public void Init(int index)
	{
		if(index<0)
			return;
		// Even rows such as 0 and 2 get BgStr and odd rows get a0; a negative index leaves the
		// sprite unchanged.
		if(index%2==0)
		{
			Bg.spriteName =BgStr;
		}
		else
		{
			Bg.spriteName =A0;
		}
	}
	public void ChangBg()
	{
		
		UILabel[] label=base.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel item in label)
		{
			item.color=LightBlue;
		}
		ChangedBg.SetActive(true);
		Bg.gameObject.SetActive(false);
	}

	public void SetTitleColor()
	{
		UILabel[] label=base.gameObject.GetComponentsInChildren<UILabel>();
		foreach(UILabel item in label)
		{
			item.color=GrayBlue;
		}
	}
}
