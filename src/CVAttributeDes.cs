/*
 * Shows a tooltip describing one unit attribute while the player holds a press on this object.
 * Start looks up the description text once, based on attributeType as set in the inspector or by
 * setDes. Separate press-down and press-up handlers then open and close the shared tip through
 * DesTipMgr.
 */
using UnityEngine;

public class CVAttributeDes : MonoBehaviour {

    public enum ATTRIBUTETYPE
    {
        attribute_health = 1,//生命
        attribute_def = 2, //防御
        attribute_zhihuili = 3, //智慧力
        attribute_speed = 4, //速度
        attribute_load = 5,//载货
        attribute_gather = 6, //采集
        attribut_Attack = 7,//攻击力
    }
    public ATTRIBUTETYPE attributeType;


    private float          CountDown;                         //倒计时
    private bool StartCountDown = false;//开始倒计时
    private string Dec = null;//描述

    /// <summary>
    /// Each enum value maps to its own text id, and the ids do not follow the enum numbering:
    /// attack, the highest enum value, uses the lowest id. Any value not listed leaves Dec null.
    /// </summary>
    private void Start()
    {
        switch(attributeType)
        {
            case ATTRIBUTETYPE.attribute_health://生命
                Dec = ExlDataMgr.GetText(4906);
               break;
            case ATTRIBUTETYPE.attribute_def://防御
                Dec = ExlDataMgr.GetText(4907);
                break;
            case ATTRIBUTETYPE.attribute_zhihuili://智慧力
                Dec = ExlDataMgr.GetText(4908);
                break;
            case ATTRIBUTETYPE.attribute_speed://速度
                Dec = ExlDataMgr.GetText(4909);
                break;
            case ATTRIBUTETYPE.attribute_load://载货
                Dec = ExlDataMgr.GetText(4910);
                break;
            case ATTRIBUTETYPE.attribute_gather://采集
                Dec = ExlDataMgr.GetText(4911);
                break;
            case ATTRIBUTETYPE.attribut_Attack://攻击力
                Dec = ExlDataMgr.GetText(4905);
                break;
            default:
               break;    
        }
    }


    /// <summary>
    /// Shows whatever text Start stored, which is null when the type matched no case.
    /// </summary>
    public void ClickPhotoDown()
    {
        ShowDes(Dec);
    }
    public void ClickPhotoUp()
    {
        HideDes();
    }

    private void ShowDes(string des)
    {
         // The title is empty, and the tip is placed at offset (30, 7, 0) from this gameObject.
         DesTipMgr.OnenTip(string.Empty, des, gameObject, new Vector3(30f, 7f, 0f), false, true);

    }

    private void HideDes()
    {
         DesTipMgr.CloseTip();
    }


    /// <summary>
    /// 属性id转化为对应的类型赋值属性提示文字
    /// </summary>
    /// <param name="id"></param>
    public void setDes(int id)
    {
        // Maps a different id scheme onto the enum. For example, id 1 gives attribut_Attack (enum
        // value 7) and id 3 gives attribute_health (enum value 1). Only ids 1 to 5 change the
        // type, and any other id leaves it unchanged. Dec is read only in Start, so the shown text
        // follows this call only if it runs before Start.
        switch(id)
        {
            case 1://攻击力
                attributeType = ATTRIBUTETYPE.attribut_Attack;
                break;
            case 2://防御
                attributeType = ATTRIBUTETYPE.attribute_def;
                break;
            case 3://生命
                attributeType =ATTRIBUTETYPE.attribute_health;
                break;
            case 4://速度
                attributeType = ATTRIBUTETYPE.attribute_speed;
                break;
            case 5://载货
                attributeType = ATTRIBUTETYPE.attribute_load;
                break;
        }
    }
}
