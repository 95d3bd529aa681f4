/*
 * Holds the operator's lever, which starts at N, and maps it to an automatic mode: F to D, R to R,
 * and anything else to N. Initialize replaces gear with a new Gear.
 */
using agxDriveTrain;
using VehicleDynamics;

public class DozerGearBox : XEGearBox
{
    public LeverGears leverGear = LeverGears.N;
    public bool isTurning;
    public Gear gear;

    public void Initialize()
    {
        gear = new Gear();
    }

    public GearboxAutomaticGear GetAutomaticMode()
    {
        switch (leverGear)
        {
            case LeverGears.F:
                return GearboxAutomaticGear.D;
            case LeverGears.R:
                return GearboxAutomaticGear.R;
            default:
                return GearboxAutomaticGear.N;
        }
    }
}
