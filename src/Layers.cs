/*
 * Resolves layer names to Unity layer indices once, when the class is first used; a name with no
 * matching layer gives -1 from LayerMask.NameToLayer.
 */
using UnityEngine;

public static class Layers
{
    public static readonly string DefaultS = "Default";
    /// <summary>
    /// Each index field comes after its name field because static initializers run in textual order
    /// and read the string declared above.
    /// </summary>
    public static readonly int Default = LayerMask.NameToLayer(DefaultS);

    public static readonly string WallS = "Wall";
    public static readonly int Wall = LayerMask.NameToLayer(WallS);

    public static readonly string PlayerS = "Player";
    public static readonly int Player = LayerMask.NameToLayer(PlayerS);

    public static readonly string CoinS = "Coin";
    public static readonly int Coin = LayerMask.NameToLayer(CoinS);

    public static readonly string PowerS = "Power";
    public static readonly int Power = LayerMask.NameToLayer(PowerS);

    public static readonly string MagnetS = "Magnet";
    public static readonly int Magnet = LayerMask.NameToLayer(MagnetS);
}
