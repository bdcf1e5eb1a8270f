/*
 * Places a pointing-finger guide prefab under the city UI through static calls. OpenPirateFinger
 * creates it and freezes world dragging, SetPosition moves it, and ClosePirateFinger destroys it
 * and restores dragging. Each new instance shows its block overlays while a building's level is
 * below a configured threshold. The finger and pirate parts depend on the static IfOpenBox flag
 * and on the current guide detail's type. ClickBtn advances the guide and closes both this finger
 * and the guide popup.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;



public class PriateFinger : MonoBehaviour

{

	public GameObject FingerAll;

	

	public GameObject PirateHeidi;



	public GameObject AllBox;



	public GameObject Heidi1;



	public GameObject Heidi2;

	

	private static GameObject CityBox;

	

	private static GameObject PirateFingerObj;



	private bool HaveBlock = false;

	void Awake()

	{

		FingerAll.SetActive(false);

		PirateHeidi.SetActive(false);



		int PrirateLevel = Game.CityMgr.BuildLevel(BuildingType.CVBase);

		// HaveBlock is true while the CVBase level is below the parsed config value. Example:
		// level 3 against a threshold of 5 shows both overlays.
		if (PrirateLevel < int.Parse(ExlField_GameConfig.GetArg1(124)))

		{

			HaveBlock = true;

		}

		else

		{

			HaveBlock = false;

		}



		Heidi1.SetActive(HaveBlock);

		Heidi2.SetActive(HaveBlock);

	}

	

	/// <summary>
	/// Static, so the value set by OpenPirateFinger before instantiation is read in the new
	/// instance's Start. The finger shows only when no box is opened.
	/// </summary>
	static bool IfOpenBox = false;

	

	void Start()

	{



		if (IfOpenBox)

		{

			FingerAll.SetActive(false);

		}

		else

		{

			FingerAll.SetActive(true);

		}



        if (UIGuideMgr.Instance != null)

        {

            ExlRow line = ExlDataMgr.GuideDetail.GetRowById(UIGuideMgr.Instance.GuidetailID);

            if (line != null)

            {

                int DetailType = (int)line.GetRowField(ExlField_GuideDetail.DetailType);

                // Only these detail types show the pirate figure, and type 18 shows it at 0.6
                // scale. Any other type hides the whole box.
                if (DetailType == 12 || DetailType == 15 || DetailType == 17 || DetailType == 18)

                {

                    PirateHeidi.SetActive(true);

                    //特殊处理

                    if (DetailType == 18)

                    {

						PirateHeidi.transform.localScale = new Vector3(0.6f,0.6f,0.6f);

                    }

                }

                else

                {

                    AllBox.SetActive(false);

                }

            }

        }



	}



	public static void OpenPirateFinger(GameObject target, bool OpenBox = false)

	{

		IfOpenBox = OpenBox;

		GameObject PrirateFingerBox = (GameObject)GameAssetCache.LoadPrefab("Prefabs/FreshmanGuide/PriateFinger", false, true, true);

		

		PirateFingerObj = NGUITools.AddChild(WorldUIMain.Instance.CenterCityUI,PrirateFingerBox);

		

		if (World.Instance != null)

		{

			World.Instance.SetDragMove(false);

		}

		

		UIButton temp = PirateFingerObj.GetComponentInChildren<UIButton>();

		if (temp != null)

		{

			// The first child button found is shown only when OpenBox is set.
			temp.gameObject.SetActive(OpenBox);

		}

	}

	

	public static void SetPosition(Vector3 position)

	{

		if (PirateFingerObj != null)

		{

			PirateFingerObj.transform.localPosition = position;

		}

	}

	

	public static void ClosePirateFinger()

	{

		if (PirateFingerObj != null)

		{

			Destroy(PirateFingerObj);

		}

		

		if (World.Instance != null)

		{

			World.Instance.SetDragMove(true);

		}

	}

	

	public void ClickBtn()

	{

		Game.C2CGuide();

		GuideTips.CloseGuideTips();

		ClosePirateFinger();

	}

}
