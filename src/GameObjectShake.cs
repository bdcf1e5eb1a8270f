/*
 * Shakes its own transform using a ShakeAsset curve. Shake, which can first load the asset by
 * Resources path, resets the timer, reads the duration from the curve's last key and captures the
 * rest position and scale. LateUpdate then offsets from that rest pose each frame and restores it
 * when the duration ends. The right-left and up-down types move along x or y, and the third type
 * grows the x and y scale instead. Start must have run before Shake, because Shake reads the
 * transform cached there.
 */
using UnityEngine;

public class GameObjectShake : MonoBehaviour
{
	public ShakeAsset _res;
    bool _ifShaking=false;
    Transform _trans;
    Vector3 _InitPosition;
    float _currentShakeTime;
    float _totalShakeTime;
    Vector3 _InitScale;
	void LateUpdate () 
    {
        if (_res != null)
        {
            if (_ifShaking)
            {
                _currentShakeTime += Time.deltaTime;
                if (_currentShakeTime < _totalShakeTime)
                {
                    // The offset is the asset's scale times the curve value. The position types
                    // multiply it by a further 3.5, so scale 1 and a curve value of 0.2 move 0.7
                    // units, while the scale type adds the raw 0.2.
                    float offset = _res.m_fScale*_res.m_Curve.Evaluate(_currentShakeTime);
                    switch (_res.m_ShakeType)
                    {
                        case ShakeAsset.ShakeType.E_ST_RL:
                            offset *= 3.5f;
                            Vector3 tempPositionRL = _InitPosition;
                            tempPositionRL.x += offset;
                            _trans.position = tempPositionRL;
                            break;
                        case ShakeAsset.ShakeType.E_ST_UD:
                            offset *= 3.5f;
                            Vector3 tempPositionUD = _InitPosition;
                            tempPositionUD.y += offset;
                            _trans.position = tempPositionUD;
                            break;
                        case ShakeAsset.ShakeType.E_ST_FN:
                            Vector3 tempScale = _InitScale;
                            tempScale.x += offset;
                            tempScale.y += offset;
                            _trans.localScale = tempScale;
                            break;
                    }
                }
                else 
                {
                    _ifShaking = false;
                    _trans.position = _InitPosition;
                    _trans.localScale = _InitScale;
                }
            }
        }
	}

    public void LoadAsset(string name)
    {
        _res = Resources.Load(name) as ShakeAsset;
    }

    void Start()
    {
        _trans = transform;
        _InitPosition = _trans.position;
        _InitScale = _trans.localScale;
    }

    public void Shake(string name)
    {
        LoadAsset(name);
        Shake();
    }

    public void Shake()
    {
        if (_res == null)
        {
            return;
        }

        _currentShakeTime = 0;
        _totalShakeTime = _res.m_Curve.keys[_res.m_Curve.length-1].time;
        
        // Only a fresh shake records the rest pose. A restart mid-shake first restores the pose,
        // so the displaced pose is not taken as the new rest.
        if (!_ifShaking)
        {
            _InitPosition = _trans.position;
            _InitScale = _trans.localScale;
        }
        else
        {
            _trans.position = _InitPosition;
            _trans.localScale = _InitScale;
        }
        _ifShaking = true;
    }
}
