/// <summary>
/// Four alliance list sections, numbered 1 to 4: members, gifts, time helps, tower resources.
/// </summary>
public enum AlliancePartListOpt  {
    MEMBERS_OPT = 1,
    GIFTS_OPT = 2,
    TIMEHELPS_OPT = 3,
    TOWERRES_OPT = 4,
}
