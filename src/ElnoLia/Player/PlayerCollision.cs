/*
 * Sorts each trigger that the runner's collider enters by the other object's layer. Coins are
 * collected and counted, power-ups apply their effect, and walls go through HitObstacle only while
 * the runner is alive. Elements are found with GetComponentInParent because their colliders sit on
 * child objects.
 */
using ElnoLia.Track;
using UnityEngine;

namespace ElnoLia.Player
{
    /// <summary>
    /// Sits on the runner's collider and handles what it runs into: coins, power-ups and obstacles.
    /// </summary>
    public class PlayerCollision : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            int layer = other.gameObject.layer;
            if (layer == Layers.Coin)
            {
                CoinPrefab coin = other.GetComponentInParent<CoinPrefab>();
                if (coin != null)
                {
                    coin.Collect();
                    PlayerMovement.Instance.CollectCoins();
                }
            }
            else if (layer == Layers.Power)
            {
                PowerUpPrefab power = other.GetComponentInParent<PowerUpPrefab>();
                if (power != null)
                {
                    PickUp(power);
                }
            }
            else if (layer == Layers.Wall && PlayerMovement.isAlive)
            {
                // The isAlive check, which the death branch below clears, keeps further walls from
                // counting while the runner is dead.
                HitObstacle(other.GetComponentInParent<ElementPrefab>());
            }
        }

        private void PickUp(PowerUpPrefab power)
        {
            switch (power.Type)
            {
                case PowerUpType.Boost:
                    PlayerMovement.Instance.BoostPower();
                    break;
                case PowerUpType.Turbo:
                    PlayerMovement.Instance.TurboPower();
                    break;
                case PowerUpType.Magnet:
                    PlayerMovement.Instance.StartMagnet();
                    break;
                case PowerUpType.Bounce:
                    PlayerMovement.Instance.BouncePower();
                    SoundManager.PlaySound(Sounds.Bounce);
                    break;
                case PowerUpType.Shield:
                    PlayerMovement.SetActiveShield(true);
                    break;
                case PowerUpType.Diamond:
                    ScoreManager.AddDiamond();
                    ScoreManager.UpdateDiamond();
                    break;
            }
            // Every pickup, whatever its type, raises the score factor, plays the pickup sound and
            // hides the power-up so it cannot be taken twice.
            ScoreManager.IncreaseFactor(ScoreItem.PowerUp);
            SoundManager.PlaySound(Sounds.PowerPickUp);
            power.SetActive(false);
        }

        /// <summary>
        /// Turbo destroys the obstacle; a shield is used up destroying it; otherwise the runner dies.
        /// </summary>
        private void HitObstacle(ElementPrefab obstacle)
        {
            // Turbo is checked first: with both turbo and a shield on, the obstacle breaks and the
            // shield is kept.
            if (GameVariables.TurboMode)
            {
                Destruct(obstacle);
            }
            else if (GameVariables.Shield)
            {
                PlayerMovement.SetActiveShield(false);
                SoundManager.PlaySound(Sounds.ShieldOff);
                Destruct(obstacle);
            }
            else
            {
                // isAlive is cleared and the track stopped before the save-me opens;
                // GameUI.Continue restarts the track.
                PlayerMovement.isAlive = false;
                TrackPart.Stop();
                PlayerMovement.Instance.PlayDeath();
                SoundManager.PlaySound(Sounds.Death);
                GameUI.instance.OfferSaveMe();
            }
        }

        private void Destruct(ElementPrefab obstacle)
        {
            // obstacle is null when no ElementPrefab lies above the wall's collider; the score
            // factor still rises.
            if (obstacle != null)
            {
                obstacle.SetActive(false);
            }
            ScoreManager.IncreaseFactor(ScoreItem.Destruction);
        }
    }
}
