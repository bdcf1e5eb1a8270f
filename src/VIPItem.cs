/*
 * Draws a VIP level badge from digit sprites. It is tinted white when the level is unlocked and
 * black otherwise.
 */
using UnityEngine;

public class VIPItem : MonoBehaviour {

 public UISprite Num1;
 public UISprite Num2;

 public UISprite bgTexture;
 public UISprite sprite;
 [HideInInspector]
 public int ThisLevel;
 
   Vector3 Position1 = new Vector3(40,0,0);
    Vector3 Position2 = new Vector3(60,0,0);
 
 public void InitVIPItem(int id,int Unlock_Level)
    {
        ThisLevel = id;
        // One-digit levels use "VIP-gold0" plus the digit and hide the second sprite. Two-digit
        // levels place both digits at x 40 and 60. Longer ids leave the sprites unchanged.
        if(id.ToString().Length ==1)
        {
            Num1.spriteName = "VIP-gold0"+ThisLevel;
			Num2.gameObject.SetActive(false);
        }
        else if(id.ToString().Length == 2)
        {
            char[] num=id.ToString().ToCharArray();
            Num1.spriteName="VIP-gold0"+num[0];
            Num2.spriteName="VIP-gold"+num[1];
            Num1.gameObject.transform.localPosition = Position1;
            Num2.gameObject.transform.localPosition = Position2;   
        }
		
		//根据Vip等级上色，已解锁的颜色更加鲜亮一点
		if (id <= Unlock_Level)
		{
			Num1.color = Color.white;
			Num2.color = Color.white;
			
			bgTexture.color = Color.white;
			sprite.color = Color.white;
		}else
		{
			Num1.color = Color.black;
			Num2.color = Color.black;
			
			bgTexture.color = Color.black;
			sprite.color = Color.black;
		}
    }
}
