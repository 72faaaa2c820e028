/*
 * Holds references to parts of an instantiated player model, which PlayerMovement and CoinPrefab
 * reach through the static PlayerPrefabSt.
 */
using UnityEngine;

namespace ElnoLia.Player
{
    public class PlayerPrefab : MonoBehaviour
    {
        public ParticleSystem Trail;
        public Transform Center;
        public GameObject Shield;
        public Animator Animator;
        public GameObject PickUpCoin;
        public GameObject DeathParticles;
        public SkinnedMeshRenderer Mesh;
        public GameObject MagnetParticles;
    }
}
