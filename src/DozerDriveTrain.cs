/*
 * Builds an AGX powerline for a tracked dozer and drives it from throttle, steering and brake
 * inputs each frame. Initialize chains the engine through a torque converter, the DozerGearBox
 * gear and a locked centre differential to a clutch and a locked side differential per track, then
 * fans each side out to six per-wheel gears with brake hinges. OnUpdate turns sideways input and
 * the gearbox lever into per-side gear ratios, drives clutches, brakes, throttle and track
 * animations, and zeroes ratios with full brake when the machine is not working. Turning the
 * engine off or spawning tears the powerline down and rebuilds it.
 */
using UnityEngine;
using AGXUnity;
using agxDriveTrain;
using agxPowerLine;
using System;
using VehicleDynamics;
using VehicleDynamics.AGX;

public class DozerDriveTrain : DriveTrainController, ITracksAGX, IDeceleratorThrottle, IThrotle
{
    private DozerGearBox dozerGearBox;

    [SerializeField] private Constraint _leftSprocket;
    [SerializeField] private Constraint _rightSprocket;
    private agx.Hinge _leftHinge = null;
    private agx.Hinge _rightHinge = null;

    private TorqueConverter _torqueConverter = null;
    private DryClutch _rightClutch = null;
    private Gear _rightGear = null;
    private DryClutch _leftClutch = null;
    private Gear _leftGear = null;
    private Differential _differential = null;
    [SerializeField] private bool _enableEngine = false;
    [SerializeField] private float gearRatioValue = 100f;

    private agx.Hinge _leftBrakeHinge;
    private agx.Hinge _rightBrakeHinge;
    [SerializeField] private float brakeStrength = 250000f;
    [SerializeField] private float deceleratorStrength = 10000f;

    [SerializeField] private bool brake = false;
    [SerializeField, Range(0, 1)] private float brakeValue = 1;

    [SerializeField] private bool _rightClutchBool;
    [SerializeField] private bool _leftClutchBool;


    [Range(-1, 1), SerializeField] private float _rightGearRange;
    [Range(-1, 1), SerializeField] private float _leftGearRange;

    [SerializeField] private RigidBody _bodyRigidbody;

    [SerializeField] private float _middleRpms;
    [Range(0,1)] public float minThrottleReference;
    [Range(0, 1)] public float maxThrottleReference;

    [SerializeField] private float animationMod = 2;
    [SerializeField] private float animationTurningMod = 0.3f;
    [SerializeField] private float animationTurningModLow = 0.15f;
    [SerializeField] private Constraint[] leftWheels;
    [SerializeField] private Constraint[] rightWheels;


    /// <summary>
    /// Steering ratios read by UpdateSideways: the inner track uses lowTurningGearRange up to
    /// maxTurnThreshold of sideways input, and beyond it counter-rotates at -maxTurningGearRange.
    /// </summary>
    [SerializeField] private float lowTurningGearRange = 2.5f;
    [SerializeField] private float maxTurningGearRange = 1;
    [SerializeField] private float maxTurnThreshold = 0.6f;

    /// <summary>
    /// Filled by InitArray with six slots each; index i matches leftWheels[i] or rightWheels[i], so
    /// the wheel arrays need at least six constraints.
    /// </summary>
    private Gear[] _leftGears = null;
    private Gear[] _rightGears = null;
    private agx.Hinge[] _leftBrakeHinges = null;
    private agx.Hinge[] _rightBrakeHinges = null;

    private Differential _leftDifferential;
    private Differential _rightDifferential;

    public Animator leftTrackAnim;
    public Animator rightTrackAnim;
    private DozerWheelsSteering steeringComponent;
    private ExcavatorController _excavatorController;
    private IRabbitTurtleComponent _rabbitTurtleComponent;
    private IXEBrakes _brakes;

    public float LeftTrackInput => _leftGearRange;
    public float RightTrackInput => _rightGearRange;
    public float NormalizedForwardsInput { get; set; }
    public float NormalizedSidewaysInput { get; set; }

    private float _normalizedSpeed;
    public float NormalizedThrotle { get; set; }
    public float Decelerator { get; set; }

