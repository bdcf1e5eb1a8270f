// Mono Info of watchTower, store the Item and The Obj
public class WatchTowerItemAndObj {
    /// <summary>
    /// Pairs a row component with its spawned GameObject so both can be looked up together.
    /// </summary>
    public WatchTowerItem WatchTowerItem;
    public UnityEngine.GameObject Obj;
}
