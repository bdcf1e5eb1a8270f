using UnityEngine;


public class BarracksBonuses : MonoBehaviour {
  
	/// <summary>
	/// Both labels are set only from outside this class.
	/// </summary>
	public UILabel Des;
	public UILabel Num;
	// Use this for initialization
	void Start () {
	}

}
