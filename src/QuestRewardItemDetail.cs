/*
 * Fills one reward detail row with name, amount, an optional texture and an optional atlas sprite,
 * and toggles its background and frame.
 */
using UnityEngine;

public class QuestRewardItemDetail : MonoBehaviour
{
	public GameObject Bg;
	public GameObject Kuang;
	public UITexture Icon;
	public UISprite Sprite;
	public UILabel ResName;
	public UILabel Num;
	
	/// <summary>
	/// 初始化资源详细信息栏
	/// </summary>
	/// <param name="resname">资源名字</param>
	/// <param name="num">数量</param>
	/// <param name="icon">图片路径名称</param>
	/// <param name="SpriteName">Sprite的名称</param>
	/// <param name="showBg">显示Bg</param>
	public void InitQuestRewardItemDetail(string resname, string num, string icon, string SpriteName, bool showBg = true, bool showKuang = false)
	{
  		// Both visuals are cleared first, so a reused row drops its previous icon or sprite when
  		// the new call passes an empty one.
  		Icon.mainTexture = null;
		Sprite.spriteName = string.Empty;

		if(!string.IsNullOrEmpty(icon))
		{
			Icon.mainTexture = GameAssetCache.LoadTexture(icon, true, true, true);
		}
		
		if(!string.IsNullOrEmpty(SpriteName))
		{
			Sprite.spriteName = SpriteName;
			Sprite.MakePixelPerfect();
		}
		
		ResName.text = resname;
		Num.text = num;
		Bg.SetActive(showBg);
		Kuang.SetActive(showKuang);
	}
}
