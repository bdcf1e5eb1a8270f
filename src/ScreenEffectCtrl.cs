/*
 * Holds two grayscale image-effect references, one for the UI and one for the scene, behind a
 * static Instance set in Awake.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class ScreenEffectCtrl : MonoBehaviour {

    /// <summary>
    /// UI黑白效果
    /// </summary>
    public Grayscale UIGrayscale;

    /// <summary>
    /// 场景黑白效果
    /// </summary>
    public Grayscale CityGrayscale;

    private bool isUIGrayscaleActive = false;
    private bool isCityGrayscaleActive = false;

    public bool UIGrayscalecActive
    {
        get { return isUIGrayscaleActive; }
        set {
        }
    }

    public bool CityGrayscalecActive
    {
        get { return isCityGrayscaleActive; }
        set {
        }
    }

    /// <summary>
    /// Set in Awake, so it is null before any instance has awoken and points to the latest one
    /// afterwards.
    /// </summary>
    private static ScreenEffectCtrl _Instance;
    public static ScreenEffectCtrl Instance
    {
        get { return _Instance; }
    }

	// Use this for initialization
    public void Awake()
    {
		_Instance = this;

    }
}
