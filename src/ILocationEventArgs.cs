/*
 * Event data for IMyLocation.locationObtained: two read-only doubles, lat and lng.
 */
namespace IxraTia
{
	public interface ILocationEventArgs
	{
		double lat { get; }
		double lng { get; }
	}
}
