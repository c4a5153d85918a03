/*
 * A location service contract with start and stop calls; results are raised through
 * locationObtained as ILocationEventArgs.
 */
using System;

namespace IxraTia
{
	public interface IMyLocation
	{
		event EventHandler<ILocationEventArgs> locationObtained;

		void ObtainMyLocation ();

		void StopObtainMyLocation ();
	}
}
