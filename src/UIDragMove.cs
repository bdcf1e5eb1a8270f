using UnityEngine;

/// <summary>
/// Drags a background with the finger: NGUI's drag moves the target by the drag delta times
/// DragScale, and after release it glides on with the last speed, slowing by Damping each second.
/// StopMove ends the glide at once.
/// </summary>
public class UIDragMove : MonoBehaviour
{
    public Transform target = null;

    public float DragScale = 1f;

    public float Damping = 8f;

    private Vector3 _Momentum = Vector3.zero;
    private bool _Pressed = false;

    void Awake()
    {
        if (target == null)
        {
            target = transform;
        }
    }

    void OnDisable()
    {
        StopMove();
    }

    void OnPress(bool pressed)
    {
        if (!enabled)
        {
            return;
        }
        _Pressed = pressed;
        if (pressed)
        {
            _Momentum = Vector3.zero;
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (!enabled)
        {
            return;
        }
        Vector3 move = new Vector3(delta.x, delta.y, 0f) * DragScale;
        target.localPosition += move;
        if (Time.deltaTime > 0f)
        {
            _Momentum = move / Time.deltaTime;
        }
    }

    void Update()
    {
        if (_Pressed || _Momentum == Vector3.zero)
        {
            return;
        }
        target.localPosition += _Momentum * Time.deltaTime;
        _Momentum = Vector3.Lerp(_Momentum, Vector3.zero, Mathf.Clamp01(Damping * Time.deltaTime));
        if (_Momentum.sqrMagnitude < 1f)
        {
            _Momentum = Vector3.zero;
        }
    }

    public void StopMove()
    {
        _Momentum = Vector3.zero;
        _Pressed = false;
    }
}
