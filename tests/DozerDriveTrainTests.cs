/*
 * Checks the dozer drive train through DozerScene: the power-line layout that Start builds, engine
 * start and stop, the effect of lever and steering on the twelve gear ratios, clutches and brake
 * forces, RPM easing, speed, track animations and respawn. xUnit creates a new instance, and so a
 * new scene, for each test. ScriptComponent's simulation is static, though, so every scene shares
 * it. Private state is read through the scene's reflection, and controls go through Control.
 */
using System.Linq;
using agxDriveTrain;
using agxPowerLine;
using VehicleDynamics;
using Xunit;

// Each test builds the dozer with the example's scene, sends Unity's Start and drives it with the
// operator's controls, as the example does.
public class DozerDriveTrainTests
{
    private readonly DozerScene scene = new DozerScene();

    /// <summary>
    /// Start runs before each test, so each test begins with the drive train already built.
    /// </summary>
    public DozerDriveTrainTests() => scene.Start();

    /// <summary>
    /// Asserts each result is not null, so a misspelled control fails the test instead of being
    /// skipped as Program skips it.
    /// </summary>
    private void Run(params string[] lines)
    {
        foreach (var line in lines)
            Assert.NotNull(scene.Control(line));
    }

    private T Field<T>(string name) => scene.Field<T>(name);

    private CombustionEngine Engine => Field<CombustionEngine>("_combustionEngine");

    /// <summary>
    /// Lists the six left gears, then the six right ones, so indexes 0 to 5 are left and 6 to 11
    /// are right.
    /// </summary>
    private double[] Ratios => Field<Gear[]>("_leftGears").Concat(Field<Gear[]>("_rightGears")).Select(gear => gear.getGearRatio()).ToArray();

    private bool[] Clutches => new[] { Field<DryClutch>("_leftClutch").getEngage(), Field<DryClutch>("_rightClutch").getEngage() };

    private agx.Hinge[] BrakeHinges => Field<agx.Hinge[]>("_leftBrakeHinges").Concat(Field<agx.Hinge[]>("_rightBrakeHinges")).ToArray();

    // The force range of each of the 12 brake hinges, 0 where the motor is off.
    private double[] Brakes => BrakeHinges.Select(hinge => hinge.getMotor1D()).Select(motor => motor.getEnable() ? motor.getForceRange().upper() : 0).ToArray();

    /// <summary>
    /// The simulation is shared by every scene, so tests check for particular objects rather than
    /// counts.
    /// </summary>
    private bool InSimulation(object item) => scene.driveTrain.GetSimulation().contains(item);

    // The unit after the shaft that leaves this one on the given branch.
    private static Unit Next(Unit unit, int branch = 0) => unit.connections[branch].connections.Single();

    [Fact]
    public void StartBuildsTheDriveTrainToEachWheelWithTheBrakesHeld()
    {
        // Follows the chain engine, shaft, torque converter, shaft, the gear box's gear, shaft,
        // differential. Each hop goes through Next.
        var converter = Next(Engine);
        Assert.IsType<TorqueConverter>(converter);
        Assert.Same(scene.gearBox.gear, Next(converter));
        var differential = Next(scene.gearBox.gear);
        var sides = new[] { (Field<DryClutch>("_leftClutch"), Field<Gear[]>("_leftGears"), scene.leftWheels), (Field<DryClutch>("_rightClutch"), Field<Gear[]>("_rightGears"), scene.rightWheels) };
        // On the differential, branch 0 leads to the right clutch and branch 1 to the left clutch.
        Assert.Equal(new Unit[] { sides[1].Item1, sides[0].Item1 }, new[] { Next(differential, 0), Next(differential, 1) });
        foreach (var (clutch, gears, wheels) in sides)
        {
            // Each clutch's shaft fans out to six gears, in the order of the side's gear array.
            Assert.Equal(gears, Enumerable.Range(0, 6).Select(i => Next(Next(clutch), i)));
            // After each gear comes an actuator whose hinge must be the matching wheel's Native
            // constraint, in wheel order.
            Assert.Equal(wheels.Select(wheel => wheel.Native), gears.Select(gear => ((RotationalActuator)Next(gear)).getHinge()));
        }
        Assert.All(Ratios, ratio => Assert.Equal(1, ratio));
        Assert.True(InSimulation(Field<PowerLine>("_powerLine")));
        Assert.False(Engine.getEnable());
        Assert.Equal(0, Engine.getThrottle());
        Assert.All(BrakeHinges, hinge => Assert.True(InSimulation(hinge)));
        // Speed 0 with a force range of -1e6 to 1e6 holds each brake hinge still.
        Assert.All(BrakeHinges, hinge => Assert.Equal((0, -1e6), (hinge.getMotor1D().getSpeed(), hinge.getMotor1D().getForceRange().lower())));
        Assert.All(Brakes, force => Assert.Equal(1e6, force));
    }

