/*
 * Audio clip names for music and effects as strings; most effect names start with an underscore.
 */
using UnityEngine;

public static class Sounds 
{
    /// <summary>
    /// The two music names differ only in their first word, and both end in "_2".
    /// </summary>
    public static readonly string GameMusic = "main_mus_2";
    public static readonly string MenuMusic = "menu_mus_2";
    public static readonly string CoinPickUp = "coin_pickup";
    public static readonly string SwipeLR = "_swipe_waw2";
    public static readonly string SwipeUD = "_up_down_waw2";
    /// <summary>
    /// Boost and Turbo hold the same string, so both fields name one clip; changing only one of the
    /// values would make them differ.
    /// </summary>
    public static readonly string Boost = "_boost_pt1_5sec_waw";
    public static readonly string Turbo = "_boost_pt1_5sec_waw";
    public static readonly string Death = "_lose_dealy_waw";
    public static readonly string Buttons = "_normal_butt_waw";
    public static readonly string StartButton = "_start_button_waw";
    public static readonly string NewRecord = "_new_record_waw";
    public static readonly string PowerPickUp = "_pickup_powerup_waw";
    public static readonly string Counting = "_counting2_waw";
    public static readonly string ShieldOff = "_shield_off_waw";
    public static readonly string Bounce = "_bounce_waw";
}
