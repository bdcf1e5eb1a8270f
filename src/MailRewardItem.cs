/*
 * Fills one reward slot of a mail. SetData looks the material up by id and passes its icon
 * resource, translated name and quality level to the setters, then writes the count. Each setter
 * returns early when its widget is not assigned, so a prefab may leave any of them out.
 */
using UnityEngine;

public class MailRewardItem : MonoBehaviour
{
	public UITexture _Icon;
    public UISprite BgIcon;
	public UILabel _Name;
	public UILabel _Count;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// If the id has no material row, nothing changes and the slot keeps what it showed before.
	/// int.Parse throws if the level field is not a whole number.
	/// </summary>
	public void SetData (int itemId, int count)
	{
		ExlRow item = ExlDataMgr.Material.GetRowById(itemId);
		if(item == null)
			return;
		
		string iconName = item.GetRowField(ExlField_Material.Res).ToString();
        SetIcon(iconName);
		
		string name = ExlDataMgr.GetTranslation(item.GetRowField(ExlField_Material.Name).ToString());
		int qua = int.Parse(item.GetRowField(ExlField_Material.MaterialLevel).ToString());
		SetName(name,qua);
		
		SetCount(count);
				
	}
	
	public void SetIcon(string name)
	{
		if(_Icon==null)
			return;
		
		_Icon.mainTexture = GameAssetCache.LoadTexture(name, true, true);
	}

    /// <summary>
    /// Quality -1 hides the background object, and each of 1 to 5 picks its own sprite. Any other
    /// value keeps the current sprite. Nothing here reactivates a hidden background.
    /// </summary>
    public void SetBgIcon(int pinzhi)
    {
        if (BgIcon == null)
            return;

        switch (pinzhi)
        {
            case -1:
                BgIcon.gameObject.SetActive(false);
                return;
            case 1:
                BgIcon.spriteName = "FJ-tongyong_bai";
                break;
            case 2:
                BgIcon.spriteName = "FJ-tongyong_lv";
                break;
            case 3:
                BgIcon.spriteName = "FJ-tongyong_lan";
                break;
            case 4:
                BgIcon.spriteName = "FJ-tongyong_zi";
                break;
            case 5:
                BgIcon.spriteName = "FJ-tongyong_jin";
                break;
        }

    }

	public void SetName(string name,int qua)
	{
		if(_Name==null)
			return;
		
		_Name.text = name;
		// Qualities 1 to 5 each set a fixed colour, starting from white. Any other value keeps the
		// label's previous colour.
		switch (qua)
		{
		case 1:
			_Name.color = Color.white;
			break;
		case 2:
			_Name.color = new Color(155/255f,1,124/255f);
			break;
		case 3:
			_Name.color = new Color(123/255f,207/255f,1);
			break;
		case 4:
			_Name.color = new Color(1,122/255f,228/255f);
			break;
		case 5:
			_Name.color = new Color(1,231/255f,69/255f);
			break;
		}		
	}
	
	public void SetCount(int count)
	{
		if(_Count==null)
			return;
		
		// For example, count 5 shows "x5".
		_Count.text = "x"+count;
	}
	
	
}
