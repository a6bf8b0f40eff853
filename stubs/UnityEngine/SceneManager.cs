// Stand-in for Unity's SceneManagement (engine, plain stand-in): scenes built by the Player's scene table, loaded at the end of the frame.
using System;

namespace UnityEngine
{
    internal class SceneData
    {
        public string Name;
        public int BuildIndex;
        public bool Loaded;
    }

    /// <summary>
    /// Unity's AsyncOperation also has allowSceneActivation and a completed event; this stub has
    /// neither, so a load here can't be held back, and its end is seen only by polling isDone.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public int priority;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        internal SceneData data;

        internal Scene(SceneData data)
        {
            this.data = data;
        }

        public string name
        {
            get { return data == null ? null : data.Name; }
        }

        public bool isLoaded
        {
            get { return data != null && data.Loaded; }
        }

    }

    public static class SceneManager
    {
        public static int sceneCount
        {
            get { return Engine.LoadedScenes.Count; }
        }

        public static Scene GetSceneAt(int index)
        {
            return new Scene(Engine.LoadedScenes[index]);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.QueueLoad(sceneName, mode, null);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            LoadScene(Engine.SceneName(sceneBuildIndex), mode);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.QueueLoad(sceneName, mode, op);
            return op;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
        {
            return LoadSceneAsync(Engine.SceneName(sceneBuildIndex), mode);
        }
    }
}
