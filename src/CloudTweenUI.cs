/*
 * Runs a full-screen cloud transition. CloudTweenBegin shrinks the world or city view, creates or
 * reuses the cloud object under the MyUI camera and plays the first three tweens inward. When
 * TP[2] ends, CloudTweenOver1 hides those three, plays the remaining tweens outward, changes scene
 * and scales the view back up; the object deactivates after Delay or when TP[3] finishes.
 * OpenClouds plays only the outward half, at most once per instance, and the tween array, cloud
 * object and Instance are static and shared.
 */
using UnityEngine;

public class CloudTweenUI : MonoBehaviour
{
	public static TweenPosition[] TP;
	public static CloudTweenUI Instance;
	
	private static GameObject CloudTween;
	
	/// <summary>
	/// The left clouds travel between these two points and the right ones mirror them, so the
	/// closing tweens come in from off screen and the opening tweens reverse that path.
	/// </summary>
	private static Vector3 CloudLeft_Position1 = new Vector3(-1000f, -500f, 0f);
	private static Vector3 CloudLeft_Position2 = new Vector3(-400f, -100f, 0f);
	
	private static Vector3 CloudRight_Position1 = new Vector3(1000f, 500f, 0f);
	private static Vector3 CloudRight_Position2 = new Vector3(400f, 100f, 0f);
	
	private bool StartPlay = false;
	
	private static float Delay = 0.5f;
	
	void Awake()
	{
		GUIDebugger.AddDebugString("-----------CloudTweenUI    Awake...................");
		
		Instance = this;
		
		CloudTween = this.gameObject;
	}
	
	void Start()
	{
		Init();
		
		// Start schedules the object to deactivate Delay seconds later.
		Invoke("CloudTweenOver2", Delay);
	}

	public void OpenClouds()
	{
		GUIDebugger.AddDebugString("-----------Open Clouds..............");
		
		if (StartPlay)
		{
			return;
		}
		
		Invoke("CloudTweenOver2", Delay);
		
		TP[0].gameObject.SetActive(false);
		TP[1].gameObject.SetActive(false);
		TP[2].gameObject.SetActive(false);
		
		TP[3].callWhenFinished = "CloudTweenOver2";
		TP[3].eventReceiver = CloudTween;
		
		for (int i = 3; i < TP.Length; i++)
		{
			TP[i].gameObject.SetActive(true);
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		
		StartPlay = true;
	}
	
	private void BeComeBigger()
	{
	}

	private static void Init()
	{
		GUIDebugger.AddDebugString("-----------Init..............");
		
		// TP is cached across calls, and the second check reloads it when the cached components
		// have been destroyed, because destroyed Unity objects compare equal to null. Indexes 0,
		// 1, 3 and 4 are set here, so the prefab needs at least five TweenPosition children; TP[2]
		// keeps its prefab values.
		if (TP == null)
		{
			TP = CloudTween.GetComponentsInChildren<TweenPosition>();
		}
		
		if (TP[0] == null)
		{
			TP = CloudTween.GetComponentsInChildren<TweenPosition>();
		}
		
		TP[0].from = CloudLeft_Position1;
		TP[0].to = CloudLeft_Position2;

		TP[1].from = CloudRight_Position1;
		TP[1].to = CloudRight_Position2;
		
		TP[3].from = CloudLeft_Position2;
		TP[3].to = CloudLeft_Position1;
		
		TP[4].from = CloudRight_Position2;
		TP[4].to = CloudRight_Position1;
	}
	
	public static void CloudTweenBegin()
	{
		GUIDebugger.AddDebugString("-----------CloudTweenBegin..............");
		
		// An active cloud object means a transition is already running, so a second call does
		// nothing.
		if (CloudTween != null && CloudTween.activeSelf)
		{
			return;
		}
		
		if(WorldUIMain.Instance.isInWorld)
			World.Instance.ScaleSmaller();
		else
			CityMainBackgroupMgr.Instance.ScaleSmaller();
		if (CloudTween == null)
		{
			GameObject cam = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
			GameObject temp = GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CloudTweenUI") as GameObject;
			CloudTween = NGUITools.AddChild(cam, temp);
		}
		
		CloudTween.SetActive(true);
		
		
		Init();
		
		
		TP[0].gameObject.SetActive(true);
		TP[1].gameObject.SetActive(true);
		TP[2].gameObject.SetActive(true);
		
		for (int i = 3; i < TP.Length; i++)
		{
			TP[i].gameObject.SetActive(false);
		}
		
		for (int i = 0; i < 3; i++)
		{
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		TP[2].callWhenFinished = "CloudTweenOver1";
		TP[2].eventReceiver = CloudTween.gameObject;
	}
	
	
	private void CloudTweenOver1()
	{
		GUIDebugger.AddDebugString("-----------CloudTweenOver1..............");
		Invoke("CloudTweenOver2", Delay);
		TP[0].gameObject.SetActive(false);
		TP[1].gameObject.SetActive(false);
		TP[2].gameObject.SetActive(false);
		
		TP[3].callWhenFinished = "CloudTweenOver2";
		TP[3].eventReceiver = CloudTween.gameObject;
		
		for (int i = 3; i < TP.Length; i++)
		{
			TP[i].gameObject.SetActive(true);
			TP[i].ResetToBeginning();
			TP[i].PlayForward();
		}
		if(UIGuideMgr.gettype()){
			if(UIGuideMgr.Instance.GuideId == 11)
			{
				GameSendMsg.C2SAddNewGuide(-1,33);
			}
		}
		ChangScence();

	}
	
	private void ChangScence()
	{
		GUIDebugger.AddDebugString("-----------ChangScence..............");
		WorldUIMain.Instance.OnSceneChange(null,false);
		if(WorldUIMain.Instance.isInWorld)
			World.Instance.ScaleBigger();
		else
			CityMainBackgroupMgr.Instance.ScaleBigger();
	}
	
	private void CloudTweenOver2()
	{
		CloudTween.SetActive(false);
	}
}
