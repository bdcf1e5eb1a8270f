using UnityEngine;
using net_pb;

/// <summary>
/// Marker data for a map point: the point, a display name and an icon path.
/// </summary>
public class WorldLittleData : MonoBehaviour {

    public PBPoint point;
    public string name = string.Empty;
    public string iconPath = string.Empty;

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
