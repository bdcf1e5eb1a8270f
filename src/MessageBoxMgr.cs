/*
 * Drives a message box with OK and Cancel. Each choice first notifies an optional callback
 * GameObject by SendMessage, then calls the matching delegate with its stored argument, destroys
 * the box and pops the Android back-button stack. Awake hides the Box content and Start shows it,
 * and Start keeps the cancel button hidden if the prefab had it hidden. SetCallReConnet can make a
 * box-wide collider an extra OK trigger and keep the box alive after OK.
 */
using UnityEngine;

public class MessageBoxMgr : ComponentBase
{
    public UIButtonMessage CollderBtMes;
    public Collider CollderBox;

    /// <summary>
    /// Chooses the path TweenOver takes: true runs the OK handlers, false the cancel handlers.
    /// </summary>
    private bool Btn;//true表示确定 false表示取消
    private bool Clickothered;
    private bool isNotDestroy = false;

    private GameObject _CallbackGO;

	public GameObject Box;
	public MessageCase.OnCancel mOnCancel=null;
	public object mCancelObj=null;
	public MessageCase.OnOK mOnOK=null;
	public object mOKObj=null;
	public UIButton m_CancelBtn;
	public UIButton m_OkBtn;
    public UIButton m_GoldOKBtn;
	public UILabel GoldLabel;

    public UIEventTrigger BackEventT;

	public UILabel m_LabelMessage;
	private bool _CanCancel=true;

	public void ClickOther()
	{
		if (!Clickothered)
		{
			TweenOver();
		}
	}

	private void TweenOver()
	{
		if (Btn)
		{
			OnClickOK2();
		}
		else
		{
			OnClickCancel2();
		}
	}
	void Start()
	{
		if (Box != null && ! Box.activeSelf)
			Box.SetActive(true);

		//取消和确定按钮
		if(m_CancelBtn!=null)
		{
			// A cancel button already inactive at Start marks the box as not cancellable and stays
			// hidden; an active one is switched off and straight back on.
			if(! m_CancelBtn.gameObject.activeSelf) _CanCancel=false;
			else m_CancelBtn.gameObject.SetActive(false);
			if(_CanCancel) m_CancelBtn.gameObject.SetActive(true);
		}
	}
	
	void Awake()
	{
		if (Box != null)
        {
            Box.SetActive(false);
        }
	}

    /// <summary>
    /// Changes the message.
    /// </summary>
    /// <param name="message">信息</param>
    public string Message
	{
		get
		{
			return m_LabelMessage.text;
		}
		set
		{
			m_LabelMessage.text=value;
		}
	}

    void OnClickCancel()
    {
        ClickOther();
        Btn = false;
    }

    public void SetCallReConnet(bool IsConnet = false,bool isNotDestroy = false)
    {
        if (IsConnet)
        {
            CollderBox.enabled = true;
            CollderBtMes.enabled = true;
            CollderBtMes.target = gameObject;
            // UIButtonMessage calls the method by this name string, so renaming OnClickOK2 would
            // break this route.
            CollderBtMes.functionName = "OnClickOK2";
        }
        else
        {
            CollderBox.enabled = false;
            CollderBtMes.enabled = false;
        }
        this.isNotDestroy = isNotDestroy;
    }

    public void OnClickCancel2()
    {
        if (_CallbackGO != null)
        {
            _CallbackGO.SendMessage("OnMessageBoxClickCancel", SendMessageOptions.DontRequireReceiver);
        }

        if (mOnCancel != null)
        {
            mOnCancel(mCancelObj);
        }
        // Destroy is deferred to the end of the frame, so the back-button pop below still runs
        // while the object exists.
        Destroy(gameObject);
        if(Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
    }
    public void DisableMessageBox()
    {
        Destroy(gameObject);
    }

    void OnClickOK()
    {
        Btn = true;
        TweenOver();
    }


    private void OnClickOK2()
    {
        if (_CallbackGO != null)
        {
            _CallbackGO.SendMessage("OnMessageBoxClickOK", SendMessageOptions.DontRequireReceiver);
        }

		if (mOnOK != null)
		{
			mOnOK(mOKObj);
		}

        if (!isNotDestroy)
        {
            Destroy(gameObject);
        }
        if (Game.AndroidBackBtnMgr != null)
        {
            Game.AndroidBackBtnMgr.PopUI();
        }
       
    }

    public GameObject CallbackGO
    {
        set
        {
            _CallbackGO = value;
        }
    }
}
