namespace IxraTia
{
	// The claim's repairer step (DeclarationFourthPage): the repairer finder's geolocated map, its members reused, not copied.
	public class ContentGeolocPage : DetailGeolocPage
	{
	}
}
