/*
 * Limits an input field by a weighted length, checked every frame. Newlines, '|' and optionally
 * spaces are stripped; characters above 0xff count as 2 and others as 1. Input over MaxInputNum is
 * replaced by the last accepted text. The counter shows a prompt below MinInputNum and the
 * remaining allowance otherwise.
 */
using UnityEngine;

public class AllianceChoose : MonoBehaviour
{
    public UIInput NoticeLab;
    public UILabel m_NoticeLabel;
    public UILabel m_NumLabel;
    public UISprite SprState;
    /// <summary>
    /// 可输入的最大字节数
    /// </summary>
    public int MaxInputNum = 12;
    public bool isReplaceSpace = true;
    string text = string.Empty;
    /// <summary>
    /// 最低字数 3个字符
    /// </summary>
    static readonly int MinInputNum = 3;
    void Start()
    {
        if (m_NumLabel != null)
        {
            m_NumLabel.text = ExlDataMgr.GetText(1126);
        }
    }

    void Update()
    {
        string str = NoticeLab.value;
        str = str.Replace("\n", string.Empty);
        str = str.Replace("|", string.Empty);
        if (isReplaceSpace)
            str = str.Replace(" ", string.Empty);
        float InputNum = 0;
        foreach (var c in str.ToCharArray())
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
        // For example, with MaxInputNum 12, "ab中文" weighs 1+1+2+2 = 6 and is kept; anything
        // weighing more than 12 makes the field revert to the previous text.
        if (InputNum <= MaxInputNum)
        {
            text = str;
            NoticeLab.value = text;
        }
        else
        {
            NoticeLab.value = text;
        }
        if (InputNum < MinInputNum)
        {
            if (m_NumLabel != null)
            {
                m_NumLabel.text = ExlDataMgr.GetText(1126);
            }
        }
        else
        {
            // With weight 6 this shows 12 - 6 = 6. The clamp covers a frame where the rejected
            // text was heavier than the limit, since InputNum is counted before the revert.
            var num = MaxInputNum - InputNum;
            if (num < 0) num = 0;
            if (m_NumLabel != null)
            {
                m_NumLabel.text = string.Format(ExlDataMgr.GetText(1127), num);
            }
        }
    }
}
