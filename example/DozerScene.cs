// Unity's part for the dozer: builds it as its prefab would, sends Start and Update, and takes the
// operator's controls. The example and the tests both use it.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using AGXUnity;
using agxDriveTrain;
using UnityEngine;
using VehicleDynamics;

public class DozerScene
{
    /// <summary>
    /// Every component goes on this one GameObject, so SendMessage on it reaches them all, and
    /// GetComponents from any of them finds the others, such as the single RigidBody that
    /// CalculateMass sums.
    /// </summary>
    public readonly GameObject dozer = new GameObject("Dozer");
    public readonly DozerDriveTrain driveTrain;
    public readonly DozerGearBox gearBox;
    public readonly DozerWheelsSteering steering;
    public readonly XEBrakes brakes;
    public readonly RigidBody body;
    /// <summary>
    /// Field initializers run before the constructor body, so the twelve wheel constraints exist
    /// before the constructor hands them to the drive train. Each wheel has its own GameObject, so
    /// Start sent to the dozer never reaches them. Their Native stays unset until something calls
    /// GetInitialized on them.
    /// </summary>
    public readonly Constraint[] leftWheels = Wheels("Left"), rightWheels = Wheels("Right");

    public DozerScene()
    {
        driveTrain = dozer.AddComponent<DozerDriveTrain>();
        gearBox = dozer.AddComponent<DozerGearBox>();
        steering = dozer.AddComponent<DozerWheelsSteering>();
        brakes = dozer.AddComponent<XEBrakes>();
        body = dozer.AddComponent<RigidBody>();
        // Private serialized fields are set as Unity's deserializer sets them; public ones directly.
        FieldOf("_bodyRigidbody").SetValue(driveTrain, body);
        // These names must match the drive train's fields exactly. A wrong name makes GetField
        // return null, and then SetValue throws NullReferenceException.
        FieldOf("leftWheels").SetValue(driveTrain, leftWheels);
        FieldOf("rightWheels").SetValue(driveTrain, rightWheels);
        // State reads each Animator's "Speed" float.
        driveTrain.leftTrackAnim = new GameObject("LeftTrack").AddComponent<Animator>();
        driveTrain.rightTrackAnim = new GameObject("RightTrack").AddComponent<Animator>();
        // Each steering slot takes an array holding one joint.
        steering.leftFrontCylindricalJoint = SteeringJoint("LeftFront");
        steering.leftbackCylindricalJoint = SteeringJoint("LeftBack");
        steering.rightFrontCylindricalJoint = SteeringJoint("RightFront");
        steering.rightbackCylindricalJoint = SteeringJoint("RightBack");
    }

    private static Constraint[] Wheels(string side) =>
        Enumerable.Range(1, 6).Select(i => new GameObject(side + "Wheel" + i).AddComponent<Constraint>()).ToArray();

    /// <summary>
    /// Adds two LockControllers to the joint's GameObject, and Steer reads the second one. Changing
    /// the order or the count changes which controller Steer reads.
    /// </summary>
    private static Constraint[] SteeringJoint(string name)
    {
        var joint = new GameObject(name).AddComponent<Constraint>();
        joint.gameObject.AddComponent<LockController>();
        joint.gameObject.AddComponent<LockController>();
        return new[] { joint };
    }

    /// <summary>
    /// Without DeclaredOnly, this lookup also finds protected fields inherited from
    /// DriveTrainController, such as _combustionEngine and _powerLine. It does not find private
    /// fields of a base class.
    /// </summary>
    private static FieldInfo FieldOf(string name) =>
        typeof(DozerDriveTrain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);

    // A field of the drive train that no public member shows, such as "_leftClutch".
    public T Field<T>(string name) => (T)FieldOf(name).GetValue(driveTrain);

    /// <summary>
    /// Reads the second LockController of the slot's only joint, which is the one SteeringJoint
    /// adds last.
    /// </summary>
    public static float Steer(Constraint[] joint) => joint[0].GetComponents<LockController>()[1].Position;

    /// <summary>
    /// Components receive Start in the order they were added: drive train, gear box, steering,
    /// brakes, then body. Those with no Start method are skipped.
    /// </summary>
    public void Start() => dozer.SendMessage("Start");

    // Takes one control line; gives what to print, or null when the line is not understood.
    public string Control(string line)
    {
        // Runs of spaces collapse. An empty line gives no words, so FirstOrDefault is null, the
        // default case applies and the result is null.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Invariant culture makes "0.5" parse the same in every locale. A missing word throws
        // IndexOutOfRangeException, which ends in null.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        // Only "on" and "off" are accepted. Any other word throws FormatException, and Control
        // then returns null.
        bool On() => words[1] == "on" || (words[1] == "off" ? false : throw new FormatException());
        try
        {
            switch (words.FirstOrDefault())
            {
                case "engine": driveTrain.StartEngine(On()); break;
                // Lever names are case-sensitive: "F", "N" or "R". Any other name makes Enum.Parse
                // throw ArgumentException.
                case "lever": gearBox.leverGear = Enum.Parse<XEGearBox.LeverGears>(words[1]); break;
                case "throttle": driveTrain.NormalizedThrotle = Number(1); break;
                case "steer": driveTrain.NormalizedSidewaysInput = Number(1); break;
                case "brake": brakes.NormalizedBrake = Number(1); break;
                case "park": brakes.ParkingBrake = On(); break;
                case "decel": driveTrain.Decelerator = Number(1); break;
                // The body's velocity is set directly here; speed readings are taken from it.
                case "velocity": body.LinearVelocity = new Vector3(Number(1), Number(2), Number(3)); break;
                case "respawn":
                    // Respawn runs both spawn hooks back to back: first the tear-down, then the
                    // rebuild.
                    driveTrain.OnStartSpawn();
                    driveTrain.OnFinishSpawn();
                    break;
                case "frames":
                    // Sends N Update messages, then reports the state. A zero or negative N sends
                    // none but still returns the state.
                    for (int frame = int.Parse(words[1]); frame > 0; frame--)
                        dozer.SendMessage("Update");
                    return State();
                default: return null;
            }
            // An empty string means the line was accepted and there is nothing to print. Program
            // prints nothing for it.
            return "";
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return null;
        }
    }

    public string State()
    {
        // The first left brake hinge's motor stands for every brake. Its force is the upper bound
        // of its force range while enabled, and 0 otherwise.
        var brake = Field<agx.Hinge[]>("_leftBrakeHinges")[0].getMotor1D();
        // Invariant culture keeps '.' as the decimal separator in the printed numbers.
        return string.Create(CultureInfo.InvariantCulture,
            $"engine {(driveTrain.IsEngineStarted() ? "on" : "off")} rpm {driveTrain.GetRPM():0} km/h {driveTrain.GetCurrentSpeed()}" +
            $" forward {driveTrain.IsGoingForward()} tracks {driveTrain.LeftTrackInput} {driveTrain.RightTrackInput}" +
            $" clutches {Field<DryClutch>("_leftClutch").getEngage()} {Field<DryClutch>("_rightClutch").getEngage()}" +
            $" brake {(brake.getEnable() ? brake.getForceRange().upper() : 0)} throttle {Field<CombustionEngine>("_combustionEngine").getThrottle()}" +
            $" steer {Steer(steering.leftFrontCylindricalJoint)} {Steer(steering.leftbackCylindricalJoint)}" +
            $" {Steer(steering.rightFrontCylindricalJoint)} {Steer(steering.rightbackCylindricalJoint)}" +
            $" anim {driveTrain.leftTrackAnim.GetFloat("Speed")} {driveTrain.rightTrackAnim.GetFloat("Speed")}");
    }
}
