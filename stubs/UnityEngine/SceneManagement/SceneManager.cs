// Stand-in for the Unity engine: scene loading. A load asked for during a frame takes place at the frame's end.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Host.nextScene = sceneName;

		public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
	}
}
