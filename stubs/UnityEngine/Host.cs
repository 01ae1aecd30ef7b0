// Stand-in for the Unity engine (not Unity): what the host would show or do is printed, one line each;
// JsonUtility hands on to Newtonsoft.Json; there is no Java VM, so the Android classes always throw.
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {
	public class AudioClip : Object {
	}

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine("sound: " + clip.name);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogWarning (object message) {
			Console.WriteLine("warning: " + message);
		}
	}

	public static class Application {
		static string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Company", "ProductName");

		public static string bundleIdentifier = "com.Company.ProductName";

		/// <summary>
		/// Made if missing; the host may point it elsewhere.
		/// </summary>
		public static string persistentDataPath {
			get {
				Directory.CreateDirectory(dataPath);
				return dataPath;
			}
			set { dataPath = value; }
		}

		public static void OpenURL (string url) {
			Console.WriteLine("open url: " + url);
		}
	}

	/// <summary>
	/// A [Serializable] class writes its fields, as Unity's JsonUtility does.
	/// </summary>
	public static class JsonUtility {
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new DefaultContractResolver { IgnoreSerializableAttribute = false }
		};

		public static string ToJson (object obj) {
			return JsonConvert.SerializeObject(obj, settings);
		}

		public static T FromJson<T> (string json) {
			return JsonConvert.DeserializeObject<T>(json, settings);
		}
	}

	public class AndroidJavaObject {
		public AndroidJavaObject (string className, params object[] args) {
			throw new InvalidOperationException("No Java VM for " + className);
		}

		public T Get<T> (string fieldName) {
			throw new InvalidOperationException();
		}

		public T GetStatic<T> (string fieldName) {
			throw new InvalidOperationException();
		}

		public T Call<T> (string methodName, params object[] args) {
			throw new InvalidOperationException();
		}

		public void Call (string methodName, params object[] args) {
			throw new InvalidOperationException();
		}

		public T CallStatic<T> (string methodName, params object[] args) {
			throw new InvalidOperationException();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base(className) {
		}
	}
}

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static void CustomEvent (string customEventName) {
			Console.WriteLine("analytics: " + customEventName);
		}
	}
}
