/*
 * Name-change control holding a label, Cancel and Verify buttons and an add flag; IsAdd reads and
 * writes the public _isAdd field directly.
 */
using UnityEngine;
using net_pb;

public class MiracleChangeNameBt : MonoBehaviour
{

    public UILabel LaInfo;      //名字 
    public UIButton Cancel;
    public UIButton Verify;




    private string titleInfo;
    public int _isAdd = 0;

    public int IsAdd
    {
        get { return _isAdd; }
        set { _isAdd = value; }
    }

    void SetInfo()
    {
        if (_isAdd == 1)
        {
            
        }
    }

    public void OnclickCancel()
    {
    }

    public void OnclickVerify()
    {

    }
}
