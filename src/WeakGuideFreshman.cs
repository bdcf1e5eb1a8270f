/*
 * Tip popup that fades and scales in with its text. HideGuide plays a click sound, starts a
 * fade-out and destroys the object 0.1 seconds later.
 */
using UnityEngine;

public class WeakGuideFreshman : MonoBehaviour {

	public UILabel GuideDes;
	bool HideGuideOverEnd = false;
	public void InitWeakGuideFreshman(string des)
	{
		ShowGuide(des);
	}

	void ShowGuide(string des)
	{
		HideGuideOverEnd = false;
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		if(tween!=null)
		{
			tween.from=0;
			tween.to=1;
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		TweenScale tween1 = gameObject.GetComponentInChildren<TweenScale>();
		if(tween1!=null)
		{
			tween1.ResetToBeginning();
			tween1.PlayForward();
		}
		GuideDes.text = des;
	}
	public void HideGuide()
	{
		AudioClip soundAsset = GameAssetCache.LoadAudioClip(@"MusicClient/AnNiu/Ms_AN_02", false, true, true);
		
		if (soundAsset != null) 
		{ 
			BackSoundMgr.Instance.SoundRes.PlayOneShot(soundAsset); 
		} 
		TweenAlpha tween = gameObject.GetComponent<TweenAlpha>();
		if(tween!=null)
		{
			// While the alpha tween is still running, hiding is ignored, so a tap during fade-in
			// or a second tap does nothing.
			if(tween.enabled == true) return;
			tween.from=1;
			tween.to=0;
			tween.ResetToBeginning();
			tween.PlayForward();
		}
		Invoke("HideGuideOver",0.1f);
	}
	public void HideGuideOver()
	{
		// The flag makes the destroy run only once per shown guide.
		if(HideGuideOverEnd) return;
		HideGuideOverEnd = true;
		GameObject.Destroy(gameObject);
	}
}
