using System.Collections.Generic;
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
    private readonly Dictionary<UIPanel, float> _appliedDvalue = new Dictionary<UIPanel, float>();

    /// <summary>
    /// Grows height w by Dvalue and moves centre y down by half of it, so the top edge stays put.
    /// For example, with Dvalue 120 the height grows by 120 and y drops by 60. A later call on the
    /// same panel applies only the change in Dvalue since that panel was last stretched.
    /// </summary>
    public void ResetMarchPanel()
    {
        if (Dvalue != 0 && _chachePanel != null)
        {
            float applied;
            _appliedDvalue.TryGetValue(_chachePanel, out applied);
            float delta = Dvalue - applied;
            _chachePanel.baseClipRegion = new Vector4(_chachePanel.baseClipRegion.x,
                _chachePanel.baseClipRegion.y - delta / 2,
                _chachePanel.baseClipRegion.z, _chachePanel.baseClipRegion.w + delta);
            _appliedDvalue[_chachePanel] = Dvalue;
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
