/*
 * Holds two parallel tables of 11 quality colours, one as six-digit hex strings without a leading
 * hash and one as Unity Color values. The static constructor fills both before the class is first
 * used.
 */
using UnityEngine;

public class SelectColor
{
    /// <summary>
    /// readonly fixes only the array references, so entries can still be overwritten, and calling
    /// InitColor restores them. Indexes outside 0 to 10 throw.
    /// </summary>
    public static readonly string[] _ColorStrOfQuality = new string[11];
    public static readonly Color[] _ColorOfQuality = new Color[11];

    static SelectColor()
    {
        InitColor();
    }

    public static void InitColor()
    {
        _ColorStrOfQuality[0] = "000000";
        _ColorStrOfQuality[1] = "a9a9a9";
        _ColorStrOfQuality[2] = "ffffff";
        _ColorStrOfQuality[3] = "00ff00";
        _ColorStrOfQuality[4] = "0070dd";
        _ColorStrOfQuality[5] = "a335ee";
        _ColorStrOfQuality[6] = "ff9b00";
        _ColorStrOfQuality[7] = "ff0000";
        _ColorStrOfQuality[8] = "ffff00";
        _ColorStrOfQuality[9] = "e10ed0";
        _ColorStrOfQuality[10] = "b4820f";

        // Entry 0 is fully transparent here, while its hex string carries no alpha and reads as
        // black.
        _ColorOfQuality[0] = Color.clear;
        _ColorOfQuality[1] = new Color(0.67f, 0.67f, 0.67f);
        _ColorOfQuality[2] = Color.white;
        _ColorOfQuality[3] = Color.green;
        _ColorOfQuality[4] = new Color(0f, 0.44f, 0.87f);
        _ColorOfQuality[5] = new Color(0.64f, 0.207f, 0.933f);
        _ColorOfQuality[6] = new Color(1f, 0.608f, 0f);
        _ColorOfQuality[7] = Color.red;
        _ColorOfQuality[8] = Color.yellow;
        _ColorOfQuality[9] = new Color(1f, 0.054f, 0.815f);
        _ColorOfQuality[10] = new Color(0.705f, 0.509f, 0.058f);
    }
}
