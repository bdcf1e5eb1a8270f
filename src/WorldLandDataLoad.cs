/// <summary>
/// Holds the static land layout of the world map, indexed [unit x, unit y]. It stays null until the
/// layout is loaded; World reads it for each tile's SWorldLandData.
/// </summary>
public class WorldLandDataLoad
{
    public SWorldLandData[,] DWorldLandArray = null;

    /// <summary>
    /// The layout entry of a unit cell, or null when nothing is loaded or the cell is off the map.
    /// </summary>
    public SWorldLandData GetData(int x, int y)
    {
        if (DWorldLandArray == null)
        {
            return null;
        }
        if (x < 0 || y < 0 || x >= DWorldLandArray.GetLength(0) || y >= DWorldLandArray.GetLength(1))
        {
            return null;
        }
        return DWorldLandArray[x, y];
    }
}
