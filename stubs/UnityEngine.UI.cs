// Stand-in for Unity's UI (UnityEngine.UI): the Text and Image components the scripts use. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
	}
}
