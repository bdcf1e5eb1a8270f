/*
 * Fills one row of the buff list window. Init takes icon, title and description from a Buff table
 * row. When given a boost record, Init starts a countdown in ProBarLbl and a slider that fills
 * toward 1 as time runs out. A record with id -1 marks the march row, which gets a prefix chosen
 * by march state. RefreshUI runs on enable and on each BuffUpdate, and restarts the countdown when
 * BufferMgr.itemUserBuff holds a record for the row's BoostsID. Clicking a non-march row opens the
 * item window, whose use callback is CheckGetState.
 */
using System.Collections.Generic;
using UnityEngine;

public class BufferItem : MonoBehaviour
{
    public UITexture image;

    public UILabel title;

    public UILabel des;

    public UILabel ProBarLbl;

    public GameObject slider;

    public UISprite bgSprite;

    private ExlRow row;
    public UILabel iconJiaobiao;
    private string _strctText;

    public bool IsPirate = false;
    private double nowTime;
    private double totalTime;
    /// <summary>
    /// True while a countdown runs. Update does nothing otherwise.
    /// </summary>
    private bool flag;
    /// <summary>
    /// The last dictionary passed to RefreshUI. CheckGetState reads it, so it stays null until the
    /// first OnEnable.
    /// </summary>
    private Dictionary<int, net_pb.PBBoostsLimitCount> dict;

