// Stand-in for Unity's UI, AI and scene modules (UnityEngine.UI, .AI, .SceneManagement): only what
// the game's scripts call. Nothing is drawn; the values are kept for the host to read.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public bool raycastTarget = true;
		public Color color = Color.white;
	}
}

namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		// The scene is loaded at the end of the frame.
		public static void LoadScene(string sceneName) => Engine.pending_scene = sceneName;
		public static Scene GetActiveScene() => new Scene { name = Engine.active_scene };
	}
}
