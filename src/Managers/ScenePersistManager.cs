/*
 * Saves and restores controller state for each scene. Create looks up the manager stored in the
 * global persist manager under the active scene's name and makes and stores a new one when none is
 * found, so a scene gets the same manager back while that global entry lasts. Resolve registers a
 * controller and feeds it any saved data. Save copies each registered controller's data into the
 * context under its Name and then clears the registrations.
 */
using System;
using System.Collections.Generic;
using Controllers;
using UnityEngine;
using UnityEngine.SceneManagement;
using Zenject;

namespace Managers
{
    public class ScenePersistManager : IPersistManager
    {
        private string _sceneName;

        private Dictionary<string, object> _context;

        private HashSet<IPersistController> _persistControllers;

        private ScenePersistManager(string sceneName, Dictionary<string, object> context)
        {
            _sceneName = sceneName;
            _context = context;
            _persistControllers = new HashSet<IPersistController>();
        }

        public void DeletePersistController(IPersistController controller)
        {
            _persistControllers.Remove(controller);
        }

        public void Save()
        {
            foreach (var controller in _persistControllers)
            {
                var savedData = controller.Save();
                _context[controller.Name] = savedData;
            }

            // After a save, controllers must call Resolve again to be included in the next save.
            _persistControllers.Clear();
        }

        public void Resolve(IPersistController controller)
        {
            // Saved data is passed with false first; the controller is then registered and loaded
            // again with an empty dictionary and true.
            if (_context.ContainsKey(controller.Name))
            {
                controller.Load((Dictionary<string, object>) _context[controller.Name], false);
            }

            _persistControllers.Add(controller);
            controller.Load(new Dictionary<string, object>(), true);
        }

        public object GetSceneContext(string key)
        {
            // The key is ignored, and the whole context dictionary is returned.
            return _context;
        }

        public void SetSceneContext(string key, object dictionary)
        {
            throw new NotSupportedException();
        }

        public static ScenePersistManager Create(InjectContext context)
        {
            var sceneName = SceneManager.GetActiveScene().name;
            var globalPersistManager = context.Container.TryResolveId<IPersistManager>("GlobalPersistManager");

            var scenePersistManager = globalPersistManager.GetSceneContext(sceneName) as ScenePersistManager;
            if (scenePersistManager == null)
            {
                scenePersistManager = new ScenePersistManager(sceneName, new Dictionary<string, object>());
                globalPersistManager.SetSceneContext(sceneName, scenePersistManager);

                return scenePersistManager;
            }

            return scenePersistManager;
        }

        public void ResetContext()
        {
            _context.Clear();
            _persistControllers.Clear();
        }        
    }
}
