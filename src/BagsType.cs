/// <summary>
/// Bag kinds stored as int; the values run from 1 to 6, then jump to 8.
/// </summary>
public enum BagsType : int
{		
		CONSUME_BAG = 1,
		EQUIP_BAG = 2,
        GEM_BAG = 3,
		METRAIL_BAG = 4,
        BATTLEPLANE_BAG = 5,
        CHIP_BAG=  6,
    WARSHIP_DEBRIS_BAG = 8,
}
