// Stand-in for Zenject's ITickable: services ticked each frame by their scene's context.
namespace Zenject
{
    public interface ITickable
    {
        void Tick();
    }
}
