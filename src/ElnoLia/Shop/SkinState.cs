/*
 * Three shop skin states, numbered 0 to 2 in declared order.
 */
namespace ElnoLia.Shop
{
    public enum SkinState
    {
        NotReady,
        Ready,
        Used
    }
}
