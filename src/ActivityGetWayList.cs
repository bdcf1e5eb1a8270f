/*
 * Fills a title label and a count label for one row, skipping any label left unassigned.
 */
using UnityEngine;
using net_pb;
public class ActivityGetWayList : MonoBehaviour
{
	public UILabel TitleLabel;
	public UILabel CountLabel;
	// Use this for initialization
	void Start ()
	{
	
	}

	public void Init(string title, string count)
	{
		if (TitleLabel != null)
		{
			TitleLabel.text = title;
		}

		if (CountLabel != null)
		{
			CountLabel.text = count;
		}
	}
}
