// Stand-in for Unity's WWW (UnityEngine): a real HTTP GET run in the background from the constructor. A
// coroutine that yields it resumes once isDone (the Engine polls it). error is null on success and a message
// on failure or a non-2xx status. LoadImageIntoTexture reads the image's width from its PNG, JPEG or GIF header.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine {

	public sealed class WWW {

		private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly string address;
		private byte[] data = new byte[0];
		private string failure;
		private volatile bool done;

		public WWW(string url) {
			address = url;
			Task.Run(() => Fetch());
		}

		private async Task Fetch() {
			try {
				using (HttpResponseMessage response = await client.GetAsync(address)) {
					data = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) {
						failure = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
			} catch (Exception e) {
				failure = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			done = true;
		}

		public bool isDone {
			get { return done; }
		}

		/// Null until done, and on success.
		public string error {
			get { return done ? failure : null; }
		}

		/// The body received; empty until done.
		public byte[] bytes {
			get { return done ? data : new byte[0]; }
		}

		public int size {
			get { return bytes.Length; }
		}

		/// The body as UTF-8 text without a byte order mark; empty until done.
		public string text {
			get {
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		/// Gives the texture the image's width; data that is no PNG, JPEG or GIF leaves it as it is.
		public void LoadImageIntoTexture(Texture2D tex) {
			byte[] b = bytes;
			int w;
			if (ImageWidth(b, out w)) {
				tex.w = w;
			}
		}

		private static bool ImageWidth(byte[] b, out int w) {
			w = 0;
			// PNG: signature, then the IHDR chunk with width and height, big-endian.
			if (b.Length >= 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G') {
				w = (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19];
				return true;
			}
			// GIF: "GIF87a" or "GIF89a", then the screen width and height, little-endian.
			if (b.Length >= 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F') {
				w = b[6] | (b[7] << 8);
				return true;
			}
			// JPEG: walk the segments to a start-of-frame marker (C0-CF but C4, C8, CC): height, then width.
			if (b.Length >= 4 && b[0] == 0xFF && b[1] == 0xD8) {
				int i = 2;
				while (i + 9 < b.Length && b[i] == 0xFF) {
					int marker = b[i + 1];
					if (marker == 0xFF) {
						i++;
						continue;
					}
					if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC) {
						w = (b[i + 7] << 8) | b[i + 8];
						return true;
					}
					i += 2 + ((b[i + 2] << 8) | b[i + 3]);
				}
			}
			return false;
		}
	}
}
