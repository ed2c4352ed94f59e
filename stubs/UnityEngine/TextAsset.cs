// Stand-in for Unity's TextAsset (UnityEngine): a text file the layouts register as a resource
// (Resources.Load), e.g. the language texts. Made with TextAsset(text), the constructor later Unity versions have.
namespace UnityEngine {

	public class TextAsset : Object {

		private readonly string content;

		public TextAsset(string text) {
			content = text ?? "";
		}

		public string text {
			get { return content; }
		}
	}
}
