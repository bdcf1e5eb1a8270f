/*
 * Fills a VIP level marker with its level and point total.
 */
using UnityEngine;

public class VIPLevelMark : MonoBehaviour {

   public UILabel VipLable;
   public UILabel PointLable;
   
   public UISprite pointerSprite;

   public void InitVIPLevelMark(int viplevel,int pointcount)
   {
	   if(viplevel == 1 || viplevel == 10)
	   {
		   // Levels 1 and 10 hide the pointer sprite.
		   pointerSprite.transform.GetComponent<UISprite>().enabled = false;
	   }
	   
	   VipLable.text = "VIP " + viplevel;
	   PointLable.text = GameCoinUtil.ToQianFenHaoString(pointcount );
   }
}
