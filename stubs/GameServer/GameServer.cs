// Stand-in for the maker's game server (gameserver/Helper.action), which the cross-promotion asks for the game
// to promote. A small HTTP server on 127.0.0.1: a "gamePlay" request gets the XML the game reads, built from a
// data file and the server's own address; "icon" serves the icon named in the data file; a request with
// "ack=true" acknowledges the uuid. Acknowledgements and icon requests are counted.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

public class GameServer {

	private readonly HttpListener listener = new HttpListener();
	private readonly Dictionary<string, string> data = new Dictionary<string, string>();
	private readonly string folder;

	public readonly string address;

	/// The uuid acknowledgements and the icon requests received.
	public int acks;
	public int icons;

	public static int Main(string[] args) {
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		string file = args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "promotion.txt");
		GameServer server = new GameServer(port, file);
		Console.WriteLine("Game server stand-in at " + server.address);
		Thread.Sleep(Timeout.Infinite);
		return 0;
	}

	public GameServer(int port, string dataFile) {
		folder = Path.GetDirectoryName(Path.GetFullPath(dataFile));
		foreach (string line in File.ReadAllLines(dataFile)) {
			int equals = line.IndexOf('=');
			if (!line.StartsWith("#") && equals > 0) {
				data[line.Substring(0, equals).Trim()] = line.Substring(equals + 1).Trim();
			}
		}
		address = "http://127.0.0.1:" + port;
		listener.Prefixes.Add(address + "/");
		listener.Start();
		new Thread(Serve) { IsBackground = true }.Start();
	}

	public void Stop() {
		listener.Close();
	}

	private void Serve() {
		while (listener.IsListening) {
			HttpListenerContext context;
			try {
				context = listener.GetContext();
			} catch (Exception) {
				return;
			}
			// A reply that fails (a client gone, the server stopped meanwhile) must not end the process.
			try {
				byte[] reply = Answer(context.Request);
				context.Response.StatusCode = reply == null ? 404 : 200;
				if (reply != null) {
					context.Response.OutputStream.Write(reply, 0, reply.Length);
				}
				context.Response.Close();
			} catch (Exception) {
				context.Response.Abort();
			}
		}
	}

	private byte[] Answer(HttpListenerRequest request) {
		string path = request.Url.AbsolutePath;
		if (path == "/icon") {
			Interlocked.Increment(ref icons);
			return File.ReadAllBytes(Path.Combine(folder, data["icon"]));
		}
		if (path != "/gameserver/Helper.action") {
			return null;
		}
		if (request.QueryString["ack"] == "true") {
			Interlocked.Increment(ref acks);
			return Encoding.UTF8.GetBytes("OK");
		}
		return Encoding.UTF8.GetBytes("<games><game><iconUrl>" + address + "/icon</iconUrl><url>" + Escape("url")
			+ "</url></game><gameself><url>" + Escape("fullversion") + "</url></gameself><uuid>" + Escape("uuid")
			+ "</uuid><review>" + Escape("review") + "</review><mail>" + Escape("mail") + "</mail></games>");
	}

	private string Escape(string key) {
		return SecurityElement.Escape(data[key]);
	}
}
