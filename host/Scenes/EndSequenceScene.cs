// "endsequence": the overlay every game scene gets. EndSequence with the five animal collections, its sounds,
// texture loader and own camera, the "animal" that pops in from the basket, the confetti, and the
// "PickFruitSound" the fruit pieces play. It has its own area at (0,100), above every game's view (a dragged
// piece below the main camera's view counts as fallen), and no GameStepInfo. The test basket sits outside the
// view; only a run of this scene on its own hands it over.
using UnityEngine;

public static class EndSequenceScene {

	public const string Name = "endsequence";

	public static void Build() {
		GameObject root = Layout.Make("endsequence", null, 0f, 100f);
		EndSequence end = root.AddComponent<EndSequence>();
		Layout.Animate(root, false, Layout.Clip("tocenter", 1.5f));
		GameObject collections = Layout.Make("collections", root, 0f, 0f);
		foreach (string animal in new string[] { "Bear", "Cow", "Elephant", "Monkey", "Raccoon" }) {
			GameObject go = Layout.Make(animal, collections, 0f, 0f);
			go.AddComponent<tk2dSpriteCollectionData>().AddSprites("animal");
			Layout.Set(end, animal.ToLower() + "Collection", go.GetComponent<tk2dSpriteCollectionData>());
			Layout.Sound(root, "Sound" + animal + "Happy");
		}
		Layout.Sound(root, "SoundCheer");
		Layout.Make("textureloader", root, 0f, 0f).AddComponent<tk2dTextureLoader>();
		Layout.Camera(root, "camera", 0f, 0f, 1f, 5f);
		GameObject animalGo = Layout.Make("animal", root, 0f, 0f);
		Layout.Animate(animalGo, false, Layout.Clip("popin", 0.5f));
		Layout.Sprite(Layout.Make("animalpoint", animalGo, 0f, 0f), "animal");
		GameObject confetti = Layout.Make("confettirain", root, 0f, 1f);
		for (int i = 0; i < 3; i++) {
			Layout.Emitter(confetti, "confetti" + i).emit = true;
		}
		Layout.Sound(root, "PickFruitSound");
		GameObject testBasket = Layout.Make("endsequencetestbasket", root, 5f, 0f);
		Layout.Make("animalpoint", testBasket, 0f, 0.2f);
	}
}
