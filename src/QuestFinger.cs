/*
 * Keeps a landing animation object hidden whenever this object wakes or is re-enabled, showing it
 * only when ShowLandAnimation is called.
 */
using System;





using Object = UnityEngine.Object;

using UnityEngine;



public class QuestFinger : MonoBehaviour

{

	public GameObject LandAnimation;

	

	private void Awake()

	{

		LandAnimation.SetActive(false);

	}

	private void OnEnable()

	{

		LandAnimation.SetActive(false);

	}

	

	public void ShowLandAnimation()

	{

		LandAnimation.SetActive(true);

	}

}
