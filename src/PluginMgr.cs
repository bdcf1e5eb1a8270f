/*
 * Singleton that holds a device number and opens an app detail page on Android through a Java
 * helper class. AndroidActivity fetches Unity's current Android activity once and caches it.
 * OpenAppDetail returns when that activity is null; otherwise it calls the static Show method of
 * the ShowGooglePlayDetail class under the app's bundle identifier, passing the parameters string
 * and the activity.
 */
using UnityEngine;

public  class PluginMgr :Singleton<PluginMgr>
{
    public int GetDeviceNumber
    {
        get { return DeviceNum; }
        set { DeviceNum = value; }
    }

    public const string IOSAppId = "YOUR_IOS_APP_ID";
    public const string IOSAppUrl = "https://itunes.apple.com/cn/app/battle-warships/id{0}?l=zh&ls=1&mt=8";

    private AndroidJavaObject _androidActivity;
    private int DeviceNum = 0;

    private AndroidJavaObject AndroidActivity
    {
        get
        {
            if (_androidActivity == null)
            {
                AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");                        
                _androidActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");                
            }
            return _androidActivity;
        }
    }

    /// <summary>
    /// 打开应用详情.
    /// </summary>
    public  void OpenAppDetail(string parameters ="")
    {
        Debug.Log("=======================AndroidActivity = " +AndroidActivity);
        if(null == AndroidActivity)
            return;
        
        string  parentKey = Application.bundleIdentifier;
        // The using block disposes the Java class handle right after the call.
        using (AndroidJavaClass javaClass = new AndroidJavaClass(parentKey + ".ShowGooglePlayDetail"))
        {
            javaClass.CallStatic("Show",parameters,AndroidActivity);
        }
        Debug.Log("=======================AndroidActivity = " +AndroidActivity);
    }
}
