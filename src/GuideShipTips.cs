/*
 * Steps a guide popup through the '#'-separated parts of a guide-detail row's translated text,
 * handing each part to the linked GuideTips for display. InitGuideShipTips must run first. Each
 * ClickGuideShipTips call advances one part. After the last part it either ends the guide or hands
 * control onward, and then destroys this object.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;

public class GuideShipTips : MonoBehaviour

{

	

	public GuideTips Guidetip;

	

	#region 数据

	

	private string title;

	

	private ExlRow line;

	// 每步的说明

	private string [] AllDes = new string[10];

	// 共有多少说明

	private int AllDesCount = 0;

	// 该次说明



	private int ThisDesCount = 0;

	

	#endregion

	

	public void InitGuideShipTips(ExlRow line)

	{

		this.line = line;

		title = line.GetRowField(ExlField_GuideDetail.Title).ToString();

		string des = ExlDataMgr.GetTranslation(line.GetRowField(ExlField_GuideDetail.Text).ToString());

		// Splitting always yields at least one part, so AllDes[0] below is always set. The text
		// may hold at most ten parts, the length of AllDes.
		string [] ss = des.Split('#');

		for (int i = 0; i < ss.Length; i++)

		{

			AllDes[i] = ss[i];

		}

		ThisDesCount = 0;

		AllDesCount = ss.Length;

		Guidetip.InitGuideTips(line.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),title,AllDes[0]);

	}

	

	public void ClickGuideShipTips()

	{

		TypewriterEffect community = Guidetip.Des.gameObject.GetComponent<TypewriterEffect>();

			ThisDesCount += 1;

			if (ThisDesCount < AllDesCount)

			{

				Guidetip.InitGuideTips(line.GetRowField(ExlField_GuideDetail.BodyRes).ToString(),title,AllDes[ThisDesCount],true);

			}

			else

			{

				// Next of -1 marks the last detail of its guide. In that case the guide is
				// recorded, the guide box is hidden and the next guide is checked. Any other value
				// hands control on through Game.C2CGuide instead.
				if ((int)line.GetRowField(ExlField_GuideDetail.Next) == -1)

				{

					Game.FreshmanGuideMgr.AddGuide((int)line.GetRowField(ExlField_GuideDetail.Guide),-1);

					UIGuideMgr.Instance.Box.SetActive(false);

					UIGuideMgr.Instance.settype (false);

					Game.FreshmanGuideMgr.judge(Game.FreshmanGuideMgr.Nexttype);

					Game.FreshmanGuideMgr.pushOutLevelup();

				}

				else

				{

					Game.C2CGuide();

				}

				Destroy(gameObject);

			}

	}

}
