/*
 * A loading screen. After InitStart is called it fills a slider, then adds the LoginMain prefab
 * under the UI camera and deactivates itself. If no CameraParent is assigned, Start uses the
 * camera that renders the "MyUI" layer.
 */
using UnityEngine;

public class StartMain : MonoBehaviour
{
    public UILabel lab;
    public UISlider slider;
    public GameObject CameraParent;
    private GameObject LoginMainObj;
    private float index = 0.1f;
    /// <summary>
    /// The field is static so InitStart can be called without a reference, and it affects every
    /// StartMain.
    /// </summary>
    static private bool _InitStart = false;


    void Start()
    {

        LoginMainObj = GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginMain") as GameObject;
        if (CameraParent == null)
        {
            CameraParent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        }
    }

    static public void InitStart()
    {
        _InitStart = true;
    }

    void Update()
    {
        if (_InitStart)
        {
            slider.value = index;
            index += (Time.deltaTime * 0.8f);
            // Starting at 0.1 and rising 0.8 per second, the slider reaches 1 after about 1.1
            // seconds. If the prefab failed to load, the flag stays set and this branch runs every
            // frame.
            if ((int)index >= 1)
            {
                lab.text = "进入游戏。。。";
                if (LoginMainObj != null)
                {
                    NGUITools.AddChild(CameraParent, LoginMainObj);
                    _InitStart = false;
                    gameObject.SetActive(false);
                }
            }
        }
    }
}
