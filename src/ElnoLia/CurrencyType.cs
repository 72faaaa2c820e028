namespace ElnoLia
{
    /// <summary>
    /// Coins are the soft currency and Diamonds the hard one; the shop prices in Pearl, paid from the
    /// soft currency.
    /// </summary>
    public enum CurrencyType
    {
        Coins,
        Diamonds,
        Pearl
    }
}
