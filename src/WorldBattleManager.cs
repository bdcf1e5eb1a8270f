/*
 * Shows either the city panel or the world panel, following the game's current scene type. The
 * static Instance is set in Awake and cleared in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 世界战斗的管理: 主城和世界切换时显示对应的面板
/// </summary>
public class WorldBattleManager : MonoBehaviour
{
	public static WorldBattleManager Instance;

	//主城时显示的面板
	public GameObject CityPanel;
	//世界时显示的面板
	public GameObject WorldPanel;

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	/// <summary>
	/// 按当前场景(主城/世界)显示面板
	/// </summary>
	public void ShowCityWorldPanelActive()
	{
		// Any scene type other than ECity shows the world panel.
		bool isCity = Singleton<Game>.Instance.SceneType == ESceneType.ECity;
		if (CityPanel != null)
		{
			CityPanel.SetActive(isCity);
		}
		if (WorldPanel != null)
		{
			WorldPanel.SetActive(!isCity);
		}
	}
}
