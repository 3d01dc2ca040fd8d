// Stand-in for UnityEngine.SceneManagement: the build list the host registers, loads at the end
// of the frame, additive loads beside the open scenes, and LoadSceneAsync's progress held at 0.9
// until activation is allowed.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal int scene;
        bool allow = true;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get { return allow; } set { allow = value; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get { return Engine.SceneName(buildIndex); } }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }
        public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.activeScene }; }
        public static void LoadScene(int index) { Engine.pendingScene = index; }
        public static void LoadScene(string name) { LoadScene(Index(name)); }
        /// <summary>An additive load keeps the open scenes and the active one; it is built at the start of the next frame.</summary>
        public static void LoadScene(int index, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single) LoadScene(index);
            else Engine.Later(() => Engine.AddSceneNow(index));
        }
        public static AsyncOperation LoadSceneAsync(int index)
        {
            AsyncOperation op = new AsyncOperation { scene = index };
            Engine.pendingAsync = op;
            return op;
        }
        public static AsyncOperation LoadSceneAsync(string name) { return LoadSceneAsync(Index(name)); }
        static int Index(string name)
        {
            int i = Engine.SceneIndex(name);
            if (i < 0) throw new System.ArgumentException("Scene '" + name + "' is not in the build list");
            return i;
        }

        /// <summary>A pending load acts at the end of the frame; an async one first fills its progress to 0.9.</summary>
        internal static void EndOfFrame()
        {
            AsyncOperation op = Engine.pendingAsync;
            if (op != null)
            {
                op.progress = System.Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation)
                {
                    Engine.pendingAsync = null;
                    Engine.pendingScene = -1;
                    Engine.LoadSceneNow(op.scene);
                    op.progress = 1; op.isDone = true;
                    return;
                }
            }
            if (Engine.pendingScene >= 0)
            {
                int s = Engine.pendingScene;
                Engine.pendingScene = -1;
                Engine.pendingAsync = null;
                Engine.LoadSceneNow(s);
            }
        }
    }
}
