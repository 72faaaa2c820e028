/*
 * Pairs three ad zone name strings with integer indices; RewardsI has no initializer, so its value
 * is 0.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public static class AdsVideoZone
{
    public static readonly string Rewards = "rewardedVideo";
    public static readonly string SafeMe = "safeme";
    public static readonly string Headstart = "headstart";

    public static readonly int RewardsI;
    public static readonly int SafeMeI = 1;
    public static readonly int HeadstartI = 2;

}
