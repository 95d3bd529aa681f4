/*
 * Exposes one readable and settable decelerator value.
 */
namespace VehicleDynamics
{
    public interface IDeceleratorThrottle
    {
        float Decelerator { get; set; }
    }
}
