// "shop": the hub. ShopManager; the delivery (ShopDelivery, the "pandabarrow" with ShopPanda and the barrow clip
// that fires OnArrive, the "door", the fruit pile on the barrow); the vehicle with its load point and animals;
// the parents' button; the screen promotion and the CrossPromotionScript (gameId 12) that asks the game server
// for it; the mailbox, windmill, clouds, bird and sky. The camera at the origin sees x -1.33..1.33, y -1..1.
using System;
using UnityEngine;

/// <summary>
/// Scenes.RegisterAll finds this class only because its name ends in "Scene" and it has a Name
/// field. It then wraps Build as a parameterless Action, so Name and Build must stay public and
/// static with these exact names.
/// </summary>
public static class ShopScene {

	/// <summary>
	/// The key passed to Engine.RegisterScene, so renaming it changes the string the scene is
	/// registered under.
	/// </summary>
	public const string Name = "shop";

	public static void Build() {
		GameObject shop = Layout.Make("shop");
		shop.AddComponent<ShopManager>();
		// The "MainCamera" tag is what Unity's Camera.main looks up, so this is the camera that
		// lookup returns.
		Layout.Camera(shop, "camera", 0f, 0f, 1f, 0f).tag = "MainCamera";
		Layout.Make("sky", shop, 0f, 0f).AddComponent<GradientBackground>();

		GameObject delivery = Layout.Make("delivery", null, -0.5f, -0.3f);
		delivery.AddComponent<ShopDelivery>();
		GameObject barrow = Layout.Make("pandabarrow", delivery, 0f, 0f);
		// As in the other Clip calls, each number after the length pairs with the event name that
		// follows it, so OnArrive is given 1.5 inside a clip of length 2.
		Layout.Animate(barrow, false, Layout.Clip("barrow", 2f, 1.5f, "OnArrive"));
		Layout.AnimatedSprite(barrow, "panda").AddClip("smile", 4, 8f, tk2dSpriteAnimationClip.WrapMode.Once);
		barrow.AddComponent<ShopPanda>();
		GameObject pile = Layout.Make("pile", barrow, 0f, 0.1f);
		Layout.Box(pile, 0.5f, 0.4f);
		pile.AddComponent<ShopFruitPile>();
		// The sprite names come from the enum, so adding, removing or reordering FruitType members
		// changes this list and the index of each name. For example, Apple becomes "applepile",
		// and None becomes "nonepile".
		string[] piles = Enum.GetNames(typeof(FruitType));
		for (int i = 0; i < piles.Length; i++) {
			piles[i] = piles[i].ToLower() + "pile";
		}
		Layout.Sprite(Layout.Make("sprite", pile, 0f, 0f), piles);
		Layout.Emitter(pile, "particles");
		Layout.Animate(Layout.Make("door", delivery, -0.6f, 0.5f), false, Layout.Clip("door", 1f));

		GameObject vehicle = Layout.Make("vehicle", null, 0.7f, -0.4f);
		vehicle.AddComponent<ShopVehicle>();
		Layout.Sprite(vehicle, "vehicle");
		Layout.Make("load", vehicle, 0f, 0.2f);
		// All five animals share the local spot (0.25, 0.1) on the vehicle. Each sprite name is
		// the lower-cased object name, e.g. "Bear" uses "bear".
		foreach (string animal in new string[] { "Bear", "Cow", "Elephant", "Monkey", "Raccoon" }) {
			GameObject go = Layout.Make(animal, vehicle, 0.25f, 0.1f);
			go.AddComponent<ShopAnimal>();
			Layout.Sprite(go, animal.ToLower());
		}

		// Touchable hands back the GameObject, so ParentButton lands on the same object as its
		// 0.25 by 0.25 touch area.
		Layout.Touchable(Layout.Make("parentbutton", null, -1.15f, 0.85f), 0.25f, 0.25f).AddComponent<ParentButton>();

		GameObject promotion = Layout.Make("screenpromotion", null, 1f, 0.7f);
		Layout.Touchable(promotion, 0.5f, 0.4f);
		promotion.AddComponent<ScreenPromotionScript>();
		promotion.AddComponent<ScreenPromotionAnimator>();
		Layout.Animate(promotion, false, Layout.Clip("slidein", 1f));
		MeshRenderer image = Layout.Make("PromotionalImage", promotion, 0f, 0f).AddComponent<MeshRenderer>();
		image.sharedMaterial = new Material("promotion");
		// The image starts hidden and the looping LoadingImage (8 frames at 12 fps) sits at the
		// same spot.
		image.enabled = false;
		Layout.AnimatedSprite(Layout.Make("LoadingImage", promotion, 0f, 0f), "loading")
			.AddClip("loading", 8, 12f, tk2dSpriteAnimationClip.WrapMode.Loop);
		Layout.Make("crosspromotion").AddComponent<CrossPromotionScript>().gameId = 12;

		GameObject mailbox = Layout.Make("mailbox", null, -1.1f, -0.7f);
		Layout.Touchable(mailbox, 0.3f, 0.4f);
		// PlaySquirrelSound is paired with 0.5, halfway through the 1-long clip, and the Squirrel
		// sound is added to this same mailbox.
		Layout.Animate(mailbox, false, Layout.Clip("open", 1f, 0.5f, "PlaySquirrelSound"));
		mailbox.AddComponent<MailBoxBehviour>();
		Layout.Sound(mailbox, "Squirrel").gameObject.AddComponent<AudioVolumeControl>();

		Layout.Sprite(Layout.Make("windmill", null, 0.2f, 0.5f), "windmill").gameObject.AddComponent<WindmillBehavior>();

		GameObject clouds = Layout.Make("clouds", null, 0f, 0f);
		// Both entry points at x -1.8 and the exit at 1.8 lie outside the visible ±1.33, so clouds
		// enter and leave off screen.
		Transform top = Layout.Make("topin", clouds, -1.8f, 0.9f).transform;
		Transform bottom = Layout.Make("bottomin", clouds, -1.8f, 0.5f).transform;
		Transform exit = Layout.Make("exit", clouds, 1.8f, 0.7f).transform;
		// Cloud 0 starts at x -1 with speed 0.1, and cloud 1 starts at x 0.2 with speed 0.15, so
		// they drift at different rates.
		for (int i = 0; i < 2; i++) {
			Cloud cloud = Layout.Sprite(Layout.Make("cloud" + i, clouds, -1f + 1.2f * i, 0.7f), "cloud").gameObject.AddComponent<Cloud>();
			cloud.topInPoint = top;
			cloud.bottomInPoint = bottom;
			cloud.exitPoint = exit;
			cloud.speed = 0.1f + 0.05f * i;
		}

		GameObject bird = Layout.Make("bird", null, -0.3f, 0.75f);
		// The looping 3-long clip names PlayBlink at 0.5, PlayFly at 1 and PlayNormal at 2.5.
		// These match the sprite clips below, where blink is 3 frames at 12 fps, so it takes 0.25.
		Layout.Animate(bird, true, Layout.Clip("bird", 3f, 0.5f, "PlayBlinkSpriteAnimation", 1f, "PlayFlySpriteAnimation", 2.5f, "PlayNormalSpriteAnimation"));
		bird.AddComponent<Bird>();
		tk2dAnimatedSprite birdSprite = Layout.AnimatedSprite(Layout.Make("sprite", bird, 0f, 0f), "bird");
		birdSprite.AddClip("normal", 1, 1f, tk2dSpriteAnimationClip.WrapMode.Loop);
		birdSprite.AddClip("blink", 3, 12f, tk2dSpriteAnimationClip.WrapMode.Once);
		birdSprite.AddClip("fly", 6, 12f, tk2dSpriteAnimationClip.WrapMode.Loop);
	}
}
