/*
 * Copies the component's enabled state into a pair of global shader keywords, so every shader
 * using them switches water vertex displacement on or off together.
 */
using UnityEngine;


namespace VacuumShaders.CurvedWorld.Water
{
    [RequireComponent( typeof(WaterBase) )]
    [AddComponentMenu("VacuumShaders/Curved World/Water/Displace")]
    [ExecuteInEditMode]
    public class Displace : MonoBehaviour
    {
        /// <summary>
        /// Unity does not call OnEnable for a component that starts disabled, so Awake sets the OFF
        /// keyword in that case.
        /// </summary>
        public void Awake()
        {
            // Set on or off depending of componennt enabled status.
            if (enabled)
            {
                OnEnable();
            }
            else
            {
                OnDisable();
            }
        }

        public void OnEnable()
        {
            Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_OFF");
        }

        public void OnDisable()
        {
            Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
            Shader.DisableKeyword("WATER_VERTEX_DISPLACEMENT_ON");
        }
    }
}
