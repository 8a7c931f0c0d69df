// Stand-in for Unity's UI components (UnityEngine.UI), only with the members the game's scripts call.
namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}
