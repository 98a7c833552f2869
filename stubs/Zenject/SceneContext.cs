// Stand-in for Zenject's SceneContext: builds the scene's container and injects the whole scene before any other Awake.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    [DefaultExecutionOrder(-9999)]
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        private DiContainer _container;
        private List<ITickable> _tickables;

        private void Awake()
        {
            _container = new DiContainer(ProjectContext.Instance != null ? ProjectContext.Instance.Container : null);
            var roots = gameObject.scene.GetRootGameObjects();
            foreach (var binding in roots.SelectMany(r => r.GetComponentsInChildren<ZenjectBinding>(true)))
            {
                foreach (var component in binding.Components)
                {
                    _container.Bind(component.GetType()).FromInstance(component);
                }
            }
            foreach (var installer in Installers)
            {
                installer.Container = _container;
                installer.InstallBindings();
            }
            foreach (var behaviour in roots.SelectMany(r => r.GetComponentsInChildren<MonoBehaviour>(true)))
            {
                _container.Inject(behaviour);
            }
            _container.ResolveNonLazy();
            // Only this scene's container is searched, so tickables bound in the project container
            // are not ticked here, unlike Zenject.
            _tickables = _container.ResolveAll<ITickable>();
        }

        private void Update()
        {
            foreach (var tickable in _tickables)
            {
                tickable.Tick();
            }
        }
    }
}
