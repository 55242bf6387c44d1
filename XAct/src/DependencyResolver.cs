namespace XAct
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using XAct.Services;

    /// <summary>
    /// Resolves services from the <see cref="DefaultBindingImplementationAttribute"/>s
    /// of the classes in the loaded assemblies.
    /// <para>
    /// A concrete class is built directly. A contract is bound to the class whose attribute
    /// names it, the highest <see cref="Priority"/> first. A binding of a Singleton lifetime
    /// keeps one instance of its class; an Undefined one builds a new instance each time.
    /// Constructor parameters are resolved the same way.
    /// </para>
    /// </summary>
    public class DependencyResolver
    {
        private static readonly DependencyResolver _current = new DependencyResolver();

        /// <summary>
        /// The bindings declared in each assembly, read once per assembly.
        /// </summary>
        private readonly ConcurrentDictionary<Assembly, KeyValuePair<Type, DefaultBindingImplementationAttribute>[]> _bindingsByAssembly =
            new ConcurrentDictionary<Assembly, KeyValuePair<Type, DefaultBindingImplementationAttribute>[]>();

        /// <summary>
        /// The instances kept for bindings of a Singleton lifetime, by bound class.
        /// </summary>
        private readonly Dictionary<Type, object> _singletons = new Dictionary<Type, object>();

        /// <summary>
        /// Gets the resolver of the application.
        /// </summary>
        public static DependencyResolver Current { get { return _current; } }

        /// <summary>
        /// Gets an instance of the given type.
        /// </summary>
        /// <typeparam name="T">The contract or class wanted.</typeparam>
        /// <param name="throwExceptionIfNotFound">if set to <c>false</c>, null is returned when no binding is found.</param>
        /// <returns></returns>
        public T GetInstance<T>(bool throwExceptionIfNotFound = true)
        {
            return (T)this.GetInstance(typeof(T), throwExceptionIfNotFound);
        }

        /// <summary>
        /// Gets an instance of the given type.
        /// </summary>
        /// <param name="type">The contract or class wanted.</param>
        /// <param name="throwExceptionIfNotFound">if set to <c>false</c>, null is returned when no binding is found.</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">No binding was found, and <paramref name="throwExceptionIfNotFound"/> is true.</exception>
        public object GetInstance(Type type, bool throwExceptionIfNotFound = true)
        {
            if ((type != null) && !type.IsAbstract && !type.IsInterface)
            {
                return this.Build(type);
            }

            KeyValuePair<Type, DefaultBindingImplementationAttribute> binding = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(this.GetBindings)
                .Where(x => x.Value.InterfaceType == type)
                .OrderByDescending(x => x.Value.Priority)
                .FirstOrDefault();

            if (binding.Key == null)
            {
                if (throwExceptionIfNotFound)
                {
                    throw new InvalidOperationException("No binding found for {0}.".FormatStringInvariantCulture(type));
                }
                return null;
            }

            if (binding.Value.BindingLifetimeType == BindingLifetimeType.Undefined)
            {
                return this.Build(binding.Key);
            }

            lock (this._singletons)
            {
                object instance;
                if (!this._singletons.TryGetValue(binding.Key, out instance))
                {
                    instance = this.Build(binding.Key);
                    this._singletons[binding.Key] = instance;
                }
                return instance;
            }
        }

        /// <summary>
        /// Builds the class through its public constructor with the most parameters,
        /// each resolved in turn.
        /// </summary>
        private object Build(Type type)
        {
            ConstructorInfo constructorInfo = type.GetConstructors().OrderByDescending(x => x.GetParameters().Length).First();

            object[] arguments = constructorInfo.GetParameters().Select(x => this.GetInstance(x.ParameterType, true)).ToArray();

            return constructorInfo.Invoke(arguments);
        }

        /// <summary>
        /// Gets the bound classes of the assembly, if it is this one or refers to it.
        /// </summary>
        private KeyValuePair<Type, DefaultBindingImplementationAttribute>[] GetBindings(Assembly assembly)
        {
            return this._bindingsByAssembly.GetOrAdd(assembly, a =>
            {
                Assembly thisAssembly = typeof(DependencyResolver).Assembly;
                if ((a != thisAssembly) && a.GetReferencedAssemblies().All(x => x.FullName != thisAssembly.FullName))
                {
                    return new KeyValuePair<Type, DefaultBindingImplementationAttribute>[0];
                }

                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException exception)
                {
                    types = exception.Types.Where(x => x != null).ToArray();
                }

                return types
                    .SelectMany(t => t.GetCustomAttributes(typeof(DefaultBindingImplementationAttribute), false)
                                      .Cast<DefaultBindingImplementationAttribute>()
                                      .Select(x => new KeyValuePair<Type, DefaultBindingImplementationAttribute>(t, x)))
                    .ToArray();
            });
        }
    }
}
