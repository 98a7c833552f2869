// Stand-in for Zenject's DiContainer: bindings by contract type and id, singletons, constructor and member injection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    public class DiContainer
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly DiContainer _parent;
        private readonly List<KeyValuePair<Type, Binding>> _bindings = new List<KeyValuePair<Type, Binding>>();

        public DiContainer(DiContainer parent = null)
        {
            _parent = parent;
        }

        public Binder<T> Bind<T>()
        {
            return new Binder<T>(AddBinding(typeof(T)));
        }

        public Binder<object> Bind(Type type)
        {
            return new Binder<object>(AddBinding(type));
        }

        public Binder<T> BindInstance<T>(T instance)
        {
            return Bind<T>().FromInstance(instance);
        }

        /// <summary>
        /// Binds T and each interface it implements to one shared provider.
        /// </summary>
        public Binder<T> BindInterfacesAndSelfTo<T>()
        {
            var binding = AddBinding(typeof(T));
            foreach (var contract in typeof(T).GetInterfaces())
            {
                _bindings.Add(new KeyValuePair<Type, Binding>(contract, binding));
            }
            return new Binder<T>(binding);
        }

        /// <summary>
        /// Returns null when nothing is bound to T with this id here or in a parent.
        /// </summary>
        public T TryResolveId<T>(object id) where T : class
        {
            return (T)Resolve(typeof(T), id, null, true);
        }

        /// <summary>
        /// Every instance bound to T in this container only (parents are not asked).
        /// </summary>
        public List<T> ResolveAll<T>()
        {
            return _bindings.Where(p => p.Key == typeof(T)).Select(p => (T)p.Value.GetInstance()).ToList();
        }

        /// <summary>
        /// Builds through the [Inject] constructor (else the public one with most parameters), then injects members.
        /// </summary>
        public object Instantiate(Type type)
        {
            var constructors = type.IsAbstract ? new ConstructorInfo[0] : type.GetConstructors(Declared);
            var constructor = constructors.FirstOrDefault(c => c.IsDefined(typeof(InjectAttribute)))
                ?? constructors.Where(c => c.IsPublic).OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                throw new ZenjectException("Cannot instantiate " + type.Name + ": no usable constructor (bind it To<> a concrete class)");
            }
            var instance = constructor.Invoke(ResolveArguments(constructor, type.Name + " constructor"));
            Inject(instance);
            return instance;
        }

        /// <summary>
        /// Fills [Inject] fields and properties (base types first, any access) and calls [Inject] methods.
        /// </summary>
        public void Inject(object instance)
        {
            var types = new List<Type>();
            for (var type = instance.GetType(); type != null; type = type.BaseType)
            {
                types.Insert(0, type);
            }
            foreach (var type in types)
            {
                foreach (var field in type.GetFields(Declared))
                {
                    var value = ResolveMember(field, field.FieldType);
                    if (value != null)
                    {
                        field.SetValue(instance, value);
                    }
                }
                foreach (var property in type.GetProperties(Declared))
                {
                    var value = ResolveMember(property, property.PropertyType);
                    if (value == null)
                    {
                        continue;
                    }
                    var setter = property.GetSetMethod(true);
                    if (setter != null)
                    {
                        setter.Invoke(instance, new[] { value });
                    }
                    else
                    {
                        type.GetField("<" + property.Name + ">k__BackingField", Declared).SetValue(instance, value);
                    }
                }
            }
            foreach (var method in types.SelectMany(t => t.GetMethods(Declared)).Where(m => m.IsDefined(typeof(InjectAttribute))))
            {
                method.Invoke(instance, ResolveArguments(method, method.DeclaringType.Name + "." + method.Name));
            }
        }

        internal void ResolveNonLazy()
        {
            foreach (var binding in _bindings.Select(p => p.Value).Distinct().Where(b => b.NonLazy).ToList())
            {
                binding.GetInstance();
            }
        }

        private Binding AddBinding(Type contract)
        {
            var binding = new Binding { Container = this, Concrete = contract };
            _bindings.Add(new KeyValuePair<Type, Binding>(contract, binding));
            return binding;
        }

        private object ResolveMember(MemberInfo member, Type type)
        {
            var attribute = member.GetCustomAttribute<InjectAttribute>();
            if (attribute == null)
            {
                return null;
            }
            return Resolve(type, attribute.Id, member.DeclaringType.Name + "." + member.Name, attribute.Optional);
        }

        private object[] ResolveArguments(MethodBase method, string into)
        {
            return method.GetParameters().Select(p => Resolve(p.ParameterType, null, into + " parameter " + p.Name, false)).ToArray();
        }

        private object Resolve(Type contract, object id, string into, bool optional)
        {
            for (var container = this; container != null; container = container._parent)
            {
                foreach (var pair in container._bindings)
                {
                    // The first matching binding wins, and this container is searched before its
                    // parents; Zenject instead throws when one resolve finds several matches.
                    if (pair.Key == contract && Equals(pair.Value.Id, id))
                    {
                        return pair.Value.GetInstance();
                    }
                }
            }
            if (optional)
            {
                return null;
            }
            throw new ZenjectException("Unable to resolve " + contract.Name + (id != null ? " with id '" + id + "'" : "")
                + (into != null ? " while injecting " + into : ""));
        }
    }

    internal class Binding
    {
        public DiContainer Container;
        public Type Concrete;
        public object Id;
        public Func<InjectContext, object> Method;
        public bool Single;
        public bool NonLazy;
        private object _instance;
        private bool _made;

        public object GetInstance()
        {
            if (Single && _made)
            {
                return _instance;
            }
            // A singleton is cached only after Instantiate, member injection included, has
            // returned. No cycle is detected here, unlike Zenject, which reports circular
            // constructor dependencies.
            var instance = Method != null ? Method(new InjectContext { Container = Container }) : Container.Instantiate(Concrete);
            if (Single)
            {
                _instance = instance;
                _made = true;
            }
            return instance;
        }
    }

    /// <summary>
    /// Fluent setup of one binding; TConcrete is the type it currently produces.
    /// </summary>
    public class Binder<TConcrete>
    {
        private readonly Binding _binding;

        internal Binder(Binding binding)
        {
            _binding = binding;
        }

        public Binder<TConcrete> WithId(object id)
        {
            _binding.Id = id;
            return this;
        }

        public Binder<TNew> To<TNew>() where TNew : TConcrete
        {
            _binding.Concrete = typeof(TNew);
            return new Binder<TNew>(_binding);
        }

        public Binder<TConcrete> FromMethod(Func<InjectContext, TConcrete> method)
        {
            _binding.Method = context => method(context);
            return this;
        }

        public Binder<TConcrete> FromInstance(TConcrete instance)
        {
            _binding.Method = context => instance;
            return this;
        }

        public Binder<TConcrete> AsSingle()
        {
            _binding.Single = true;
            return this;
        }

        public Binder<TConcrete> AsTransient()
        {
            _binding.Single = false;
            return this;
        }

        public Binder<TConcrete> Lazy()
        {
            _binding.NonLazy = false;
            return this;
        }

        public Binder<TConcrete> NonLazy()
        {
            _binding.NonLazy = true;
            return this;
        }
    }
}
