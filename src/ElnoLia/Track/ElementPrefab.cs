using UnityEngine;

namespace ElnoLia.Track
{
    /// <summary>
    /// Base of everything placed on a track piece: coins, obstacles and power-ups.
    /// </summary>
    public class ElementPrefab : MonoBehaviour
    {
        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
