/*
 * Fills a mail detail view from a server mail message. InitS2CMailInfoResourceCollection stores
 * the message and writes the time. InitMailInfo then reads the heading, type name, subheading and
 * picture from mail table row 6, loads the background and repositions the troop table. Deleting
 * asks for confirmation through a MessageCase dialog and sends the request through the mail
 * manager. The reply comes back on the MailDeleteOnce event, which is subscribed only while the
 * component is enabled.
 */
using UnityEngine;
using net_pb;

public class MailInfoOccupySuccess :ComponentBase 
{
	public long MailId;

	public UILabel TimeLab;

	public UITexture MailTypeBgSpr;

	public UILabel Title;

	public UILabel InfoType;

	public UILabel InfoSubhead;
	
	public UISprite SaveMailBtnSpr;

	public UILabel LabelTitle;

	public UILabel FromRoleNameLab;

	public UILabel FromRolePlaceLab;

	public UILabel ToPlainLab;

	public UILabel ToPlainPlaceLab;

	public UILabel HeroNameLab;

	public UILabel HeroLvLab;

	public GameObject TroopsListParents;

	public GameObject HeroObj;

	/// <summary>
	/// Starts as an empty message, so the field is never null before the init call replaces it.
	/// </summary>
	private S2CMaillInfo MailInfo = new S2CMaillInfo();

	private int MailMark;

	void OnEnable()
	{
		// Pairs with the removal in OnDisable, so a disabled view neither handles delete replies
		// nor stays subscribed.
		Game.Instance.MailDeleteOnce += S2CMailDeleteOnceSuccess;
	}

	void OnDisable()
	{
		Game.Instance.MailDeleteOnce -= S2CMailDeleteOnceSuccess;
	}

	public void InitS2CMailInfoResourceCollection(S2CMaillInfo ays)
	{
		LittleLoading.Close();

		MailInfo = ays;
		MailId = MailInfo.id;
		TimeLab.text = ays.time.ToTimeFormatString(0);
		MailMark = MailInfo.mark;
		InitMailInfo();
	}

	private void InitMailInfo()
	{
		// Used as the fallback picture when mail table row 6 is missing.
		string mailTypeTexture = "Textures/SimpleTexture/YJ-shengli";

		ExlRow mailRow = ExlDataMgr.Mail.GetRowById(6);
		
		 
		if (mailRow != null)
		{
			Title.text = ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.Heading).ToString());
			InfoType.text = ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.MailTypeName).ToString());
			InfoSubhead.text = ExlDataMgr.GetTranslation(mailRow.GetRowField(ExlField_Mail.Subheading).ToString());
		
			mailTypeTexture = "Textures/MailInfoImage/" + mailRow.GetRowField(ExlField_Mail.Picture).ToString();

		
		}

		// Resources.Load returns null for a path with no asset, so a bad picture name leaves the
		// texture empty instead of throwing.
		MailTypeBgSpr.mainTexture = Resources.Load(mailTypeTexture) as Texture ;


		MailTroopsList();
	}

	private void MailTroopsList()
	{
		GameObject listObj = GameAssetCache.LoadPrefab("Prefabs/Mail/MailInfoOccupySuccessList",false,true,true) as GameObject;

		int i =1;
		
		TroopsListParents.GetComponent<UITable>().Reposition();



	}

	private void ClickDeleteMailBtn()
	{
		MessageCase mc = new MessageCase();
		mc.Show(ExlDataMgr.GetText(1466), WorldUIMain.Instance.CenterCityUI, ClickDelete2, null);
	}

	private void ClickDelete2(object obj)
	{
		Game.MailMgr.MailOnceDelete(MailId);
	}

	void S2CMailDeleteOnceSuccess(PBLongs ays)
	{
		LittleLoading.Close();
		
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.NO_CLOSE_EFFECT);

		// Looks up the mail list by its instantiated clone name. If the list is not open, only
		// this panel closes.
		GameObject mailObj = GameObject.Find("MailUI(Clone)");
		if (mailObj == null)
		{
			return;
		}
		MailUI mailUI = mailObj.GetComponent<MailUI>();
		mailUI.S2CMailDeleteOnceSuccess(ays);
	}
}
