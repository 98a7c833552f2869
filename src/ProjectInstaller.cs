/*
 * Binds two IPersistManager services by id: one shared global instance, and a scene manager that
 * ScenePersistManager.Create builds anew for each injection.
 */
using Managers;
using Zenject;

public class ProjectInstaller : MonoInstaller<ProjectInstaller>
{
    public override void InstallBindings()
    {
        Container.Bind<IPersistManager>().WithId("GlobalPersistManager").To<GlobalPersistManager>().AsSingle();
        Container.Bind<IPersistManager>().WithId("ScenePersistManager").To<ScenePersistManager>()
            .FromMethod(ScenePersistManager.Create).AsTransient();
    }
}
