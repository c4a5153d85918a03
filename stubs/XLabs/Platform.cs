// Stand-in for XLabs.Platform (Device, Services): the phone the app runs on. Its phone service is the dialer:
// DialNumber reports the number to the host through PhoneService.NumberDialed.
using System;

namespace XLabs.Platform.Device
{
	using XLabs.Platform.Services;

	public interface IDevice
	{
		IDisplay Display { get; }
		INetwork Network { get; }
		IPhoneService PhoneService { get; }
	}

	public interface IDisplay
	{
	}

	public class AndroidDevice : IDevice
	{
		public static IDevice CurrentDevice { get; } = new AndroidDevice();
		public IDisplay Display { get; }
		public INetwork Network { get; }
		public IPhoneService PhoneService { get; } = new PhoneService();
	}
}

namespace XLabs.Platform.Services
{
	public interface INetwork
	{
	}

	public interface IPhoneService
	{
		void DialNumber(string number);
	}

	public class PhoneService : IPhoneService
	{
		public static event Action<string> NumberDialed;

		public void DialNumber(string number)
		{
			NumberDialed?.Invoke(number);
		}
	}
}

namespace XLabs.Platform.Services.Geolocation
{
	public interface IGeolocator
	{
	}
}
