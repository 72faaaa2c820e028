/*
 * Coin element that, once collected, flies from where it was to the player model's Center, then
 * deactivates and credits the score. Collect starts the flight at most once per activation, and
 * OnEnable clears that state so a pooled coin can be collected again.
 */
using UnityEngine;
using System.Collections;
using ElnoLia.Player;

namespace ElnoLia.Track
{
    public class CoinPrefab : ElementPrefab {

        public float MovementSpeed = 4f;
        private Transform thisTransform;
        private Collider coinCollider;
        private Vector3 initialPosition;
        private Coroutine MoveCoroutine;

        private void Awake()
        {
            thisTransform = transform;
            // The coin's collider is expected on its first child.
            coinCollider = transform.GetChild(0).GetComponent<Collider>();
        }
        private void OnEnable()
        {
            coinCollider.enabled = true;
            // Clears the handle so a coin reused from the pool can be collected again.
            MoveCoroutine = null;
        }
        public void Collect()
        {
            // Repeat calls during the flight, or calls before the player model exists, are
            // ignored.
            if (MoveCoroutine != null ||  PlayerMovement.PlayerPrefabSt == null) return;
            // Reparenting to the pool transform stops the coin moving with its previous parent
            // during the flight.
            thisTransform.parent = MyPrefabPool.Transform;
            initialPosition = thisTransform.position;
            if(gameObject.activeSelf)
                MoveCoroutine = StartCoroutine(MoveToPlayer());
        }

        private IEnumerator MoveToPlayer()
        {
            float t = 0;
            while (t < 1f)
            {
                yield return new WaitForEndOfFrame();
                if (PlayerMovement.PlayerPrefabSt != null)
                {
                    // The target is read again each frame, so the coin follows a moving player.
                    thisTransform.position = Vector3.Lerp(initialPosition, PlayerMovement.PlayerPrefabSt.Center.position, t);
                }
                // With MovementSpeed 4, t goes from 0 to 1 in about 0.25 seconds.
                t += MovementSpeed*Time.deltaTime;
            }

            gameObject.SetActive(false);
            ScoreManager.IncreaseFactor(ScoreItem.Coin);
            ScoreManager.AddCoin();
            MoveCoroutine = null;
        }
    }
}
