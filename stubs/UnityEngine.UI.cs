// Stand-in for Unity's UI (namespace UnityEngine.UI): the components the game's scripts write to.
// Nothing is drawn; a host reads Text.text to see what is on screen.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour { }
}

namespace UnityEngine.UI
{
	public sealed class Text : Behaviour
	{
		public string text = "";
		public int fontSize = 14;
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public sealed class Image : Behaviour { }

	public sealed class InputField : Behaviour
	{
		public string text = "";
	}
}
