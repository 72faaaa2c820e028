/*
 * A track element that adds only a public power-up type field.
 */
namespace ElnoLia.Track
{
    public class PowerUpPrefab : ElementPrefab
    {
        public PowerUpType Type;
    }
}
