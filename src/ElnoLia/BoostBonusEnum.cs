namespace ElnoLia
{
    /// <summary>
    /// The bonus that a full coin bonus radial fires, in the order of ScoreManager.BonusProgress.
    /// </summary>
    public enum BoostBonusEnum
    {
        Shield = 0,
        Boost = 1,
        Turbo = 2,
        None = 3
    }
}
