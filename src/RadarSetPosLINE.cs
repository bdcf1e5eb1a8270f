/*
 * Offers one public call that activates the assigned line sprite's GameObject.
 */
using UnityEngine;

public class RadarSetPosLINE : MonoBehaviour
{
    public UISprite uilines;

    public void setUiLine()
    {
        uilines.gameObject.SetActive(true);
    }

}
