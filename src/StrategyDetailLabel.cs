/*
 * Fills a line of the strategy details view with either plain text or an underlined green link to
 * another strategy, and sizes its BoxCollider to the drawn text so clicks land on it. Clicking a
 * link shows the linked strategy's detail and selects it in the list.
 */
using UnityEngine;

public class StrategyDetailLabel : MonoBehaviour 
{
    private int _thisLinkId;
    private bool _isInter;
    public int LinkID
    {
        get { return _thisLinkId; }
        set { _thisLinkId = value; }
    }

    public bool isInterLink
    {
        get { return _isInter; }
        set { _isInter = value; }
    }

    public void SetTheLabel(string title)
    {
        // A title of "0" leaves the label empty.
        if (title.Equals("0"))
        {
            GetComponent<UILabel>().text = string.Empty;
        }
        else
        {
            GetComponent<UILabel>().text = title;
        }
        

        Vector3 _boundsSize = GetComponent<UILabel>().GetComponent<UIWidget>().drawingDimensions;
        BoxCollider theBoxCollider = GetComponent<BoxCollider>();
        // The collider uses the absolute z of drawingDimensions as width and y as height, centred
        // at half of each, so it is sized after the text is set.
        theBoxCollider.center = new Vector3(Mathf.Abs(_boundsSize.z) * 0.5F, _boundsSize.y * 0.5F, 0f);
        theBoxCollider.size = new Vector3(Mathf.Abs(_boundsSize.z), Mathf.Abs(_boundsSize.y), 0f);

    }

    public void SetTheLabel(string content, string isLink,string LinkId)
    {
        if (isLink.Equals("1"))
        {
            
            // [u] is NGUI underline markup; link lines get two trailing newlines and plain lines
            // one.
            GetComponent<UILabel>().text = "[u]" + content + "[/u]" + "\n" + "\n";
            

            GetComponent<UILabel>().color = new Color(0.14901961f,0.5254902f,0.14901961f);
            isInterLink = isLink=="1"?true:false;//如果等于1 是跳转类型的  没有就是 普普通通的
            // int.Parse throws if LinkId is not a number.
            LinkID = int.Parse(LinkId);
        }
        else
        {
            isInterLink = false;
            GetComponent<UILabel>().text = content + "\n";
        }

        Vector3 _boundsSize = GetComponent<UILabel>().GetComponent<UIWidget>().drawingDimensions;
        BoxCollider theBoxCollider = GetComponent<BoxCollider>();
        theBoxCollider.center = new Vector3(Mathf.Abs(_boundsSize.z) * 0.5F, _boundsSize.y * 0.5F, 0f);
        theBoxCollider.size = new Vector3(Mathf.Abs(_boundsSize.z), Mathf.Abs(_boundsSize.y), 0f);
    }

    void OnClick()
    {
        if (isInterLink)
        {
            string name = ExlField_StrategyId.GetStrategyName(LinkID);
            // The details manager is two levels up and StrategyUI six levels up from this label.
            transform.parent.parent.GetComponent<StrategyDetailsMgr>().ShowTheDetail(LinkID, name);
            transform.parent.parent.parent.parent.parent.parent.GetComponent<StrategyUI>().strategyItemMgr.SetSelectState(LinkID, true);
        }
    }
}
