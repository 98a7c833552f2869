/*
 * Binds one shared ButtonManager for the menu scene, so that DifficultUi can inject it.
 */
using Managers;
using Zenject;

namespace ZenjectInstallers
{
    public class MenuSceneInstaller : MonoInstaller<MenuSceneInstaller>
    {
        public override void InstallBindings()
        {
            Container.Bind<ButtonManager>().AsSingle();
        }
    }
}
