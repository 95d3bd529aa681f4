// Stand-in for the C# API of AGX Dynamics (agx, agxSDK, agxPowerLine, agxDriveTrain), which can't
// be had here. It keeps what the project's code sets where the example or the tests read it back,
// and the links that connect() makes; setters that nothing reads back keep nothing. It simulates nothing.
using System;
using System.Collections.Generic;

namespace agx
{
    public class Constraint
    {
        public Hinge asHinge() => this as Hinge;
    }

    public class Hinge : Constraint
    {
        private readonly TargetSpeedController motor = new TargetSpeedController();

        public Hinge(RigidBody body, Frame frame) { }

        public TargetSpeedController getMotor1D() => motor;
    }

    public class Frame
    {
        public void setLocalRotate(Quat rotation) { }
    }

    public class Quat
    {
        public Quat(Vec3 from, Vec3 to) { }
    }

    public class Vec3
    {
        public static Vec3 Z_AXIS() => new Vec3();
    }

    public class RigidBody { }

    public class TargetSpeedController
    {
        private bool enable;
        private double speed;
        private RangeReal forceRange;

        public void setEnable(bool enable) => this.enable = enable;
        public bool getEnable() => enable;
        public void setSpeed(double speed) => this.speed = speed;
        public double getSpeed() => speed;
        public void setForceRange(RangeReal forceRange) => this.forceRange = forceRange;
        public RangeReal getForceRange() => forceRange;
    }

    public class RangeReal
    {
        private readonly double lowerValue, upperValue;

        public RangeReal(double lower, double upper) => (lowerValue, upperValue) = (lower, upper);

        public double lower() => lowerValue;
        public double upper() => upperValue;
    }
}

namespace agxSDK
{
    public class Simulation
    {
        private readonly List<object> contents = new List<object>();

        public void add(object item) => contents.Add(item);
        public bool remove(object item) => contents.Remove(item);
        public bool contains(object item) => contents.Contains(item);
    }
}

namespace agxPowerLine
{
    public class Unit
    {
        public readonly List<Unit> connections = new List<Unit>();

        public bool connect(Unit unit)
        {
            connections.Add(unit);
            return true;
        }
    }

    public class PowerLine
    {
        /// <summary>
        /// Keeps nothing, unlike AGX's PowerLine.add, which takes the unit into the power line.
        /// </summary>
        public void add(Unit unit) { }
    }

    public class RotationalDimension
    {
        private agx.RigidBody body;

        public agx.RigidBody getOrReserveBody() => body ??= new agx.RigidBody();
        /// <summary>
        /// Always gives the Z axis here, unlike AGX, where the direction follows the dimension's
        /// body in the world.
        /// </summary>
        public agx.Vec3 getWorldDirection() => agx.Vec3.Z_AXIS();
    }

    public class RotationalActuator : Unit
    {
        private readonly agx.Hinge hinge;

        public RotationalActuator(agx.Hinge hinge) => this.hinge = hinge;

        public agx.Hinge getHinge() => hinge;
    }
}

namespace agxDriveTrain
{
    using agxPowerLine;

    public class Shaft : Unit
    {
        private readonly RotationalDimension dimension = new RotationalDimension();

        public RotationalDimension getRotationalDimension() => dimension;
    }

    public class CombustionEngineParameters { }

    public class CombustionEngine : Unit, IDisposable
    {
        private double throttle;
        private bool enable;

        public CombustionEngine(CombustionEngineParameters parameters) { }

        public void setThrottle(double throttle) => this.throttle = throttle;
        public double getThrottle() => throttle;
        public void setEnable(bool enable) => this.enable = enable;
        public bool getEnable() => enable;
        // A disposed engine no longer runs.
        public void Dispose() => enable = false;
    }

    public class TorqueConverter : Unit { }

    public class DryClutch : Unit
    {
        private bool engage;

        public void setTorqueCapacity(double capacity) { }
        public void setTimeConstant(double timeConstant) { }
        public void setAutoLock(bool autoLock) { }
        public void setManualMode(bool manualMode) { }
        public void setLock(bool locked) { }
        public void setEngage(bool engage) => this.engage = engage;
        public bool getEngage() => engage;
    }

    public class Gear : Unit
    {
        private double ratio = 1;

        public void setGearRatio(double ratio) => this.ratio = ratio;
        public double getGearRatio() => ratio;
    }

    public class Differential : Unit
    {
        public void setLock(bool locked) { }
    }
}
