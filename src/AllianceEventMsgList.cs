/*
 * Fills one alliance event row from a PBAllianceEvent. The event id selects a format text and an
 * icon from the alliance-info table, the event's string params fill the format, and a color tag
 * chosen by id range is prefixed. InitTime then turns create_time into an elapsed-time label. It
 * is public and reads only the stored create time, so calling it again refreshes the label.
 */
using UnityEngine;
using net_pb;

public class AllianceEventMsgList : MonoBehaviour
{
    public UITexture TypeIcon;
    public UILabel MessageLabel;
    public UILabel TimeLabel;
    private string eventName;
    private string eventAttackName;
    /// <summary>
    /// Holds the event's create_time for InitTime; zero makes InitTime return without touching the
    /// time label.
    /// </summary>
    private int CreatLeaveTime;
    void Start()
    {
    }

    public void Init(PBAllianceEvent events)
    {
        string messageText = string.Empty;
        // For these ids one parameter is a gift id and is replaced by its gift name. With one
        // param it is param0; with two it is param1, while param0 is used as is. Any other count
        // for these ids leaves the message empty and logs nothing.
        if (events.event_id == 10 || events.event_id == 11 || events.event_id == 12 || events.event_id == 24 || events.event_id == 25 || events.event_id == 26)
        {
            if (events.@params.Count == 1)
            {
                string param0 = !string.IsNullOrEmpty(events.@params[0]) ? events.@params[0] : string.Empty;
                param0 = ExlField_AllianceGift.GetGiftName(int.Parse(param0));
                messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), param0);
            }
            else if (events.@params.Count == 2)
            {
                string param1 = !string.IsNullOrEmpty(events.@params[1]) ? events.@params[1] : string.Empty;
                param1 = ExlField_AllianceGift.GetGiftName(int.Parse(param1));
                messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], param1);
            }
        }
        else if (events.@params.Count == 1)
        {
            string param0 = !string.IsNullOrEmpty(events.@params[0]) ? events.@params[0] : string.Empty;
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), param0);
        }
        else if (events.@params.Count == 2)
        {
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1]);
        }
        else if (events.@params.Count == 3)
        {
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2]);
        }
        else if (events.@params.Count == 4)
        {
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3]);
        }
        else if (events.@params.Count == 5)
        {
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3], events.@params[4]);
        }
        else if (events.@params.Count == 6)
        {
            messageText = string.Format(ExlField_AllianceInfo.GetText(events.event_id), events.@params[0], events.@params[1], events.@params[2], events.@params[3], events.@params[4], events.@params[5]);
        }
        else
        {
            // Zero params or more than six leave the message empty, but the event id is logged;
            // the icon and color tag are still applied.
            GUIDebugger.AddDebugString("arg num is error:" + events.event_id);
        }
        TypeIcon.mainTexture = GameAssetCache.LoadTexture(ExlField_AllianceInfo.GetRes(events.event_id), true, true, true);
        // Ids 6 to 9 get a fixed 48 by 50 icon size; other ids keep the widget's existing size.
        if (events.event_id == 6 || events.event_id == 7 || events.event_id == 8 || events.event_id == 9)
        {
            TypeIcon.height = 50;
            TypeIcon.width = 48;
        }
        // The bracketed hex prefix is an NGUI color tag. Ids 1–9 share one color, 10–13 another,
        // and every other id, including 24–26, gets the third.
        switch (events.event_id)
        {
            case 1:
            case 2:
            case 3:
            case 4:
            case 5:
            case 6:
            case 7:
            case 8:
            case 9:
                messageText = "[9bff7c]" + messageText;
                break;
            case 10:
            case 11:
            case 12:
            case 13:
                messageText = "[ffd053]" + messageText;
                break;
            default:
                messageText = "[ff5353]" + messageText;
                break;
        }
        MessageLabel.text = messageText;
        CreatLeaveTime = events.create_time;
        InitTime();
    }

    public void InitTime()
    {
        if (CreatLeaveTime == 0)
        {
            return;
        }
        // The server time value is divided by 1000 before create_time is subtracted. The result is
        // bucketed into seconds, minutes, hours or days by integer division, with a separate text
        // for values above 1.
        long LeaveTime = Game.GetServerTimeSeconds() / 1000 - CreatLeaveTime;
        if (LeaveTime < 60)
        {
            if (LeaveTime > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1811), LeaveTime);
            }
            else if (LeaveTime == 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), LeaveTime);
            }
            else
            {
                // A negative difference, such as a create time ahead of the server time, also
                // lands here and shows text 1812 with 0.
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1812), 0);
            }
        }
        else if (LeaveTime < 3600)
        {
            // For example, 90 gives 90 / 60 = 1, so singular text 1814 shows 1; 150 gives 2 and
            // text 1813.
            LeaveTime = LeaveTime / 60;
            if (LeaveTime > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1813), LeaveTime);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1814), LeaveTime);
            }
        }
        else if (LeaveTime < 86400)
        {
            // For example, 7500 is below 86400, so 7500 / 3600 = 2 and plural text 1815 shows 2.
            LeaveTime = LeaveTime / 3600;
            if (LeaveTime > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1815), LeaveTime);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1816), LeaveTime);
            }
        }
        else
        {
            // For example, 200000 gives 200000 / 86400 = 2 days with text 1817; anything from
            // 86400 up to 172799 gives 1 with text 1818.
            LeaveTime = LeaveTime / 86400;
            if (LeaveTime > 1)
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1817), LeaveTime);
            }
            else
            {
                TimeLabel.text = string.Format(ExlDataMgr.GetText(1818), LeaveTime);
            }
        }
    }
}
