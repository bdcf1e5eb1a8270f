/// <summary>
/// A point on the world map. x and y hold the point in the system the producing transform names
/// (land, unit, view unit or pixel); Landx/Landy, Pixelx/Pixely and Unitx/Unity keep the same point
/// in the other systems where the transform knew them, and stay 0 otherwise.
/// </summary>
public class WorldUnit
{
    public int x;
    public int y;

    public int Landx;
    public int Landy;

    public int Pixelx;
    public int Pixely;

    public int Unitx;
    public int Unity;

    public WorldUnit()
    {
    }

    public WorldUnit(int x, int y)
    {
        this.x = x;
        this.y = y;
    }

    public WorldUnit(int x, int y, int landx, int landy, int pixelx, int pixely, int unitx, int unity)
    {
        this.x = x;
        this.y = y;
        Landx = landx;
        Landy = landy;
        Pixelx = pixelx;
        Pixely = pixely;
        Unitx = unitx;
        Unity = unity;
    }
}
