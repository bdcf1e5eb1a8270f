/*
 * Tab button. If a Worldteleport instance exists, a click only destroys it and unloads unused
 * assets. Otherwise, with a path set, it opens that panel, calls InitUI, disables its own collider
 * and plays a click sound.
 */
using UnityEngine;

public class TabBarController : MonoBehaviour
{
    public string UIPrefabPath;

    void OnClick()
    {
        if (Worldteleport.Instance != null)
        {
            GameObject.Destroy(Worldteleport.Instance.gameObject);
            Resources.UnloadUnusedAssets();
        }
        else if (UIPrefabPath != string.Empty)
        {
            // Assumes the opened panel is not null, since InitUI is called on it right away.
            ComponentBase ui = WorldUIMain.Instance.OpenMainFuncUIPanelBase(UIPrefabPath);
            ui.InitUI();
            (this.gameObject.GetComponent<BoxCollider>() as Collider).enabled = false;
            AudioClip sounds = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);
            BackSoundMgr.Instance.SoundRes.PlayOneShot(sounds);
        }
    }
}
