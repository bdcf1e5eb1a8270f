using UnityEngine;

/// <summary>
/// Sound of a particle effect: plays its clip after Delay seconds each time the effect is shown,
/// while the component is enabled (a battle without sound disables it).
/// </summary>
public class PlayMusicParticle : MonoBehaviour
{
    public AudioClip Clip = null;

    public float Delay = 0f;

    void OnEnable()
    {
        CancelInvoke("PlaySound");
        Invoke("PlaySound", Delay);
    }

    void OnDisable()
    {
        CancelInvoke("PlaySound");
    }

    void PlaySound()
    {
        if (enabled && Clip != null && BackSoundMgr.Instance != null && BackSoundMgr.Instance.MusicState == 1)
        {
            BackSoundMgr.Instance.SoundRes.PlayOneShot(Clip);
        }
    }
}
