// Stand-in for the VacuumShaders Curved World renderer controller: holds the bend values only.
using UnityEngine;

namespace VacuumShaders.CurvedWorld
{
    public class CurvedWorld_Controller : MonoBehaviour
    {
        public float _V_CW_Bend_X;
        public float _V_CW_Bend_Z;
    }
}
