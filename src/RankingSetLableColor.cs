/*
 * Each frame, sets the first child label to one color while this object's UIToggle is on and to
 * another while it is off.
 */
using UnityEngine;

public class RankingSetLableColor : MonoBehaviour {


    void Update()
    {
        if (GetComponent<UIToggle>().value)
        {
            transform.GetComponentInChildren<UILabel>().color = new Color(1, 0.96078431f, 0.85098039f);
        }
        else
        {
            transform.GetComponentInChildren<UILabel>().color = new Color(0.23529412f, 0.08627451f, 0.05490196f);
        }
    }
}
