/*
 * Stand-in of the Unity engine: the UI's Text and Image, which only keep what they show, and an
 * empty Video namespace.
 */
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
	}
}
