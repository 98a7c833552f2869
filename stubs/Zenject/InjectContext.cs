// Stand-in for Zenject's InjectContext: what a FromMethod factory is given (the resolving container).
namespace Zenject
{
    public class InjectContext
    {
        public DiContainer Container;
    }
}
