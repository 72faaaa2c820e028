namespace ElnoLia.Player
{
    /// <summary>
    /// The track, bottom or top; PlayerMovement multiplies the track offset by the value.
    /// </summary>
    public enum PlayerPositionY
    {
        Bot = -1,
        Top = 1
    }
}
