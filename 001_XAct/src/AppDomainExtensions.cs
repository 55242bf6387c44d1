namespace XAct
{
    using System;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// Extension methods to the <see cref="AppDomain"/> type.
    /// </summary>
    public static class AppDomainExtensions
    {
        /// <summary>
        /// Gets the named type from the named assembly,
        /// loading the assembly by name when it is not yet loaded.
        /// </summary>
        /// <param name="appDomain">The application domain.</param>
        /// <param name="assemblyAndTypeNames">The assembly and type names.</param>
        /// <returns>The type, or null if the assembly holds no such type.</returns>
        public static Type GetTypeFromTypeFullName(this AppDomain appDomain, IHasAssemblyAndTypeNames assemblyAndTypeNames)
        {
            Assembly assembly =
                appDomain.GetAssemblies().FirstOrDefault(
                    x => (x.GetName().Name == assemblyAndTypeNames.AssemblyName) || (x.FullName == assemblyAndTypeNames.AssemblyName))
                ?? Assembly.Load(assemblyAndTypeNames.AssemblyName);

            return assembly.GetType(assemblyAndTypeNames.TypeFullName);
        }
    }
}
