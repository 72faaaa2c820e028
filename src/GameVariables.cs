/// <summary>
/// Static, mutable tuning values and run state that any code can read or change: speeds, boost,
/// turbo and magnet durations, coin count, power-up flags and the sound setting.
/// </summary>
public static class GameVariables
{
    public static float PlayerSpeed = 2.0f;
    public static float MaxPlayerSpeed = 4.5f;
    public static float SpeedIncreaseFactor = 3.0f;

    public static float CharacterSpeed = 25.0f;

    public static float CameraSpeed = 1.0f;
    public static float CameraRotSpeed = 0.5f;

    /// <summary>
    /// Six-entry arrays of durations in ascending order; BoostTime, TurboTime and MagnetTime hold
    /// separate single values that are not derived from these arrays here.
    /// </summary>
    public static float[] BoostTimes = new float[] { 3.0f, 3.5f, 4.0f, 5.0f, 6.0f, 7.0f };
    public static float BoostTime = 3.0f;
    public static float MaxBoostTime = 20;
    public static float BoostSpeed = 2.0f;
    public static float MaxBoostSpeed = 9.0f;

    public static float[] TurboTimes = new float[] { 3.0f, 4.0f, 5.0f, 6.0f, 7.0f, 8.0f };
    public static float TurboSpeed = 4.0f;
    public static float MaxTurboSpeed = 9.0f;
    public static float TurboTime = 4.0f;
    public static float MaxTurboTime = 9.0f;

    public static float[] MagnetTimes = new float[] { 3.0f, 3.5f, 4.0f, 4.5f, 5.0f, 5.5f };
    public static float MagnetTime = 4.0f;
    public static float PlayerSpeedRot = 4.0f;

    /// <summary>
    /// None of these fields is readonly, so a value keeps whatever was last written, and every
    /// reader sees that change.
    /// </summary>
    public static int Coins = 0;

    public static bool Shield;
    public static bool Boost;
    public static bool TurboMode;

    public static float ScoreFactor = 3.0f;

    public static bool SoundOn = true;

    public static bool CanMove = true;
}
