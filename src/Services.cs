/*
 * Identifier strings for leaderboards, achievements and in-app purchase products, grouped into
 * three static classes.
 */
using UnityEngine;

public static class LeaderBoards
{
    public static readonly string HighScore = "HighScore";
    public static readonly string Death = "Death";
    public static readonly string TotalDistance = "TotalDistance";
    public static readonly string TotalCoins = "TotalCoins";

}

public static class Achievments
{
    /// <summary>
    /// Achievement values start with digits and differ from their field names; for example,
    /// Dist1000 holds "1000km".
    /// </summary>
    public static readonly string Dist500 = "500km";
    public static readonly string Dist1000 = "1000km";
    public static readonly string Dist10k = "10k_km";
    public static readonly string Dist1m = "1m_km";
    public static readonly string Stars500 = "500stars";
    public static readonly string Points10k = "10k_points";
    public static readonly string SafeMe1 = "1safeme";

}

public static class Purchases
{
    /// <summary>
    /// The Diamonds values are spelled "Daimonds", so code that uses these fields receives that
    /// spelling, not the one in the field name.
    /// </summary>
    public static readonly string Diamonds1 = "Daimonds1";
    public static readonly string Diamonds2 = "Daimonds2"; 

    public static readonly string Pearl1 = "Pearl1";
    public static readonly string Pearl2 = "Pearl2";
}
