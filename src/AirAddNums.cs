/*
 * Shows a floating number formatted with GameCoinUtil.ToQianFenHaoString, restarts its fade and
 * move tweens from the beginning, and TweenAFinish hides the object again.
 */
using UnityEngine;

public class AirAddNums : MonoBehaviour
{
    public UILabel Numlabel;
    public TweenAlpha TA;
    public TweenPosition TP;

    public void InitAirAddNums(int num)
    {
        gameObject.SetActive(true);
        Numlabel.text = GameCoinUtil.ToQianFenHaoString(num);
        TA.ResetToBeginning();
        TP.ResetToBeginning();
        TA.PlayForward();
        TP.PlayForward();        
    }

    public void TweenAFinish()
    {
        gameObject.SetActive(false);
    }
}
