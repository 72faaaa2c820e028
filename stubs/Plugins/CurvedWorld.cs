// Stand-in for the curved-world and water renderer plug-in: plain fields for the bend settings and the
// water's material; nothing is drawn.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_Y;
        public float _V_CW_Bias_Y;
    }
}

namespace VacuumShaders.CurvedWorld.Water
{
    public class WaterBase : MonoBehaviour
    {
        public Material sharedMaterial;
    }
}
