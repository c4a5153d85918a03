// Stand-in for Xamarin.Forms.Maps (Position, Geocoder) and its Android part (Xamarin.FormsMaps.Init).
// The reverse-geocoding service's replacement answers the nearest address of a small table of real addresses (addresses.csv).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;

namespace Xamarin.Forms.Maps
{
	public struct Position
	{
		public Position(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}

		public double Latitude { get; private set; }
		public double Longitude { get; private set; }
	}

	public class Geocoder
	{
		internal static Func<Position, Task<IEnumerable<string>>> GetAddressesForPositionFuncAsync;

		public Task<IEnumerable<string>> GetAddressesForPositionAsync(Position position)
		{
			if (GetAddressesForPositionFuncAsync == null)
				throw new InvalidOperationException("You MUST call Xamarin.FormsMaps.Init(); prior to using it.");
			return GetAddressesForPositionFuncAsync(position);
		}
	}
}

namespace Xamarin
{
	using Xamarin.Forms.Maps;

	public static class FormsMaps
	{
		public static void Init(Context activity, Bundle bundle)
		{
			Geocoder.GetAddressesForPositionFuncAsync = position => Task.Run(() => Nearest(position));
		}

		// Each line of the table: latitude;longitude;street;postcode and town. An address's lines are joined by new lines, as Android's.
		static IEnumerable<string> Nearest(Position position)
		{
			using (var reader = new StreamReader(typeof(FormsMaps).Assembly.GetManifestResourceStream("addresses.csv")))
			{
				var address = reader.ReadToEnd().Split('\n').Where(l => l.Trim() != "").Select(l => l.Trim().Split(';'))
					.OrderBy(f => Distance(position, double.Parse(f[0], CultureInfo.InvariantCulture), double.Parse(f[1], CultureInfo.InvariantCulture)))
					.First();
				return new[] { address[2] + Environment.NewLine + address[3] };
			}
		}

		static double Distance(Position position, double latitude, double longitude)
		{
			var x = (longitude - position.Longitude) * Math.Cos((latitude + position.Latitude) * Math.PI / 360);
			var y = latitude - position.Latitude;
			return x * x + y * y;
		}
	}
}
