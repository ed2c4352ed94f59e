// Stand-in for Unity's Application (UnityEngine): level loads carried out by the Engine at the end of the
// frame, the machine's platform and language, and OpenURL, which prints the address.
using System;
using System.Globalization;

namespace UnityEngine {

	public enum RuntimePlatform {
		OSXPlayer = 1,
		WindowsPlayer = 2,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13
	}

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
		Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian,
		Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
		Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown = 43
	}

	public sealed class Application {

		public static void LoadLevel(string name) {
			Engine.LoadLevel(name, false);
		}

		public static void LoadLevelAdditive(string name) {
			Engine.LoadLevel(name, true);
		}

		public static bool isLoadingLevel {
			get { return Engine.IsLoadingLevel; }
		}

		public static string loadedLevelName {
			get { return Engine.loadedLevel; }
		}

		public static void OpenURL(string url) {
			Console.WriteLine("OpenURL: " + url);
		}

		public static RuntimePlatform platform {
			get {
				if (OperatingSystem.IsWindows()) {
					return RuntimePlatform.WindowsPlayer;
				}
				return OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// An unmatched culture name gives English here, where Unity gives Unknown.
		/// </summary>
		public static SystemLanguage systemLanguage {
			get {
				string language = CultureInfo.CurrentUICulture.EnglishName.Split(' ')[0];
				SystemLanguage found;
				return Enum.TryParse(language, out found) ? found : SystemLanguage.English;
			}
		}
	}

	public sealed class SystemInfo {

		public static string deviceModel {
			get { return Environment.OSVersion.ToString(); }
		}

		public static string deviceName {
			get { return Environment.MachineName; }
		}
	}

	public sealed class Screen {

		/// <summary>
		/// Fixed at 1024 by 768 and assignable here, unlike Unity, where width and height are
		/// read-only and give the real screen size.
		/// </summary>
		public static int width = 1024;

		public static int height = 768;
	}

	public sealed class Resources {

		public static Object Load(string path) {
			return Engine.LoadResource(path);
		}
	}
}
