using Controllers.Model;
using Managers;
using Zenject;

public class Floor1SceneInstaller : MonoInstaller<Floor1SceneInstaller>
{
    public override void InstallBindings()
    {
        // Bound as itself for the stepmother, who runs its checks, and as an ITickable.
        Container.BindInterfacesAndSelfTo<DetectPlayerManager>().AsSingle().Lazy();
        Container.Bind<ButtonManager>().AsSingle();
        Container.Bind<PatrolPointsManager>().AsSingle().Lazy();
        // NonLazy creates these at scene start even when nothing injects them.
        Container.Bind<Stepmother>().AsSingle().NonLazy();
        Container.Bind<Player>().AsSingle().NonLazy();
    }
}
