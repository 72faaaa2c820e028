using System.Collections.Generic;
using UnityEngine;

namespace ElnoLia.Track
{
    /// <summary>
    /// Keeps hidden copies of the track elements, so that new pieces reuse them; a copy is instantiated
    /// only when none of its prefab is free.
    /// </summary>
    public class MyPrefabPool : MonoBehaviour
    {
        public static Transform Transform;

        private static Dictionary<ElementPrefab, Stack<ElementPrefab>> freeCopies = new Dictionary<ElementPrefab, Stack<ElementPrefab>>();

        private void Awake()
        {
            Transform = transform;
            freeCopies.Clear();
        }

        public static ElementPrefab Take(ElementPrefab prefab)
        {
            Stack<ElementPrefab> free;
            if (freeCopies.TryGetValue(prefab, out free) && free.Count > 0)
            {
                return free.Pop();
            }
            return Instantiate(prefab, Transform);
        }

        public static void Give(ElementPrefab prefab, ElementPrefab copy)
        {
            copy.SetActive(false);
            copy.transform.SetParent(Transform);
            if (!freeCopies.ContainsKey(prefab))
            {
                freeCopies[prefab] = new Stack<ElementPrefab>();
            }
            freeCopies[prefab].Push(copy);
        }
    }
}
