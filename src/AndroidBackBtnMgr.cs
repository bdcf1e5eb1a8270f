/// <summary>
/// Handles the Android back button by finding the most recently opened closable UI and closing it,
/// or by falling back to a scene-specific action when nothing is open. In the city scene it
/// collects up to four candidates, each wrapped as a BtnData: the top of the world UI's panel
/// stack, the top of its window stack, its current window object, and the top of this class's own
/// user stack. In other scenes only the user stack counts. BtnData stamps each wrapper with a
/// rising counter when it is built, and its CompareTo puts newer stamps first, so after sorting the
/// first entry is the latest opened; its CloseUI then chooses how to close by type. User entries
/// are added with PushUI and removed with PopUI, which BtnData.CloseUI also calls when an entry
/// cannot be closed through its callback.
/// </summary>
public class AndroidBackBtnMgr
{
    static MessageCase.OnOK su;

    /// <summary>
    /// When false, OnAndroidBtnBackClicked returns at once and the back button does nothing.
    /// </summary>
    public bool ifOpen = true;
    /// <summary>
    /// User-registered entries. Only the top one takes part in a back press, and entries leave only
    /// through PopUI.
    /// </summary>
    System.Collections.Generic.Stack<BtnData> userUiStack = new System.Collections.Generic.Stack<BtnData>();
    /// <summary>
    /// Logs each user entry's component name, newest first, because a Stack enumerates from its
    /// top.
    /// </summary>
    public void PrintUserStack()
    {
        int count = userUiStack.Count;
        if(count>0)
        {
            foreach(var go in userUiStack)
            {
                UnityEngine.Debug.Log("go.name == "+go.MyComp.name);
            }
        }
    }
    /// <summary>
    /// Wraps ui as a TypeUser entry whose onClose is what CloseUI runs when the back button reaches
    /// it. The new BtnData takes the next stamp, so it outranks every BtnData built before it.
    /// </summary>
    public void PushUI(ComponentBase ui, System.Action onClose)
    {
        userUiStack.Push(new BtnData(ui, BtnData.OpenUIType.TypeUser, onClose));
    }
    /// <summary>
    /// Removes the top user entry; an empty stack is left as it is.
    /// </summary>
    public void PopUI()
    {
        if (userUiStack.Count > 0)
        {
            BtnData comp = userUiStack.Peek();
            userUiStack.Pop();
        }
    }
    public void OnAndroidBtnBackClicked()
    {
        // The press is ignored while the manager is disabled or while the world UI reports that it
        // is opening something.
        if (!ifOpen || (WorldUIMain.Instance != null && WorldUIMain.Instance.IsOpening))
        {
            return;
        }

        // A guide that claims the exit also swallows the press.
        if (UIGuideMgr.Instance != null && UIGuideMgr.Instance.ISGuideforExit())
        {
            return;
        }

        System.Collections.Generic.List<BtnData> allOpendUI = new System.Collections.Generic.List<BtnData>();
        if (Game.Instance.IsCityScene)
        {
            if (WorldUIMain.Instance != null)
            {
                if (WorldUIMain.Instance.winObj != null)
                {
                    // A window object whose component is gone or hidden is dropped first, so it
                    // cannot be chosen for closing.
                    if (WorldUIMain.Instance.winObj.MyComp == null || !WorldUIMain.Instance.winObj.MyComp.gameObject.activeSelf)
                    {
                        WorldUIMain.Instance.winObj = null;
                    }
                }
                if (WorldUIMain.Instance.uiPanelStack.Count > 0)
                {
                    allOpendUI.Add(WorldUIMain.Instance.uiPanelStack.Peek());
                }
                if (WorldUIMain.Instance.uiWindowsStack.Count > 0)
                {
                    allOpendUI.Add(WorldUIMain.Instance.uiWindowsStack.Peek());
                }
                if (WorldUIMain.Instance.winObj != null)
                {
                    allOpendUI.Add(WorldUIMain.Instance.winObj);
                }

                if (userUiStack.Count > 0)
                {
                    allOpendUI.Add(userUiStack.Peek());
                }
                
                // With nothing open, the world view either ignores the press or moves the cloud.
                // In the city, a confirmation box is shown, and its OK logs out and quits.
                if (allOpendUI.Count == 0)
                {
                    if (WorldUIMain.Instance.isInWorld)
                    {
                        if (!WorldUIMain.Instance.isWorldUIView)//如果不在UI界面则不弹出退出游戏确认界面
                            return;
                        WorldUIMain.Instance.MoveCloud();
                    }
                    else
                    {
                        MessageCase messageCase = new MessageCase();
                        UnityEngine.GameObject closeUI = messageCase.Show(ExlDataMgr.GetText(2000222), WorldUIMain.Instance.CenterCityUI, (object item) =>
                        {
                            GameSendMsg.LoginOut();
                            UnityEngine.Application.Quit();
                        });
                    }
                }
                else
                {
                    // Sort uses BtnData.CompareTo, putting the largest stamp first. For example,
                    // stamps 4, 9 and 7 sort to 9, 7, 4, and only the entry stamped 9 is closed on
                    // this press.
                    if (allOpendUI.Count > 1)
                    {
                        allOpendUI.Sort();
                    }
                    allOpendUI[0].CloseUI();
                }
            }
        }
        else
        {
            // Outside the city only the user stack is consulted. If it is empty, the press goes to
            // the battle UI's skip, when a battle UI exists.
            if (userUiStack.Count > 0)
            {
                allOpendUI.Add(userUiStack.Peek());
            }
            if (allOpendUI.Count == 0)
            {
                if (BattleUICtl.Instance != null)
                    BattleUICtl.Instance.OnClickSkip();
            }
            else
            {
                if (allOpendUI.Count > 1)
                {
                    allOpendUI.Sort();
                }
                allOpendUI[0].CloseUI();
            }

        }

    }
}
/// <summary>
/// Pairs an open UI component with how to close it and an order stamp; instances compare so that
/// newer ones sort first.
/// </summary>
public class BtnData : System.IComparable
{
    public enum OpenUIType
    {
        TypePanel = 0,
        TypeWindow = 1,
        TypeWinObj = 2,
        TypeUser = 3
    }
    /// <summary>
    /// Counter shared by all BtnData. Each constructor takes its current value and then increments
    /// it, so stamps run 0, 1, 2 in build order.
    /// </summary>
    static long TIME = 0;
    ComponentBase comp;
    long mPushTime = 0;
    OpenUIType uiType;
    /// <summary>
    /// Run by CloseUI only for TypeUser entries.
    /// </summary>
    public System.Action closeAction;
    public BtnData(ComponentBase comp,OpenUIType uiType, System.Action closeAction = null)
    {
        this.comp = comp;
        mPushTime = TIME++;
        this.uiType = uiType;
        this.closeAction = closeAction;
    }
    public ComponentBase MyComp
    {
        get
        {
            return comp;
        }
    }
    public long pushTime
    {
        get
        {
            return mPushTime;
        }
    }
    /// <summary>
    /// Clicks the UICloseButton under the component's small title bar. The regular title bar is
    /// searched only when no small one exists. Returns false when the title or its button is
    /// missing, so the caller can try another route.
    /// </summary>
    bool CloseByUICloseButton()
    {
        UnityEngine.Component commonUITitle = null;

        CommonUITitleSmall commonUITitleSmall = MyComp.GetComponentInChildren<CommonUITitleSmall>();
        if (commonUITitleSmall != null)
            commonUITitle = commonUITitleSmall;
        else
        {
            CommonUITitle _commonUITitle = MyComp.GetComponentInChildren<CommonUITitle>();
            if (_commonUITitle != null)
                commonUITitle = _commonUITitle;
        }
        if (commonUITitle == null)
        {
            return false;
        }
        UICloseButton uiCloseButton = commonUITitle.gameObject.GetComponentInChildren<UICloseButton>();
        if (uiCloseButton != null)
        {
            uiCloseButton.DoClick();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Fallback route for panels. It finds a UIBackBtnAndroid child and triggers it, either by
    /// sending its UIButtonMessage's function name to that target or, when there is none, by
    /// executing each delegate in its UIButton's onClick. Without a UIBackBtnAndroid nothing
    /// happens.
    /// </summary>
    void CloseByUIBackBtnAndroid()
    {
        UIBackBtnAndroid uiBackBtnAndroid = MyComp.GetComponentInChildren<UIBackBtnAndroid>();
        if (uiBackBtnAndroid == null)
        {
            
        }
        else
        {
            UIButtonMessage uiButtonMessage = uiBackBtnAndroid.gameObject.GetComponent<UIButtonMessage>();
            if (uiButtonMessage != null)
            {
                uiButtonMessage.target.SendMessage(uiButtonMessage.functionName);
            }
            else
            {
                UIButton uiButton = uiBackBtnAndroid.gameObject.GetComponent<UIButton>();
                if (uiButton != null)
                {
                    if (uiButton.onClick != null)
                    {
                        foreach (EventDelegate ed in uiButton.onClick)
                        {
                            ed.Execute();
                        }
                    }
                }
            }

        }

    }
    public void CloseUI()
    {
        // Panels try the title close button first and then the back-button route. Windows and
        // window objects are closed through WorldUIMain, and user entries run their callback.
        switch (uiType)
        {
            case OpenUIType.TypePanel:
                {
                    if (!CloseByUICloseButton())
                    {
                        CloseByUIBackBtnAndroid();
                    }
                    break;
                }
            case OpenUIType.TypeWindow:
                {
                    WorldUIMain.Instance.CloseWindowsBase();
                    break;
                }
            case OpenUIType.TypeWinObj:
                {
                    WorldUIMain.Instance.CloseUIWindow(0);
                    break;
                }
            case OpenUIType.TypeUser:
                {
                    // An entry that is gone, inactive or has no callback is popped instead of
                    // closed, so the next press moves on to the entry below it.
                    if (MyComp == null||closeAction==null||!MyComp.gameObject.activeSelf)
                    {
                        if (Game.AndroidBackBtnMgr != null)
                            Game.AndroidBackBtnMgr.PopUI();
                    }
                    else
                    {
                        closeAction();
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Orders by stamp, largest first: a larger stamp returns -1 so it sorts earlier, and equal
    /// stamps return 0.
    /// </summary>
    public int CompareTo(object obj)
    {
        BtnData item = obj as BtnData;
        if (pushTime > item.pushTime)
        {
            return -1;
        }else if (pushTime < item.pushTime)
        {
            return 1;
        }
        return 0;
    }



}
