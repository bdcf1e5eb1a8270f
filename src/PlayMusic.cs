using UnityEngine;

/// <summary>
/// Plays its sound effect once on each call of Play.
/// </summary>
public class PlayMusic : MonoBehaviour
{
    public AudioClip Clip = null;

    public void Play()
    {
        if (Clip != null && BackSoundMgr.Instance != null)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(Clip);
        }
    }
}
