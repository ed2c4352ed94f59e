using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// Puts the stand-in engine and the game's static state back to a new start between tests.
public static class World {

	public static void Fresh() {
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		ForgetSavedData();
	}

	/// The game reads its saved data once a run; a new run reads PlayerPrefs again.
	public static void ForgetSavedData() {
		typeof(PersistentStorageManager).GetField("_data", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
	}
}
