/*
 * Opens an update page by filling the {0} in IOSAppUrl with IOSAppId and passing the result to
 * Application.OpenURL.
 */
using UnityEngine;


/// <summary>
/// Unity plugins.接口类，不同平台已经相关引用Cs类
/// </summary>
public class UnityPluginsPublic 
{
	public static string IOSAppId="YOUR_IOS_APP_ID";
	public static string IOSAppUrl="https://itunes.apple.com/cn/app/battle-warships/id{0}?l=zh&ls=1&mt=8";
	
	public static void OpenAppUpdate (){
		Application.OpenURL(string.Format(IOSAppUrl,IOSAppId));
	}
}
