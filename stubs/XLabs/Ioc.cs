// Stand-in for XLabs.Ioc: the small container MainActivity fills and the code resolves from.
using System;
using System.Collections.Generic;

namespace XLabs.Ioc
{
	public interface IResolver
	{
		T Resolve<T>() where T : class;
	}

	public class SimpleContainer : IResolver
	{
		readonly Dictionary<Type, Func<IResolver, object>> creators = new Dictionary<Type, Func<IResolver, object>>();

		public void Register<T>(Func<IResolver, T> func) where T : class
		{
			creators[typeof(T)] = func;
		}

		public void Register<TInterface, TImplementation>() where TInterface : class where TImplementation : class, TInterface, new()
		{
			TInterface instance = null;
			creators[typeof(TInterface)] = r => instance ??= new TImplementation();
		}

		public IResolver GetResolver()
		{
			return this;
		}

		public T Resolve<T>() where T : class
		{
			return (T)creators[typeof(T)](this);
		}
	}

	public static class Resolver
	{
		static IResolver current;

		public static void ResetResolver(IResolver resolver)
		{
			current = resolver;
		}

		public static void SetResolver(IResolver resolver)
		{
			current = resolver;
		}

		public static T Resolve<T>() where T : class
		{
			return current.Resolve<T>();
		}
	}
}
