using ElnoLia.Track;
using UnityEngine;

namespace ElnoLia.Player
{
    /// <summary>
    /// The scene's environment particles, run at a speed in proportion to the track's.
    /// </summary>
    public class Environment : MonoBehaviour
    {
        private static Environment Instance;

        public ParticleSystem[] Particles;
        public float SpeedFactor = 0.5f;

        private void Awake()
        {
            Instance = this;
        }

        public static void ChangeParticleSpeed()
        {
            if (Instance == null) return;
            foreach (ParticleSystem particles in Instance.Particles)
            {
                ParticleSystem.MainModule main = particles.main;
                main.simulationSpeed = TrackPart.Speed * Instance.SpeedFactor;
            }
        }
    }
}
