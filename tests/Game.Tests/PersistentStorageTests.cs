/*
 * Round-trips PersistentStorageManager.data through PlayerPrefs across World.Restart, and checks
 * that a saved string the loader rejects gives defaults and deletes the "data" key. The
 * constructor runs World.Fresh before each test.
 */
using UnityEngine;
using Xunit;

public class PersistentStorageTests {

	public PersistentStorageTests() {
		World.Fresh();
	}

	[Fact]
	public void SavedDataReadsBack() {
		PersistentData data = PersistentStorageManager.data;
		data.playMusic = false;
		data.vehicleFruitType = FruitType.Corn;
		data.vehicleAnimalType = AnimalType.Cow;
		data.deliveryWaiting = true;
		PersistentStorageManager.Save();
		World.Restart();

		PersistentData read = PersistentStorageManager.data;
		Assert.False(read.playMusic);
		// playSound was never changed, so it must read back as its default of true.
		Assert.True(read.playSound);
		Assert.Equal(FruitType.Corn, read.vehicleFruitType);
		Assert.Equal(AnimalType.Cow, read.vehicleAnimalType);
		Assert.True(read.deliveryWaiting);
	}

	[Theory]
	[InlineData("playSound=False&playMusic")]
	[InlineData("playSound=False&vehicleFruitType=Corn&vehicleAnimalType=None")]
	[InlineData("playSound=False&deliveryWaiting=True")]
	[InlineData("playSound=False&vehicleFruitType=Pumpkin&vehicleAnimalType=Cow")]
	public void CorruptSavedDataIsDroppedForDefaults(string saved) {
		// Written straight into PlayerPrefs, so the next read of data has to parse this string.
		PlayerPrefs.SetString("data", saved);

		PersistentData read = PersistentStorageManager.data;
		Assert.True(read.playSound);
		Assert.Equal(FruitType.None, read.vehicleFruitType);
		Assert.False(PlayerPrefs.HasKey("data"));
	}
}
