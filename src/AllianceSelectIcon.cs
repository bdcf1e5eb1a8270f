using UnityEngine;

/// <summary>
/// Alliance emblem picker. InitAIcon fills it with the emblems AllianceSymbol0 .. IconCount-1 for a
/// caller: type 0 is the create screen, which gets the chosen name through its AcceptIcon; type 1
/// changes the emblem of the player's alliance at once.
/// </summary>
public class AllianceSelectIcon : ComponentBase
{
    public GameObject IconParent;
    public GameObject IconItem;
    public int IconCount = 20;

    GameObject caller;
    int type = 0;

    public void InitAIcon(GameObject obj, int selectType)
    {
        caller = obj;
        type = selectType;
        if (IconParent == null || IconItem == null)
        {
            return;
        }
        NGUITools.ClearChildren(IconParent.transform, false);
        for (int i = 0; i < IconCount; i++)
        {
            GameObject item = NGUITools.AddChild(IconParent, IconItem);
            item.SetActive(true);
            item.GetComponent<AllianceSelectIconSingle>().InitSingleIcon(gameObject, "AllianceSymbol" + i);
        }
        UIGrid grid = IconParent.GetComponent<UIGrid>();
        if (grid != null)
        {
            grid.Reposition();
        }
    }

    public void SetIconName(string iconName)
    {
        if (type == 0)
        {
            if (caller != null)
            {
                caller.SendMessage("AcceptIcon", iconName, SendMessageOptions.DontRequireReceiver);
            }
        }
        else
        {
            LittleLoading.Open(10f);
            GameSendMsg.C2SAllianceOperate((int)OptType.ALLIANCE_OPT_MODIFY_SYMBOL, 0, iconName, string.Empty, null, string.Empty, null);
        }
    }
}
