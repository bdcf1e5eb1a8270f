/*
 * Slides up to six queue buttons sideways between x = 20 and x = -39, one after another, to open
 * or close a battle queue bar. OpenClose flips flag, clears index and sets isRotation; Update then
 * starts one button's TweenPosition every 0.05 seconds, with flag choosing the direction, until
 * every button has been started. Start disables all button colliders and calls OpenClose once, so
 * the bar begins opening and each collider comes back as its button slides out. The closing path
 * leaves colliders untouched. Awake publishes the component through the static Instance.
 */
using UnityEngine;

public class QueueTimeBattleTween : MonoBehaviour
{
    [HideInInspector]
    public int Tag = 0;
    public float DelayRotationTime = 0.2f;
    float AixX = 20;
    float ComAixX = -39;
    public float RotationTime = 0.02f;

    public GameObject OpenCloseBtn;
    public GameObject TimeQueueParent;
    public GameObject BuildingPanel;
    public GameObject SciencePanel;
    public GameObject QuestsPanel;
    public GameObject MakeShipPanel;
    public GameObject MarchPanel;
    public GameObject ZCYSZYPanel;

    public GameObject[] RadioBtn;
    public QueuePanelClose[] PanelClose;
    private int index = 0;
    private QueueTimeBattleUI queueTimeUI;

    /// <summary>
    /// Only the y of each row is used, which puts the rows 80 units apart from -35 down to -435; x
    /// comes from AixX or ComAixX.
    /// </summary>
    public static Vector3 MarchQueueBtOne = new Vector3(0, -35, 0);
    public static Vector3 MarchQueueBtTwo = new Vector3(0, -115, 0);
    public static Vector3 MarchQueueBtThree = new Vector3(0, -195, 0);
    public static Vector3 MarchQueueBtFour = new Vector3(0, -275, 0);
    public static Vector3 MarchQueueBtFive = new Vector3(0, -355, 0);
    public static Vector3 MarchQueueBtSix = new Vector3(0, -435, 0);

    public UISprite StateSprZuo;
    public UISprite StateSprYou;

    public static QueueTimeBattleTween Instance;
    private void Awake()
    {
        Instance = this;
    }
    void Start()
    {
        isRotation = false;
        // A Tag left at 0 becomes 1.
        if (Tag == 0)
            Tag = 1;

        if (gameObject.transform.parent != null)
        {
            queueTimeUI = gameObject.transform.parent.GetComponent<QueueTimeBattleUI>();

        }
        for (int i = 0; i < RadioBtn.Length; i++)
        {
            RadioBtn[i].GetComponent<BoxCollider>().enabled = false;
        }
        // With flag at its default 0, the bar starts opening unless Worldteleport.Instance exists:
        // flag becomes 1 and Update slides each button to x = -39.
        OpenClose(OpenCloseBtn);
        OpenCloseBtn.gameObject.SetActive(false);
    }

    float nextRotationTime;
    public int flag = 0;
    bool isRotation = false;
    void Update()
    {
        if (!isRotation)
        {
            return;
        }
        // Once index passes the last button the stagger stops. isRotation stays true, but nothing
        // more happens until OpenClose resets index.
        if (index > RadioBtn.Length - 1)
        {
            return;
        }
        if (Time.time > nextRotationTime)
        {
            // Buttons start 0.05 s apart, but only as often as frames arrive. With six buttons and
            // a steady frame rate, the last tween starts about 0.25 s after the first, and each
            // one then runs for DelayRotationTime.
            nextRotationTime = Time.time + 0.05f;
            if (flag == 0)
            {
                // flag has already been flipped by OpenClose, so 0 here means the bar is closing
                // and buttons return to x = 20, while 1 means opening toward x = -39.
                BtnRotation(index, true);
            }
            else if (flag == 1)
            {
                BtnRotation(index, false);
            }
            index++;
        }
    }

    private void BtnRotation(int btnIndex, bool flag)
    {
        if (btnIndex > RadioBtn.Length - 1)
        {
            return;
        }
        // The helpers below set this tween's endpoints. Indices above 5 match no switch case, so
        // their endpoints are left unchanged and their tween is not restarted.
        TweenPosition rota = TweenPosition.Begin<TweenPosition>(RadioBtn[btnIndex]);
        if (flag)
        {
            SetCloseRoatPostion(rota, btnIndex);
            rota.duration = DelayRotationTime;
            rota.style = UITweener.Style.Once;
        }
        else
        {
            SetOpenRoatPostion(rota, btnIndex);
            rota.style = UITweener.Style.Once;
            rota.duration = DelayRotationTime;
            // The collider is enabled even when SetOpenRoatPostion leaves the button in place, so
            // a button already at the open side still becomes clickable.
            RadioBtn[btnIndex].GetComponent<BoxCollider>().enabled = true;
        }
    }

