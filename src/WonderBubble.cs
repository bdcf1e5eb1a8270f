/*
 * Shows a text bubble and hides its container when the text is empty.
 */
using System.Runtime;
using UnityEngine;

public class WonderBubble : MonoBehaviour
{
    public GameObject BubbleObj;

    public UILabel Content;

    public void InitWonderBubble(string text = "")
    {
        Content.text = text;
        // Null text takes the show branch, because only string.Empty hides the bubble.
        if (text == string.Empty)
        {
            BubbleObj.SetActive(false);
        }
        else
        {
            BubbleObj.SetActive(true);
        }
    }
}
