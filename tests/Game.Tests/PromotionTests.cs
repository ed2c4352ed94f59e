using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// The cross-promotion against the game server stand-in: the shop's promoted icon and its link, the links the
/// parents' page buttons open, and the promotion going away when the server or its icon fails.
public class PromotionTests : IDisposable {

	private readonly TextWriter console = Console.Out;
	private readonly StringWriter printed = new StringWriter();
	private GameServer server;
	private DirectoryInfo folder;

	public PromotionTests() {
		World.Fresh();
		Console.SetOut(printed);
	}

	public void Dispose() {
		Console.SetOut(console);
		if (server != null) {
			server.Stop();
			folder.Delete(true);
		}
	}

	/// Starts the stand-in on a free local port with an icon of these bytes and points the game at it.
	private void Serve(byte[] icon) {
		folder = Directory.CreateTempSubdirectory("promotion");
		File.WriteAllBytes(Path.Combine(folder.FullName, "icon.png"), icon);
		string data = Path.Combine(folder.FullName, "promotion.txt");
		File.WriteAllLines(data, new string[] { "url=https://example.org/promoted", "fullversion=https://example.org/full",
			"uuid=uuid-12", "review=https://example.org/review", "mail=mailto:news@example.org", "icon=icon.png" });
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		server = new GameServer(port, data);
		CrossPromotionScript.server = server.address;
	}

	private static byte[] Icon() {
		return File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "icon.png"));
	}

	/// Runs frames, giving the network time between them, until the condition holds or 3000 frames have run;
	/// with `all`, then the rest of the 3000, so that what follows comes at the same frame in every run.
	private static bool Until(Func<bool> done, bool all = false) {
		int i = 0;
		for (; i < 3000 && !done(); i++) {
			Engine.Step();
			Thread.Sleep(2);
		}
		if (all) {
			Engine.RunFrames(3000 - i);
		}
		return done();
	}

	private string Opened() {
		string all = printed.ToString();
		int at = all.LastIndexOf("OpenURL: ");
		return at < 0 ? null : all.Substring(at + 9).Split('\n')[0].Trim();
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheShopShowsThePromotedIconAndATouchOpensThePromotedLink(bool showPromotion) {
		PersistentStorageManager.data.showPromotion = showPromotion;
		PersistentStorageManager.Save();
		Serve(Icon());
		World.Open("shop");
		Renderer image = World.Find("screenpromotion/PromotionalImage").renderer;
		Assert.True(Until(() => image.enabled));
		Engine.RunFrames(5);

		CrossPromotionScript promotion = (CrossPromotionScript)UnityEngine.Object.FindObjectOfType(typeof(CrossPromotionScript));
		Assert.Same(promotion.GetPromotionalTexture(), image.sharedMaterial.mainTexture);
		Assert.Equal(40, image.sharedMaterial.mainTexture.width);
		Assert.False(World.Find("screenpromotion/LoadingImage").renderer.enabled);
		Assert.Equal(showPromotion, World.Find("screenpromotion").animation.isPlaying);
		Assert.Null(Opened());
		Pointer.Tap("screenpromotion");
		Assert.Equal("https://example.org/promoted", Opened());
		Assert.Equal(1, server.icons);

		// Back in the shop, the promotion kept across scenes shows at once and its new copy goes (the copy's
		// own request may still get as far as the icon in its one frame, so the icons are not counted).
		Pointer.Tap("parentbutton");
		Engine.RunSeconds(3f);
		Pointer.Tap("parentspage/homebutton");
		Engine.RunSeconds(4f);
		Assert.Equal("shop", Application.loadedLevelName);
		Assert.True(World.Find("screenpromotion/PromotionalImage").renderer.enabled);
		Assert.Same(promotion, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(CrossPromotionScript))));
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void TheLinksAreStoredTheUuidAcknowledgedAndTheParentsButtonsOpenThem() {
		Serve(Icon());
		World.Open("shop");
		Assert.True(Until(() => server.acks == 1));
		Assert.Equal("uuid-12", PlayerPrefs.GetString("uuid"));
		Assert.Equal("https://example.org/review", PlayerPrefs.GetString("reviewUsLink"));
		Assert.Equal("mailto:news@example.org", PlayerPrefs.GetString("subscribeLink"));
		CrossPromotionScript promotion = (CrossPromotionScript)UnityEngine.Object.FindObjectOfType(typeof(CrossPromotionScript));
		Assert.Equal("https://example.org/full", promotion.getFullVersionUrl());

		Pointer.Tap("parentbutton");
		Engine.RunSeconds(3f);
		Assert.Equal("CsParentsPageLandscape", Application.loadedLevelName);
		Pointer.Tap("parentspage/reviewbutton");
		Assert.Equal("https://example.org/review", Opened());
		Pointer.Tap("parentspage/subscribebutton");
		Assert.Equal("mailto:news@example.org", Opened());
		Pointer.Tap("parentspage/likebutton");
		Assert.Equal("http://www.facebook.com/sampleappmaker", Opened());
		// Back in the shop, the new promotion's copy keeps the stored uuid.
		Pointer.Tap("parentspage/homebutton");
		Engine.RunSeconds(4f);
		Assert.Equal("uuid-12", PlayerPrefs.GetString("uuid"));
		Assert.Equal(1, server.acks);
		Assert.Equal(0, Engine.errorCount);
	}

	[Fact]
	public void WithNoStoredLinksTheParentsButtonsOpenTheirOwn() {
		World.Open(ParentsPageScene.Name);
		World.Find("parentspage/reviewbutton").GetComponent<ReviewUsButton>().reviewUsLink = "https://example.org/own";
		World.Find("parentspage/subscribebutton").GetComponent<SubscribeButton>().subscribeLink = "mailto:own@example.org";
		Engine.RunSeconds(1f);
		Pointer.Tap("parentspage/reviewbutton");
		Assert.Equal("https://example.org/own", Opened());
		Pointer.Tap("parentspage/subscribebutton");
		Assert.Equal("mailto:own@example.org", Opened());
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void NoServerOrATooSmallIconRemovesThePromotionAndTheShopCarriesOn(bool smallIcon) {
		if (smallIcon) {
			Serve(new byte[2000]);
		}
		World.Open("shop");
		Assert.True(Until(() => UnityEngine.Object.FindObjectOfType(typeof(CrossPromotionScript)) == null, true));
		if (smallIcon) {
			Assert.Equal(4, server.icons);
		}

		Engine.RunSeconds(2f);
		Assert.False(World.Find("screenpromotion/PromotionalImage").renderer.enabled);
		Pointer.Tap("screenpromotion");
		Assert.Null(Opened());
		Pointer.Tap("delivery/pandabarrow/pile");
		Engine.RunSeconds(5f);
		Assert.Equal(SortingToolsScene.Name, Application.loadedLevelName);
		Assert.Equal(0, Engine.errorCount);
	}
}
