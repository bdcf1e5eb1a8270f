/*
 * Fills up to four title labels. The first is set whenever it exists; each of the others only when
 * its argument is not empty, so omitted arguments keep the prefab's text.
 */
using UnityEngine;
using net_pb;

public class InfoTitleItem : MonoBehaviour
{
    public UILabel Label_1;
    public UILabel Label_2;
    public UILabel Label_3;
    public UILabel Label_4;

    void Start()
    {
    }

    public void InitTitle(string arg1, string arg2 = "", string arg3 = "", string arg4 = "")
    {
        if (Label_1 != null)
        {
            Label_1.text = arg1;
        }

        if (Label_2 != null && arg2 != string.Empty)
        {
            Label_2.text = arg2;
        }
        if (Label_3 != null && arg3 != string.Empty)
        {
            Label_3.text = arg3;
        }
        if (Label_4 != null && arg4 != string.Empty)
        {
            Label_4.text = arg4;
        }
    }

}
