/*
 * Tints every non-null sprite in changeColorObj with one colour, doing nothing for a null or empty
 * array. It tints the bottom background DiBg separately when DiBg is set.
 */
using UnityEngine;

public class CVSortSpColor : MonoBehaviour {
	public UISprite DiBg;
	public UISprite[] changeColorObj;
	// Use this for initialization
	void Start () {
		
	}

	//改变综合属性框显示颜色
	public void SetPinColor(Color pinzhiColor){		
		if (changeColorObj!=null&&changeColorObj.Length>0) {
			for(int i=0;i<changeColorObj.Length;i++){
				if(changeColorObj[i]!=null){
					changeColorObj[i].color = pinzhiColor;
				}
			}
		}
	}
	//改变综合属性框底部背景
	public void SetDiColor(Color pinzhiColor){
		if (DiBg != null) {
			DiBg.color = pinzhiColor;
		}
	}
}
