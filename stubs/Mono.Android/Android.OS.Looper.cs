// Stand-in for Mono.Android (Android.OS.Looper): the main thread's queue. The host prepares it on its own thread and runs what
// was posted to it (the app's continuations after an await), as Android's main loop does between two touches.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
	public sealed class Looper : SynchronizationContext
	{
		readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

		public static Looper MainLooper { get; private set; }

		public static void PrepareMainLooper()
		{
			MainLooper = new Looper();
			SetSynchronizationContext(MainLooper);
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
		}

		// Runs the messages waiting now and those they post; says whether there was any.
		public bool RunPending()
		{
			var ran = false;
			KeyValuePair<SendOrPostCallback, object> message;
			while (queue.TryDequeue(out message))
			{
				message.Key(message.Value);
				ran = true;
			}
			return ran;
		}
	}
}
