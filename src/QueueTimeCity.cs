/*
 * Switches a city queue cell between its idle view (cityFree) and its timer view (commQueue). Each
 * setter shows one view and hides the other.
 */
using UnityEngine;
using net_pb;

public class QueueTimeCity : MonoBehaviour {

	public CommQueueTime commQueue;
	public int TypeInfo;
	public CityFreeTime cityFree;


	private int _changerType = 0;
	public void SetNormalStrct(int type = 0,int ags = 0)
	{
		// Type 1 becomes 22 when ags is 2, and 21 otherwise.
		if(type == 1)
		{
			if(ags == 2)
			{
				type =22;
			}
			else
			{
				type =21;
			}
		}
		cityFree.gameObject.SetActive(true);
		cityFree.FreeInit(type);
		commQueue.gameObject.SetActive(false);
	}

	public void SetInfoStrct(PBQueueTimeInfo info = null,int ags = 0)
	{
		commQueue.gameObject.SetActive(true);
		cityFree.gameObject.SetActive (false);
		commQueue.QueueTimeInfo (info,0);
	}
}
