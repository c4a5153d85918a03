// Stand-in for Mono.Android (Java.Lang, Android.Runtime): the base of every Java-backed object and Java's RuntimeException.
using System;

namespace Java.Lang
{
	public class Object : IDisposable
	{
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
		}
	}

	public class RuntimeException : Exception
	{
		public RuntimeException(string message) : base(message)
		{
		}
	}
}

// Only there so that `using Android.Runtime;` compiles.
namespace Android.Runtime
{
	public interface IJavaObject
	{
	}
}
