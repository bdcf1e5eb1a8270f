/*
 * Fills three labels with caller-supplied title, description and detail text; Start and Update are
 * empty.
 */
using UnityEngine;

public class QuestInformation : ComponentBase 
{
    public UILabel Title;
    public UILabel Des;
    public UILabel Detail;

	void Start () 
    {

	}
	
	void Update () 
    {

	}


    public void Init(string _title, string _des, string _detail)
    {  
        Title.text = _title;
        Des.text = _des;
        Detail.text = _detail;
    }
}
