/*
 * Single-use message box showing an icon, a name and a message. Either button destroys the box and
 * then fires only its own callback.
 */
using UnityEngine;

public class WorldMessageBoxUI : MonoBehaviour {
    public UILabel _LabelName;
    public UILabel _LabelMessage;
    public UITexture _TexIcon;

    MessageCase.OnCancel _OnCancel;
    MessageCase.OnGoTo _OnGoTo;
    object _GoToData;
    object _CancelData;

	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Stores the callbacks and their data. Both callbacks are optional, so a null one means that
    /// button only closes the box.
    /// </summary>
    public void ShowMessage(string name, string msg, string iconPath, MessageCase.OnGoTo onGoTo = null, object goToData = null, MessageCase.OnCancel onCancel = null, object cancelData = null)
    {
        _TexIcon.mainTexture = GameAssetCache.LoadTexture(iconPath);
        _LabelName.text = name;
        _LabelMessage.text = msg;

        _OnGoTo = onGoTo;
        _OnCancel = onCancel;
        _GoToData = goToData;
        _CancelData = cancelData;
    }

    void OnClickCancel()
    {
        // Clears the other callback first, so exactly one of the two can fire.
        _OnGoTo = null;
        this.gameObject.SetActive(false);
        // The box is already destroyed when the callback runs, so the callback must not use this
        // box's objects.
        GameObject.DestroyImmediate(this.gameObject);

        if (_OnCancel != null)
        {
            _OnCancel(_CancelData);
        }
        _OnCancel = null;
    }

    void OnClickGoTo()
    {
        _OnCancel = null;
        this.gameObject.SetActive(false);
        GameObject.DestroyImmediate(this.gameObject);
        if (_OnGoTo != null)
        {
            _OnGoTo(_GoToData);
        }
        _OnGoTo = null;
    }
    
}
