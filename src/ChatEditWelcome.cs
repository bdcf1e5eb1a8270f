using System;
using UnityEngine;


public class ChatEditWelcome : ComponentBase
{
    public GameObject chattitle;
    public UIInput input;
    public UILabel ByteLeft;
    GameObject chatroom;
    private long ID;
    // 定义最大的可输入字符数.
    static readonly int maxBytes = 256;
    int length = 0;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        length = 0;
        //enumerate characters
        foreach (char charater in input.value.ToCharArray())
        {
            // count K as 2 characters
            if (System.Convert.ToInt32(charater) > 255)
            {
                length += 2;
            }
            else
            {
                length++;
            }
        }
        if (length > maxBytes)
        {
            input.value = input.value.Substring(0, input.value.Length - 1);
            ByteLeft.text = string.Format(ExlDataMgr.GetText(1806), 0); 
        }
        else
        {
            ByteLeft.text = string.Format(ExlDataMgr.GetText(1806), maxBytes - length);
        }
    }

    public void InitEditWelcome(GameObject obj, long roomid)
    {
        chatroom = obj;
        ID = roomid;
        if (chattitle != null)
        {
            chattitle.GetComponent<ChatTitle>().InitTitle(chatroom);
        }
    }

    void ClickRename()
    {
        GameSendMsg.C2SChatRoomWelcome(ID,input.value);
        WorldUIMain.Instance.CloseLastUIPanel(ClosePanelEnum.CLOSE_EFFECT);  
    }
}
