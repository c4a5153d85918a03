// Stand-in for Plugin.Settings (Xam.Plugins.Settings): the app's settings, kept in a JSON file written on each change,
// as Android keeps them in SharedPreferences. The host and each test choose the file with CrossSettings.FilePath.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
	public interface ISettings
	{
		T GetValueOrDefault<T>(string key, T defaultValue = default(T));
		bool AddOrUpdateValue<T>(string key, T value);
		void Remove(string key);
	}
}

namespace Plugin.Settings
{
	public static class CrossSettings
	{
		static string filePath = Path.Combine(Path.GetTempPath(), "IxraTia.settings.json");
		static ISettings current;

		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				current = null;
			}
		}

		public static ISettings Current
		{
			get { return current ??= new FileSettings(filePath); }
		}
	}

	class FileSettings : ISettings
	{
		readonly string path;
		readonly JObject values = new JObject();

		public FileSettings(string path)
		{
			this.path = path;
			if (File.Exists(path))
				values = JObject.Load(new JsonTextReader(new StringReader(File.ReadAllText(path))) { DateParseHandling = DateParseHandling.None });
		}

		public T GetValueOrDefault<T>(string key, T defaultValue = default(T))
		{
			return values.TryGetValue(key, out var token) ? token.ToObject<T>(JsonSerializer.CreateDefault()) : defaultValue;
		}

		// As SharedPreferences, storing null removes the key.
		public bool AddOrUpdateValue<T>(string key, T value)
		{
			if (value == null)
			{
				Remove(key);
				return true;
			}
			var token = new JValue(value);
			if (JToken.DeepEquals(values[key], token))
				return false;
			values[key] = token;
			Save();
			return true;
		}

		public void Remove(string key)
		{
			values.Remove(key);
			Save();
		}

		void Save()
		{
			File.WriteAllText(path, values.ToString());
		}
	}
}
