/*
 * Shows a guide illustration at its native pixel size, turning the light and dark overlay objects
 * on only for one specific texture path.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;

/// <summary>

/// 展示AC

/// </summary>

public class GuideShowAC : MonoBehaviour

{

	/// <summary>

	///图片

	/// </summary>

	public UITexture Icon;

	

	public GameObject UpLights;

	

	public GameObject DownDack;

	

	public void Init(string res)

	{

		if (res == "Textures/NewCommonIcons/XSYD-zhanshitu03")

		{

			UpLights.SetActive(true);

			DownDack.SetActive(true);

		}

		else

		{

			UpLights.SetActive(false);

			DownDack.SetActive(false);

		}



		Icon.mainTexture = GameAssetCache.LoadTexture(res, true, true, true);

		Icon.MakePixelPerfect();

	}

}
