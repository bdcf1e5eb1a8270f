/*
 * Small window title. Init and ChangeTitle set the label text when a label is assigned and always
 * store the strategy id. InitChangeColor sets the text and font size 26 but leaves the id alone.
 */
using UnityEngine;

public class CommonUITitleSmall : MonoBehaviour
{
    public UILabel TitleLab;

    public GameObject CloseBtn;
    
    [HideInInspector]
    public int StrategyId;

    public void Init(string name, int strategyid = 0, bool isShowHelp = false)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
        }
        StrategyId = strategyid;
    }
    public void InitChangeColor(string name)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
            // A fixed size of 26 replaces the prefab's font size for this title.
            TitleLab.fontSize = 26;//自定义标题
        }
    }
    public void ChangeTitle(string name, int strategyid = 0, bool isShowHelp = false)
    {
        if (TitleLab != null)
        {
            TitleLab.text = name;
        }
        StrategyId = strategyid;

    }
    public void RenameCloseBtn()
    {
        CloseBtn.name = "Closebutton";
    }
}
