using UnityEngine;

namespace ElnoLia.Track
{
    /// <summary>
    /// Sits on a track piece and places a copy of its element at its own position while the piece is
    /// enabled; the copy is its child, so it moves with the piece.
    /// </summary>
    public class PrefabSpawner : MonoBehaviour
    {
        public ElementPrefab Prefab;
        private ElementPrefab element;

        private void OnEnable()
        {
            element = MyPrefabPool.Take(Prefab);
            element.transform.SetParent(transform, false);
            element.transform.localPosition = Vector3.zero;
            element.SetActive(true);
        }

        public void DetachElementPrefab()
        {
            if (element != null)
            {
                MyPrefabPool.Give(Prefab, element);
                element = null;
            }
        }
    }
}
