using ElnoLia.Track;
using UnityEngine;

namespace ElnoLia.Player
{
    /// <summary>
    /// The magnet's trigger around the runner: every coin that enters it flies to the runner.
    /// </summary>
    public class MagnetCollision : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.layer == Layers.Coin)
            {
                CoinPrefab coin = other.GetComponentInParent<CoinPrefab>();
                if (coin != null)
                {
                    coin.Collect();
                }
            }
        }
    }
}
