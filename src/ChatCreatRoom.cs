using System;
using UnityEngine;

public class ChatCreatRoom : ComponentBase
{
    public GameObject chattitle;
    public UILabel left1;
    public UILabel left2;
    public UIInput input1;
    public UIInput input2;
    GameObject chatroom;

    // 定义最大的可输入字符数.
    static readonly int maxBytes1 = 12;
    static readonly int maxBytes2 = 256;
    int length1 = 0;
    int length2 = 0;

    void OnEnable()
    {
        EventDelegate.Add(input1.onChange, ChangeInput1);
        EventDelegate.Add(input2.onChange, ChangeInput2);
    }
    void ChangeInput1()
    {
        string txt = input1.value;
        txt = txt.Replace("\n", string.Empty);
        input1.value = txt;
    } 
    void ChangeInput2()
    {
        string txt = input2.value;
        txt = txt.Replace("\n", string.Empty);
        input2.value = txt;
    }
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        length1 = 0;

        //enumerate characters

        foreach (char charater in input1.value.ToCharArray())
        {
            // count K as 2 characters

            if (System.Convert.ToInt32(charater) > 255)
            {
                length1 += 2;
            }
            else
            {
                length1++;
            }

        }
        length2 = 0;

        //enumerate characters

        foreach (char charater in input2.value.ToCharArray())
        {
            // count K as 2 characters

            if (System.Convert.ToInt32(charater) > 255)
            {
                length2 += 2;
            }
            else
            {
                length2++;
            }

        }

        if (length1 > maxBytes1)
        {
            input1.value =input1.value.Substring(0, input1.value.Length - 1);
            left1.text = string.Format(ExlDataMgr.GetText(1806), 0); 
        }
        else
        {
            left1.text = string.Format(ExlDataMgr.GetText(1806), maxBytes1 - length1); 
        }

    
        if (length2 > maxBytes2)
        {
            input2.value = input2.value.Substring(0, input2.value.Length - 1);
            left2.text = string.Format(ExlDataMgr.GetText(1806), 0); 
        }
        else
        {
            left2.text = string.Format(ExlDataMgr.GetText(1806), maxBytes2 - length2);
        }
    }
    public void Init(GameObject obj)
    {
        chatroom = obj;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }
    void ClickCreat()
    {
        GameSendMsg.C2SChatCreatRoom(input1.value,input2.value);
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);  
    }
}
