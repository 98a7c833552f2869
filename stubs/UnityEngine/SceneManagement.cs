// Stand-in for UnityEngine.SceneManagement: scenes of the host's build list, loaded by name or index.
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly object _id;

        internal Scene(string name, int buildIndex)
        {
            _id = new object();
            this.name = name;
            this.buildIndex = buildIndex;
        }

        public string name { get; }
        public int buildIndex { get; }

        public GameObject[] GetRootGameObjects()
        {
            Scene self = this;
            return Engine.AllObjects.Where(o => o.transform.parent == null && o._scene == self).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => ReferenceEquals(a._id, b._id);
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => _id?.GetHashCode() ?? 0;
    }

    /// <summary>
    /// Loads take effect at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.ActiveScene;

        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.RequestLoad(IndexOf(sceneName));
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.RequestLoadAsync(sceneBuildIndex);

        private static int IndexOf(string sceneName) => Engine.BuildList.FindIndex(s => s.name == sceneName);
    }
}
