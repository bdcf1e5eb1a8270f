/*
 * Measures frame rate and reports device and usage events to remote endpoints through SdkforWin
 * coroutines. Update samples fps every half second of real time. When Global.Bi_data_Log is on, it
 * also posts a low-fps report about every four seconds and a report when the Home key is pressed
 * on Android. Start registers the static instance and, if SaveFile is set, starts a
 * once-per-second loop that appends the time and fps to Fps.txt. The logPost overloads let other
 * code send action and log events while logging is enabled.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;
using System.IO;

public class GameFps: MonoBehaviour
{
    public bool IsDisplayFps = false;
    public bool SaveFile = false;

    /// <summary>
    /// Length in real seconds of each fps sampling window.
    /// </summary>
    private float time = 0.5f;
    private float lastTime;
    private int frames;
    private float fps;
    private int logCount=20;
    /// <summary>
    /// Seconds of scaled frame time between low-fps checks.
    /// </summary>
    private int logCount_time = 4;
    /// <summary>
    /// An fps below this value triggers a report.
    /// </summary>
    private int fps_low_Limit = 15;
    private long ram;
    private float frames_time;
    private string filePath;

    private static GameFps gameFps;
    
    /// <summary>
    /// Returns the most recent instance whose Start has run, or null before any has.
    /// </summary>
    public static GameFps GetInstance()
    {
        return gameFps;
    }
        
    void Start()
    {
        lastTime = Time.realtimeSinceStartup;
        frames = 0;
        gameFps = this;

        // SaveFile is read once here, so enabling it later never starts the file loop; an old
        // Fps.txt is deleted first, so each run starts a fresh log.
        if (SaveFile)
        {
            filePath = string.Format("{0}/Fps.txt", Application.persistentDataPath);
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            Invoke("InvokeSaveFile", 1);
        }
    }

    void Update()
    {
        frames++;
        frames_time += Time.deltaTime;
        // fps is frames divided by the real time elapsed; for example, 30 frames over 0.52 s gives
        // about 57.69, and the window is unaffected by Time.timeScale.
        if (Time.realtimeSinceStartup > lastTime + time)
        {
            fps = frames / (Time.realtimeSinceStartup - lastTime);
            frames = 0;
            lastTime = Time.realtimeSinceStartup;
        }
        if (Global.Bi_data_Log)
        {
            #region FPS监控
            // frames_time adds up scaled deltaTime, so a reduced timeScale lengthens the
            // four-second gap; the reset happens whether or not a report was sent.
            if (frames_time >= logCount_time)
            {
                if (fps < fps_low_Limit)
                {
                    Dictionary<string, string> dic = new Dictionary<string, string>();
                    dic.Add("type", "fps");
                    dic.Add("fps", fps.ToString("f2"));
                    dic.Add("deviceType", SdkforWin.GetDeviceName());
                    dic.Add("SystemVersion", SdkforWin.GetOSVersion());
                    dic.Add("AvailableMemory", SdkforWin.GetAvailableMemory());
                    dic.Add("TotalMemory", SdkforWin.GetTotalMemory());
                    dic.Add("fbl", SdkforWin.GetDisplayHeight() + "*" + SdkforWin.GetDisplayWidth());
                    StartCoroutine(SdkforWin.Post(SdkforWin.pfsPostURL, dic));
                }
                frames_time = 0;
            }
            #endregion

            #region 快捷键日志功能

            // Reports the current guide id and step only when the guide manager exists, so a Home
            // press outside the guide is ignored.
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Home))
                {
                    if (UIGuideMgr.Instance != null)
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("type", "home");
                        dic.Add("gui", UIGuideMgr.Instance.GuideId + "-" + UIGuideMgr.Instance.GuidetailID);
                        dic.Add("deviceType", SdkforWin.GetDeviceName());
                        dic.Add("SystemVersion", SdkforWin.GetOSVersion());
                        dic.Add("AvailableMemory", SdkforWin.GetAvailableMemory());
                        dic.Add("TotalMemory", SdkforWin.GetTotalMemory());
                        dic.Add("fbl", SdkforWin.GetDisplayHeight() + "*" + SdkforWin.GetDisplayWidth());
                        StartCoroutine(SdkforWin.Post(SdkforWin.homePostURL, dic));
                    }
                }
            }
            #endregion
        }
    }

    public void logPost(string role_id, string action_type, string action_time)
    {
        if (!Global.Bi_data_Log)
            return;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("type", "Time_Btn");
        dic.Add("role_id", role_id);
        dic.Add("action_type", action_type);
        dic.Add("action_time", action_time);

        StartCoroutine(SdkforWin.Post(SdkforWin.timeBtnPostURL, dic));
    }

    public void logPost(int num)
    {
        // Sends the number as its decimal text through the string overload.
        logPost(num.ToString());
    }

    /// <summary>
    /// Posts a generic log event under key "-2", together with the same device details that the fps
    /// report uses.
    /// </summary>
    public void logPost(string num)
    {
        if (!Global.Bi_data_Log)
            return;
        Dictionary<string, string> dic = new Dictionary<string, string>();
        dic.Add("type", "log");
        dic.Add("key" , "-2");
        dic.Add("value", num);
        dic.Add("deviceType", SdkforWin.GetDeviceName());
        dic.Add("SystemVersion",SdkforWin.GetOSVersion());
        dic.Add("AvailableMemory",SdkforWin.GetAvailableMemory());
        dic.Add("TotalMemory",SdkforWin.GetTotalMemory());
        dic.Add("fbl",SdkforWin.GetDisplayHeight() + "*" + SdkforWin.GetDisplayWidth());
        StartCoroutine(SdkforWin.Post(SdkforWin.logPostURL , dic));
    }

    void OnGUI()
    {
        if (!IsDisplayFps)
        {
            return;
        }
        Rect rect = new Rect(10,10,100,100);
        GUI.Label(rect, "fps:" + fps.ToString("f2"));
    }

    /// <summary>
    /// Forces a collection and re-arms itself every second once called, updating ram each time.
    /// </summary>
    void GetRam()
    {
        ram = System.GC.GetTotalMemory(true);
        Invoke("GetRam", 1);
    }
    
    /// <summary>
    /// Re-arms itself every second through Invoke; clearing SaveFile ends the loop at the next
    /// tick.
    /// </summary>
    public void InvokeSaveFile()
    {
        if (!SaveFile)
        {
            return;
        }

        SaveFileText(Game.FormatTime(Game.GetServerTimeSeconds(), "HH:mm:ss"), fps);

        Invoke("InvokeSaveFile" , 1);
    }

    private void SaveFileText(string time, float fps)
    {
        if (!SaveFile)
        {
            return;
        }

        // Opens the file in append mode on each call and closes it right away, so each line is on
        // disk before the next tick.
        StreamWriter sw = new StreamWriter(filePath, true, Encoding.UTF7);
        sw.WriteLine(string.Format("{0} : {1}", time, fps.ToString()));
        sw.Flush();
        sw.Close();
    }
}
