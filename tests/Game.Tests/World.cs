using System;
using System.Globalization;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Puts the stand-in engine and the game's static state back to a new start between tests, as a new run of
/// the host would have them, and opens scenes the way the host does.
public static class World {

	private static bool registered;

	/// A local address nothing answers on: the game runs offline unless a test starts the server stand-in.
	public const string Offline = "http://127.0.0.1:9";

	/// A new player: nothing saved, and a new run.
	public static void Fresh() {
		PlayerPrefs.UseFile(null);
		Restart();
	}

	/// A new run of the game on what is saved: the world and the game's static state start again.
	public static void Restart() {
		Engine.Reset();
		foreach (Type type in typeof(Loader).Assembly.GetTypes()) {
			if (type.IsGenericTypeDefinition) {
				continue;
			}
			foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!f.IsLiteral && !f.IsInitOnly) {
					f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
				}
			}
			if (type.TypeInitializer != null) {
				// ConstructorInfo.Invoke runs a type initializer once a process only; a direct call runs it again.
				DynamicMethod rerun = new DynamicMethod("rerun", null, Type.EmptyTypes, type.Module, true);
				ILGenerator il = rerun.GetILGenerator();
				il.Emit(OpCodes.Call, type.TypeInitializer);
				il.Emit(OpCodes.Ret);
				rerun.Invoke(null, null);
			}
		}
		if (!registered) {
			Scenes.RegisterAll();
			registered = true;
		}
		Scenes.RegisterResources();
		Layout.testerFruit = FruitType.None;
		Layout.testerAnimal = AnimalType.None;
		UnityEngine.Random.seed = 1;
		CrossPromotionScript.server = Offline;
	}

	/// Opens a scene as the host does with a scene named on its command line.
	public static void Open(string scene) {
		Application.LoadLevel(scene);
		Engine.Step();
	}

	/// Opens a scene as World.Open does; its MiniGameTester starts at the step at this path.
	public static void OpenAt(string scene, string step) {
		Open(scene);
		Find("minigametester").GetComponent<MiniGameTester>().startAtStep = Find(step).GetComponent<GameStepInfo>();
	}

	public static GameObject Find(string path) {
		return Pointer.Find(path);
	}

	/// Waits up to the given seconds for a condition, frame by frame.
	public static bool Until(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 50f && !condition(); i++) {
			Engine.Step();
		}
		return condition();
	}

	/// The main camera has come to this x.
	public static bool CameraAt(float x) {
		return Mathf.Abs(Camera.main.transform.position.x - x) < 0.001f;
	}

	/// Moves the pointer to the world point (x, y).
	public static void MoveTo(float x, float y) {
		Pointer.Move(x.ToString(CultureInfo.InvariantCulture) + " " + y.ToString(CultureInfo.InvariantCulture));
	}
}
