using UnityEngine;

/// <summary>
/// Holds the two title labels for a history row.
/// </summary>
public class ActivityHistroyitemTitle : MonoBehaviour
{
	public UILabel times;
	public UILabel title;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
