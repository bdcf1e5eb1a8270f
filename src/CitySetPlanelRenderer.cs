using UnityEngine;

/// <summary>
/// Stretches the clip region of the selected march panel by the amount the window is taller than a
/// 960 unit layout.
/// </summary>
public class CitySetPlanelRenderer : MonoBehaviour
{
    public GameObject WindowTopPos;
    public GameObject WindowBottomPos;
    public GameObject BuffBt;
    public UIPanel MarchPanelOne;
    public UIPanel MarchPanelTwo;
    public UIPanel MarchPanelThree;
    public UIPanel MarchPanelFour;
    public UIPanel MarchPanelFive;
    public UIPanel MarchPanelSix;
    private readonly int InitHeight = 960;
    private float Dvalue;
    public static CitySetPlanelRenderer Instance;
    private UIPanel _chachePanel;

    /// <summary>
    /// Grows height w by Dvalue and moves centre y down by half of it, so the top edge stays put.
    /// For example, with Dvalue 120 the height grows by 120 and y drops by 60. Each call adds
    /// again, so calling it twice on one panel stretches that panel twice.
    /// </summary>
    public void ResetMarchPanel()
    {
        if (Dvalue != 0 && _chachePanel != null)
        {
            _chachePanel.baseClipRegion = new Vector4(_chachePanel.baseClipRegion.x,
                _chachePanel.baseClipRegion.y - Dvalue / 2,
                _chachePanel.baseClipRegion.z, _chachePanel.baseClipRegion.w + Dvalue);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
    }

    public void SelectPanel(int panelIndex)
    {
        _chachePanel = null;
        // Zero means the window matches the 960 layout, so no panel is picked.
        if (Dvalue == 0)
        {
            return;
        }

        switch (panelIndex)
        {
            // Panel one is never stretched.
            case 1:
                break;
            case 2:
                _chachePanel = MarchPanelTwo;
                ResetMarchPanel();
                break;
            case 3:
                _chachePanel = MarchPanelThree;
                ResetMarchPanel();
                break;
            case 4:
                _chachePanel = MarchPanelFour;
                ResetMarchPanel();
                break;
            case 5:
                _chachePanel = MarchPanelFive;
                ResetMarchPanel();
                break;
            case 6:
                _chachePanel = MarchPanelSix;
                ResetMarchPanel();
                break;
        }
    }


    /// <summary>
    /// Measured on each enable, because the anchors that set these two positions can change with
    /// the screen size.
    /// </summary>
    void OnEnable()
    {
        Dvalue = WindowTopPos.gameObject.transform.localPosition.y - WindowBottomPos.gameObject.transform.localPosition.y -
                 InitHeight;
    }
}