    /// <summary>
    /// Moves a button from x = -39 back to x = 20 at its row's height, restarting the tween from
    /// its start each time.
    /// </summary>
    private void SetCloseRoatPostion(TweenPosition rotation, int btnIndex)
    {
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(ComAixX, MarchQueueBtOne.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtOne.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 1:
                rotation.from = new Vector3(ComAixX, MarchQueueBtTwo.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtTwo.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 2:
                rotation.from = new Vector3(ComAixX, MarchQueueBtThree.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtThree.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 3:
                rotation.from = new Vector3(ComAixX, MarchQueueBtFour.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtFour.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 4:
                rotation.from = new Vector3(ComAixX, MarchQueueBtFive.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtFive.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 5:
                rotation.from = new Vector3(ComAixX, MarchQueueBtSix.y, 0);
                rotation.to = new Vector3(AixX, MarchQueueBtSix.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
        }
    }

    private void SetOpenRoatPostion(TweenPosition rotation, int btnIndex)
    {
        // A button already left of x = -10, which includes the open position -39, is held still.
        // Its from and to both become its current position and the tween is not restarted, so a
        // repeated open does not make it jump back to 20 first.
        if (rotation.gameObject.transform.localPosition.x < -10)
        {
            rotation.from = new Vector3(rotation.gameObject.transform.localPosition.x,
                rotation.gameObject.transform.localPosition.y, 0);
            rotation.to = new Vector3(rotation.gameObject.transform.localPosition.x,
                rotation.gameObject.transform.localPosition.y, 0);
            return;
        }
        switch (btnIndex)
        {
            case 0:
                rotation.from = new Vector3(AixX, MarchQueueBtOne.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtOne.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 1:
                rotation.from = new Vector3(AixX, MarchQueueBtTwo.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtTwo.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 2:
                rotation.from = new Vector3(AixX, MarchQueueBtThree.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtThree.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 3:
                rotation.from = new Vector3(AixX, MarchQueueBtFour.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtFour.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 4:
                rotation.from = new Vector3(AixX, MarchQueueBtFive.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtFive.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
            case 5:
                rotation.from = new Vector3(AixX, MarchQueueBtSix.y, 0);
                rotation.to = new Vector3(ComAixX, MarchQueueBtSix.y, 0);
                rotation.ResetToBeginning();
                rotation.Play();
                break;
        }
    }

    /// <summary>
    /// If a Worldteleport object exists, it is destroyed and nothing else happens, so flag and the
    /// buttons stay as they were. Otherwise QueueTimeUI.Instance.AllClose is called before
    /// toggling.
    /// </summary>
    private void OpenClose(GameObject btn)
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
            return;
        }
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.AllClose();
        }
        if (flag == 0)//展开队列
        {
            StateSprZuo.gameObject.SetActive(false);
            StateSprYou.gameObject.SetActive(true);
            index = 0;
            isRotation = true;
            flag = 1;
        }
        else if (flag == 1)// 关闭条队列
        {
            StateSprZuo.gameObject.SetActive(true);
            StateSprYou.gameObject.SetActive(false);
            index = 0;
            isRotation = true;
            flag = 0;
            // Closing also hides any of the six detail panels that are active.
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
            if (ZCYSZYPanel.gameObject.activeSelf)
            {
                ZCYSZYPanel.gameObject.SetActive(false);
            }
            // With no warship formations the method returns here, leaving the six isClick flags on
            // QueueTimeBattleUI as they were; otherwise all six are cleared.
            if (Game.DockMgr.WarShipFormation.Count == 0)
                return;
            if (QueueTimeBattleUI.Instance != null)
            {
                QueueTimeBattleUI.Instance.isClick1 = false;
                QueueTimeBattleUI.Instance.isClick2 = false;
                QueueTimeBattleUI.Instance.isClick3 = false;
                QueueTimeBattleUI.Instance.isClick4 = false;
                QueueTimeBattleUI.Instance.isClick5 = false;
                QueueTimeBattleUI.Instance.isClick6 = false;

            }
        }
    }
}
