/*
 * A read-only view of the parking brake and the normalized brake pedal value.
 */
namespace VehicleDynamics
{
    public interface IXEBrakes
    {
        bool ParkingBrake { get; }
        float NormalizedBrake { get; }
    }
}
