// The scene layouts the host registers, one builder a scene the code loads.
using System;
using System.IO;
using UnityEngine;

public static class Scenes {

	/// Registers every class here named *Scene by its Name, with its Build, and the resources.
	public static void RegisterAll() {
		Engine.RegisterScene("empty", () => { });
		foreach (Type type in typeof(Scenes).Assembly.GetTypes()) {
			if (type.Name.EndsWith("Scene") && type.GetField("Name") != null) {
				Action build = (Action)Delegate.CreateDelegate(typeof(Action), type.GetMethod("Build"));
				Engine.RegisterScene((string)type.GetField("Name").GetValue(null), build);
			}
		}
		RegisterResources();
	}

	/// What Resources.Load finds: the text data under the game's Resources folder, and a silent clip for
	/// each piece of music.
	public static void RegisterResources() {
		string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		foreach (string file in Directory.GetFiles(root, "*.txt", SearchOption.AllDirectories)) {
			string path = Path.GetRelativePath(root, file).Replace('\\', '/');
			Engine.RegisterResource(path.Substring(0, path.Length - 4), new TextAsset(File.ReadAllText(file)));
		}
		foreach (string music in new string[] { "begin", "main_scene", "main_scene_banjo", "background_music_1", "background_music_2" }) {
			Engine.RegisterResource("music/" + music, Layout.Silence(music, 60f));
		}
	}
}
