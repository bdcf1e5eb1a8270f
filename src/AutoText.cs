/*
 * Keeps a UILabel's text set to the localized entry at index, loading the text table on first use
 * and refreshing it whenever the game raises ChangeLanguageEvt.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AutoText : MonoBehaviour {
	public int index;

	void Awake()
	{
		Singleton<Game>.Instance.ChangeLanguageEvt+=changeLanguage;
		if(ExlDataMgr.Text==null)
			Singleton<ExlDataMgr>.Instance.InitText();
		UILabel uiLabel=GetComponent<UILabel>();
		if(uiLabel!=null)
			uiLabel.text=ExlDataMgr.GetText(index);
	}
	void changeLanguage()
	{
		UILabel uiLabel=GetComponent<UILabel>();
		if(uiLabel!=null)
			uiLabel.text=ExlDataMgr.GetText(index);
	}
	void OnDestroy()
	{
		// Unsubscribing here stops the event from calling into a destroyed component.
		Singleton<Game>.Instance.ChangeLanguageEvt-=changeLanguage;
	}
}
