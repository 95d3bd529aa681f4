/*
 * Base for power-line drive trains. Each Update first recomputes customRPM, which GetRPM returns,
 * then calls the subclass's OnUpdate, so OnUpdate sees this frame's RPM. Engine state comes from
 * _combustionEngine: IsEngineStarted is false while it is null, and StartEngine needs it set.
 * GetNormalizedSpeed divides the km/h speed by maxSpeedKmh (12 by default) and clamps the result
 * to 0..1, so 6 km/h gives 0.5 and 18 km/h gives 1.
 */
using System.Linq;
using AGXUnity;
using agxDriveTrain;
using agxPowerLine;
using UnityEngine;

namespace VehicleDynamics.AGX
{
    public abstract class DriveTrainController : ScriptComponent
    {
        protected PowerLine _powerLine;
        protected CombustionEngine _combustionEngine;
        protected CombustionEngineParameters _engineParameters = new CombustionEngineParameters();

        protected float desiredRPM;
        protected float customRPM;
        [SerializeField] protected float rpmAnimModifier = 1f;
        [SerializeField] private float maxSpeedKmh = 12f;
        protected float mass;

        public virtual void StartEngine(bool enable) => _combustionEngine.setEnable(enable);

        public bool IsEngineStarted() => _combustionEngine != null && _combustionEngine.getEnable();

        public bool IsWorking() => IsEngineStarted();

        public float GetNormalizedSpeed() => Mathf.Clamp01(GetCurrentSpeed() / maxSpeedKmh);

        public float GetRPM() => customRPM;

        // The vehicle's mass: the sum of the rigid bodies on its GameObject.
        protected void CalculateMass() => mass = GetComponents<RigidBody>().Sum(body => body.Mass);

        public abstract void OnStartSpawn();
        public abstract void OnFinishSpawn();
        public abstract bool IsGoingForward();
        public abstract void SetBrake(float value);
        protected abstract void CalculateCustomRPM();
        public abstract float GetCurrentSpeed();
        public abstract void OnUpdate();

        protected void Update()
        {
            CalculateCustomRPM();
            OnUpdate();
        }
    }
}
