/*
 * String constants named for settings, currencies, shop items, lifetime stats and achievement
 * progress; callers get the value, so the text of a key matters, not its field name.
 */
using UnityEngine;

public static class Prefs
{
    public static readonly string PlayServisesConnected = "PSConnected";
    public static readonly string Sound = "Sound";

    /// <summary>
    /// SkinPre, BoostUpPre and BoostBPre end in a hyphen, so any text appended to them stays
    /// visibly separate from the prefix.
    /// </summary>
    public static readonly string SkinPre = "Skin-";
    public static readonly string BoostUpPre = "BoostUpPre-";
    public static readonly string UsedSkin = "SkinUsed";

    public static readonly string SoftCurrency = "SoftCurrency";
    public static readonly string HardCurrency = "HardCurrency";

    public static readonly string BoostBUsed = "BoostBUsed";
    public static readonly string BoostBPre = "BoostB-";

    /// <summary>
    /// Stat keys share an St_ prefix and achievement keys an Ach_ prefix, and several values are
    /// shorter than their field names.
    /// </summary>
    public static readonly string HighScore       = "St_HighScore";
    public static readonly string LongestRide     = "St_LongestRide";
    public static readonly string TotalDeath      = "St_TotalDeath";
    public static readonly string TotalDistance   = "St_TotalDist";
    public static readonly string TotalCoins      = "St_TotalCoins";

    public static readonly string Ach_500km   = "Ach_500km";
    public static readonly string Ach_500stars= "Ach_500st";
    public static readonly string Ach_1kkm    = "Ach_1kkm";
    public static readonly string Ach_10kpoints = "Ach_10kp";
    public static readonly string Ach_1safeme = "Ach_1sm";
    public static readonly string Ach_10kkm   = "Ach_10kkm";
    public static readonly string Ach_1mkm    = "Ach_1mkm";
}
