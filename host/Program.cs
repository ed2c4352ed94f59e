// The start: registers the scene layouts, opens "intro" (or the scene named on the command line, with the
// fruit and animal for its MiniGameTester), keeps PlayerPrefs in a file in the working folder, points the
// cross-promotion at the game server stand-in (GAME_SERVER, default http://127.0.0.1:8765), and plays the
// pointer commands read from standard input until its end.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	public static int Main(string[] args) {
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		PlayerPrefs.UseFile("game.prefs");
		CrossPromotionScript.server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "http://127.0.0.1:8765";
		Scenes.RegisterAll();
		if (args.Length > 1) {
			Layout.testerFruit = (FruitType)Enum.Parse(typeof(FruitType), args[1], true);
		}
		if (args.Length > 2) {
			Layout.testerAnimal = (AnimalType)Enum.Parse(typeof(AnimalType), args[2], true);
		}
		Engine.LevelLoaded += name => Console.WriteLine("[scene] " + name);
		Application.LoadLevel(args.Length > 0 ? args[0] : "intro");
		Engine.Step();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string error = Pointer.Command(line);
			if (error != null) {
				Console.WriteLine(error);
			}
		}
		return 0;
	}
}
