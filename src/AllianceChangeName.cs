/*
 * Edits the alliance name and tag. OnEnable shows the current "(tag)name", reads the rename item
 * id and subscribes ChangeNameSuccess to the Game success event; OnDisable removes that
 * subscription. A click validates the inputs and then opens an item window for that item. The
 * window's callback, LookItemNum, shows a loading overlay and sends the edit request, and the
 * success event closes the overlay and this window.
 */
using UnityEngine;
using net_pb;

public class AllianceChangeName : ComponentBase
{
    public UIInput CurrentName;//当前联盟名称
    public UIInput ChangeName;	// 修改的联盟名称
    public UIInput ChangeTag;	// 修改的联盟Tag
    /// <summary>
    /// Refilled on every OnEnable from GetAllianceLimitArg1(9), so a table change shows up the next
    /// time the window opens.
    /// </summary>
    private int ItemChangeAllianceNameId;//道具Id

    private static int renameItemId = 22;
    void Awake()
    {
    }

    void OnEnable()
    {
        InitAllianceChangeName();
        Game.Instance.AllianceChangeNameSuccess += new global::Game.OnAllianceChangeNameSuccess(ChangeNameSuccess);//管理器中更新名称成功的事件
    }

    void OnDisable()
    {
        Game.Instance.AllianceChangeNameSuccess -= new global::Game.OnAllianceChangeNameSuccess(ChangeNameSuccess);
    }

    void Update()
    {
    }
    //联盟改名成功
    void ChangeNameSuccess()
    {
        LittleLoading.Close();
        WorldUIMain.Instance.CloseWindowsBase(null);
    }

    void InitAllianceChangeName()
    {
        CurrentName.value = "(" + Game.AlliancesMgr.AllianceInfo.tag + ")" + Game.AlliancesMgr.AllianceInfo.name;
        ItemChangeAllianceNameId = int.Parse(ExlField_AllianceLimit.GetAllianceLimitArg1(9));
    }

    void ClickChangeNameBtn()
    {
        // Both fields must be non-empty; if either is blank, a one-button message is shown and
        // nothing is sent.
        if (ChangeName.value == string.Empty || ChangeTag.value == string.Empty)
        {
            MessageCase a = new MessageCase();
            a.ShowSingleBtn(ExlDataMgr.GetText(15), null);
            return;
        }

        // The click is rejected when either the new name or the new tag equals the current one, so
        // both must differ before the item window opens.
        if (ChangeName.value == Game.AlliancesMgr.AllianceInfo.name || ChangeTag.value == Game.AlliancesMgr.AllianceInfo.tag)
        {
            Singleton<MessageTotalMgr>.Instance.PushMessage(-10112, false);
            return;
        }

        // The window is cast to ItemSingle and given LookItemNum as its callback, which is where
        // the request is actually sent. A null window ends the click with no message.
        ComponentBase c = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemSingle", 0);
        if (c == null)
        {
            return;
        }
        (((ItemSingle)(object)c)).InitItemSingle(ItemChangeAllianceNameId, LookItemNum, null, ExlDataMgr.GetText(21), 0, "Target");
    }

    void LookItemNum(object msg)
    {
        LittleLoading.Open(10.0f);
        //参数1必须是 9；“修改联盟名称”
        //联盟操作 通知：若for_self为true，只会通知操作者本人； 若for_self为false，则会通知联盟中其他在线成员。（可以同时通知联盟成员、其他联盟、个人），该模式默认为false
        GameSendMsg.C2SAllianceOperate( (int)PBAllianceOP.APBedit_alliance, 0, ChangeName.value, ChangeTag.value);
    }
}
