using UnityEngine;

namespace VehicleDynamics
{
    // The operator's brake pedal and parking brake, read by the drive train.
    public class XEBrakes : MonoBehaviour, IXEBrakes
    {
        /// <summary>
        /// Public setters the interface lacks; the scene's controls use them.
        /// </summary>
        public bool ParkingBrake { get; set; }
        public float NormalizedBrake { get; set; }
    }
}
