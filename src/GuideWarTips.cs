/*
 * Reveals three guide boxes in order: top, centre, then bottom. Each box widens its clipping panel
 * by a fixed step per frame, then shows its title and text. ClickPanel activates the next hidden
 * box, and TweenOver1 to TweenOver3 raise ShowState to match. Update grows every panel up to that
 * state and returns ShowState to 0 once the required texts are visible, which stops the growth.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;



/// <summary>

/// 初始化描述框逻辑

/// </summary>

public class GuideWarTips : MonoBehaviour

{

	#region 三个显示框

	/// <summary>

	/// 显示框Obj 

	/// </summary>

	public GameObject UpObj;

	/// <summary>

	/// 介绍框Obj

	/// </summary>

	public GameObject CenterObj;

	/// <summary>

	/// 击杀框Obj

	/// </summary>

	public GameObject BottomObj;

	#endregion

	

	

	#region 名字介绍遮罩

	/// <summary>

	/// 名字遮罩

	/// </summary>

	public UIPanel UPPanel;

	/// <summary>

	/// 介绍遮罩

	/// </summary>

	public UIPanel CenterPanel;

	/// <summary>

	/// 击杀遮罩

	/// </summary>

	public UIPanel BottomPanel;



	/// <summary>

	/// 名字文本

	/// </summary>

	public UILabel UpDes;

	/// <summary>

	/// 介绍文本

	/// </summary>

	public UILabel CenterDes;

	/// <summary>

	/// 击杀文本

	/// </summary>

	public UILabel BottomDes;

	

	/// <summary>

	/// 名字文本

	/// </summary>

	public UILabel UpTitle;

	/// <summary>

	/// 介绍文本

	/// </summary>

	public UILabel CenterTitle;

	/// <summary>

	/// 击杀文本

	/// </summary>

	public UILabel BottomTitle;

	#endregion

	

	public UIAnimationCtrl AnimationCtrl;

	

	void Awake()

	{

		AnimationCtrl.SetDepth(50);



		Reset();

	}

	

	//框体展开尺寸与速度

	private float OverSize1 = 700;

	private float OverSize2 = 600;

	private float OverSize3 = 860;

	

	private float FromSize1 = 0;

	private float FromSize2 = 0;

	private float FromSize3 = 0;



	/// <summary>
	/// Width added per frame. Example: the top panel sets its width 35 times, from 0 to 680, and
	/// shows its text on the next frame once it reaches 700.
	/// </summary>
	private float Speed = 20;

	

	/// <summary>

	/// 总体播放顺序

	/// </summary>

	private int ShowState = 0;



	/// <summary>
	/// Hides every box and text and zeroes the widths, so each box grows again from nothing.
	/// </summary>
	void Reset()

	{

		UpObj.SetActive(false);

		CenterObj.SetActive(false);

		BottomObj.SetActive(false);

		

		UpDes.gameObject.SetActive(false);

		CenterDes.gameObject.SetActive(false);

		BottomDes.gameObject.SetActive(false);

		

		UpTitle.gameObject.SetActive(false);

		CenterTitle.gameObject.SetActive(false);

		BottomTitle.gameObject.SetActive(false);



		FromSize1 = 0;

		FromSize2 = 0;

		FromSize3 = 0;

	}

	

	/// <summary>
	/// Each click activates only the first box still hidden; clicks after all three are showing do
	/// nothing.
	/// </summary>
	public void ClickPanel()

	{
		

		if(!UpObj.activeSelf)

		{

			UpObj.SetActive(true);

		}

		else if (!CenterObj.activeSelf)

		{

			CenterObj.SetActive(true);

		}

		else if (!BottomObj.activeSelf)

		{

			BottomObj.SetActive(true);

		}

	}



	public void TweenOver1()

	{

		ShowState = 1;

	}

	

	public void TweenOver2()

	{

		ShowState = 2;

	}

	public void TweenOver3()

	{

		ShowState = 3;

	}

	

	public void Update()

	{

		// State 0 idles. State n also keeps growing every box below it, so a later state returns
		// to 0 only once the earlier boxes' texts are visible.
		if (ShowState == 0)

		{

			return;

		}

		

		//播放框展开

		if (ShowState >= 1)

		{

			if (FromSize1 < OverSize1)

			{

				UPPanel.SetRect(-15f,40f,FromSize1,200f);

				FromSize1 += Speed;

			}

			else

			{

				if (!UpDes.gameObject.activeSelf)

				{

					UpDes.gameObject.SetActive(true);

					UpTitle.gameObject.SetActive(true);

				}

				// Returning to 0 here stops Update only when the top box alone was requested.
				if (ShowState == 1)

				{

					ShowState = 0;

				}

			}

		}

		

		if (ShowState >= 2)

		{

			if (FromSize2 < OverSize2)

			{

				CenterPanel.SetRect(-15f,-40f,FromSize2,200f);

				FromSize2 += Speed;

			}

			else

			{

				if (!CenterDes.gameObject.activeSelf)

				{

					CenterDes.gameObject.SetActive(true);

					CenterTitle.gameObject.SetActive(true);

				}

				if (ShowState == 2)

				{

					if (UpDes.gameObject.activeSelf)

					{

						ShowState = 0;

					}

				}

			}

		}

		

		if (ShowState>=3)

		{

			if (FromSize3 < OverSize3)

			{

				// The bottom box is taller, at 300, and needs 43 steps of 20 to reach 860.
				BottomPanel.SetRect(-15f,-100f,FromSize3,300f);

				FromSize3 += Speed;

			}

			else

			{

				if (!BottomDes.gameObject.activeSelf)

				{

					BottomDes.gameObject.SetActive(true);

					BottomTitle.gameObject.SetActive(true);

				}

				if (ShowState == 3)

				{

					if (UpDes.gameObject.activeSelf && CenterDes.gameObject.activeSelf)

					{

						ShowState = 0;

					}

				}

			}

		}

	}

}
