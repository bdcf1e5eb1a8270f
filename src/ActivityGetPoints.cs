using UnityEngine;
using net_pb;
public class ActivityGetPoints : MonoBehaviour
{
	public UILabel Des;
	public UILabel PointNum;
	// Use this for initialization
	void Start ()
	{
	
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Fills one row of the points list; the point count gets thousands separators.
	/// </summary>
	public void InitGetPoint(int point, string getway)
	{
		Des.text = getway;
		PointNum.text = GameCoinUtil.ToQianFenHaoString(point);
	}
}
