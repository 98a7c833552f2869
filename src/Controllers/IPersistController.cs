using System.Collections.Generic;

namespace Controllers
{
    /// <summary>
    /// An object whose state a persist manager saves under Name and gives back through Load.
    /// </summary>
    public interface IPersistController
    {
        string Name { get; }
        Dictionary<string, object> Save();
        void Load(Dictionary<string, object> dictionary, bool firstSceneLoad);
    }
}
