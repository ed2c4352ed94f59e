/*
 * Checks FruitSelector against seeded UnityEngine.Random: Draw makes a fresh selector and takes
 * count fruits, and Group folds fruits into named groups so whole rounds can be compared. Each
 * fruit outside the switch is its own group under its enum name.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class FruitSelectorTests {

	private static string Group(FruitType fruit) {
		switch (fruit) {
		case FruitType.BlueBerry:
		case FruitType.RaspBerry:
		case FruitType.StrawBerry:
			return "berries";
		case FruitType.Banana:
		case FruitType.Coconut:
		case FruitType.Apple:
		case FruitType.Orange:
			return "tree fruit";
		case FruitType.Carrot:
		case FruitType.Potato:
			return "roots";
		}
		return fruit.ToString();
	}

	private static List<FruitType> Draw(int seed, int count) {
		World.Fresh();
		UnityEngine.Random.seed = seed;
		FruitSelector selector = new FruitSelector();
		List<FruitType> drawn = new List<FruitType>();
		for (int i = 0; i < count; i++) {
			drawn.Add(selector.GetNext());
		}
		return drawn;
	}

	[Fact]
	public void EachRoundHoldsOneFruitOfEachGroupBesideTheOthers() {
		// Sorted by ordinal comparison, so capitalised single-fruit names come before the
		// lower-case group names.
		string[] round = { "Corn", "Tomato", "Wheat", "berries", "roots", "tree fruit" };
		for (int seed = 1; seed <= 20; seed++) {
			List<FruitType> drawn = Draw(seed, 12);
			// With 12 draws, Take(6) is the first round and Skip(6) the second; each must hold
			// these six groups once.
			Assert.Equal(round, drawn.Take(6).Select(Group).OrderBy(g => g, System.StringComparer.Ordinal));
			Assert.Equal(round, drawn.Skip(6).Select(Group).OrderBy(g => g, System.StringComparer.Ordinal));
		}
	}

	[Fact]
	public void NoGroupComesTwiceRunningAcrossRounds() {
		string[] groups = { "berries", "tree fruit", "roots" };
		for (int seed = 1; seed <= 50; seed++) {
			List<FruitType> drawn = Draw(seed, 30);
			for (int i = 1; i < drawn.Count; i++) {
				// Only the three shared groups are checked for repeats; a single-fruit group
				// cannot repeat within a round anyway.
				Assert.False(groups.Contains(Group(drawn[i])) && Group(drawn[i - 1]) == Group(drawn[i]), "seed " + seed + " draw " + i);
			}
		}
	}

	[Fact]
	public void EachFruitHasItsScene() {
		Dictionary<string, string> scenes = new Dictionary<string, string> { { "berries", "minigame1fetchseeds" }, { "tree fruit", "minigame2" },
			{ "Tomato", "minigame3" }, { "roots", "minigame4carrots" }, { "Corn", "minigame5cron" }, { "Wheat", "minigame6" }, { "None", "" } };
		foreach (FruitType fruit in System.Enum.GetValues(typeof(FruitType))) {
			Assert.Equal(scenes[Group(fruit)], Loader.GetSceneForFruit(fruit));
		}
	}
}
