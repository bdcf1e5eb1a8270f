/*
 * Pairs a march record with a settable march count.
 */
using net_pb;

public class HallOfWarClass
{
    public HallOfWarClass()
    {
    }
    public PBMarchInfo Info { get; set; }
    public int MarchCount { get; set; }
}
