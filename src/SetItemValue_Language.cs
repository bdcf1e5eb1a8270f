/*
 * One selectable language entry. Init stores its data row and shows the translated name and the
 * icon, and the name is translated again on each language-change event while the entry is enabled.
 * When switching is enabled in the loader config, a click loads data for the chosen language,
 * saves the choice to PlayerPrefs and the game instance, and sends it to the server.
 */
using System;
using System.Text;
using UnityEngine;

public class SetItemValue_Language : MonoBehaviour
{
    public UILabel desc;

    public UITexture image;

    private ExlRow row;

    /// <summary>
    /// Subscribes in OnEnable and unsubscribes in OnDisable, so only one handler is registered
    /// while enabled.
    /// </summary>
    private void OnEnable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt += RefreshLanguage;
    }

    private void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= RefreshLanguage;
    }

    private void RefreshLanguage()
    {
        // The event can fire before Init has stored a row, so a null row is skipped.
        if (row != null)
        {
            desc.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Language.LanguageName).ToString());
        }
    }

    public void Init(ExlRow row)
    {
        this.row = row;
        desc.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Language.LanguageName).ToString());
        image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Language.IconRes).ToString(), true, true, true);
    }

    private void OnClick()
    {
        // A config value of zero turns language switching off, and the click does nothing.
        if (GameDataLoaderConfig.IfContainLanguage == 0)
        {
            return;
        }
        string text = row.GetRowField(ExlField_Language.SystemName).ToString();
        // Both Chinese system names collapse to "Chinese". That name is lower-cased for the loader
        // and saved unchanged.
        if (text == "Chinese" || text == "ChineseSimplified")
        {
            text = "Chinese";
        }
        GameObject original = GameAssetCache.LoadPrefab("Prefabs/Update_GD/Update_GD") as GameObject;
        GameObject gameObject = UnityEngine.Object.Instantiate(original);
        Singleton<GameDataLoader>.Instance.flag = 2;
        Loadddd component = gameObject.GetComponent<Loadddd>();
        component.load(text.ToLower());
        PlayerPrefs.SetString("SystemLanguage", text);
        // The game field is read back from PlayerPrefs so that it matches exactly what was saved.
        Singleton<Game>.Instance.languageStr = PlayerPrefs.GetString("SystemLanguage");
        GameSendMsg.C2S_UPDATE_LANGUAGE(Singleton<Game>.Instance.languageStr);
    }

    private void SelectAudio(ExlRow row)
    {
        if (row != null)
        {
            AudioClip audioClip = GameAssetCache.LoadAudioClip(row.FieldList[4].ToString());
            if (audioClip != null)
            {
                BackSoundMgr.Instance.SoundRes.PlayOneShot(audioClip);
            }
        }
    }
}
