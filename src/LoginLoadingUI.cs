using UnityEngine;

/// <summary>
/// Loading panel of the login screen. Init fills each of its labels with the translated text that
/// the LoadingInfo table gives for the label's name; labels without a row keep their text. Then it
/// loads the Loading scene, which loads LoadingMgr.NextScene.
/// </summary>
public class LoginLoadingUI : MonoBehaviour
{
    public void Init()
    {
        ExlField_LoadingInfo info = new ExlField_LoadingInfo();
        foreach (UILabel label in GetComponentsInChildren<UILabel>(true))
        {
            string text = info.getStr(label.gameObject.name);
            if (!string.IsNullOrEmpty(text))
            {
                label.text = text;
            }
        }
        Application.LoadLevel("Loading");
    }
}
