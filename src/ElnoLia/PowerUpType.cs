namespace ElnoLia
{
    /// <summary>
    /// Turbo, Boost and Magnet run on the power-up timers; the others act once when picked up.
    /// </summary>
    public enum PowerUpType
    {
        Turbo,
        Boost,
        Magnet,
        Bounce,
        Shield,
        Diamond
    }
}
