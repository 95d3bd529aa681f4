/*
 * An empty MonoBehaviour that adds no state or behaviour.
 */
using UnityEngine;

namespace VehicleDynamics
{
    public class ExcavatorController : MonoBehaviour { }
}
