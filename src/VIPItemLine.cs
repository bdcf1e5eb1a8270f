/*
 * One perk row: icon, description and value. It shows a tooltip while the icon is pressed.
 */
using UnityEngine;

public class VIPItemLine : MonoBehaviour {

	public UITexture Icon;
	public UILabel Detail;
	public UILabel Num;
	private string Tips;
	
	Vector3 TipsPosition = new Vector3(10,0,0);
	public void Init(int id,string des = "", string nums = "",bool changcolor=false){
		Detail.text = des;
		// The icon texture and tooltip text are both looked up by id.
		Icon.mainTexture = GameAssetCache.LoadTexture(ExlField_VIPRes.GetRes(id));
		//改变基础加成数据颜色
		Num.text = nums;
		Tips = ExlField_VIPRes.GetTips(id);
		if(changcolor){
		Num.color=Color.white;
		}else{
		// Without changcolor, the value label is green (61, 219, 41).
		Num.color=new Color (61/255f,219/255f,41/255f,1);
		}
	}
	public void PressIcon(){
       // Opens the tip 10 units right of this row and closes it on release.
       DesTipMgr.OnenTip("",Tips,gameObject,TipsPosition);
    }
    public void RelaseIcon(){
       DesTipMgr.CloseTip();
    }
}
