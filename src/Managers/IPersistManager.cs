using Controllers;

namespace Managers
{
    /// <summary>
    /// Keeps state between scene loads: the controllers it saves and loads, and a key-to-object
    /// context.
    /// </summary>
    public interface IPersistManager
    {
        void Save();
        void Resolve(IPersistController controller);
        void DeletePersistController(IPersistController controller);
        object GetSceneContext(string key);
        void SetSceneContext(string key, object value);
        void ResetContext();
    }
}
