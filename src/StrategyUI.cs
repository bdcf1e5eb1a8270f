/*
 * Opens the strategy screen. Awake adds the common title bar and keeps its close button, and Init
 * wires the list and details panels. Start calls Init with defaults only if no caller has called
 * it yet, so an opener can pass a strategy id and the return flag right after instantiating.
 */
using UnityEngine;

public class StrategyUI : MonoBehaviour
{
    public StrategyItemMgr strategyItemMgr;
    public StrategyDetailsMgr strategyDetailsMgr;//右侧详细玩法

    private UICloseButton closeButton;

    void Awake()
    {
        //标题
        GameObject uiCommonTitle = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonUITitleSmall", false, true) as GameObject;
        GameObject comTitle = NGUITools.AddChild(gameObject, uiCommonTitle);
        comTitle.GetComponent<CommonUITitleSmall>().Init(ExlDataMgr.GetText(3701), 0);
        closeButton = comTitle.GetComponentInChildren<UICloseButton>();
    }

    private bool isInit;

    void Start()
    {
        if (!isInit)
        {
            Init();
        }
    }

    /// <summary>
    /// strategyId表示左侧列表显示状态和右侧对应显示
    /// </summary>
    public void Init(int strategyId=0,bool isMainTo = false)
    {
        isInit = true;
        //判断关闭后是否需要返回更多面板
        if (isMainTo)
        {
            if (closeButton != null)
            {
                closeButton.NextPanel = "Prefabs/More/MorePanel";
            }
        }
        else
        {
            if (closeButton != null)
            {
                closeButton.NextPanel = string.Empty;
            }
        }
        strategyItemMgr.Init(strategyId);

        // Details Init loads the label prefab and shows the default view, so it must come before
        // ShowTheDetail, which replaces that view when an id is given.
        strategyDetailsMgr.Init();

        if (strategyId != 0)
        {
            strategyDetailsMgr.ShowTheDetail(strategyId, ExlField_StrategyId.GetStrategyName(strategyId));
        }
    }

}