    private void OnEnable()
    {
        Singleton<Game>.Instance.BuffUpdate += InitBufferState;
        RefreshUI(BufferMgr.itemUserBuff);
    }
    private void OnDisable()
    {
        Singleton<Game>.Instance.BuffUpdate -= InitBufferState;
    }
    private void InitBufferState()
    {
        RefreshUI(BufferMgr.itemUserBuff);
    }
    private void Update()
    {
        if (flag)
        {
           nowTime -= RealTime.deltaTime;
            ProBarLbl.text = _strctText + DateTimeExtend.ToSmartTimeFormatString((int)nowTime);
            // Fill is 1 − remaining/total, e.g. 900 s left of 3600 gives 0.75.
            slider.GetComponent<UISlider>().value= (float)(1-(nowTime / totalTime));
            if (nowTime <= 0)
            {
                flag = false;
                slider.SetActive(false);
                // At zero the slider hides and the parent table is flagged to lay itself out again
                // without it.
                transform.parent.GetComponent<UITable>().repositionNow=(true);
            }
        }
    }
    /// <summary>
    /// row must be non-null because all three labels read from it. With pb null the row shows no
    /// countdown. PirateTime is the capture taken by BufferBtnState, or 0 for no offset.
    /// </summary>
    public void Init(ExlRow line,net_pb.PBBoostsLimitCount pb=null,net_pb.PBMarchInfo buffMarch=null,long PirateTime=0L)
    {
        row = line;
        image.mainTexture = GameAssetCache.LoadTexture(row.GetRowField(ExlField_Buff.Icon).ToString());
        title.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Title).ToString());
        des.text = ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Tip).ToString());
        if (pb != null)
        {
            if (pb.id == -1)
            {
                IsPirate = true;
                // For the march row nowTime is the full span, and totalTime adds the seconds
                // elapsed since PirateTime. A span of 600 with 100 s elapsed gives nowTime 600 and
                // totalTime 700, so the slider starts at about 0.14.
                nowTime = pb.end_time - pb.begin_time;
                long OffsetTime = 0;
                if (PirateTime > 0L)
                {
                    OffsetTime = Game.GetServerTimeSeconds() / 1000 - PirateTime;
                }
                totalTime = nowTime+OffsetTime;
                ExlRow pirateRow = ExlDataMgr.GameConfig.GetRowById(87);
                int GScount = 0;
                if (pirateRow != null)
                {
                    GScount = int.Parse(pirateRow.GetRowField(ExlField_GameConfig.Arg1).ToString());
                }
                // The Tip text is a format string. The config Arg1 value is integer-divided by 100
                // to fill it, e.g. 2550 becomes "25%". If the config row is missing, GScount stays
                // 0 and the text shows "0%".
                des.text = string.Format(ExlDataMgr.GetTranslation(row.GetRowField(ExlField_Buff.Tip).ToString()), (GScount / 100).ToString() + "%");
                if (buffMarch != null)
                {
                    // The prefix depends on march type and state. Later matching checks overwrite
                    // earlier ones, and a state not listed leaves _strctText as it was.
                    if (buffMarch.marchType == 20 || buffMarch.marchType == 22 || buffMarch.marchType == 21)
                    {
                        if (buffMarch.state == 1)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                        if (buffMarch.state == 6)
                        {
                            _strctText = ExlDataMgr.GetText(6040);
                        }
                        if (buffMarch.state == 9)
                        {
                            _strctText = ExlDataMgr.GetText(6043);
                        }
                        if (buffMarch.state == 7)
                        {
                            _strctText = ExlDataMgr.GetText(6044);
                        }
                        if(buffMarch.state == 1)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                        if (buffMarch.state == 6)
                        {
                            _strctText = ExlDataMgr.GetText(6040);
                        }
                        if (buffMarch.state == 9)
                        {
                            _strctText = ExlDataMgr.GetText(6043);
                        }
                        if (buffMarch.state == 7)
                        {
                            _strctText = ExlDataMgr.GetText(6044);
                        }
                        if (buffMarch.state == 11)
                        {
                            _strctText = ExlDataMgr.GetText(6039);
                        }
                    }
                }
            }
            else
            {
                IsPirate = false;
                // Abs gives a positive count on either side of end_time, e.g. end 1000 with now
                // 990 or 1010 both give 10.
                nowTime = Mathf.Abs(pb.end_time - Game.GetServerTimeSeconds() / 1000);
                totalTime = pb.end_time - pb.begin_time;
                _strctText = ExlDataMgr.GetText(1036);
            }
            slider.SetActive(true);
            flag = true;
        }
        else//pb==null
        {
            flag = false;
            slider.SetActive(false);
        }
    }
    /// <summary>
    /// Acts only when Init has already set row and the buffers hold its BoostsID. Otherwise the
    /// current countdown state is left untouched.
    /// </summary>
    private void RefreshUI(Dictionary<int, net_pb.PBBoostsLimitCount> buffers)
    {
        dict = buffers;
        if (row != null && buffers.ContainsKey((int)row.GetRowField(ExlField_Buff.BoostsID)))
        {
            slider.SetActive(true);
            nowTime = Mathf.Abs(buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].end_time - Game.GetServerTimeSeconds() / 1000);
            totalTime = buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].end_time - buffers[(int)row.GetRowField(ExlField_Buff.BoostsID)].begin_time;
            _strctText = ExlDataMgr.GetText(1036);
            // Repositions the table immediately, whereas Update only flags a later reposition.
            transform.parent.GetComponent<UITable>().Reposition();
            flag = true;
        }
    }
    /// <summary>
    /// Use callback for itemId. If this row's boost is active, and the item's Arg2 targets that
    /// boost with an Arg3 different from the active record's count, a confirmation box sends the
    /// request only on accept. Every other case opens a 10-second loading overlay and sends one use
    /// at once.
    /// </summary>
    public void CheckGetState(object msg,int itemId)
    {
        if (dict.ContainsKey((int)row.GetRowField(ExlField_Buff.BoostsID)))
        {
            ExlRow item = ExlDataMgr.Item.GetRowById(itemId);
            if ((int)item.GetRowField(ExlField_Item.Arg2) == (int)row.GetRowField(ExlField_Buff.BoostsID)&&(int)item.GetRowField(ExlField_Item.Arg3) != dict[(int)row.GetRowField(ExlField_Buff.BoostsID)].count)
            {
                MessageCase Message = new MessageCase();
                Message.Show(ExlDataMgr.GetText(2402), null, (object dex) => { GameSendMsg.C2SItemUSe(itemId, 1); }, null);
            }
            else
            {
                LittleLoading.Open(10.0f);
                GameSendMsg.C2SItemUSe(itemId, 1);
            }
        }
        else
        {
            LittleLoading.Open(10.0f);
            GameSendMsg.C2SItemUSe(itemId, 1);
        }
    }
    void OnClick()
    {
        // March rows ignore clicks.
        if (IsPirate)
        {
            return;
        }
        ComponentBase componentBase = WorldUIMain.Instance.OpenUIWindowBase("Prefabs/Items/ItemCommon");
        if (componentBase == null)
        {
            return;
        }
        ((ItemCommon)componentBase).InitItemCommon((int)row.GetRowField(ExlField_Buff.ItemBox), CheckGetState, null);
    }
}
