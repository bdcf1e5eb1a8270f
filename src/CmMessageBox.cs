using UnityEngine;

/// <summary>
/// Holds no logic; acts only as a marker component.
/// </summary>
public class CmMessageBox : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
