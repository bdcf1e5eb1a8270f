using UnityEngine;

/// <summary>
/// Currently has no behaviour; Start, Update and InitCv are empty.
/// </summary>
public class PayCvMgr : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}

	public void InitCv()
	{
	}

	// Update is called once per frame
	void Update () 
	{
	
	}
}
