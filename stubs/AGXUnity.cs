// Stand-in for AGXUnity, the Unity plug-in of AGX Dynamics, which can't be had here. Components
// initialize once, on Start or when another asks for them, and share the scene's one simulation.
// RigidBody.LinearVelocity stands for what AGX would compute: the caller sets it.
using UnityEngine;

namespace AGXUnity
{
    public class ScriptComponent : MonoBehaviour
    {
        private static readonly agxSDK.Simulation simulation = new agxSDK.Simulation();
        private bool initialized;

        protected virtual bool Initialize() => true;

        public T GetInitialized<T>() where T : ScriptComponent
        {
            if (!initialized)
                initialized = Initialize();
            return this as T;
        }

        protected void Start() => GetInitialized<ScriptComponent>();

        public agxSDK.Simulation GetSimulation() => simulation;
    }

    public class Constraint : ScriptComponent
    {
        public agx.Constraint Native { get; private set; }

        /// <summary>
        /// Every constraint gets a hinge here; AGXUnity's native follows the constraint's type.
        /// </summary>
        protected override bool Initialize()
        {
            Native = new agx.Hinge(new agx.RigidBody(), new agx.Frame());
            return true;
        }
    }

    public class RigidBody : ScriptComponent
    {
        public float Mass { get; set; }
        public Vector3 LinearVelocity { get; set; }
    }

    public class LockController : MonoBehaviour
    {
        public float Position { get; set; }
    }
}