    [Fact]
    public void EngineStartsAndStopsByRebuildingTheDriveTrain()
    {
        Run("engine on");
        Assert.True(Engine.getEnable());
        // Keeps the first engine and power line so they can be checked after the stop.
        var (engine, powerLine) = (Engine, Field<PowerLine>("_powerLine"));

        // Stopping replaces both objects. The old line leaves the simulation, the old engine reads
        // as disabled, and a new line goes in.
        Run("engine off");
        Assert.False(InSimulation(powerLine));
        Assert.False(engine.getEnable());
        Assert.NotSame(engine, Engine);
        Assert.True(InSimulation(Field<PowerLine>("_powerLine")));
        Assert.False(scene.driveTrain.IsEngineStarted());
    }

    [Fact]
    public void LeverSetsBothTracksAndTheClutchesWhileTheEngineRuns()
    {
        // Lever R while the engine runs sets every ratio to -1, engages both clutches and releases
        // the brakes.
        Run("engine on", "throttle 0.5", "lever R", "frames 1");
        Assert.All(Ratios, ratio => Assert.Equal(-1, ratio));
        Assert.Equal(new[] { true, true }, Clutches);
        Assert.All(Brakes, force => Assert.Equal(0, force));
        Assert.Equal(0.5, Engine.getThrottle(), 6);

        Run("lever F", "frames 1");
        Assert.All(Ratios, ratio => Assert.Equal(1, ratio));

        // Lever N sets every ratio to 0, disengages both clutches and holds the brakes at 1e6.
        Run("lever N", "frames 1");
        Assert.All(Ratios, ratio => Assert.Equal(0, ratio));
        Assert.Equal(new[] { false, false }, Clutches);
        Assert.All(Brakes, force => Assert.Equal(1e6, force));
    }

    [Fact]
    public void EngineOffStopsTheTracksAndHoldsTheBrakes()
    {
        Run("engine on", "lever F", "frames 1", "engine off", "frames 1");
        Assert.All(Ratios, ratio => Assert.Equal(0, ratio));
        Assert.Equal(new[] { false, false }, Clutches);
        Assert.All(Brakes, force => Assert.Equal(1e6, force));
    }

