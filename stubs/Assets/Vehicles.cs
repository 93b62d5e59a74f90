// Stand-ins for the vehicle packages: Standard Assets' car controller and its user control, and
// EVP's vehicle controller with its tire marks and particles. They hold the members the game's
// scripts use; no vehicle is simulated.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour { }

    public class CarUserControl : MonoBehaviour { }
}

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxSteerAngle = 35;
        public float steerInput;
    }

    public class TireMarksRenderer : MonoBehaviour { }

    public class TireParticleEmitter : MonoBehaviour { }
}
