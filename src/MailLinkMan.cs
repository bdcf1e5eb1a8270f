/*
 * Offers up to three name suggestions for a mail recipient. InitMailLinkMan stores the sending
 * GameObject and fills three buttons with the entries of Game.MailMgr.MailLinkMan that start with
 * the typed text, ignoring case. Clicking a button sends that button's text to the sender object
 * as a ChangeName message and then destroys this suggestion object at once. Each button is the
 * parent GameObject of its label and stays hidden until a match fills it.
 */
using UnityEngine;
using System;

/// <summary>
/// 邮件联系人。
/// </summary>
public class MailLinkMan : ComponentBase
{
    #region 成员变量

    /// <summary>
    /// 键盘输入框链接的联名邮件人按钮的文字。
    /// </summary>
    public UILabel LinkBtnLab1;
    public UILabel LinkBtnLab2;
    public UILabel LinkBtnLab3;

    /// <summary>
    /// 联名邮件背景的图片。
    /// </summary>
    public UISprite BgSpr;

    /// <summary>
    /// 发送邮件的游戏物体。
    /// </summary>
    private GameObject MailSendObj;

    /// <summary>
    /// Counts the matches taken so far: matches 0, 1 and 2 fill the three buttons, and later
    /// matches are counted but not shown. It is set to 0 only in InitMailLinkMan.
    /// </summary>
    private int index;

    #endregion

    #region 系统函数

    // Use this for initialization
    private void Awake()
    {
        LinkBtnLab1.transform.parent.gameObject.SetActive(false);
        LinkBtnLab2.transform.parent.gameObject.SetActive(false);
        LinkBtnLab3.transform.parent.gameObject.SetActive(false);
    }

    private void Start()
    {
    }

    #endregion

    #region 成员函数

    /// <summary>
    /// 初始化联名侠 创建联名人按钮。
    /// </summary>
    /// <param name="obj">发送邮件的游戏物体。</param>
    /// <param name="AddresseeName">收信人</param>
    public void InitMailLinkMan(GameObject obj, string AddresseeName)
    {
        MailSendObj = obj;
        index = 0;
        MailLinkManChange(AddresseeName);
    }


    /// <summary>
    /// 链条框里面的文字改变时，联名框的三个联名人的按钮上文字变化。
    /// </summary>
    /// <param name="AddresseeName">链条框输入的文字。</param>
    private void MailLinkManChange(string AddresseeName)
    {
        // All three buttons are cleared and hidden first, so a button with no match stays hidden
        // with empty text.
        LinkBtnLab1.transform.parent.gameObject.SetActive(false);
        LinkBtnLab1.text = string.Empty;
        LinkBtnLab2.transform.parent.gameObject.SetActive(false);
        LinkBtnLab2.text = string.Empty;
        LinkBtnLab3.transform.parent.gameObject.SetActive(false);
        LinkBtnLab3.text = string.Empty;

        string oldString = string.Empty;
        string newString = string.Empty;

        foreach (string child in Game.MailMgr.MailLinkMan)
        {
            // Prefix match that ignores case, so typing "abc" matches both "ABCD" and "abcx". An
            // empty AddresseeName matches every entry.
            if (child.StartsWith(AddresseeName, StringComparison.OrdinalIgnoreCase))
            {
                oldString = child;

                // newString holds the previous match. An entry equal to the one just before it
                // fills no button, but index still advances, so that button stays hidden.
                if (index == 0 && !oldString.Equals(newString))
                {
                    LinkBtnLab1.transform.parent.gameObject.SetActive(true);
                    LinkBtnLab1.text = child;
                }
                if (index == 1 && !oldString.Equals(newString))
                {
                    LinkBtnLab2.transform.parent.gameObject.SetActive(true);
                    LinkBtnLab2.text = child;
                }
                if (index == 2 && !oldString.Equals(newString))
                {
                    LinkBtnLab3.transform.parent.gameObject.SetActive(true);
                    LinkBtnLab3.text = child;
                }

                index++;

                newString = oldString;
            }
        }

    }

    /// <summary>
    /// 第一个联名人的按钮点击。
    /// </summary>
    public void ClickLinkManBtn1()
    {
        if (MailSendObj != null)
        {
            // DontRequireReceiver stops SendMessage from logging an error when nothing on
            // MailSendObj handles ChangeName.
            MailSendObj.SendMessage("ChangeName", LinkBtnLab1.text, SendMessageOptions.DontRequireReceiver);
        }
        // DestroyImmediate removes the suggestion object during this click rather than at the end
        // of the frame.
        GameObject.DestroyImmediate(gameObject);
    }

    /// <summary>
    /// 第二个联名人的按钮点击。
    /// </summary>
    public void ClickLinkManBtn2()
    {
        if (MailSendObj != null)
        {
            MailSendObj.SendMessage("ChangeName", LinkBtnLab2.text, SendMessageOptions.DontRequireReceiver);
        }
        GameObject.DestroyImmediate(gameObject);
    }

    /// <summary>
    /// 第三个联名人的按钮点击。
    /// </summary>
    public void ClickLinkManBtn3()
    {
        if (MailSendObj != null)
        {
            MailSendObj.SendMessage("ChangeName", LinkBtnLab3.text, SendMessageOptions.DontRequireReceiver);
        }
        GameObject.DestroyImmediate(gameObject);
    }

    #endregion
}
