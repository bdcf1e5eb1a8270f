/*
 * Keeps the item id passed to Init. The break-up button sends a break request for that id and
 * closes the child window, while close and cancel only destroy this object.
 */
using UnityEngine;
using net_pb;

public class AirResolve : MonoBehaviour
{
    public UITexture chipIcon;   //飞机图像
    public UILabel chipNam;  //飞机名字
    public UILabel chipNum;  //飞机数量
    public UISprite qualityKT;  //飞机边框颜色
    public UISprite QualitySpr; //飞机图片制作

    private int AirID;

    public void Init(PBItem airItem,ExlRow row)
    {
        AirID = airItem.item_id;
    }

    
    /// <summary>
    /// 解体按钮 
    /// </summary>
    public void AirResolveClick()
    {
        GameSendMsg.C2SSendBreakAirItem(AirID);
        WorldUIMain.Instance.CloseUIWindow(EWindow.ChildWindow);
    }



    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseBtn()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }


    /// <summary>
    /// 取消
    /// </summary>
    public void CancelBtn()
    {
        UnityEngine.GameObject.Destroy(gameObject);
    }
}
