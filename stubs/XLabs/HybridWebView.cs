// Stand-in for XLabs.Forms.Controls (HybridWebView): a web view whose page talks to native code. The host hands the
// page's messages ({"action":"name","data":"..."}) to MessageReceived; the JavaScript native code runs is kept in Scripts.
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using XLabs.Ioc;
using XLabs.Serialization;

namespace XLabs.Forms.Controls
{
	public class HybridWebView : View
	{
		readonly IJsonSerializer jsonSerializer = Resolver.Resolve<IJsonSerializer>();
		readonly Dictionary<string, Action<string>> callbacks = new Dictionary<string, Action<string>>();
		public readonly List<string> Scripts = new List<string>();
		public Uri Uri { get; set; }
		public event EventHandler LoadFinished;

		public void RegisterCallback(string name, Action<string> action)
		{
			callbacks[name] = action;
		}

		public void RemoveAllCallbacks()
		{
			callbacks.Clear();
		}

		public void OnLoadFinished(object sender, EventArgs e)
		{
			LoadFinished?.Invoke(this, e);
		}

		public void CallJsFunction(string functionName, params object[] parameters)
		{
			// The call is only queued in Scripts. XLabs runs it in the page.
			Scripts.Add(functionName + "(" + string.Join(",", parameters.Select(p => jsonSerializer.Serialize(p))) + ");");
		}

		public void MessageReceived(string message)
		{
			var m = jsonSerializer.Deserialize<Message>(message);
			if (callbacks.TryGetValue(m.Action, out var action))
				action(m.Data);
		}

		class Message
		{
			public string Action { get; set; }
			public string Data { get; set; }
		}
	}
}
