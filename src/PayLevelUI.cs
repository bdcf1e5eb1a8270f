/// <summary>
/// FileName: UIPayLevelUI.cs
/// Funtion: 层级奖励	
/// </summary>
using UnityEngine;


/// <summary>
/// Reward panel opened when the server sends a payment chest level. It closes all other UI panels
/// first.
/// </summary>
public class PayLevelUI : ComponentBase
{
    public UILabel levelCount; //达到层数所得钻石
    public UILabel LevelLab;   //层数

    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// 初始化数据
    /// </summary>
    /// <param name="GotPayChest">消息体</param>
    private void InitItemList(net_pb.S2CGotPayChest GotPayChest)
    {
        // Both labels show the level, including the one described as the diamond amount.
        levelCount.text = GotPayChest.level.ToString();
        LevelLab.text = GotPayChest.level.ToString();
    }
    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="GotPayChest">消息体</param>
    public static void OpenRewardPanelList(net_pb.S2CGotPayChest GotPayChest)
    {
       
        WorldUIMain.Instance.CloseAllUIPanel();
        ComponentBase obj = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Pay/PayLevelUI", 0);
        if (obj == null) return;
        PayLevelUI wafareUI = (PayLevelUI)obj;
        wafareUI.InitItemList(GotPayChest);


    }
}
