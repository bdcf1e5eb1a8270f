/*
 * Closes a queue panel when it is pressed. It resets the city and battle queue button positions on
 * QueueTimeUI, then hides the panel; the panel is hidden even when QueueTimeUI is absent.
 */
using UnityEngine;

public class QueuePanelClose : MonoBehaviour
{

    private int _btnindex;
    public GameObject panel;
    private CityTimeBtn _tween;
    public void Set(int btnindex, CityTimeBtn tween)
    {
        _btnindex = btnindex;
        _tween = tween;
    }

    void OnPress()
    {
        if (QueueTimeUI.Instance != null)
        {
            QueueTimeUI.Instance.CityTimeBT.AllResetPostion();
            QueueTimeUI.Instance.queueTimeBattleUi.AllResetPostion();

            // Button rows are reset only for a bar whose flag is not 1.
            if (QueueTimeUI.Instance.queueTimeTween.flag != 1)
            {
               QueueTimeUI.Instance.CityTimeBT.AllResetBtPostion();
            }
            if (QueueTimeUI.Instance.queueTimeBattle.flag != 1)
            {
                QueueTimeUI.Instance.queueTimeBattleUi.AllResetBtPostion();
            }
        }
        panel.gameObject.SetActive(false);
    }
}
