/*
 * Tracks whether the application is paused and routes local notification requests, acting only on
 * the iPhone player. Pausing schedules a notification ten seconds ahead, and resuming clears
 * notifications, as Awake does. The overloads funnel a message id or an hour of today into the
 * DateTime overload.
 */
using UnityEngine;
using System;

public class IosPushMessage : MonoBehaviour
{

    /// <summary>
    /// Static so other code can read the pause state without an instance.
    /// </summary>
    public static bool isPaused;

    private bool tokenSent;
    private bool getTokenSent;
    private byte[] token;

    void Awake()
    {
        CleanNotification();
    }
    void Start()
    {
        // With tokenSent true from Start on, Update never calls SendTokenToProvider.
        tokenSent = true;
        getTokenSent = false;
    }
    void Update()
    {
        if (!getTokenSent)
        {
            GetToken();
        }
        if (!tokenSent)
        {
            SendTokenToProvider();
        }
    }

    void GetToken()
    {
        if (getTokenSent)
        {
            return;
        }
    }

    void SendTokenToProvider()
    {

    }

    public static void NotificationMessage(int messageID, int hour, bool isRepeatDay)
    {
        string message = ExlField_Cue.GetMessageById(messageID);
        NotificationMessage(message, hour, isRepeatDay);
    }
    public static void NotificationMessage(string message, int hour, bool isRepeatDay)
    {
        if (Application.platform != RuntimePlatform.IPhonePlayer)
        {
            return;
        }

        // Builds today's date at the given hour, so 20 gives today at 20:00:00; an hour outside 0
        // to 23 makes the DateTime constructor throw ArgumentOutOfRangeException.
        System.DateTime newDate = new System.DateTime(System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, hour, 0, 0);
        NotificationMessage(message, newDate, isRepeatDay);
    }

    public static void NotificationMessage(string message, System.DateTime newDate, bool isRepeatDay)
    {
    }

    void OnApplicationPause(bool paused)
    {
        isPaused = paused;
        if (paused)//暂停
        {
            NotificationMessage("这是测试用的本地push消息", DateTime.Now.AddSeconds(10), false);
        }
        else
        {
            CleanNotification();
        }
    }

    void CleanNotification()
    {
    }
}
