/*
 * Swaps the background and stripe sprites of a radar hint according to the hint type, using NGUI
 * sprite names held in static fields.
 */
using UnityEngine;

public class RadarChengColor : MonoBehaviour {

    private static string attackBoomName = "TY-hongsebeigongjitishi_xiegang";
    private static string attackBgName = "TY-hongsebeigongjitishidi";

    private static string supportBgName = "TY-lvseyuanzhutishidi";
    private static string supportBoomName = "TY-lvseyuanzhutishi_xiegang";


    private static string trackBgName = "TY-lanseyuanzhutishidi";
    private static string trackBoomName = "";

    public UISprite bg;
    public UISprite boom1;

    /// <summary>
    /// Type 1 selects the attack sprites and type 2 the support sprites. Any other type leaves both
    /// sprites unchanged.
    /// </summary>
    public void init(int type)
    {
        switch (type)
        {
            case 1: arrack();
                break; 
            case 2 : support();
                break; 
        }
    }

    private void arrack()
    {
        bg.spriteName = attackBgName;
        boom1.spriteName = attackBoomName;
    }
    private void support()
    {
        bg.spriteName = supportBgName;
        boom1.spriteName = supportBoomName;
    }
    private void track()
    {
        bg.spriteName = trackBgName;
        boom1.spriteName = trackBoomName;
    }
}
