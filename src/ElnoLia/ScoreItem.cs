/*
 * Four kinds of score item, numbered 0 to 3 in declared order.
 */
namespace ElnoLia
{
    public enum ScoreItem
    {
        Coin,
        PowerUp,
        Destruction,
        MultiplierEffect
    }
}
