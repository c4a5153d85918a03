// Stand-in for XLabs.Serialization: the JSON serializer HybridWebView uses; the ServiceStack one is handed on to Newtonsoft.Json.
using Newtonsoft.Json;

namespace XLabs.Serialization
{
	public interface IJsonSerializer
	{
		string Serialize<T>(T obj);
		T Deserialize<T>(string data);
	}
}

namespace XLabs.Serialization.ServiceStack
{
	public class JsonSerializer : IJsonSerializer
	{
		public string Serialize<T>(T obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		public T Deserialize<T>(string data)
		{
			return JsonConvert.DeserializeObject<T>(data);
		}
	}
}
