/*
 * One row of the title list. InitTitlePanelList fills the static name, description and icon from
 * the Title table. InitTitleChange then adds the current holder, and OnClick opens that holder's
 * profile only while bol is set.
 */
using UnityEngine;
using net_pb;
public class WorldWonderItem : MonoBehaviour {
    public int TitleId;
    public UISprite BgSprite;
    public UISprite AnchorSprite;
    public UITexture Icon;
    public UILabel Role;
    public UILabel Name;
    public UILabel Des;
    private long UserId;
    private long RoleId;
    private bool bol;

	void Start () {



	}

	
	void Update () {

	
	}
	public void InitTitlePanelList(int titleId){

		TitleId = titleId;
		AnchorSprite.gameObject.SetActive (false);

		Name.text = ExlField_Title.GetTitleName (titleId);
		Des.text = ExlField_Title.GetTitleInfo (titleId);
		string picname = ExlField_Title.GetRes (titleId);
		Icon.mainTexture = Resources.Load (picname) as Texture;
	}

	public void InitTitleChange(PBTitle info){
		UserId = info.userId;
		RoleId = info.roleId;
		bol = true;
		string infoTitle = ExlField_Title.GetTitleName(info.title);
		// A roleId above zero means the title has a holder, and the name becomes title plus
		// "([TAG]Name)", or "(Name)" when the tag is empty; otherwise bol is cleared, so clicks do
		// nothing.
		if(info.roleId >0){
			if(!string.IsNullOrEmpty(info.allianceTag))
				infoTitle += "(["+info.allianceTag+"]"+info.roleName+")";
			else
				infoTitle += "("+info.roleName+")";
			AnchorSprite.gameObject.SetActive(true);
		}else{
			AnchorSprite.gameObject.SetActive(false);
			bol =false;
		}
		Name.text = infoTitle;
	}



	
	void OnClick(){

		if (bol) {
            WorldUIMain.Instance.OnProfile(RoleId, UserId);
		}
	}
}
