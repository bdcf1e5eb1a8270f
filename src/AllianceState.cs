enum AllianceState
{
    /// <summary>
    /// Values start at 1; 0 matches no state.
    /// </summary>
    BOTH_HAVE = 1,
    I_HAVE = 2,
    HE_HAVE= 3,
    NO_HAVE = 4,
}
