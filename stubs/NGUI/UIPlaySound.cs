// Replaces NGUI's UIPlaySound: the sound a click on its object plays (no sound is played here).
using UnityEngine;

public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
}
