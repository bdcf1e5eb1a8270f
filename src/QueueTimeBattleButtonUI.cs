/*
 * Shows a march's progress on one battle queue button. SetTime stores the march and sets IsShow,
 * after which Update fills the slider with curTime over targetTime on every frame.
 */
using UnityEngine;
public class QueueTimeBattleButtonUI : MonoBehaviour
{
    public UISlider BtUpdateSilder;
    public GameObject IsClickIcon;
    public UISprite SpriteIcon;
    public UILabel _FormationText;
    public UISprite _LineSpr;
    private int TagIndex;
    public float UptimeBegin = 0;
    public float endTime;
    public bool IsShow = false;
    private net_pb.PBMarchInfo timeInfo;

    private float AllTime;

    public void SetClick(bool setBool = false)
    {
        SpriteIcon.gameObject.SetActive(setBool);
    }
    public QueueType queueType = QueueType.GoOut;
    public enum QueueType
    {
        GoOut,
        Rally,
        Special,
    }
    public void SetTime(net_pb.PBMarchInfo uptimeinfo, QueueType queueType)
    {
        IsShow = true;
        timeInfo = uptimeinfo;
        UptimeBegin = uptimeinfo.curTime;
        AllTime = uptimeinfo.targetTime;
        this.queueType = queueType;
    }

    /// <summary>
    /// Reads timeInfo on every frame rather than the UptimeBegin and AllTime values taken in
    /// SetTime. Until SetTime is called, IsShow is false and the slider is left alone.
    /// </summary>
    void Update()
    {
        if (IsShow)
        {
            BtUpdateSilder.value = timeInfo.curTime / timeInfo.targetTime;
        }
    }
}
