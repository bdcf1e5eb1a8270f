/*
 * Attaches to a game object but does nothing, since Start and Update are empty.
 */
using UnityEngine;

public class EMiracle : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