    private bool initialized = false;
    private bool isTurning = false;

    // Constants
    private const float INITIAL_DEADZONE_THRESHOLD = 0.4f;

    /// <summary>
    /// Seven target RPMs indexed by throttle times six in CalculateCustomRPM, so throttle 0 gives
    /// 800 and throttle 1 gives 1750.
    /// </summary>
    private float[] rpmByThrottlePosition = new float[] { 800, 1000, 1200, 1400, 1600, 1675, 1750 };
    // State variables
    private bool _steerInitialized = false;
    private bool isTurningRight = false;

    /// <summary>
    /// Builds the full chain on each call, so StartEngine(false) and OnFinishSpawn can call it
    /// again after ResetDriveTrain. The engine starts disabled at zero throttle, and every wheel is
    /// braked at the end through SetBrake(1).
    /// </summary>
    protected override bool Initialize()
    {
        base.Initialize();

        // The per-wheel arrays must exist before the CreateSideDriveTrainN results are stored in
        // them below.
        InitArray();

        dozerGearBox = GetComponent<DozerGearBox>();
        steeringComponent = GetComponent<DozerWheelsSteering>();
        _excavatorController = GetComponent<ExcavatorController>();
        _rabbitTurtleComponent = GetComponent<IRabbitTurtleComponent>();
        _brakes = GetComponent<IXEBrakes>();

        if (dozerGearBox)
        {
            dozerGearBox.Initialize();
        }
        else
        {
            print("DozerDriveTrain: Gearbox not found.");
        }

        _powerLine = new PowerLine();

        GetSimulation().add(_powerLine);
        _combustionEngine = new CombustionEngine(_engineParameters);

        _combustionEngine.setThrottle(0);
        _powerLine.add(_combustionEngine);
        _combustionEngine.setEnable(false);

        _torqueConverter = new TorqueConverter();

        // All three differentials are locked, so the two outputs of each turn together and track
        // speed is set only by the per-wheel gear ratios and clutches.
        _differential = new Differential();
        _differential.setLock(true);
        _leftDifferential = new Differential();
        _leftDifferential.setLock(true);
        _rightDifferential = new Differential();
        _rightDifferential.setLock(true);

        _leftClutch = new DryClutch();
        _leftClutch.setTorqueCapacity(1E+06);
        _leftClutch.setTimeConstant(2);
        _leftClutch.setAutoLock(true);
        _leftClutch.setManualMode(true);
        _leftClutch.setLock(true);

        _rightClutch = new DryClutch();
        _rightClutch.setTorqueCapacity(1E+06);
        _rightClutch.setTimeConstant(2);
        _rightClutch.setAutoLock(true);
        _rightClutch.setManualMode(true);
        _rightClutch.setLock(true);

        RotationalActuator actuatorLeft1 = new RotationalActuator(leftWheels[0].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorLeft2 = new RotationalActuator(leftWheels[1].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorLeft3 = new RotationalActuator(leftWheels[2].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorLeft4 = new RotationalActuator(leftWheels[3].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorLeft5 = new RotationalActuator(leftWheels[4].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorLeft6 = new RotationalActuator(leftWheels[5].GetInitialized<Constraint>().Native.asHinge());

        RotationalActuator actuatorRight1 = new RotationalActuator(rightWheels[0].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorRight2 = new RotationalActuator(rightWheels[1].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorRight3 = new RotationalActuator(rightWheels[2].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorRight4 = new RotationalActuator(rightWheels[3].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorRight5 = new RotationalActuator(rightWheels[4].GetInitialized<Constraint>().Native.asHinge());
        RotationalActuator actuatorRight6 = new RotationalActuator(rightWheels[5].GetInitialized<Constraint>().Native.asHinge());

        Shaft engineShaft = new Shaft();
        Shaft leftShaft = new Shaft();
        Shaft rightShaft = new Shaft();
        Shaft leftDifferentialShaft = new Shaft();
        Shaft rightDifferentialShaft = new Shaft();
        Shaft outputShaft = new Shaft();
        Shaft outputShaftDifferentialSource = new Shaft();

        // Engine torque path: engine shaft, torque converter, output shaft, gearbox gear, then the
        // centre differential split into left and right.
        _combustionEngine.connect(engineShaft);
        engineShaft.connect(_torqueConverter);
        _torqueConverter.connect(outputShaft);

        outputShaft.connect(dozerGearBox.gear);
        dozerGearBox.gear.connect(outputShaftDifferentialSource);
        outputShaftDifferentialSource.connect(_differential);
        _differential.connect(rightDifferentialShaft);
        _differential.connect(leftDifferentialShaft);

        // Each side has one clutch between the centre differential and its side differential,
        // which SetLeftClutch and SetRightClutch open and close.
        leftDifferentialShaft.connect(_leftClutch);
        _leftClutch.connect(leftShaft);
        leftShaft.connect(_leftDifferential);

        rightDifferentialShaft.connect(_rightClutch);
        _rightClutch.connect(rightShaft);
        rightShaft.connect(_rightDifferential);

        (_leftGears[0], _leftBrakeHinges[0]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft1);
        (_leftGears[1], _leftBrakeHinges[1]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft2);
        (_leftGears[2], _leftBrakeHinges[2]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft3);
        (_leftGears[3], _leftBrakeHinges[3]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft4);
        (_leftGears[4], _leftBrakeHinges[4]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft5);
        (_leftGears[5], _leftBrakeHinges[5]) = CreateSideDriveTrainN(_leftDifferential, actuatorLeft6);

        (_rightGears[0], _rightBrakeHinges[0]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight1);
        (_rightGears[1], _rightBrakeHinges[1]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight2);
        (_rightGears[2], _rightBrakeHinges[2]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight3);
        (_rightGears[3], _rightBrakeHinges[3]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight4);
        (_rightGears[4], _rightBrakeHinges[4]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight5);
        (_rightGears[5], _rightBrakeHinges[5]) = CreateSideDriveTrainN(_rightDifferential, actuatorRight6);

        // SetBrake needs _brakes, so the GetComponent lookup above must have found an IXEBrakes.
        CalculateMass();
        SetBrake(1);
        initialized = true;
        return true;
    }

    /// <summary>
    /// Switching off rebuilds the powerline from scratch, so the engine returns to its disabled,
    /// zero-throttle, braked state.
    /// </summary>
    public override void StartEngine(bool enable)
    {
        if (!enable)
        {
            ResetDriveTrain();
            Initialize();
            return;
        }
        base.StartEngine(enable);
    }

    /// <summary>
    /// OnStartSpawn tears down and OnFinishSpawn rebuilds; the initialized flag keeps each step
    /// from running twice.
    /// </summary>
    public override void OnStartSpawn()
    {
        if (!initialized)
            return;
        ResetDriveTrain();
    }

    public override void OnFinishSpawn()
    {
        if (initialized)
            return;
        Initialize();
    }
    public override bool IsGoingForward()
    {
        // Uses the rounded km/h magnitude, so it needs at least 0.2 km/h in any direction while
        // the gearbox is in D.
        return dozerGearBox.GetAutomaticMode() == GearboxAutomaticGear.D && GetCurrentSpeed() > 0.1f;
    }
    /// <summary>
    /// Removes only the powerline and engine; Initialize must run afterwards before the drive train
    /// is used again.
    /// </summary>
    private void ResetDriveTrain()
    {
        GetSimulation().remove(_powerLine);
        _combustionEngine.Dispose();
        initialized = false;
    }


    private void InitArray()
    {
        _leftGears = new Gear[6];
        _rightGears = new Gear[6];
        _leftBrakeHinges = new agx.Hinge[6];
        _rightBrakeHinges = new agx.Hinge[6];

    }

    private void SetLeftTrackAnimValue(float gearRange, float mod)
    {
        leftTrackAnim.SetFloat("Speed", gearRange * mod);
    }

    private void SetRightTrackAnimValue(float gearRange, float mod)
    {
        rightTrackAnim.SetFloat("Speed", gearRange * mod);
    }

    /// <summary>
    /// Maps brake input plus Decelerator to a holding torque on every wheel brake hinge. Input at
    /// or above 0.5 or the parking brake uses amount 4 with brakeStrength: value 1 gives
    /// (4+0)*250000 = 1,000,000. Light braking uses deceleratorStrength: value 0.3 gives 0.3*10000
    /// = 3000. Decelerator 0.95 with value 0 forces brakeValue to 1 and gives (1+0.95)*10000 =
    /// 19500.
    /// </summary>
    public override void SetBrake(float value)
    {
        brakeValue = value;
        bool decelerate = Decelerator >= 0.9f;
        // Computed from the raw value before the decelerator override, so a forced brakeValue of 1
        // does not switch to the 4x amount.
        bool brakeHeld = brakeValue >= 0.5f;
        bool parkingBrake = _brakes.ParkingBrake;
        if (decelerate)
            brakeValue = 1;

        bool enable = brakeValue + Decelerator > 0 || parkingBrake;
        float brakeAmount = parkingBrake || brakeHeld ? 4 : brakeValue;
        var strength = Decelerator > 0 || brakeAmount < 0.5f ? deceleratorStrength : brakeStrength;
        var strengthResult = (brakeAmount + Decelerator) * strength;

        ApplyBrakeToHinges(_leftBrakeHinges, enable, strengthResult);
        ApplyBrakeToHinges(_rightBrakeHinges, enable, strengthResult);
    }

    /// <summary>
    /// A motor with target speed zero and a force range of plus or minus torque holds the wheel
    /// still until the drive torque exceeds that limit.
    /// </summary>
    private void ApplyBrakeToHinges(agx.Hinge[] hinges, bool enable, float torque)
    {
        foreach (var hinge in hinges)
        {
            agx.TargetSpeedController motor = hinge.getMotor1D();
            motor.setEnable(enable);
            motor.setSpeed(0);
            motor.setForceRange(new agx.RangeReal(-torque, torque));
        }
    }

    protected override void CalculateCustomRPM()
    {
        // Expects throttle in 0..1 so the rounded index stays within the seven table entries; for
        // example 0.5 * 6 = 3 gives 1400 RPM.
        int value = (int)Mathf.Round(NormalizedThrotle * 6);
        desiredRPM = IsEngineStarted() ? rpmByThrottlePosition[value] : 0;
        // Moves customRPM a fraction deltaTime / rpmAnimModifier of the way to the target each
        // frame, so larger modifiers ease more slowly.
        customRPM = Mathf.Lerp(customRPM, desiredRPM, Time.deltaTime / rpmAnimModifier);
    }

    public override float GetCurrentSpeed()
    {
        // Converts m/s to km/h and rounds to one decimal: 1.23 m/s becomes 4.428, then 44.28,
        // rounded to 44, giving 4.4.
        return Mathf.Round(GetSpeedMeterPerSecond() * 3.6f * 10) / 10;
    }
    public float GetSpeedMeterPerSecond()
    {
        return _bodyRigidbody.LinearVelocity.magnitude;
    }
    public void SetTracksDirectionAndClutch(float leftValue, float rightValue)
    {
    }

    /// <summary>
    /// Engages each side clutch only when its value is outside plus or minus 0.01, so 0.005 leaves
    /// that side disengaged.
    /// </summary>
    private void SetClutch(float leftValue, float rightValue)
    {
        _leftClutchBool = leftValue > 0.01f || leftValue < -0.01f;
        _rightClutchBool = rightValue > 0.01f || rightValue < -0.01f;
        _leftClutch.setEngage(_leftClutchBool);
        _rightClutch.setEngage(_rightClutchBool);
    }

    /// <summary>
    /// Variant of CreateSideDriveTrainN that also puts its own locked dry clutch between the
    /// differential and the wheel gear and returns it.
    /// </summary>
    private (Gear, DryClutch, agx.Hinge) CreateSideDriveTrain(Differential differential, RotationalActuator actuator)
    {
        Shaft differentialShaft = new Shaft();
        Shaft rotationalShaft = new Shaft();
        Shaft clutchShaft = new Shaft();

        Gear gear = new Gear();
        gear.setGearRatio(1);

        DryClutch clutch = new DryClutch();
        clutch.setTorqueCapacity(1E+06);
        clutch.setTimeConstant(2);
        clutch.setAutoLock(true);
        clutch.setManualMode(true);
        clutch.setLock(true);

        differential.connect(differentialShaft);
        differentialShaft.connect(clutch);
        clutch.connect(clutchShaft);
        clutchShaft.connect(gear);
        gear.connect(rotationalShaft);
        rotationalShaft.connect(actuator);

        //Brakes
        agx.Frame wheelFrame = new agx.Frame();
        agx.RigidBody body = rotationalShaft.getRotationalDimension().getOrReserveBody();
        wheelFrame.setLocalRotate(new agx.Quat(agx.Vec3.Z_AXIS(), rotationalShaft.getRotationalDimension().getWorldDirection()));

        agx.Hinge brakeHinge = new agx.Hinge(body, wheelFrame);
        GetSimulation().add(brakeHinge);
        return (gear, clutch, brakeHinge);

    }

    /// <summary>
    /// Builds one wheel branch: differential, shaft, unit-ratio gear, shaft, wheel hinge actuator.
    /// The brake hinge sits on the body backing the output shaft's rotational dimension, with its
    /// frame Z axis turned onto the shaft's world direction, so its motor acts about the wheel's
    /// spin axis.
    /// </summary>
    private (Gear, agx.Hinge) CreateSideDriveTrainN(Differential differential, RotationalActuator actuator)
    {
        Shaft differentialShaft = new Shaft();
        Shaft rotationalShaft = new Shaft();

        Gear gear = new Gear();
        gear.setGearRatio(1);

        differential.connect(differentialShaft);
        differentialShaft.connect(gear);
        gear.connect(rotationalShaft);
        rotationalShaft.connect(actuator);

        //Brakes
        agx.Frame wheelFrame = new agx.Frame();
        agx.RigidBody body = rotationalShaft.getRotationalDimension().getOrReserveBody();
        wheelFrame.setLocalRotate(new agx.Quat(agx.Vec3.Z_AXIS(), rotationalShaft.getRotationalDimension().getWorldDirection()));

        agx.Hinge brakeHinge = new agx.Hinge(body, wheelFrame);
        GetSimulation().add(brakeHinge);
        return (gear, brakeHinge);

    }

 

    /// <summary>
    /// _normalizedSpeed is refreshed after UpdateSideways, so track animations use the previous
    /// frame's speed.
    /// </summary>
    public override void OnUpdate()
    {
        if (IsWorking())
        {
            UpdateSideways();
            SetThrottle();
            _normalizedSpeed = GetNormalizedSpeed();
        }
        else
        {
            SetGearDirectionTracks(0, 0);
            SetBrake(1);
        }
    }

    private void SetLeftClutch(bool enabler)
    {
        _leftClutchBool = enabler;
        _leftClutch.setEngage(enabler);
    }
    private void SetRightClutch(bool enabler)
    {
        _rightClutchBool = enabler;
        _rightClutch.setEngage(enabler);
    }

    private void SetGearDirection(float gearRange)
    {
        _rightGearRange = gearRange;
        _leftGearRange = gearRange;
        _leftGear.setGearRatio(gearRange);
        _rightGear.setGearRatio(gearRange);
    }

    /// <summary>
    /// Sideways input is ignored until its magnitude first exceeds 0.4; after that any nonzero sign
    /// steers. Forward, a right turn at input 0.5 gives left 1 and right 2.5, and at 0.8 gives left
    /// 1 and right -1, a counter-rotation. Reverse uses the same cases with the signs flipped.
    /// </summary>
    private void UpdateSideways()
    {
        int steeringDirection = 0;
        float gearRange = 0;
        float gearRangeOpposite = 0;


        if (!_steerInitialized)
        {
            if (Mathf.Abs(NormalizedSidewaysInput) > INITIAL_DEADZONE_THRESHOLD)
            {
                _steerInitialized = true;
            }
        }
        else
        {

            steeringDirection = GetSteeringDirection(NormalizedSidewaysInput);
            isTurning = steeringDirection != 0;
        }
        // Applies the pedal brake first; the neutral case below overrides it with full brake.
        SetBrake(_brakes.NormalizedBrake);

        {

            switch (dozerGearBox.leverGear)
            {
                case XEGearBox.LeverGears.F:
                    if (steeringDirection > 0)
                    {
                        gearRange = maxTurningGearRange;
                        gearRangeOpposite = NormalizedSidewaysInput <= maxTurnThreshold ? lowTurningGearRange : -maxTurningGearRange;
                        isTurningRight = true;
                    }
                    else if (steeringDirection < 0)
                    {
                        gearRangeOpposite = maxTurningGearRange;
                        gearRange = NormalizedSidewaysInput >= -maxTurnThreshold ? lowTurningGearRange : -maxTurningGearRange;
                        isTurningRight = false;
                    }
                    else
                    {
                        gearRange = 1;
                        gearRangeOpposite = 1;
                    }
                    break;
                case XEGearBox.LeverGears.R:
                    if (steeringDirection > 0)
                    {
                        gearRange = -maxTurningGearRange;
                        gearRangeOpposite = NormalizedSidewaysInput <= maxTurnThreshold ? -lowTurningGearRange : maxTurningGearRange;
                        isTurningRight = true;
                    }
                    else if (steeringDirection < 0)
                    {
                        gearRangeOpposite = -maxTurningGearRange;
                        gearRange = NormalizedSidewaysInput >= -maxTurnThreshold ? -lowTurningGearRange : maxTurningGearRange;
                        isTurningRight = false;
                    }
                    else
                    {
                        gearRange = -1f;
                        gearRangeOpposite = -1f;
                    }
                    break;
                case XEGearBox.LeverGears.N:
                default:
                    gearRange = 0;
                    gearRangeOpposite = 0;
                    isTurning = false;
                    SetBrake(1);
                    break;
            }
        }

        // The gearbox receives isTurning as resolved here, with neutral forcing false.
        dozerGearBox.isTurning = isTurning;
        SetGearDirectionTracks(gearRange, gearRangeOpposite);
    }

    private int GetSteeringDirection(float value)
    {
        if (value > 0)
        {
            return 1;
        }
        else if (value < 0)
        {
            return -1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// A side whose ratio changed is declutched while all six of its wheel gears are set; the
    /// clutch is then re-engaged at the end only if the new ratio is nonzero, so a zero ratio
    /// leaves that side free.
    /// </summary>
    private void SetGearDirectionTracks(float leftGearRange, float rightGearRange)
    {
        // Update left side
        if (_leftGearRange != leftGearRange)
        {
            SetLeftClutch(false);
            _leftGearRange = leftGearRange;
            SetGearValueLeft(_leftGearRange);
        }

        // Update right side
        if (_rightGearRange != rightGearRange)
        {
            SetRightClutch(false);
            _rightGearRange = rightGearRange;
            SetGearValueRight(_rightGearRange);
        }
        // Update animations
        UpdateTrackAnimations();

        // Update steering component
        if (steeringComponent != null)
        {
            steeringComponent.SelectSteerDirection(NormalizedSidewaysInput);
        }

        SetLeftClutch(leftGearRange != 0);
        SetRightClutch(rightGearRange != 0);
    }
    private void UpdateTrackAnimations()
    {
        // Special case for low-speed turning
        if (isTurning && Mathf.Abs(NormalizedSidewaysInput) < maxTurnThreshold)
        {
            SetLeftTrackAnimValue(_rightGearRange, animationTurningModLow);
            SetRightTrackAnimValue(_leftGearRange, animationTurningModLow);
            return;
        }

        // Normal animation speed calculation
        float animSpeedMod = isTurning ? animationTurningMod : _normalizedSpeed * animationMod;
        SetLeftTrackAnimValue(_leftGearRange, animSpeedMod);
        SetRightTrackAnimValue(_rightGearRange, animSpeedMod);
    }

    private void SetThrottle() => _combustionEngine.setThrottle(NormalizedThrotle);

    private void SetGearValueLeft(float value)
    {
        foreach (var leftGear in _leftGears)
        {
            leftGear.setGearRatio(value);
        }
    }

    private void SetGearValueRight(float value)
    {
        foreach (var rightGear in _rightGears)
        {
            rightGear.setGearRatio(value);
        }
    }
}
