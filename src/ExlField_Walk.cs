/*
 * Resolves the column positions of the Walk table and converts a spot's coordinate cells into a
 * Unity Vector2.
 */
using UnityEngine;


public class ExlField_Walk {
    public static readonly int SpotID;
    public static readonly int WalkID;
    public static readonly int CoordinateX;
    public static readonly int CoordinateY;
    public static readonly int LinkID;
    public static readonly int SpeedAdd;
    public static readonly int Rotate;
    public static readonly int isStand;

    static ExlField_Walk()
    {
        ExlData tabel = ExlDataMgr.Walk;
        if (tabel != null)
        {
            tabel.GetFieldByName("SpotID",out SpotID);
            tabel.GetFieldByName("WalkID", out WalkID);
            tabel.GetFieldByName("CoordinateX",out CoordinateX);
            tabel.GetFieldByName("CoordinateY",out CoordinateY);
            tabel.GetFieldByName("LinkID",out LinkID);
            tabel.GetFieldByName("SpeedAdd",out SpeedAdd);
            tabel.GetFieldByName("Rotate",out Rotate);
            tabel.GetFieldByName("isStand", out isStand);
        }
    }

    public static Vector2 GetSpotPoint(int spotId)
    {
        Vector2 point = Vector2.zero;
        // Ids of 0 or below skip the lookup and, like an id with no row, return (0, 0).
        if (spotId > 0) {
            ExlRow row = ExlDataMgr.Walk.GetRowById(spotId);
            if (row != null) {
                // Each cell is turned to text and parsed, so a cell holding 12.5 and another
                // holding -3 give the point (12.5, -3); text that is not a number makes
                // float.Parse throw.
                point.x = float.Parse(row.GetRowField(CoordinateX).ToString());
                point.y = float.Parse(row.GetRowField(CoordinateY).ToString());
            }   
        }
        return point;
    }
}
