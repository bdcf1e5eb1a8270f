/*
 * Drives the mail compose panel. OnEnable restores the draft kept in Game.MailMgr (recipient,
 * subject, body), and the change methods write each field back there, so the draft survives
 * closing the panel. Update measures the body every frame and trims it to the configured limit. A
 * send-success event, or a confirmed close, clears the draft and closes the panel.
 */
using UnityEngine;
using net_pb;
	
public class MailSend : ComponentBase
{
	public UIInput 			AddresseeName;
	public UIInput 			SubLab;
	public UIInput 			DecLab;
	public UILabel 			LengthNumLab;
	
	public GameObject 		LinkManParent;
	
	private 	MailSendType 	SendType;
	
	private 	GameObject 		prefab;
	int maxTextLength = 300;

	private GameObject MailLinkManObj;

	void OnEnable()
	{
		if(prefab == null)
			prefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Mail/MailLinkMan");
		
		// Subscribed here and removed in OnDisable, so the handler is active only while the panel
		// is shown.
		Singleton<Game>.Instance.MailSend += S2CMailSendSuccess;
		
		if(Game.MailMgr.MailSendName!=string.Empty)
		{
			AddresseeName.value = Game.MailMgr.MailSendName;
		}
		
		if(Game.MailMgr.MailSendSub!=string.Empty)
		{
			SubLab.value = Game.MailMgr.MailSendSub;
		}
		
		if(Game.MailMgr.MailSendDesc!=string.Empty)
		{
			DecLab.value = Game.MailMgr.MailSendDesc;
		}

		EventDelegate.Add (AddresseeName.onChange, InputChanged);
		EventDelegate.Add (SubLab.onChange, InputChanged);
		EventDelegate.Add (DecLab.onChange, InputChanged);
	}

	/// <summary>
	/// Runs when any of the three inputs changes and strips line breaks from all of them. For
	/// example, pasting "a\nb" leaves "ab".
	/// </summary>
	void InputChanged()
	{
		AddresseeName.value = AddresseeName.value.Replace("\n",string.Empty);
		SubLab.value = SubLab.value.Replace("\n",string.Empty);
		DecLab.value = DecLab.value.Replace("\n",string.Empty);
	}
	
	void OnDisable()
	{
		Singleton<Game>.Instance.MailSend -= S2CMailSendSuccess;
	}
	
	void Start()
	{
		// Replaces the default of 300 with the config value read by GetArg1(80). int.Parse throws
		// if that value is not numeric.
		maxTextLength = int.Parse(ExlField_GameConfig.GetArg1(80));
	}

	void Update()
	{
		// Characters above code 255 count as 2 and all others as 1. For example, "ab" followed by
		// two CJK characters gives 2 + 4 = 6.
		int zu = 0;
		foreach (char ele in DecLab.value.ToCharArray())
		{
			if (System.Convert.ToInt32(ele) > 255)
			{
				zu += 2;
			}
			else
			{
				zu++;
			}
		}
		
		// Over the limit, one trailing character is cut per frame and the counter is not refreshed
		// on that frame. With limit 300 and a count of 302 ending in a wide character, one cut
		// brings it to 300, and the next frame shows "300/300".
		if(zu>maxTextLength)
		{
			DecLab.value = DecLab.value.Substring(0,DecLab.value.Length-1);
		}
		else
		{	
			LengthNumLab.text = zu.ToString()+"/"+maxTextLength;
		}
	}
	
	#region Event
	void S2CMailSendSuccess(S2CMaillInfo ays)
	{
		// The name is read from MailMgr, so it must be added before ClearMailSend empties it.
		Game.MailMgr.MailLinkMan.Add(Game.MailMgr.MailSendName);
		ClearMailSend();
		LittleLoading.Close();
		WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
	}
	void ClearMailSend()
	{
		Game.MailMgr.MailSendName = string.Empty;
		Game.MailMgr.MailSendSub = string.Empty;
		Game.MailMgr.MailSendDesc = string.Empty;
	}
	#endregion	
	
	#region Init
	/// <summary>
	/// A non-empty name replaces the recipient, removes the contact popup and empties the body. A
	/// non-empty subject becomes "Re:" plus the subject and also empties the body. Empty arguments
	/// keep the restored draft.
	/// </summary>
	public void InitMailSend(MailSendType SType,string NameStr = "",string SubStr = "")
	{
		SendType = SType;
		
		if(NameStr!=string.Empty)
		{
			AddresseeName.value = NameStr;
			DestroyLink();
			DecLab.value = string.Empty;
		}
		if(SubStr!=string.Empty)
		{
			SubLab.value = "Re:"+SubStr;
			DecLab.value = string.Empty;
		}
	}
	#endregion
	
	#region UIEvent
	void ClickMailSendBtn()
	{
		LittleLoading.Open();
	}
	
	void ChangeName(string name)
	{
		AddresseeName.value = name;
	}
	
	#endregion
	#region set function
	void DestroyLink()
	{
		// Removing the popup makes AddresseeChangeName build a fresh one the next time it runs.
		DestroyImmediate (MailLinkManObj);
	}
	
	/// <summary>
	/// Saves the typed name as the draft recipient. The contact popup is built once from the prefab
	/// loaded in OnEnable, under LinkManParent at zero position and unit scale, and reused after
	/// that. It receives this panel and the current text.
	/// </summary>
	public void AddresseeChangeName()
	{
		Game.MailMgr.MailSendName = AddresseeName.value;
		if(MailLinkManObj==null)
		{
			GameObject obj = NGUITools.AddChild(LinkManParent,prefab);
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localScale = new Vector3(1,1,1);
			MailLinkManObj = obj;
		}
		MailLinkManObj.GetComponent<MailLinkMan>()
			.InitMailLinkMan(gameObject,AddresseeName.value);
	}
	public void SubChange()
	{
		Game.MailMgr.MailSendSub=SubLab.value;
	}
	public void DescChange()
	{
		Game.MailMgr.MailSendDesc=DecLab.value;
	}
	
	public void CloseMailSend()
	{
		// If any field has text, the panel closes only from the confirmation callback for text
		// 1442, which also clears the draft. With all fields empty it closes at once and keeps
		// MailMgr as it is.
		if(AddresseeName.value!=string.Empty || SubLab.value!=string.Empty || DecLab.value!=string.Empty)
		{
			MessageCase mc = new MessageCase();
			GameObject objparent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
			if(objparent!=null)
			{
			mc.Show(ExlDataMgr.GetText(1442),objparent,(object arg)=>{
					ClearMailSend();
					WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
				});
			}
		}else
			WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);
	}
	#endregion
}
