// Part of the stand-in for the Unity engine: scene loading through SceneManager and Application's old
// API. The scenes are the host's build list (Host.SetScenes / AddScene / AddSceneFile); a load takes
// effect at the start of the next frame (see Host.Step).
namespace UnityEngine
{
	/// <summary>Progress rises by 0.3 a frame to 0.9, then the scene loads and isDone becomes true.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;

		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
	}

	public static partial class Application
	{
		public static string loadedLevelName
		{
			get { return Host.activeSceneName; }
		}

		public static void LoadLevel(string name)
		{
			SceneManagement.SceneManager.LoadScene(name);
		}

		public static bool CanStreamedLevelBeLoaded(string levelName)
		{
			return Host.SceneIndex(levelName) >= 0;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene s = new Scene();
			s.name = Host.activeSceneName;
			return s;
		}

		public static void LoadScene(string sceneName)
		{
			LoadScene(Host.SceneIndex(sceneName), sceneName);
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			LoadScene(sceneBuildIndex, "#" + sceneBuildIndex);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(Host.SceneIndex(sceneName), sceneName);
		}

		static void LoadScene(int index, string label)
		{
			if (Check(index, label))
			{
				Host.RequestLoad(index);
			}
		}

		static AsyncOperation LoadSceneAsync(int index, string label)
		{
			return Check(index, label) ? Host.RequestLoadAsync(index) : null;
		}

		/// <summary>As Unity: a scene missing from the build list logs an error and nothing loads.</summary>
		static bool Check(int index, string label)
		{
			if (index < 0 || index >= Host.scenes.Count)
			{
				Debug.LogError("Scene '" + label + "' couldn't be loaded because it has not been added to the build settings");
				return false;
			}
			return true;
		}
	}
}
