/*
 * Shows the rewards of a paid mail. OpenRewardPanel closes every other panel, opens this window
 * and passes the reward list, gold amount and mail id to InitReward, which builds one scrollable
 * row per reward. The claim button sends the delivery message for the stored mail id, plays the
 * resource-gain effect with the stored rewards and then closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

public class PayRewardUI : ComponentBase
{
    public GameObject PayRewarsUI;

    public UILabel Get_GoldLabel;
    public GameObject ItemParents;
    private GameObject ItemListPrefab;
    private List<GameObject> itemList = new List<GameObject>();
    private UIScrollView sView;

    public long mailID;
    public List<net_pb.PBReward> Reward;


    void Start()
    {

    }

    private void InitReward(List<net_pb.PBReward> Reward, int gold, long mailID)
    {
        // The row prefab is loaded once and reused by later calls on the same component.
        if (ItemListPrefab == null)
        {
            ItemListPrefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/Pay/PayRewardUISuccessList", false, true, true);
        }

        Get_GoldLabel.text = gold.ToString();
        this.mailID = mailID;
        this.Reward = Reward;
        sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();

        foreach (net_pb.PBReward item in Reward)
        {
            GameObject tempObj = NGUITools.AddChild(ItemParents, ItemListPrefab);
            // Row names carry arg2 padded to three digits; for example, 7 gives PayRewardList007.
            tempObj.name = "PayRewardList" + string.Format("{0:d3}", item.arg2);
            itemList.Add(tempObj);
            UIDragScrollView iSView = tempObj.GetComponent<UIDragScrollView>();
            sView = ItemParents.transform.parent.gameObject.GetComponent<UIScrollView>();
            // Each row's drag component is pointed at the parent scroll view, so dragging a row
            // scrolls the list.
            iSView.scrollView = sView;
            Paypackage_info tempItemInit = tempObj.GetComponent<Paypackage_info>();
            tempItemInit.InitItemList(item);
        }
        // Reposition and ResetPosition run after all rows exist, so the table lays out and the
        // scroll starts at the top; sView is set before the loop, so an empty list is handled.
        ItemParents.GetComponent<UITable>().Reposition();
        sView.ResetPosition();
    }

    public static void OpenRewardPanel(List<net_pb.PBReward> Reward, int gold, int BoxType, long mailID)
    {
        WorldUIMain.Instance.CloseAllUIPanel();
        ComponentBase tempComponentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayRewardUI", 0);
        // If the window fails to open, nothing is initialized.
        if (tempComponentBase == null)
        {
            return;
        }
        PayRewardUI tempPanel = tempComponentBase as PayRewardUI;
        tempPanel.InitReward(Reward, gold, mailID);
    }






    /// <summary>
    /// "领取"按钮点击事件执行函数
    /// </summary>
    public void lingqu()
    {

        //锁屏
        LittleLoading.Open(10f);
        //发送领取消息
        GameSendMsg.MailDeliverReward(mailID);
        Singleton<Game>.Instance.IsOpenByLevelUp = false;
        //加载获得资源动画
        Singleton<GetResAndGoosMgr>.Instance.ItemUpDate(Reward);

        // The window closes right after the claim is sent, without waiting for the server reply.
        Btn_ClickClosePayToPopup();


    }

    public void Btn_ClickClosePayToPopup()
    {
        // Closes window slot 0 only when the PayRewarsUI reference is assigned.
        if (PayRewarsUI != null)
        {
            WorldUIMain.Instance.CloseUIWindow(0);
        }
    }
}
