/*
 * Slides a column of queue buttons sideways between two x positions, one button at a time,
 * whenever the toggle button is clicked. OpenClose flips flag between 0 and 1, swaps the two arrow
 * sprites and resets index. Update then calls BtnRotation for index 0, 1, 2 and on,
 * DelayRotationTime apart, until index passes the end of RadioBtn. With flag 1 each button is
 * shown and tweened from x 20 to -39; with flag 0 each is tweened back to 20. Switching to 0 also
 * resets QueueTimeUI state and hides five panels.
 */
using UnityEngine;

public class QueueTimeTween : MonoBehaviour {

    public GameObject OpenCloseBtn;

    //主城面板
    public GameObject BuildingPanel;
    public GameObject SciencePanel;
    public GameObject QuestsPanel;
    public GameObject MakeShipPanel;

    //跳转面板
    public GameObject MarchPanel;

    /// <summary>
    /// 缩放特效的按钮
    /// </summary>
    public GameObject[] RadioBtn;
    /// <summary>
    /// 左右箭头
    /// </summary>
    public UISprite StateSprZuo;
    public UISprite StateSprYou;

    /// <summary>
    /// 延迟旋转的时间，下次动一下的时间
    /// </summary>
    private float nextRotationTime;
    /// <summary>
    /// 延迟旋转的时间
    /// </summary>
    public float DelayRotationTime = 0.2f;

    /// <summary>
    /// AixX (20) and ComAixX (-39) are the two local x positions a button moves between.
    /// </summary>
    private float AixX = 20f;
    private float ComAixX = -39f;

    /// <summary>
    /// Local y of each button row, 80 apart from -35 down to -355; the tweens copy these y values
    /// and change only x.
    /// </summary>
    public static Vector3 TimeQueueBtOne = new Vector3(0, -35, 0);
    public static Vector3 TimeQueueBtTwo = new Vector3(0, -115, 0);
    public static Vector3 TimeQueueBtThree = new Vector3(0, -195, 0);
    public static Vector3 TimeQueueBtFour = new Vector3(0, -275, 0);
    public static Vector3 TimeQueueBtFive = new Vector3(0, -355, 0);
    public static Vector3 TimeQueueBtSix = new Vector3(0, -294, 0);

    /// <summary>
    /// 开关标志位
    /// </summary>
    public int flag;
    bool isRotation;
    /// <summary>
    /// Index in RadioBtn of the next button Update will tween; once it passes the last index,
    /// Update stops.
    /// </summary>
    int index;

    public static QueueTimeTween instance = null;

    void Awake()
    {
        // The last QueueTimeTween to wake becomes the static instance.
        instance = this;
    }

    void Start()
    {
        isRotation = false;
        UIEventListener.Get(OpenCloseBtn).onClick = OpenClose;
        // Runs after the listener is set and may toggle once, so flag can already differ from its
        // inspector value before the first click.
        InitPosition();
    }

    void InitPosition()
    {
        int level = Game.CityMgr.BuildLevel(BuildingType.CVBase);
        // int.Parse throws if the config value is not a number. Only a level strictly above it
        // toggles: level 5 against 4 toggles, 4 against 4 does not.
        int secondHandNews = int.Parse(ExlField_GameConfig.GetArg1(75));
        if (level > secondHandNews)
        {
            OpenClose(OpenCloseBtn);
        }
    }

    public void SetTweenOpen()
    {
        // Toggles only from flag 0, so repeated calls leave flag at 1 instead of flipping it back.
        if (flag == 0)
        {
            OpenClose(OpenCloseBtn);
        }
    }

    void Update()
    {
        // isRotation is never cleared; the index check below ends each sequence, and flag values
        // other than 0 and 1 move nothing.
        if (!isRotation) return;
        if (index > RadioBtn.Length - 1) return;
        if (Time.time > nextRotationTime)
        {
            // With DelayRotationTime 0.2 and five buttons, the buttons start about 0.2 s apart,
            // and each tween lasts 0.1 s.
            nextRotationTime = Time.time + DelayRotationTime;

            if (flag == 0) BtnRotation(index, true);
            else if (flag == 1) BtnRotation(index, false);

            index++;
        }
    }

    void BtnRotation(int btnIndex, bool flag)
    {
        if (btnIndex > RadioBtn.Length - 1)
            return;
        // Here flag is the parameter, which hides the field; it is true when the field flag is 0.
        if (flag) //关闭
        {
            // A hidden button passes its tween to the next one, capped at 4: if index 2 is hidden,
            // button 3 moves; if index 4 is hidden, button 4 still moves.
            if (!RadioBtn[btnIndex].gameObject.activeSelf)
                btnIndex++;

            if (btnIndex > 4)
            {
                btnIndex = 4;
            }
        }
        else //打开
        {
            // Index 4 is not made active here, unlike the others.
            if (btnIndex != 4)
                RadioBtn[btnIndex].gameObject.SetActive(true);
        }
        // Begin starts a 0.1 s tween toward zero; the from and to set below replace those end
        // points.
        TweenPosition rotation = TweenPosition.Begin(RadioBtn[btnIndex], 0.1f, Vector3.zero);
        if (flag)
        {
            SetCloseRoatPostion(rotation, btnIndex);
        }
        else
        {
            SetOpenRoatPostion(rotation, btnIndex);

            // Turns the collider back on so the button takes clicks; each button needs a
            // BoxCollider.
            RadioBtn[btnIndex].GetComponent<BoxCollider>().enabled = true;
        }
    }

