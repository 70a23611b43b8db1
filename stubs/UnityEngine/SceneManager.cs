// Stand-in for UnityEngine.SceneManagement: a load takes effect at the end of the frame, through
// the scenes that the start registers with Engine. Part of the plain engine stand-in.
namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName)
		{
			Engine.LoadScene (sceneName);
		}
	}
}
