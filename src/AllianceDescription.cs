/*
 * Edits the alliance description. Update keeps the input free of newlines and '|' and within a
 * weighted length limit, and the update button sends the new text. The window closes when Game
 * raises AllianceChangeDesc, which OnEnable subscribes and OnDisable removes. Cancel asks for
 * confirmation only when text has been entered.
 */
using UnityEngine;
using net_pb;

public class AllianceDescription : ComponentBase
{
    public UIInput DescriptionInput;	// 联盟描述输入文本
    public UILabel LabNum; // 联盟描述字数
    /// <summary>
    /// Read once in Awake from argument 1 of game-config entry 80, and compared against the
    /// weighted count, not the character count.
    /// </summary>
    private int maxTextLength;	// 最大联盟描述长度
    void Awake()
    {
        maxTextLength = int.Parse(ExlField_GameConfig.GetArg1(80));//此时的Id是数据表自带的主键ID
    }    
    void OnEnable()
    {
        Game.Instance.AllianceChangeDesc += new global::Game.OnAllianceChangeDesc(ChangeDescSuccess);
    }
    void OnDisable()
    {
        Game.Instance.AllianceChangeDesc -= new global::Game.OnAllianceChangeDesc(ChangeDescSuccess);
    }
    void ChangeDescSuccess()
    {
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
    void Update()
    {
        DescriptionInput.value = DescriptionInput.value.Replace("\n", string.Empty);
        DescriptionInput.value = DescriptionInput.value.Replace("|", string.Empty);

        int InputNum = 0;
        foreach (var c in DescriptionInput.value.ToCharArray())
        {
            if (System.Convert.ToInt32(c) > 0xff)
            {
                InputNum += 2;
            }
            else
            {
                InputNum += 1;
            }
        }

        // Over the limit, one character is cut from the end per frame, and the label keeps its old
        // value until the count fits. For example, with a limit of 10, "中文abc" weighs 2+2+1+1+1 =
        // 7 and shows "7/10".
        if (InputNum > maxTextLength)
        {
            DescriptionInput.value = DescriptionInput.value.Substring(0, DescriptionInput.value.Length - 1);
        }
        else
        {
            LabNum.text = InputNum.ToString() + "/" + maxTextLength;
        }
    }

    void ClickUpdateBtn()
    {
        // Empty text sends nothing and just closes the window; otherwise the window stays open
        // until the success event closes it.
        if (DescriptionInput.value != string.Empty)
        {
            //“修改联盟宣言”
            //联盟操作 通知：若for_self为true，只会通知操作者本人； 若for_self为false，则会通知联盟中其他在线成员。（可以同时通知联盟成员、其他联盟、个人），该模式默认为false
            GameSendMsg.C2SAllianceOperate( (int)PBAllianceOP.APBedit_description, 0, DescriptionInput.value, string.Empty);
        }
        else
        {
        	// 关闭自己
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
    }

    public void ClickCancelBtn()
    {
        if (DescriptionInput.value != string.Empty)
        {
            MessageCase cashMsg = new MessageCase();
            // ClickCancelBtn2 is the confirm callback; dismissing the dialog any other way leaves
            // the window open.
            cashMsg.Show(ExlDataMgr.GetText(1442), WorldUIMain.Instance.CenterCityUI, ClickCancelBtn2);
        }
        else
        {
         	// 关闭自己
            WorldUIMain.Instance.CloseWindowsBase(null);
        }
    }

    void ClickCancelBtn2(object obj)
    {
     	// 关闭自己
        WorldUIMain.Instance.CloseWindowsBase(null);
    }
}
