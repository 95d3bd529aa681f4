/*
 * The automatic modes, reverse, neutral and drive, that DozerGearBox maps levers to.
 */
namespace VehicleDynamics
{
    public enum GearboxAutomaticGear { R, N, D }
}
