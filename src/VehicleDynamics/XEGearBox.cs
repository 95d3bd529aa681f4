/*
 * A base gearbox component that holds only the lever positions F, N and R.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class XEGearBox : MonoBehaviour
    {
        public enum LeverGears { F, N, R }
    }
}
