using UnityEngine;

/// <summary>
/// A call that a UIAnimationCtrl makes by name (SendMessage) on _CallbackTarget once its play time
/// reaches _CallbackTime.
/// </summary>
[System.Serializable]
public class UIAnimationCallback
{
    public float _CallbackTime = 0f;

    public GameObject _CallbackTarget = null;

    public string _CallbackFunction = string.Empty;
}
