/// <summary>
/// Holds x and y indices, which default to -1, plus landType and waterType bytes.
/// </summary>
public class SWorldLandData
{
    public short xIndex = -1;

    public short yIndex = -1;

    public byte landType;

    public byte waterType;
}
