/*
 * The forwards and sideways inputs are set from outside; the left and right track inputs can only
 * be read.
 */
namespace VehicleDynamics.AGX
{
    public interface ITracksAGX
    {
        float NormalizedForwardsInput { get; set; }
        float NormalizedSidewaysInput { get; set; }
        float LeftTrackInput { get; }
        float RightTrackInput { get; }
    }
}
