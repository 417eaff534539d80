// Stand-in for the Unity engine: Application (paths, platform, scene loading), Screen, SystemInfo and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}
		public static string dataPath { get { return Path.Combine(AppContext.BaseDirectory, "Data"); } }
		public static string persistentDataPath
		{
			get
			{
				string lPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
				if (string.IsNullOrEmpty(lPath)) {
					lPath = Path.Combine(Path.GetTempPath(), "UnityPlayerData");
				}
				Directory.CreateDirectory(lPath);
				return lPath;
			}
		}

		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

		// The player ends at once, saving the preferences as it does on quitting; here that is logged.
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			PlayerPrefs.Save();
		}

		// Scene N is a root GameObject N holding the MonoBehaviour class N or N + "SceneController", when
		// there is one; the engine loads a level at the end of the frame.
		public static void LoadLevel(string name) { Load(name, false); }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(name, true); }

		static AsyncOperation Load(string iName, bool iAdditive)
		{
			var lOperation = new AsyncOperation();
			Scene.loads_.Add(() => {
				Create(iName, iAdditive);
				lOperation.isDone = true;
			});
			return lOperation;
		}

		static void Create(string iName, bool iAdditive)
		{
			if (!iAdditive) {
				foreach (GameObject lObject in Scene.objects_.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad_).ToArray()) {
					Scene.DestroyNow(lObject);
				}
			}
			var lRoot = new GameObject(iName);
			Type lType = SceneClass(iName) ?? SceneClass(iName + "SceneController");
			if (lType != null) {
				lRoot.AddComponent(lType);
			}
		}

		// Scripts live in the assemblies that reference the engine; those that the entry assembly and the
		// script assemblies reference are loaded first, since nothing may have touched them yet.
		static IEnumerable<Assembly> ScriptAssemblies()
		{
			Func<Assembly, bool> lIsScripts = a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine");
			var lRoots = AppDomain.CurrentDomain.GetAssemblies().Where(lIsScripts).Append(Assembly.GetEntryAssembly());
			foreach (AssemblyName lName in lRoots.Where(a => a != null).SelectMany(a => a.GetReferencedAssemblies()).ToArray()) {
				try {
					Assembly.Load(lName);
				} catch (IOException) {
				}
			}
			return AppDomain.CurrentDomain.GetAssemblies().Where(lIsScripts);
		}

		static Type SceneClass(string iName)
		{
			return ScriptAssemblies().SelectMany(a => a.GetTypes())
				.FirstOrDefault(t => t.Name == iName && !t.IsNested && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t));
		}
	}

	public static class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}

	public static class SystemInfo
	{
		public static string operatingSystem
		{
			get
			{
				string lName = OperatingSystem.IsWindows() ? "Windows" : OperatingSystem.IsMacOS() ? "Mac OS X" : "Linux";
				return lName + " " + Environment.OSVersion.Version + (Environment.Is64BitOperatingSystem ? " 64bit" : "");
			}
		}
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant(); }
		}
	}

	public static class Resources
	{
		// No asset can be had: every load finds nothing.
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}
}
