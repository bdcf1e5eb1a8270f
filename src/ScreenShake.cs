/*
 * Shakes the camera on this object using a ShakeAsset curve. Shake resets the timer, takes the
 * duration from the curve's last key, and records the rest position and field of view. LateUpdate
 * then nudges the position or field of view each frame until the duration ends, when both are
 * restored. Each frame adds its offset to the current value, so the displacement builds up over
 * the course of the shake.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
    public bool _ifShaking;

    public ShakeAsset _res;
    Transform _cameraTrans;
    Vector3 _cameraPosition;
    Camera _camera;

    float _currentShakeTime;
    float _totalShakeTime;
    float _heightScreen;
    float _wdithCamera;
    float _heightCamera;

    float _fieldOfView = 110.9f;
    float _widthScreen = 640.0f;
    string _ShakeName;
	void LateUpdate () 
    {
        if (_res != null)
        {
            if (_ifShaking)
            {
                _currentShakeTime += Time.deltaTime;
                if (_currentShakeTime < _totalShakeTime)
                {
                    // For example, m_fScale 1 and a curve value of 0.1 add 0.35 units along x for
                    // the right-left type, or 0.1 degrees to the field of view for the third type.
                    float offset = _res.m_fScale*_res.m_Curve.Evaluate(_currentShakeTime);
                    switch (_res.m_ShakeType)
                    {
                        case ShakeAsset.ShakeType.E_ST_RL:
                            offset *= 3.5f;
                            Vector3 tempPositionRL = _cameraTrans.position;
                            tempPositionRL.x += offset;
                            _cameraTrans.position = tempPositionRL;
                            break;
                        case ShakeAsset.ShakeType.E_ST_UD:
                            offset *= 3.5f;
                            Vector3 tempPositionUD = _cameraTrans.position;
                            tempPositionUD.y += offset;
                            _cameraTrans.position = tempPositionUD;
                            break;
                        case ShakeAsset.ShakeType.E_ST_FN:
                            _camera.fieldOfView += offset;
                            break;
                    }
                    LimitCamera2DRange();
                }
                else 
                {
                    _ifShaking = false;
                    // Restores through transform, the same object _cameraTrans refers to.
                    transform.position = _cameraPosition;
                    _camera.fieldOfView = _fieldOfView;
                    
                }
            }
        }	
	}

    private void LimitCamera2DRange()
    {

    }

    public void LoadAsset(string name)
    {
        if (_ShakeName == name)
        {
            return;
        }

        // Loads the named asset through GameAssetCache and replaces the current one.
        _res = GameAssetCache.LoadShakeAsset(name, false, true, true);
    }

    void Start()
    {
        _camera = GetComponent<Camera>();
        _fieldOfView = _camera.fieldOfView;
        _cameraTrans = transform;
        // Gives the screen height in units of a 640-wide screen. On a 1080×1920 display, 640 ×
        // 1920 / 1080 ≈ 1137.8, and the fraction is kept because the multiplication is done in
        // float.
        _heightScreen = _widthScreen * Screen.height / Screen.width;
        _cameraPosition = transform.position;
    }

    public void Shake(string name)
    {
        LoadAsset(name);
        Shake();
    }

    public void Shake()
    {
        // The camera is fetched here as well, so Shake works even before Start has run.
        if (_camera == null)
        {
            _camera = GetComponent<Camera>();

        }
        if (_camera == null)
        {
            return;
        }

        if (_res == null)
        {
            return;
        }

        _currentShakeTime = 0;
        _totalShakeTime = _res.m_Curve.keys[_res.m_Curve.length-1].time;
        
        // A fresh shake records the rest values. A restart first restores them, so the displaced
        // pose is not recorded as the rest.
        if (!_ifShaking)
        {
            _cameraPosition = transform.position;
            _fieldOfView = _camera.fieldOfView;
        }
        else
        {
            transform.position = _cameraPosition;
            _camera.fieldOfView = _fieldOfView;
        }
     
        _cameraTrans = transform;
        _heightScreen = _widthScreen * Screen.height / Screen.width;
        _cameraPosition = transform.position;
  
        _ifShaking = true;
    }
}
