/*
 * Shows the march badge on the world screen. When the player has no battle marches, the icon,
 * frame, count and tip are all hidden; otherwise they show the number of marches in the manager's
 * battle list. The badge refreshes when enabled and on every march-change or march-init event
 * while enabled. Clicking it opens the full march list panel.
 */
using UnityEngine;
using net_pb;

public class WorldMarchTipsUI : MonoBehaviour
{
    public UISprite MarchIcon;
    public UILabel NumLab;
    public GameObject IconKuang;
    public GameObject NumTips;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnEnable()
    {
        UpdateTips();
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += OnMarcheChange;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt += OnMarchInit;
    }

    private void UpdateTips()
    {
        if (Game.MyMarchListMgr.MyBattleMarchInfoList.Count == 0)
        {
            MarchIcon.gameObject.SetActive(false);
            NumLab.gameObject.SetActive(false);
            IconKuang.SetActive(false);
            NumTips.SetActive(false);
        }
        else
        {
            MarchIcon.gameObject.SetActive(true);
            NumLab.gameObject.SetActive(true);
            IconKuang.SetActive(true);
            NumTips.SetActive(true);
            // The count covers every entry in the manager's list, including ended marches that the
            // list panel leaves out.
            NumLab.text = Game.MyMarchListMgr.MyBattleMarchInfoList.Count.ToString();
        }
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= OnMarcheChange;
        Singleton<Game>.Instance.S2CPlayerMarchInitEvt -= OnMarchInit;
    }

    void OnMarchInit()
    {
        UpdateTips();
    }

    void OnMarcheChange(PBMarchInfo info)
    {
        UpdateTips();
    }

    public void OnBtnClick()
    {
        WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/WorldUI/WorldMarchsUI", 0);
    }
}
