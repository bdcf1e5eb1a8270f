/*
 * Shows one queue button: its count text, its finish-state sprites and a progress bar that Update
 * advances every frame. The bar is driven either by a countdown started in SetTime or by the march
 * data given to SetTimeMarch.
 */
using UnityEngine;
using net_mine = net_pb;
public class CityTimeBtn : MonoBehaviour
{
    public UILabel _Text;
    public UISlider _LineSpr;
    public UISprite FinishBgSp;
    public UISprite NormIcon;
    public UISprite _UpPic;
    public float UptimeBegin;
    public float UpdateEndTime;
    /// <summary>
    /// Seconds left on the timed entry; Update subtracts each frame's time from it.
    /// </summary>
    float d_delta = 0;
    public UISprite ClickBtBg;
    public UILabel FinshLa;
    net_pb.PBMarchInfo _timeInfo;
    net_pb.PBQueueTimeInfo _queuetimeInfo;
    public bool IsShow = false;
    public bool IsMarchShow = false;
    private float AllTime = 0;
    public void SetClick(bool setBool = false)
    {
        ClickBtBg.gameObject.SetActive(setBool);
    }
    public void SetTextNum(int numf, int numm)
    {
        _Text.text = numf + "/" + numm;
    }
    public void SetTextMarchNum(int num = 0)
    {
        _Text.text = string.Empty + num;
    }
    /// <summary>
    /// A null entry hides progress and zeroes the bar. Otherwise the bar reads (AllTime - d_delta)
    /// / AllTime, where AllTime is finalTime - beginTime; for example, AllTime 100 with 40 seconds
    /// left gives 0.6.
    /// </summary>
    public void SetTime(net_pb.PBQueueTimeInfo timeInfo)
    {
        if (timeInfo == null)
        {
            _queuetimeInfo = timeInfo;
            IsShow = false;
            _LineSpr.value = 0;
            return;
        }
        IsShow = true;
        d_delta = timeInfo.endTime - Game.GetServerTimeSeconds() / 1000;
        AllTime = timeInfo.finalTime - timeInfo.beginTime;
        // An already-expired entry has no time left, so the bar reads full rather than
        // past full.
        if (d_delta <= 0)
        {
            d_delta = 0;
        }
    }
    /// <summary>
    /// Types other than building and equipment only swap the label and icon, and their sprites keep
    /// whatever was set before.
    /// </summary>
    public void SetFinishBt(int type)
    {
        FinshLa.gameObject.SetActive(true);
        NormIcon.gameObject.SetActive(false);
        if (type == (int)QueueTimeType.QUEUE_BUILDING)
        {
            FinishBgSp.spriteName = "DL-tubiaodi_lijiwancheng";
            _UpPic.spriteName = "DL-jindu_zi";
        }
        if (type == (int)QueueTimeType.QUEUE_EQUIPMENT)
        {
            FinishBgSp.spriteName = "DL-tubiaodi_kelingqu";
            _UpPic.spriteName = "DL-jindu_huang";
        }

    }
    public void SetCanleFinishBt()
    {
        NormIcon.gameObject.SetActive(true);
        FinshLa.gameObject.SetActive(false);
        FinishBgSp.spriteName = "DL-tubiaodi";
        _UpPic.spriteName = "DL-jindu_lv";
    }
    /// <summary>
    /// March progress is curTime / targetTime, read from the stored info on every frame.
    /// </summary>
    public void SetTimeMarch(net_pb.PBMarchInfo timeInfo)
    {
        IsMarchShow = true;
        _timeInfo = timeInfo;
        UptimeBegin = timeInfo.curTime;
        AllTime = timeInfo.targetTime;
    }
    void Update()
    {
        if (IsShow)
        {
            d_delta -= Time.deltaTime;

            double winter = AllTime - d_delta;
            float curentWinter = (float)(winter / AllTime);
            _LineSpr.value = curentWinter;
        }
        if (IsMarchShow)
        {
            _LineSpr.value = _timeInfo.curTime / _timeInfo.targetTime;
        }
    }
}
