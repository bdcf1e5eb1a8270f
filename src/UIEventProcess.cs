using UnityEngine;

/// <summary>
/// Click hook put on a collider: NGUI's click (or a caller passing a click on) raises OnClickEvent
/// with this object.
/// </summary>
public class UIEventProcess : MonoBehaviour
{
    public delegate void OnClickEventDel(object obj);

    public event OnClickEventDel OnClickEvent;

    public void OnClick()
    {
        if (OnClickEvent != null)
        {
            OnClickEvent(gameObject);
        }
    }
}
