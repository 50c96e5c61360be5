// Stand-in for the device side of UnityEngine: Application (data folder, network state), PlayerPrefs
// (kept in a file under persistentDataPath), Resources (files copied beside the build from src/Resources),
// WWW/WWWForm (a real, synchronous HTTP POST) and the phone's Java activity, which is not rebuilt:
// AndroidJavaObject logs each call with its arguments and answers nothing (no sign-in, no payment, no ad).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "persistent");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class PlayerPrefs
	{
		private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Read()
		{
			return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();
		}

		public static string GetString(string key, string defaultValue = "")
		{
			return Read().TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
		}

		public static int GetInt(string key, int defaultValue = 0) { return int.Parse(GetString(key, defaultValue.ToString())); }

		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }
	}

	public static class Resources
	{
		// path is relative to Resources, without the file's extension, as in Unity.
		public static T Load<T>(string path) where T : Object
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null) return null;
			Object asset = typeof(T) == typeof(AudioClip) ? new AudioClip() : new TextAsset { text = File.ReadAllText(file) };
			asset.name = Path.GetFileName(path);
			return asset as T;
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	// Posts the form when it is made and waits for the answer, so a coroutine that yields it finds it done.
	public class WWW : IDisposable
	{
		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string text = "";
		public string error;

		public WWW(string url, WWWForm form)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				error = "Cannot connect: the network is not reachable";
				return;
			}
			try
			{
				HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form.fields) });
				text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
				if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.Message;
			}
		}

		public void Dispose() { }
	}

	public class AndroidJavaObject
	{
		private readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(className + "." + fieldName); }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
