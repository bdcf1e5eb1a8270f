/*
 * Drives one button of the miracle command menu: InitRss stores the miracle record, SetBtnType
 * picks a MiracleBtnType from the slot index, the record's state and the ifShow and IsMyAlline
 * flags, and SetIcon pulls the sprite and caption for that type from WorldMiralceUI. A click hands
 * the chosen type back to WorldMiralceUI.Single, and while the button is enabled its caption is
 * redrawn on each language change.
 */
using System;
using UnityEngine;
using net_pb;

public class MiracleBtInfo : MonoBehaviour
{
    public UISprite IconBg;             //icon底
    public UISprite IconBgColor;        
    public UISprite IconSp;             //icon
    public UILabel IconLable;             //icon
    public GameObject Effect;
    private WorldMiralceUI _worldMiralceUi;
    private PBRss _miracleInfo;
    public bool MiraleType;     //1为进攻，0为防守
    public bool IsMyAlline;
    private int _BtType;
    private MiracleBtnType mBtnType;
    public bool ifShow;//是否以圣迹指挥使
    public bool ifUse = false;
    void Awake()
    {
        // The glow stays off until SetBtnType picks an attack or defense type.
        Effect.SetActive(false);
    }

    public void InitRss(PBRss miracleInfo)
    {
        _miracleInfo = miracleInfo;
    }
        
    //设置下级按钮类型
    public void SetBtnType(int index)
    {
        // Reads the record set by InitRss, so InitRss must run first; an index outside 0 to 4
        // leaves the previous type in place.
        bool canMarch = _miracleInfo.state == 3;
        if (index == 0)
        {
            mBtnType = MiracleBtnType.Btn_FightInfo;
        }
        else if (index == 1) //按钮1
        {
            mBtnType = ifShow ? MiracleBtnType.Btn_Honhor : MiracleBtnType.Btn_Lanhor;
        }
        else if (index == 2)    //按钮2
        {
            //指挥使
            if (ifShow)
            {
                mBtnType = canMarch
                ? MiracleBtnType.Btn_Ordain : (IsMyAlline ? MiracleBtnType.Btn_Attack : MiracleBtnType.Btn_Defense);
            }
            else
            {
                //不是指挥使
                mBtnType = canMarch 
                ? (IsMyAlline ? MiracleBtnType.Btn_Attack : MiracleBtnType.Btn_Defense) : MiracleBtnType.Btn_Ordain;
            }
        }
        else if (index == 3)
        {
            //指挥使
            //进攻
            bool isHui = (!ifShow && canMarch == true) || (ifShow && !canMarch);
            // isHui is true when ifShow and canMarch differ, the opposite of slot 2's test, so
            // slots 2 and 3 split Ordain and Attack/Defense between them; e.g. with ifShow true
            // and state 3, slot 2 gets Ordain and slot 3 gets Attack or Defense.
            mBtnType = isHui ? MiracleBtnType.Btn_Ordain : (IsMyAlline ? MiracleBtnType.Btn_Attack : MiracleBtnType.Btn_Defense);  
        }
        else if (index == 4)
        {
            mBtnType = MiracleBtnType.Btn_Explanation;
        }

        var isShow = mBtnType == MiracleBtnType.Btn_Attack || mBtnType == MiracleBtnType.Btn_Defense;
        Effect.SetActive(isShow);
    }

    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so a disabled button holds no language
        // handler.
        Singleton<Game>.Instance.ChangeLanguageEvt += SetName;
    }

    void OnDisable()
    {
        Singleton<Game>.Instance.ChangeLanguageEvt -= SetName;
    }

    public void SetIcon()
    {
        IconSp.spriteName = WorldMiralceUI.GetBtSp(mBtnType);
        SetName();
    }

    private void SetName()
    {
        IconLable.text = WorldMiralceUI.GetBtName(mBtnType);
    }
    public void MirBtOnClick()
    {
        WorldMiralceUI.Single.miracleBt(mBtnType);
    }
}
