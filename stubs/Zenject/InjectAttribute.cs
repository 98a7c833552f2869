// Stand-in for Zenject's [Inject]: marks fields, properties, constructors and methods the container fills.
using System;

namespace Zenject
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Constructor | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        public object Id;
        public bool Optional;
    }
}
