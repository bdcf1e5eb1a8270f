// Replacement for the NGUI toolkit (NGUITools): filled by the NGUI replacement's own work.
public static class NGUITools
{
}
