// Stand-in for Zenject's ProjectContext: the run-wide container, parent of every scene's container.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    /// <summary>
    /// The host makes it once per run on an inactive object, fills the installer lists, then activates it.
    /// </summary>
    public class ProjectContext : MonoBehaviour
    {
        public static ProjectContext Instance { get; private set; }

        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
            Container = new DiContainer();
            foreach (var installer in Installers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var installer in ScriptableObjectInstallers)
            {
                installer.Container = Container;
                installer.InstallBindings();
            }
            foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>(true))
            {
                Container.Inject(behaviour);
            }
            Container.ResolveNonLazy();
        }
    }
}
