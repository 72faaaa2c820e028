/// <summary>
/// Scene name strings for six screens; each value matches its field name exactly.
/// </summary>
public static class Scenes 
{
    public static readonly string Game = "Game";
    public static readonly string Menu = "Menu";
    public static readonly string Shop = "Shop";
    public static readonly string Options = "Options";
    public static readonly string Stats = "Stats";
    public static readonly string Loading = "Loading";
}
