// Stand-in for Xamarin.Forms (Device, DependencyService and the assembly attributes that register platform code).
// The device is Android; DependencyService finds the [assembly: Dependency(typeof(X))] types of the loaded assemblies.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class DependencyAttribute : Attribute
	{
		public DependencyAttribute(Type implementor)
		{
			Implementor = implementor;
		}

		public Type Implementor { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public class ExportRendererAttribute : Attribute
	{
		public ExportRendererAttribute(Type handler, Type target)
		{
			Handler = handler;
			Target = target;
		}

		public Type Handler { get; private set; }
		public Type Target { get; private set; }
	}

	public static class DependencyService
	{
		static readonly Dictionary<Type, object> globalInstances = new Dictionary<Type, object>();

		/// <summary>
		/// The fetchTarget argument is ignored in this stub: every call hands back one cached
		/// instance per implementing type, whereas Xamarin.Forms creates a fresh instance for
		/// DependencyFetchTarget.NewInstance.
		/// </summary>
		public static T Get<T>(DependencyFetchTarget fetchTarget = DependencyFetchTarget.GlobalInstance) where T : class
		{
			var implementor = AppDomain.CurrentDomain.GetAssemblies()
				.SelectMany(a => a.GetCustomAttributes(typeof(DependencyAttribute), false).Cast<DependencyAttribute>())
				.Select(d => d.Implementor).FirstOrDefault(t => typeof(T).IsAssignableFrom(t));
			if (implementor == null)
				return null;
			lock (globalInstances)
			{
				object instance;
				if (!globalInstances.TryGetValue(implementor, out instance))
					globalInstances[implementor] = instance = Activator.CreateInstance(implementor);
				return (T)instance;
			}
		}
	}

	public static class Device
	{
		// The platform opens the address in the browser: the host shows it.
		public static event Action<Uri> UriOpened;

		public static TargetPlatform OS
		{
			get { return TargetPlatform.Android; }
		}

		public static T OnPlatform<T>(T iOS, T Android, T WinPhone)
		{
			return Android;
		}

		/// <summary>
		/// The action runs at once on the calling thread in this stub; Xamarin.Forms instead queues
		/// it to run later on the main thread.
		/// </summary>
		public static void BeginInvokeOnMainThread(Action action)
		{
			action();
		}

		public static void OpenUri(Uri uri)
		{
			UriOpened?.Invoke(uri);
		}
	}
}
