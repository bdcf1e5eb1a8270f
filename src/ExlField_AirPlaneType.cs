/*
 * Resolves the two AirPlaneType column indices, TypeID and Point, once from
 * ExlDataMgr.AirPlaneType. Both stay 0 if that table isn't loaded before first use.
 */
using System.Xml.Serialization;

    public class ExlField_AirPlaneType
    {
        static ExlField_AirPlaneType()
        {
            ExlData exlData = ExlDataMgr.AirPlaneType;
            if (exlData != null)
            {
                exlData.GetFieldByName("TypeID", out TypeID);
                exlData.GetFieldByName("Point", out Point);
            }
        }
        public static readonly int TypeID;
        public static readonly int Point;
    }
