/*
 * Spins its GameObject about the forward axis at 40 degrees per second.
 */
using UnityEngine;


public class RadarRoter : MonoBehaviour
{
    float i = 0;
    void Update()
    {
        if (gameObject.activeSelf)
        {
            gameObject.transform.Rotate(Vector3.forward, 40 * Time.deltaTime);
        }
    }
}
