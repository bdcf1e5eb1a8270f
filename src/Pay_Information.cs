/*
 * Info window whose close button closes UI window 0 only while its prefab reference is set; it
 * also mirrors the slider field each frame and reads the player's total charged gold.
 */
using UnityEngine;

public class Pay_Information : ComponentBase
{
	public GameObject Pay_InformationPrefabs;

	public UILabel GetMoreMoney;

	public UILabel LevelforMoney;

	public UISlider slider;

	private int moneycount;

	private float slider_index;

	private void Start()
	{
	}

	private void Update()
	{
		// Copies slider_index into the slider every frame.
		this.slider.value = this.slider_index;
	}

	private void GetGold_ClientRoleInfo()
	{
		this.moneycount = (int)Singleton<Game>.Instance.ClientRoleInfo.total_charge_gold;
		this.GetGoldForLevel(this.moneycount);
	}

	private void GetGoldForLevel(int goldcount)
	{
	}

	public void Btn_CloseWindow()
	{
		if (this.Pay_InformationPrefabs != null)
		{
			WorldUIMain.Instance.CloseUIWindow(0);
		}
	}
}