    [Fact]
    public void SteeringArmsPastTheDeadZoneThenTurnsTracksAndJoints()
    {
        // A new sideways input takes effect a frame late. After one frame of steer 0.5 both tracks
        // still read 1, and after the next frame the right gears read 2.5.
        Run("engine on", "lever F", "steer 0.3", "frames 2");
        Assert.Equal((1f, 1f), (scene.driveTrain.LeftTrackInput, scene.driveTrain.RightTrackInput));
        Run("steer 0.5", "frames 1");
        Assert.Equal((1f, 1f), (scene.driveTrain.LeftTrackInput, scene.driveTrain.RightTrackInput));
        Run("frames 1");
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 2.5, 2.5, 2.5, 2.5, 2.5, 2.5 }, Ratios);
        var steering = scene.steering;
        var joints = new[] { steering.leftFrontCylindricalJoint, steering.leftbackCylindricalJoint, steering.rightFrontCylindricalJoint, steering.rightbackCylindricalJoint };
        // At steer 0.5 the front joints go opposite to the back joints (left front -0.5, left back
        // 0.5), and steer -0.5 mirrors them.
        Assert.Equal(new[] { -0.5f, 0.5f, 0.5f, -0.5f }, joints.Select(DozerScene.Steer));
        Run("steer -0.5", "frames 1");
        Assert.Equal(new[] { 0.5f, -0.5f, -0.5f, 0.5f }, joints.Select(DozerScene.Steer));
        Run("steer 0", "frames 1");
        Assert.All(joints.Select(DozerScene.Steer), position => Assert.Equal(0, position));
    }

    /// <summary>
    /// In F, 0.6 gives a low turn, with the right gears at 2.5. 0.8 counter-rotates the tracks (1,
    /// -1). A negative input swaps the sides, and R flips the signs.
    /// </summary>
    [Theory]
    [InlineData("F", "0.6", 1f, 2.5f)]
    [InlineData("F", "0.8", 1f, -1f)]
    [InlineData("F", "-0.6", 2.5f, 1f)]
    [InlineData("F", "-0.8", -1f, 1f)]
    [InlineData("R", "0.5", -1f, -2.5f)]
    [InlineData("R", "0.8", -1f, 1f)]
    [InlineData("R", "-0.5", -2.5f, -1f)]
    [InlineData("R", "-0.8", 1f, -1f)]
    public void TurnIsLowUpToTheThresholdAndHardPastIt(string lever, string sideways, float left, float right)
    {
        Run("engine on", "lever " + lever, "steer " + sideways, "frames 2");
        Assert.Equal((left, right), (scene.driveTrain.LeftTrackInput, scene.driveTrain.RightTrackInput));
    }

    [Theory]
    [InlineData("brake 0", 0)]
    [InlineData("brake 0.3", 3000)]
    [InlineData("brake 0.5", 1e6)]
    [InlineData("park on", 1e6)]
    [InlineData("decel 0.5", 5000)]
    [InlineData("decel 0.9", 19000)]
    public void BrakesFollowThePedalTheParkingBrakeAndTheDecelerator(string control, double force)
    {
        // Lever F matters here because lever N would hold every brake at 1e6 and hide the
        // control's own force.
        Run("engine on", "lever F", control, "frames 1");
        Assert.All(Brakes, brake => Assert.Equal(force, brake, 6));
    }

    [Fact]
    public void RpmEasesTowardsTheThrottlesTargetAndFallsWhenTheEngineStops()
    {
        Run("engine on", "throttle 0.5", "frames 1");
        // With throttle 0.5 the test expects 28 after one 0.02 s frame, which is 0.02 of the way
        // from 0 to 1400. After 1000 frames it expects 1400 within 0.1, and after stopping, 0.
        Assert.Equal(1400 * 0.02f, scene.driveTrain.GetRPM(), 3);
        Run("frames 1000");
        Assert.Equal(1400, scene.driveTrain.GetRPM(), 1);
        Run("engine off", "frames 1000");
        Assert.Equal(0, scene.driveTrain.GetRPM(), 1);
    }

    [Theory]
    [InlineData("F", "velocity 3 0 4", 18, true)]
    [InlineData("F", "velocity 0 0 0.02", 0.1, false)]
    [InlineData("N", "velocity 3 0 4", 18, false)]
    public void SpeedIsInKmhAndForwardOnlyInFAboveATenth(string lever, string velocity, float kmh, bool forward)
    {
        Run("lever " + lever, velocity);
        Assert.Equal(kmh, scene.driveTrain.GetCurrentSpeed());
        Assert.Equal(forward, scene.driveTrain.IsGoingForward());
    }

    [Theory]
    [InlineData("0", 1.8f, 1.8f)]
    [InlineData("0.8", 0.3f, -0.3f)]
    [InlineData("0.5", 0.375f, 0.15f)]
    public void TrackAnimationsFollowSpeedStraightAndTurnModsWhenTurning(string sideways, float left, float right)
    {
        Run("engine on", "lever F", "velocity 3 0 0", "steer 0.5", "frames 1", "steer " + sideways, "frames 2");
        Assert.Equal(left, scene.driveTrain.leftTrackAnim.GetFloat("Speed"), 4);
        Assert.Equal(right, scene.driveTrain.rightTrackAnim.GetFloat("Speed"), 4);
    }

    [Fact]
    public void RespawnTakesTheDriveTrainDownAndBuildsItAgain()
    {
        var powerLine = Field<PowerLine>("_powerLine");
        // OnFinishSpawn without a prior OnStartSpawn keeps the same power line.
        scene.driveTrain.OnFinishSpawn();
        Assert.Same(powerLine, Field<PowerLine>("_powerLine"));

        Run("engine on");
        // OnStartSpawn removes the line from the simulation and stops the engine. OnFinishSpawn
        // then builds a new line.
        scene.driveTrain.OnStartSpawn();
        Assert.False(InSimulation(powerLine));
        Assert.False(scene.driveTrain.IsEngineStarted());
        scene.driveTrain.OnFinishSpawn();
        Assert.True(InSimulation(Field<PowerLine>("_powerLine")));
        Assert.NotSame(powerLine, Field<PowerLine>("_powerLine"));
    }

    [Theory]
    [InlineData(XEGearBox.LeverGears.F, GearboxAutomaticGear.D)]
    [InlineData(XEGearBox.LeverGears.N, GearboxAutomaticGear.N)]
    [InlineData(XEGearBox.LeverGears.R, GearboxAutomaticGear.R)]
    public void GearBoxMapsTheLeverToTheAutomaticMode(XEGearBox.LeverGears lever, GearboxAutomaticGear mode)
    {
        // The mapping needs neither the engine nor any frames.
        scene.gearBox.leverGear = lever;
        Assert.Equal(mode, scene.gearBox.GetAutomaticMode());
    }
}
