/*
 * Drives one button icon that summarizes active boosts. On enable, and on the buff, buff-init and
 * march-change events, it rebuilds the static buffState list. The list holds an id -1 entry built
 * from the march returned by GetPirateAttackMarch, followed by each BufferMgr.itemUserBuff entry
 * that GetIfShowByBoostsID accepts. Update counts down the shown entry's seconds in ProBarLbl.
 * With more than one entry, Update also cycles the icon every 3 seconds through SetIconChange
 * while TColor fades it. A click opens BufferUI and hands it PriOldTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BufferBtnState : MonoBehaviour
{
    public UITexture Tex;
    public UISprite NormolSp;
    public UISprite KuangSpr;
    public TweenColor TColor;
    private double nowTime;
    private double totalTime;
    public UILabel ProBarLbl;
    /// <summary>
    /// Seconds left before the next icon switch while disappear is set. Each switch resets it to 3.
    /// </summary>
    private float tick_time = 3f;
    /// <summary>
    /// Static, so every instance shares and rebuilds the same list. InitBufferBtnState clears and
    /// refills it on each rebuild. Id -1 marks the entry built from the march rather than from
    /// BufferMgr.
    /// </summary>
    public static List<net_pb.PBBoostsLimitCount> buffState = new List<net_pb.PBBoostsLimitCount>();
    /// <summary>
    /// Position of the entry SetIconChange shows next. It wraps to 0 once it passes the last entry.
    /// </summary>
    private int Index;
    private bool disappear;
    private int buffCount = 0;
    /// <summary>
    /// Server time, divided by 1000, captured when the march entry is first built. getUpdateTime
    /// subtracts the time elapsed since then from the march's fixed begin/end span. 0 means no
    /// capture.
    /// </summary>
    private long PriOldTime = 0L;
    void OnEnable()
    {
        Singleton<Game>.Instance.BuffUpdate += InitBufferBtnState;
        Singleton<Game>.Instance.BufferInit += InitBufferBtnState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt += UpDataMarchChange;
        // Builds at once so the button reflects current state without waiting for an event.
        InitBufferBtnState();
    }
    void OnDisable()
    {
        Singleton<Game>.Instance.BuffUpdate -= InitBufferBtnState;
        Singleton<Game>.Instance.BufferInit -= InitBufferBtnState;
        Singleton<Game>.Instance.S2CPlayerMarchChangeEvt -= UpDataMarchChange;
    }
    void UpDataMarchChange(net_pb.PBMarchInfo info)
    {
        // The rebuild already adds a march entry. The code below replaces it with a fresh one and
        // restarts PriOldTime at the current time, so each march change restarts the elapsed-time
        // offset.
        InitBufferBtnState();
        net_pb.PBMarchInfo PirateMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (PirateMarch != null)
        {
            net_pb.PBBoostsLimitCount pb = new net_pb.PBBoostsLimitCount();
            pb.begin_time = (int)PirateMarch.curTime;
            pb.end_time = (int)PirateMarch.targetTime;
            PriOldTime = 0L;
            // The server value is divided by 1000, e.g. 5,000,000 becomes 5,000, matching the unit
            // used by getUpdateTime.
            PriOldTime = Game.GetServerTimeSeconds() / 1000;
            pb.id = -1;
            bool IsPirate = false;
            if (buffState.Count > 0)
            {
                // Replaces every id -1 entry found. The new entry is appended only when none
                // matched.
                for (int i = 0; i < buffState.Count; ++i)
                {
                    if (buffState[i].id == -1)
                    {
                        IsPirate = true;
                        buffState[i] = pb;
                    }
                }
                if (!IsPirate)
                {
                    buffState.Add(pb);
                }
            }
            else
            {
                buffState.Add(pb);
            }
        }
        else
        {
            if (buffState.Count > 0)
            {
                // Removes only the first id -1 entry, then stops, since RemoveAt shifts the later
                // indices down.
                for (int i = 0; i < buffState.Count; ++i)
                {
                    if (buffState[i].id == -1)
                    {
                        buffState.RemoveAt(i);
                        break;
                    }
                }
            }
        }
    }
    void Update()
    {
        // Two or more entries switch rotation on. A single entry leaves disappear as it was.
        if (buffState.Count > 1)
        {
            disappear = true;
        }
        if (disappear)
        {
            tick_time -= RealTime.deltaTime;
            if (tick_time <= 0)
            {
                SetIconChange();
            }
        }
        if (ProBarLbl != null && ProBarLbl.gameObject.activeSelf)
        {
            nowTime -= RealTime.deltaTime;
            // When the shown entry's time runs out, the label hides and the whole list is rebuilt
            // from BufferMgr, which reselects entry 0 and shows the label again if entries remain.
            if (nowTime < 0)
            {
                ProBarLbl.gameObject.SetActive(false);
                InitBufferBtnState();
            }
            // The cast truncates the seconds, e.g. nowTime 65.7 is formatted as 65.
            ProBarLbl.text = string.Format(DateTimeExtend.ToSmartTimeFormatString((int)nowTime));
        }
    }
    private void InitBufferBtnState()
    {
        // Rebuild order puts the march entry first when a march exists, then the shown item buffs
        // in dictionary enumeration order, so buffState[0] is the march entry whenever there is
        // one.
        buffState.Clear();
        net_pb.PBMarchInfo PirateMarch = Game.MyMarchListMgr.GetPirateAttackMarch();
        if (PirateMarch != null)
        {
            net_pb.PBBoostsLimitCount pb = new net_pb.PBBoostsLimitCount();
            pb.begin_time = (int)PirateMarch.curTime;
            pb.end_time = (int)PirateMarch.targetTime;
            // Keeps an earlier capture, so repeated rebuilds during one march don't reset the
            // offset. Only UpDataMarchChange restarts it.
            if (PriOldTime == 0L)
            {
                PriOldTime = Game.GetServerTimeSeconds() / 1000;
            }
            pb.id = -1;
            buffState.Add(pb);
        }
        else
        {
            // With no march the capture is cleared, so the next march starts from a fresh time.
            PriOldTime = 0L;
        }
        foreach (net_pb.PBBoostsLimitCount item in BufferMgr.itemUserBuff.Values)
        {
            if (BufferMgr.GetIfShowByBoostsID(item.id))
            {
                buffState.Add(item);
            }
        }
        // Empty list: show the plain sprite, hide the frame, label and texture, and stop rotation.
        if (buffState.Count == 0)
        {
            disappear = false;
            KuangSpr.gameObject.SetActive(false);
            if (ProBarLbl != null && ProBarLbl.gameObject.activeSelf)
            {
                ProBarLbl.gameObject.SetActive(false);
            }
            NormolSp.gameObject.SetActive(true);
            if (Tex != null)
            {
                Tex.gameObject.SetActive(false);
            }
            disappear = false;
            return;
        }
        else
        {
            NormolSp.gameObject.SetActive(false);
            if (Tex != null)
            {
                Tex.gameObject.SetActive(true);
            }
            if (buffState.Count >= 1)
            {
                if (ProBarLbl != null && !ProBarLbl.gameObject.activeSelf)
                {
                    ProBarLbl.gameObject.SetActive(true);
                }
                disappear = false;
                if (Tex != null)
                {
                    Tex.color = new Color(1f, 1f, 1f, 1f);
                }
                // Loads nowTime for entry 0 before its icon is set, so Update counts down the same
                // entry that is displayed.
                getUpdateTime(buffState[0]);
                string icon = ExlField_Buff.GetIcon(GetBufferBol(buffState[0].id));
                // Shows the icon of the first entry.
                if (Tex != null)
                {
                    Tex.mainTexture = GameAssetCache.LoadTexture(icon);
                }
            }
            // With exactly one entry the tween is disabled and its target set to opaque, so the
            // lone icon is not left fading.
            if (buffState.Count == 1)
            {
                TweenAlphaFinish();
            }
            KuangSpr.gameObject.SetActive(true);
            if (Tex != null)
            {
                Tex.color = new Color(1f, 1f, 1f, 1f);
            }
        }
    }
    /// <summary>
    /// Scans the Buff table for the row whose BoostsID equals boostsId and returns that row's ID
    /// field. It returns 0 when no row matches. Indices that return a null row are skipped.
    /// </summary>
    private int GetBufferBol(int boostsId)
    {
        for (int i = 0; i <= ExlDataMgr.Buff.GetRowCount(); i++)
        {
            ExlRow row = ExlDataMgr.Buff.GetRowByIndex(i);
            if (row == null)
            {
                continue;
            }
            else
            {
                if ((int)row.GetRowField(ExlField_Buff.BoostsID) == boostsId)
                {
                    return (int)row.GetRowField(ExlField_Buff.ID);
                }
            }
        }
        return 0;
    }
    public void TweenAlphaFinish()
    {
        TColor.to = new Color(1, 1, 1, 1f);
        TColor.enabled = false;
    }
    /// <summary>
    /// Called from Update each time tick_time reaches 0. It restarts a 3-second fade from opaque to
    /// 0.4 alpha and advances Index. With three entries the order is 0, 1, 2, 0 and so on. It then
    /// loads that entry's countdown and icon.
    /// </summary>
    public void SetIconChange()
    {
        tick_time = 3f;
        TColor.ResetToBeginning();
        TColor.from = new Color(1, 1, 1f, 1);
        TColor.to = new Color(1f, 1f, 1f, 0.4f);
        TColor.duration = 3f;
        TColor.enabled = true;
        // Wraps Index back to 0 when it is past the last entry, including after a rebuild shrank
        // the list.
        if (Index > buffState.Count - 1)
        {
            Index = 0;
        }
        string icon = "Textures/CommonIcons/BUFF-bufftubiao";
        net_pb.PBBoostsLimitCount bufferInfo = new net_pb.PBBoostsLimitCount();
        bufferInfo = buffState[Index];
        Index++;
        getUpdateTime(bufferInfo);
        // For a null entry, the generic icon path set above is used and rotation stops.
        if (bufferInfo == null)
        {
            Index = 0;
            if (Tex != null)
            {
                Tex.mainTexture = GameAssetCache.LoadTexture(icon);
            }
            tick_time = 3f;
            disappear = false;
        }
        else
        {
            if (ProBarLbl != null && !ProBarLbl.gameObject.activeSelf)
            {
                ProBarLbl.gameObject.SetActive(true);
            }
            icon = ExlField_Buff.GetIcon(GetBufferBol(bufferInfo.id));
            if (Tex != null)
            {
                Tex.mainTexture = GameAssetCache.LoadTexture(icon);
            }
            tick_time = 3f;
            disappear = true;
        }
    }
    /// <summary>
    /// For the march entry (id -1), remaining time is end minus begin, minus seconds elapsed since
    /// PriOldTime. For example, begin 1000, end 1600 and 100 s elapsed gives 500. For other entries
    /// it is |end − now| seconds, and totalTime gets the full span.
    /// </summary>
    private void getUpdateTime(net_pb.PBBoostsLimitCount bufferInfo)
    {
        if (bufferInfo.id == -1)
        {
            float OffsetTime = 0;
            if (PriOldTime > 0L)
            {
                OffsetTime = Game.GetServerTimeSeconds() / 1000 - PriOldTime;
            }
            nowTime = bufferInfo.end_time - bufferInfo.begin_time- OffsetTime;
        }
        else
        {
            nowTime = Mathf.Abs(bufferInfo.end_time - Game.GetServerTimeSeconds() / 1000);
            totalTime = bufferInfo.end_time - bufferInfo.begin_time;
        }
    }
    /// <summary>
    /// Opens BufferUI and passes PriOldTime so the window's march row can use the same capture,
    /// then plays the click sound. The cast requires the opened window to be a BufferUI.
    /// </summary>
    void OnClick()
    {
        ComponentBase cb = WorldUIMain.Instance.OpenWindowsBase("Prefabs/BufferUI/BufferUI");
        BufferUI _bui = (BufferUI)cb;
        _bui.PriOldTime = PriOldTime;
        AudioClip clip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail", false, true, true);
        BackSoundMgr.Instance.SoundRes.PlayOneShot(clip);
    }
    /// <summary>
    /// Returns true when dict is empty, or when it holds exactly one entry that GetIfShowByBoostsID
    /// rejects. The loop only ever looks at the first value.
    /// </summary>
    private bool CheckSpecialBuff(Dictionary<int, net_pb.PBBoostsLimitCount> dict)
    {
        if (dict.Count == 0)
        {
            return true;
        }
        foreach (net_pb.PBBoostsLimitCount item in dict.Values)
        {
            if (dict.Count == 1 && !BufferMgr.GetIfShowByBoostsID(item.id))
            {
                return true;
            }
            break;
        }
        return false;
    }
}