    void SetCloseRoatPostion(TweenPosition rotation, int btnIndex)
    {
        // Moves the button from x -39 to 20 at its row's y. Index 4 starts at 39 instead, so it
        // slides left. Other indexes keep the end points from Begin.
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(ComAixX, TimeQueueBtOne.y, 0);
                rotation.to = new Vector3(AixX, TimeQueueBtOne.y, 0);
                break;
            case 1:
                rotation.from = new Vector3(ComAixX, TimeQueueBtTwo.y, 0);
                rotation.to = new Vector3(AixX, TimeQueueBtTwo.y, 0);
                break;
            case 2:
                rotation.from = new Vector3(ComAixX, TimeQueueBtThree.y, 0);
                rotation.to = new Vector3(AixX, TimeQueueBtThree.y, 0);
                break;
            case 3:
                rotation.from = new Vector3(ComAixX, TimeQueueBtFour.y, 0);
                rotation.to = new Vector3(AixX, TimeQueueBtFour.y, 0);
                break;
            case 4:
                rotation.from = new Vector3(-ComAixX, TimeQueueBtFive.y, 0);
                rotation.to = new Vector3(AixX, TimeQueueBtFive.y, 0);
                break;
        }
    }

    void SetOpenRoatPostion(TweenPosition rotation, int btnIndex)
    {
        Vector3 obj = rotation.gameObject.transform.localPosition;
        // A button already left of x 20 gets from and to equal to its current position, so it
        // stays where it is instead of jumping to 20 first.
        if (obj.x < AixX)
        {
            rotation.from = new Vector3(rotation.gameObject.transform.localPosition.x, rotation.gameObject.transform.localPosition.y, 0);
            rotation.to = new Vector3(rotation.gameObject.transform.localPosition.x, rotation.gameObject.transform.localPosition.y, 0);
            return;
        }
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(AixX, TimeQueueBtOne.y, 0);
                rotation.to = new Vector3(ComAixX, TimeQueueBtOne.y, 0);
                break;
            case 1:
                rotation.from = new Vector3(AixX, TimeQueueBtTwo.y, 0);
                rotation.to = new Vector3(ComAixX, TimeQueueBtTwo.y, 0);
                break;
            case 2:
                rotation.from = new Vector3(AixX, TimeQueueBtThree.y, 0);
                rotation.to = new Vector3(ComAixX, TimeQueueBtThree.y, 0);
                break;
            case 3:
                rotation.from = new Vector3(AixX, TimeQueueBtFour.y, 0);
                rotation.to = new Vector3(ComAixX, TimeQueueBtFour.y, 0);
                break;
            case 4:
                rotation.from = new Vector3(AixX, TimeQueueBtFive.y, 0);
                rotation.to = new Vector3(ComAixX, TimeQueueBtFive.y, 0);
                break;
        }
    }

    public void SetIconsChange()
    {
        StateSprZuo.gameObject.SetActive(false);
        StateSprYou.gameObject.SetActive(true);
    }

    void OpenClose(GameObject btn)
    {
        if (GameFps.GetInstance() != null)
        {
            // Logs the role id, the code "7" and the server time in seconds when a GameFps
            // instance exists.
            GameFps.GetInstance().logPost(Game.Instance.ClientRoleInfo.role_id.ToString(),"7".ToString() , Game.GetServerTimeSeconds().ToString());
        }

        if (QueueTimeUI.Instance != null)
        {
            // Closes the QueueTimeUI panel on every toggle, in either direction.
            QueueTimeUI.Instance.PanleClose();
        }

        //关闭
        if (flag == 0)
        {
            StateSprZuo.gameObject.SetActive(false);
            StateSprYou.gameObject.SetActive(true);
            index = 0;
            isRotation = true;
            // With flag 1, Update runs the BtnRotation false path for every button.
            flag = 1;
        }
        //打开
        else if (flag == 1)
        {
            StateSprZuo.gameObject.SetActive(true);
            StateSprYou.gameObject.SetActive(false);
            index = 0;
            isRotation = true;
            // With flag 0, Update runs the true path, moving buttons from -39 back to 20.
            flag = 0;

            if (QueueTimeUI.Instance != null)
            {
                // Only this switch resets the time button positions and clears the panels and
                // click flags below.
                QueueTimeUI.Instance.CityTimeBT.AllResetPostion();
            }

            //步骤说明初始化   考虑到打开的东东都在层接顶上，所以需要做點特殊处理
            if (BuildingPanel.gameObject.activeSelf)
            {
                BuildingPanel.gameObject.SetActive(false);
            }

            if (SciencePanel.gameObject.activeSelf)
            {
                SciencePanel.gameObject.SetActive(false);
            }

            if (QuestsPanel.gameObject.activeSelf)
            {
                QuestsPanel.gameObject.SetActive(false);
            }

            if (MakeShipPanel.gameObject.activeSelf)
            {
                MakeShipPanel.gameObject.SetActive(false);
            }
            if (MarchPanel.gameObject.activeSelf)
            {
                MarchPanel.gameObject.SetActive(false);
            }
            if (QueueTimeUI.Instance != null)
            {
                // Clears all five click flags so no queue button stays marked as clicked.
                QueueTimeUI.Instance.isClick1 = false;
                QueueTimeUI.Instance.isClick2 = false;
                QueueTimeUI.Instance.isClick3 = false;
                QueueTimeUI.Instance.isClick4 = false;
                QueueTimeUI.Instance.isClick5 = false;
            }
        }
    }
}
