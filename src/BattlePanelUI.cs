/*
 * Toggles a panel between a battle view and a grid view; both SetShowInfo methods keep BackGame
 * active, and OnDisable resets all three objects.
 */
using UnityEngine;
public class BattlePanelUI : MonoBehaviour
{
	public GameObject GridObj;

	public GameObject BattleObj;

	public UISprite BackSpr;

	public GameObject BackGame;

	MarchFreeQueueTimeList Freetime;

	MarchQueueTimeList MarchTime;
	GameObject timeBattlePrefab;
	//列表预制件
	GameObject TimeBattleFreePrefab;

	/// <summary>
	/// enable
	/// </summary>
	public void SetShowInfo()
	{
		GridObj.SetActive(false);

		BackGame.SetActive(true);
		BattleObj.SetActive(true);
	}

	/// <summary>
	/// disable
	/// </summary>
	public void SetShowInfo2()
	{
		GridObj.SetActive(true);

		BackGame.SetActive(true);
		BattleObj.SetActive(false);
	}

	void OnDisable()
	{
		// Leaves the grid visible and the battle view and backdrop hidden until SetShowInfo or
		// SetShowInfo2 runs again.
		GridObj.SetActive(true);//用于消除残留
		BattleObj.SetActive(false);
		BackGame.SetActive(false);
	}

}
