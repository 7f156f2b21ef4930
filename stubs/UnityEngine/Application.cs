// Stand-in for Unity's Application, SystemInfo, PlayerPrefs, Resources and Debug (the Unity player is not rebuilt):
// this machine's values where it has them, plain values otherwise; persistentDataPath from UNITY_PERSISTENT_DATA_PATH
// (default ./unity-data); PlayerPrefs kept in a file there; Resources from the Resources folder beside the program and
// the prefabs the start registers; Debug.Log and OpenURL print to the player's console.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer }
	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown }
	public enum ThreadPriority { Low, BelowNormal, Normal, High }
	public enum ApplicationInstallMode { Unknown, Store, DeveloperBuild, Adhoc, Enterprise, Editor }
	public enum ApplicationSandboxType { Unknown, NotSandboxed, Sandboxed, SandboxBroken }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }
	public enum DeviceType { Unknown, Handheld, Console, Desktop }
	public enum OperatingSystemFamily { Other, MacOSX, Windows, Linux }
	public enum GraphicsDeviceType { Null }

	public static class Application
	{
		static Assembly Entry => Assembly.GetEntryAssembly() ?? typeof(Application).Assembly;

		public static string persistentDataPath
		{
			get
			{
				var p = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? "unity-data");
				Directory.CreateDirectory(p);
				return p;
			}
		}

		public static void OpenURL(string url) => Player.WriteLine("OpenURL " + url);

		// From the current UI culture; the invariant culture counts as English.
		public static SystemLanguage systemLanguage
		{
			get
			{
				var c = CultureInfo.CurrentUICulture;
				if (c.Name == "")
					return SystemLanguage.English;
				if (c.TwoLetterISOLanguageName == "zh")
					return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") || c.Name.EndsWith("MO") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
				var n = CultureInfo.GetCultureInfo(c.TwoLetterISOLanguageName).EnglishName.Split(' ', '(')[0];
				return Enum.TryParse(n, out SystemLanguage l) ? l : SystemLanguage.Unknown;
			}
		}

		public static string productName => Entry.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? Entry.GetName().Name;
		public static string companyName => Entry.GetCustomAttribute<AssemblyCompanyAttribute>()?.Company ?? "";
		/// <summary>
		/// Built from the company and product names, unlike Unity, which gives the bundle
		/// identifier set in the player settings.
		/// </summary>
		public static string identifier => "com." + companyName + "." + productName;
		/// <summary>
		/// The entry assembly's four-part version, unlike Unity, which gives the version string set
		/// in the player settings.
		/// </summary>
		public static string version => Entry.GetName().Version.ToString();
		/// <summary>
		/// The version of this stub's own assembly, not a Unity release string.
		/// </summary>
		public static string unityVersion => typeof(Application).Assembly.GetName().Version.ToString();
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static string temporaryCachePath => Path.GetTempPath();
		public static string absoluteURL => "";
		public static string buildGUID => Entry.ManifestModule.ModuleVersionId.ToString("N");
		public static string cloudProjectId => "";
		public static string installerName => "";
		public static string srcValue => "";
		public static int streamedBytes => 0;
		/// <summary>
		/// Fixed at 60 and read-only here, unlike Unity, where targetFrameRate can be set and
		/// defaults to -1.
		/// </summary>
		public static int targetFrameRate => 60;
		public static bool genuine => true;
		public static bool genuineCheckAvailable => false;
		public static bool isConsolePlatform => false;
		public static bool isEditor => false;
		/// <summary>
		/// Always true here, unlike Unity, where it follows whether the player window has focus.
		/// </summary>
		public static bool isFocused => true;
		public static bool isMobilePlatform => false;
		public static bool isPlaying => true;
		public static bool isWebPlayer => false;
		/// <summary>
		/// Fixed true and read-only here, unlike Unity, where runInBackground can be set.
		/// </summary>
		public static bool runInBackground => true;
		public static ThreadPriority backgroundLoadingPriority => ThreadPriority.Normal;
		public static ApplicationInstallMode installMode => ApplicationInstallMode.Unknown;
		public static ApplicationSandboxType sandboxType => ApplicationSandboxType.NotSandboxed;
		public static NetworkReachability internetReachability => NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
		public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
	}

	// This machine's values; there is no graphics device, battery or sensor here.
	public static class SystemInfo
	{
		static string Read(string file) => File.Exists(file) ? File.ReadAllText(file).Trim() : null;
		static string CpuInfo(string key) => (Read("/proc/cpuinfo") ?? "").Split('\n').Where(l => l.StartsWith(key)).Select(l => l.Substring(l.IndexOf(':') + 1).Trim()).FirstOrDefault();

		public static string operatingSystem => RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : " 32bit");
		public static OperatingSystemFamily operatingSystemFamily => OperatingSystem.IsWindows() ? OperatingSystemFamily.Windows : OperatingSystem.IsMacOS() ? OperatingSystemFamily.MacOSX : OperatingSystem.IsLinux() ? OperatingSystemFamily.Linux : OperatingSystemFamily.Other;
		public static string deviceModel => Read("/sys/class/dmi/id/product_name") ?? RuntimeInformation.OSArchitecture.ToString();
		public static string deviceName => Environment.MachineName;
		public static DeviceType deviceType => DeviceType.Desktop;
		public static string deviceUniqueIdentifier => Read("/etc/machine-id") ?? Environment.MachineName;
		public static int processorCount => Environment.ProcessorCount;
		public static int processorFrequency => (int)double.Parse(CpuInfo("cpu MHz") ?? "0", CultureInfo.InvariantCulture);
		public static string processorType => CpuInfo("model name") ?? RuntimeInformation.ProcessArchitecture.ToString();
		/// <summary>
		/// Megabytes of the memory the .NET runtime sees as available, which a container limit can
		/// lower; Unity reports the machine's RAM.
		/// </summary>
		public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes >> 20);
		public static float batteryLevel => -1f;
		public static BatteryStatus batteryStatus => BatteryStatus.Unknown;
		public static int graphicsDeviceID => 0;
		public static string graphicsDeviceName => "Null Device";
		public static GraphicsDeviceType graphicsDeviceType => GraphicsDeviceType.Null;
		public static string graphicsDeviceVendor => "";
		public static int graphicsDeviceVendorID => 0;
		public static string graphicsDeviceVersion => "";
		public static int graphicsMemorySize => 0;
		public static bool graphicsMultiThreaded => false;
		public static int graphicsShaderLevel => 0;
		public static bool graphicsUVStartsAtTop => false;
		public static int maxCubemapSize => 0;
		public static int maxTextureSize => 0;
		public static int supportedRenderTargetCount => 0;
		public static bool supports2DArrayTextures => false;
		public static bool supports3DRenderTextures => false;
		public static bool supports3DTextures => false;
		public static bool supportsAccelerometer => false;
		public static bool supportsAudio => false;
		public static bool supportsComputeShaders => false;
		public static bool supportsCubemapArrayTextures => false;
		public static bool supportsGyroscope => false;
		public static bool supportsImageEffects => false;
		public static bool supportsInstancing => false;
		public static bool supportsLocationService => false;
		public static bool supportsMotionVectors => false;
		public static bool supportsRawShadowDepthSampling => false;
		public static bool supportsRenderToCubemap => false;
		public static bool supportsShadows => false;
		public static bool supportsSparseTextures => false;
		public static bool supportsVibration => false;
		public static bool usesReversedZBuffer => false;
	}

	// Kept as JSON in <persistentDataPath>/playerprefs.json, written on every change; safe from any thread.
	public static class PlayerPrefs
	{
		static readonly object sync = new object();
		static string file;
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			var f = Path.Combine(Application.persistentDataPath, "playerprefs.json");
			if (f != file)
			{
				file = f;
				values = File.Exists(f) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(f)) : new Dictionary<string, string>();
			}
			return values;
		}

		public static string GetString(string key) => GetString(key, "");

		public static string GetString(string key, string defaultValue)
		{
			lock (sync)
				return Values().TryGetValue(key, out var v) ? v : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			lock (sync)
			{
				Values()[key] = value;
				Save();
			}
		}

		public static void DeleteAll()
		{
			lock (sync)
			{
				Values().Clear();
				Save();
			}
		}

		public static void Save()
		{
			lock (sync)
			{
				var v = Values();
				File.WriteAllText(file, JsonSerializer.Serialize(v));
			}
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// A registered prefab, else a text file <program folder>/Resources/<path>.<any extension>, else null.
		public static Object Load(string path)
		{
			lock (prefabs)
				if (prefabs.TryGetValue(path, out var g))
					return g;
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).FirstOrDefault() : null;
			return file is null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
		}

		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public static class Debug
	{
		public static void Log(object message) => Player.WriteLine(message?.ToString() ?? "Null");
	}
}
