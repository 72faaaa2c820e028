namespace ElnoLia.Player
{
    /// <summary>
    /// The lane; PlayerMovement multiplies the lane offset by the value.
    /// </summary>
    public enum PlayerPositionX
    {
        Left = -1,
        Mid = 0,
        Right = 1
    }
}
