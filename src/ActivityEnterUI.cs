/*
 * Opens the ActivityUI panel on click without a server request, calls InitEvent on it and plays a
 * sound; if the panel fails to open, the method returns before the sound.
 */
using UnityEngine;
using net_pb;

public class ActivityEnterUI : MonoBehaviour
{
	void Start()
	{		

	}

	void OnClick()
	{
			ComponentBase lobbyUI =  WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Activity/ActivityUI",0);
			if (lobbyUI == null)
			{
				return ;
			}
		
			(lobbyUI as ActivityUI).InitEvent();
		AudioClip effectAudio = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true);
		BackSoundMgr.Instance.SoundRes.PlayOneShot(effectAudio);
	}
}
