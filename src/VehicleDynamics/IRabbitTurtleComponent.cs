/*
 * A marker interface with no members, implemented only for type checks.
 */
namespace VehicleDynamics
{
    public interface IRabbitTurtleComponent { }
}
