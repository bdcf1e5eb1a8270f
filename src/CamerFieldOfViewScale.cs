/*
 * Animates a camera's field of view. Begin snaps the field of view to the start value and stores
 * it as the base, takes the curve's last key time as the duration, and re-enables the component.
 * Each Update then sets the field of view to that base times the curve value at the elapsed time.
 * Once the elapsed time passes the duration or the value passes the target, the run ends and the
 * next Update disables the component. Instance returns the most recently awoken copy.
 */
using UnityEngine;

public class CamerFieldOfViewScale : MonoBehaviour
{
    //动画
    public AnimationCurve _Animation;
    public Camera _camera;
    public float _From;
    public float _To;

    private static CamerFieldOfViewScale _instance;
    private bool _Working = false;
    private float _time;
    private float _totalTime;
    private float _fieldOfView = 110.9f;
    // Use this for initialization
    void Awake()
    {
        _instance = this;
    }

    void Start()
    {
        _fieldOfView = MainCamera.fieldOfView;
    }
	// Update is called once per frame
	void Update ()
    {
	    //更新版显示控制
        if(!_Working)
        {
            this.enabled = false;
            return;
        }
        _time += Time.deltaTime;
        if(_totalTime < _time)
        {
            _Working = false;
        }
        float scale = _Animation.Evaluate(_time);

        //设置镜头位置
        MainCamera.fieldOfView = _fieldOfView * scale;

        // The overshoot check depends on direction: going from 60 to 40 clamps once the value
        // drops below 40, and equal From and To never clamp.
        if ((_From > _To && MainCamera.fieldOfView < _To) || (_From < _To && MainCamera.fieldOfView > _To)) 
		{
			MainCamera.fieldOfView = _To;
			_Working = false;
			GUIDebugger.AddDebugString("MainCamera.fieldOfView = "+MainCamera.fieldOfView);
		}
    }

    public Camera MainCamera
    {
        get
        {
            if(_camera == null)
            {
                _camera = GetComponent<Camera>();
            }
            return _camera;
        }
    }

    public static CamerFieldOfViewScale Instance 
    {
        get 
        {
            return _instance;
        }
    }

    public void Begin(float from, float to)
    {
        _From = from;
        _To = to;
        _Working = true;
        _time = 0;

        MainCamera.fieldOfView = _From;
        _fieldOfView = MainCamera.fieldOfView;
        _totalTime = _Animation.keys[_Animation.length - 1].time;
        this.enabled = true;
    }
}
