/*
 * Makes a list entry clickable; clicking opens the detail panel for CityStateId.
 */
using UnityEngine;
using net_pb;

public class StrongholdList : MonoBehaviour
{
  public int CityStateId;
  public UILabel Lab1Num;
  public UILabel Lab2Num;
  public UILabel Lab3Num;
  public UILabel Lab4Num;
  public GameObject StrongholdUI;
  void Start()
  {
  }

  void OnClick()
  {
    if (StrongholdUI != null)
    {
      // Nothing opens when StrongholdUI is unset or CityStateId is 0.
      if (CityStateId != 0)
      {
        ComponentBase panel = WorldUIMain.Instance.OpenCommonUIPanelBase("Prefabs/Stronghold/StrongholdListInfo", 0);
        if (panel == null)
        {
          return;
        }
        StrongholdListInfo script = panel.GetComponent<StrongholdListInfo>();
        script.InitStrongholdListInfo(CityStateId, Game.BarrackMgr.BarracksNum);
      }
    }
  }
}
